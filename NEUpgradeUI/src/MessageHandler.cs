/*
 * Links the upgrade UI to a service through a pipe. MessageHandler is a lazily created singleton
 * whose first Instance access builds the callback table and starts the Pipe. Outgoing requests
 * become small JSON objects with action and source fields, sent through Pipe.VpnSendMessageOnPipe.
 * Incoming JSON reaches NotifyHandlerCallBack, is parsed by ParseUpgradeMessage into a MessageData
 * and is dispatched under a mutex to every callback registered for its response type.
 * MessageCallBackData holds the enums, the type-to-action map and the record used in both
 * directions.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Threading;

namespace NEUpgradeUI
{
    class MessageCallBackData
    {
        public MessageCallBackData()
        {

        }

        public enum MessageType
        {
            none = 0,
            startUpgrade = 1,
            queryStatus = 2,
            queryCustomizedData = 3,
            sendCustomizedData = 4,
            close = 5,
        }

        /// <summary>
        /// Action names for SendCommonMsg; none and sendCustomizedData have no entry, so only the
        /// four listed types can be sent through it.
        /// </summary>
        public static readonly Dictionary<MessageType, string> MessageTypeToString = new Dictionary<MessageType, string>
        {
            { MessageType.startUpgrade, "startUpgrade" },
            { MessageType.queryStatus, "queryStatus" },
            { MessageType.queryCustomizedData, "queryCustomizedData" },
            { MessageType.close, "close" }
        };

        /// <summary>
        /// Values after none are numbered 1 to 5 implicitly. InitMessageDictonary creates a
        /// callback list for each value, none included.
        /// </summary>
        public enum MessageResponseType
        {
            none_upgrade_response_type = 0,
            status_idle_type,
            status_complete_type,
            status_error_type,
            status_perform_type,
            customized_data_type,
        }

        public class MessageData
        {
            public string m_dataType = "";
            public MessageType m_type = MessageType.none;
            /// <summary>
            /// Holds the reply's "data" member as JSON text, or an empty string when the reply has
            /// none; m_rawData keeps the whole reply.
            /// </summary>
            public string m_data;
            public string m_status;
            public string m_rawData;
            public MessageResponseType m_responseType = MessageResponseType.none_upgrade_response_type;

            /// <summary>
            /// Copies four fields only; m_responseType and m_dataType keep their defaults in the
            /// copy.
            /// </summary>
            public MessageData(MessageData other)
            {
                m_data = other.m_data;
                m_rawData = other.m_rawData;
                m_status = other.m_status;
                m_type = other.m_type;
            }

            public MessageData()
            {
            }
        }
    }

    internal class MessageHandler
    {
        private readonly static Lazy<MessageHandler> _instance = new Lazy<MessageHandler>(() => new MessageHandler());
        /// <summary>
        /// Tracks whether Init has run, separately from the Lazy instance, so the pipe is started
        /// by the first Instance read.
        /// </summary>
        private static bool m_inst = false;
        private static Pipe m_pipeHandler;

        private static Mutex m_lastMessageTypeMutex = new Mutex();
        private static MessageCallBackData.MessageType m_lastVPNMsgType = MessageCallBackData.MessageType.none;

        private static ParseUpgradeMessage m_upgradeResponseParser = new ParseUpgradeMessage();

        private static Mutex m_msgCBMutex = new Mutex();
        // map MessageResponseType with List of MessageCallback functions
        private static Dictionary<MessageCallBackData.MessageResponseType, List<Func<MessageCallBackData.MessageData, int>>> m_vpnMsgCBs =
                        new Dictionary<MessageCallBackData.MessageResponseType, List<Func<MessageCallBackData.MessageData, int>>>();

        /// <summary>
        /// The first read runs Init, creating and starting the pipe, before the Lazy value is
        /// created and returned.
        /// </summary>
        public static MessageHandler Instance
        {
            get
            {
                if (m_inst == false)
                {
                    Init();
                    m_inst = true;
                }

                return _instance.Value;
            }
        }

        private MessageHandler()
        {

        }

        //finalize
        protected virtual void Finalizer()
        {
        }

        private static void Init()
        {
            InitMessageDictonary();
            m_pipeHandler = new Pipe();
            // The callback is set before the pipe starts, so incoming messages are routed from the
            // start.
            m_pipeHandler.SetMessageCallback(NotifyHandlerCallBack);
            m_pipeHandler.StartVPNPipe();
        }

        private static void InitMessageDictonary()
        {
            foreach (MessageCallBackData.MessageResponseType responseType in Enum.GetValues(typeof(MessageCallBackData.MessageResponseType)))
            {
                m_vpnMsgCBs.Add(responseType, new List<Func<MessageCallBackData.MessageData, int>>());
            }
        }

        /// <summary>
        /// Like Stop, this needs Instance to have been read first, because m_pipeHandler is only
        /// assigned in Init.
        /// </summary>
        public bool CheckPipeInited()
        {
            return m_pipeHandler.CheckPipeInited();
        }

        public static void Stop()
        {
            m_pipeHandler.StopVpnPipe();
        }

        public static void SetLastMessageType(MessageCallBackData.MessageType msgType)
        {
            m_lastMessageTypeMutex.WaitOne();
            m_lastVPNMsgType = msgType;
            m_lastMessageTypeMutex.ReleaseMutex();
        }

        public MessageCallBackData.MessageType GetLastMessageType()
        {
            m_lastMessageTypeMutex.WaitOne();
            var msgType = m_lastVPNMsgType;
            m_lastMessageTypeMutex.ReleaseMutex();
            return msgType;
        }

        /// <summary>
        /// Always resets the last message type to none and returns 0. Replies that parse to null
        /// are dropped without any callback.
        /// </summary>
        private static int NotifyHandlerCallBack(string jsonData, MessageCallBackData.MessageType msgType)
        {
            SetLastMessageType(MessageCallBackData.MessageType.none);
            MessageCallBackData.MessageData response = m_upgradeResponseParser.ParseJson(jsonData, msgType);
            if (response != null)
            {
                NotifyFormCallBackFunc(response);
            }

            return 0;
        }

        /// <summary>
        /// List.Add does not check for duplicates, so a delegate registered twice runs twice per
        /// notification; removal takes out only the first match.
        /// </summary>
        public void AddMessageCallBack(MessageCallBackData.MessageResponseType type, Func<MessageCallBackData.MessageData, int> callbackFunc)
        {
            m_msgCBMutex.WaitOne();
            if (m_vpnMsgCBs.ContainsKey(type))
            {
                m_vpnMsgCBs[type].Add(callbackFunc);
            }
            m_msgCBMutex.ReleaseMutex();
        }

        public void RemoveMessageCallBack(MessageCallBackData.MessageResponseType type, Func<MessageCallBackData.MessageData, int> callbackFunc)
        {
            m_msgCBMutex.WaitOne();
            if (m_vpnMsgCBs.ContainsKey(type))
            {
                m_vpnMsgCBs[type].Remove(callbackFunc);
            }
            m_msgCBMutex.ReleaseMutex();
        }

        /// <summary>
        /// Callbacks run while the mutex is held. A callback that adds or removes callbacks for the
        /// same type on this thread re-enters the mutex; the change applies from the next notification.
        /// Other threads block until all callbacks return.
        /// </summary>
        private static void NotifyFormCallBackFunc(MessageCallBackData.MessageData response)
        {
            m_msgCBMutex.WaitOne();
            try
            {
                if (m_vpnMsgCBs.ContainsKey(response.m_responseType))
                {
                    foreach (var func in new List<Func<MessageCallBackData.MessageData, int>>(m_vpnMsgCBs[response.m_responseType]))
                    {
                        func(response);
                    }
                }
            }
            finally
            {
                // Released in finally so a throwing callback does not leave the mutex held.
                m_msgCBMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Sends through the static pipe method, independent of this instance.
        /// </summary>
        public bool SendJsonStr(string JSON, MessageCallBackData.MessageType msgType)
        {
            return Pipe.VpnSendMessageOnPipe(JSON, msgType);
        }

        public bool QueryCustomizedData()
        {
            return SendCommonMsg(MessageCallBackData.MessageType.queryCustomizedData);
        }

        public bool SendCustomizedData(string JSON)
        {
            return SendJsonStr(JSON, MessageCallBackData.MessageType.sendCustomizedData);
        }

        public bool SendStartUpgradeMsg()
        {
            return SendCommonMsg(MessageCallBackData.MessageType.startUpgrade);
        }

        public bool SendCloseMsg()
        {
            return SendCommonMsg(MessageCallBackData.MessageType.close);
        }

        public bool SendQueryStatusMsg()
        {
            return SendCommonMsg(MessageCallBackData.MessageType.queryStatus);
        }

        /// <summary>
        /// The map lookup throws KeyNotFoundException for types not listed in MessageTypeToString;
        /// SendCustomizedData passes its JSON to SendJsonStr directly instead.
        /// </summary>
        public bool SendCommonMsg(MessageCallBackData.MessageType type)
        {
            string JSON = FormatJsonData(MessageCallBackData.MessageTypeToString[type]);
            return SendJsonStr(JSON, type);
        }

        /// <summary>
        /// For example, action "close" with no data gives an object with action "close" and source
        /// "upgradeUI", written as indented JSON text by JObject.ToString.
        /// </summary>
        public string FormatJsonData(string action, JObject data = null)
        {
            JObject jSONObject = new JObject();
            jSONObject.Add("action", action);
            jSONObject.Add("source", "upgradeUI");
            if (data != null) { jSONObject.Add("data", data); }

            return jSONObject.ToString();
        }
    }
}
