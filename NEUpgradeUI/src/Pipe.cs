/*
 * Exchanges JSON text with a local service over Windows named pipes. A static sender opens a
 * short-lived client connection for each message, while an instance runs a listener thread that
 * accepts one connection at a time, reads it to end of stream and hands the text to each
 * registered callback on the thread pool. Both sides share the last non-status message type sent,
 * which the listener attaches to every message it receives. StopVpnPipe wakes the listener through
 * the shared event so it closes the server pipe and exits.
 */
using Newtonsoft.Json;
using NetExtender;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Web;

namespace NEUpgradeUI
{
    class Pipe
    {
        public const string DEF_LIST_VPN_UPGRADE_PIPE_NAME = "NEUpgradePipeStNC";
        public const string DEF_SEND_VPN_UPGRADE_PIPE_NAME = "NEUpgradePipeCtS";
        public const string DEF_LIST_VPN_PIPE_NAME = "NEPipeStClient";
        /// <summary>
        /// Unlike its neighbours this is a mutable static field, so an assignment to it changes
        /// which pipe queryCustomizedData messages go to.
        /// </summary>
        public static string DEF_SEND_VPN_PIPE_NAME = "NEPipeSMAVpnPipe";
        public const string DEF_LIST_VPN_PIPE_NAME_STR = @"\\.\pipe\NEUpgradePipeStNC";
        public const string DEF_SEND_VPN_PIPE_NAME_STR = @"\\.\pipe\NEUpgradePipeCtS";

        /// <summary>
        /// Starts true and only turns false when the listener thread throws, so CheckPipeInited
        /// also reports true before StartVPNPipe has run.
        /// </summary>
        private bool m_pipeInited = true;
        private List<Func<string, MessageCallBackData.MessageType, int>> m_PipeMessageCallBack = new List<Func<string, MessageCallBackData.MessageType, int>>();
        private bool m_readVPNPipe;
        private Thread m_vpnThread;
        /// <summary>
        /// Static, so it is shared by every instance; incoming messages are labelled with the most
        /// recent request type rather than matched to the request they answer.
        /// </summary>
        private static MessageCallBackData.MessageType m_lastMsgType = MessageCallBackData.MessageType.none;
        private ManualResetEvent m_readPipeSignal = new ManualResetEvent(false);

        /// <summary>
        /// Guards the callback list; NotifyMsg also holds it while reading m_lastMsgType.
        /// </summary>
        private static Mutex m_vpnPipeMsgCBMutex = new Mutex();

        public static bool VpnSendMessageOnPipe(string JSONStr, MessageCallBackData.MessageType msgType)
        {
            bool retVal = false;
            try
            {
                NamedPipeClientStream sendVpnPipe = null;
                
                // queryCustomizedData and sendCustomizedData each have their own target pipe, the
                // second named with the owner string appended; every other type goes to the
                // upgrade send pipe.
                if (msgType == MessageCallBackData.MessageType.queryCustomizedData)
                {
                    sendVpnPipe = new NamedPipeClientStream(".", Pipe.DEF_SEND_VPN_PIPE_NAME, PipeDirection.Out);
                }
                else if (msgType == MessageCallBackData.MessageType.sendCustomizedData)
                {
                    sendVpnPipe = new NamedPipeClientStream(".", Pipe.DEF_LIST_VPN_PIPE_NAME + NECommonUtil.GetOwnerString(), PipeDirection.Out);
                }
                else
                {
                    sendVpnPipe = new NamedPipeClientStream(".", Pipe.DEF_SEND_VPN_UPGRADE_PIPE_NAME, PipeDirection.Out);
                }
                // Throws after 3 seconds if no server is listening; the catch then returns false
                // and leaves m_lastMsgType unchanged.
                sendVpnPipe.Connect(3000);
                // Writes UTF-8 without a byte-order mark, so the receiver sees the JSON from its
                // first byte.
                StreamWriter pipeWriter = new StreamWriter(sendVpnPipe, new UTF8Encoding(false));
                pipeWriter.Write(JSONStr);
                pipeWriter.Flush();
                sendVpnPipe.Close();
                // Status polls must not overwrite the type, so later replies keep the type of the
                // last real request.
                if (msgType != MessageCallBackData.MessageType.queryStatus)
                {
                    m_lastMsgType = msgType;
                }
                retVal = true;
            }
            catch (Exception e)
            {
                Console.WriteLine($"Failed to write to the VPN Service pipe: {e.ToString()}");
            }
            return retVal;
        }
        public void SetMessageCallback(Func<string, MessageCallBackData.MessageType, int> callbackFunc)
        {
            m_vpnPipeMsgCBMutex.WaitOne();
            m_PipeMessageCallBack.Add(callbackFunc);
            m_vpnPipeMsgCBMutex.ReleaseMutex();
        }
        public bool CheckPipeInited()
        {
            return m_pipeInited;
        }
        public void StartVPNPipe()
        {
            m_readVPNPipe = true;
            m_vpnThread = new Thread(VpnPipeListenerThreadFunc);
            m_vpnThread.Start();
        }
        public void StopVpnPipe()
        {
            m_readVPNPipe = false;
            m_readPipeSignal.Set();
        }
        private class CallbackInfo
        {
            public Func<string, MessageCallBackData.MessageType, int> m_callbackFunc;
            public string m_msg;
            public MessageCallBackData.MessageType m_msgType;
        }
        /// <summary>
        /// Runs on a pool thread; the callback's int result is discarded.
        /// </summary>
        private static void CallBackProcess(Object stateInfo)
        {
            CallbackInfo info = (CallbackInfo)stateInfo;
            info.m_callbackFunc?.Invoke(info.m_msg, info.m_msgType);
        }
        /// <summary>
        /// Copies the list under the mutex so callbacks run outside the lock and registrations
        /// during dispatch cannot disturb the loop; queued callbacks may run in any order.
        /// </summary>
        private void NotifyMsg(string msg)
        {
            m_vpnPipeMsgCBMutex.WaitOne();
            List<Func<string, MessageCallBackData.MessageType, int>> copyCBList = new List<Func<string, MessageCallBackData.MessageType, int>>();

            foreach (var item in m_PipeMessageCallBack)
            {
                copyCBList.Add(item);
            }

            var msgType = m_lastMsgType;

            m_vpnPipeMsgCBMutex.ReleaseMutex();

            foreach (var item in copyCBList)
            {
                CallbackInfo callbackInfo = new CallbackInfo();
                callbackInfo.m_callbackFunc = item;
                callbackInfo.m_msg = msg;
                callbackInfo.m_msgType = msgType;
                ThreadPool.QueueUserWorkItem(CallBackProcess, callbackInfo);
            }
        }
        private void VpnPipeListenerThreadFunc()
        {
            try
            {
                // One instance only, and Asynchronous is required for BeginWaitForConnection; if
                // the name is already taken, construction throws and the catch marks the pipe as
                // not initialised.
                NamedPipeServerStream  readVpnPipe = new NamedPipeServerStream(Pipe.DEF_LIST_VPN_UPGRADE_PIPE_NAME,
                                                                                            PipeDirection.In,
                                                                                            1,
                                                                                            PipeTransmissionMode.Byte,
                                                                                            PipeOptions.Asynchronous);

                // The completion callback sets the same event that StopVpnPipe sets; the loop
                // tells them apart by m_readVPNPipe and result.IsCompleted.
                IAsyncResult result = readVpnPipe.BeginWaitForConnection(
                    delegate (IAsyncResult _)
                    {
                        m_readPipeSignal.Set();
                    }, null);

                while (true)
                {
                    m_readPipeSignal.WaitOne();
                    // The event is manual-reset, so it must be cleared or the next WaitOne would
                    // return at once.
                    m_readPipeSignal.Reset();

                    if (!m_readVPNPipe)
                    {
                        readVpnPipe.Close();
                        break;
                    }

                    if (result.IsCompleted)
                    {
                        readVpnPipe.EndWaitForConnection(result);

                        StreamReader pipeReader = new StreamReader(readVpnPipe);
                        
                        string line;
                        // ReadLine strips line breaks, so the lines "{\"a\":1}" and "{\"b\":2}"
                        // arrive as "{\"a\":1}{\"b\":2}".
                        string receivedText = "";
                        // Read each text line until EOF
                        while ((line = pipeReader.ReadLine()) != null)
                            receivedText += line;

                        // Continue to wait for connection
                        readVpnPipe.Disconnect();
                        // Re-arms the wait before notifying, so the next client can connect while
                        // callbacks are still being queued.
                        result = readVpnPipe.BeginWaitForConnection(
                                    delegate (IAsyncResult _)
                                    {
                                        m_readPipeSignal.Set();
                                    }, readVpnPipe);

                        NotifyMsg(receivedText);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure ends the listener thread; nothing restarts it.
                m_pipeInited = false;
            }
        }
    }
}
