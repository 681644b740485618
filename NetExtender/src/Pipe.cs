/*
 * Exchanges text messages with a local service over named pipes. A static method sends one UTF-8
 * string to the send pipe with a connect timeout. Each instance runs a background thread that
 * serves the listen pipe and hands every received message to the registered callbacks on the
 * thread pool. Before the listener creates its server, it gives the listen name a suffix chosen by
 * net-logon status. One ManualResetEvent wakes that thread both when a client connects and when
 * StopVpnPipe is called. Callbacks also receive the type of the last message sent, held in a
 * static field shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
namespace NetExtender{
    internal class Pipe
    {
        /// <summary>
        /// Cleared by StopVpnPipe; the listener checks it after every wake-up and closes its server
        /// once it is false.
        /// </summary>
        private bool                                    m_readVPNPipe            = false;
        private Thread                                  m_vpnThread              = null;
        private List<Func<string, MessageCallBackData.MessageType,int>>  m_PipeMessageCallBack    = new List<Func<string, MessageCallBackData.MessageType,int>>();
        /// <summary>
        /// Set by the connection callback and by StopVpnPipe. The listener resets it after each
        /// wait, so each set gives one pass of the loop.
        /// </summary>
        private ManualResetEvent                        m_readPipeSignal         = new ManualResetEvent(false);
        public static string   DEF_LIST_VPN_PIPE_NAME =     "NEPipeStClient";
        public static string   DEF_SEND_VPN_PIPE_NAME =     "NEPipeSMAVpnPipe";
        /// <summary>
        /// Full path form of the listen name; ModifyPipeName keeps it in step with the short name.
        /// </summary>
        public static string   DEF_LIST_VPN_PIPE_NAME_STR = "\\\\.\\pipe\\" + DEF_LIST_VPN_PIPE_NAME;
        public static string   DEF_SEND_VPN_PIPE_NAME_STR = "\\\\.\\pipe\\" + DEF_SEND_VPN_PIPE_NAME;
        /// <summary>
        /// Starts true and becomes false only when the listener cannot create its server or later
        /// throws, so it reads true before StartVPNPipe has run.
        /// </summary>
        private bool           m_pipeInited = true;
        private static readonly object lockObject = new object();
        /// <summary>
        /// Written by VpnSendMessageOnPipe and read by NotifyMsg, which attaches it to every
        /// message received afterwards.
        /// </summary>
        private static MessageCallBackData.MessageType  m_lastMsgType = MessageCallBackData.MessageType.none;
        /// <summary>
        /// Bundles one callback with its message and type so that a single object can be passed to
        /// ThreadPool.QueueUserWorkItem.
        /// </summary>
        private class CallbackInfo
        {
            public Func<string, MessageCallBackData.MessageType,int> m_callbackFunc;
            public string m_msg;
            public MessageCallBackData.MessageType m_msgType;
        }
        /// <summary>
        /// Taken by SetMessageCallback and NotifyMsg around the callback list; it is static, so all
        /// instances share it.
        /// </summary>
        private static Mutex m_vpnPipeMsgCBMutex = new Mutex();

        /// <summary>
        /// Changes the listen name for every instance. The listener appends a suffix when it
        /// starts unless the name already ends with that suffix.
        /// </summary>
        public static void ModifyPipeName(String name)
        {
            // Both strings change under one lock, and GetPipeName takes the same lock.
            lock (lockObject)
            {
                DEF_LIST_VPN_PIPE_NAME = name;
                DEF_LIST_VPN_PIPE_NAME_STR = "\\\\.\\pipe\\" + DEF_LIST_VPN_PIPE_NAME;
            }
        }

        /// <summary>
        /// Returns only the suffix the listener would append: the owner string when net-logon
        /// status is off, otherwise "PreLogon".
        /// </summary>
        public static string GetPipeName()
        {
            lock (lockObject)
            {
                if (!NetExtenderUtil.GetNetLogonStatus())
                {
                    return NECommonUtil.GetOwnerString();
                }
                return "PreLogon";
            }
        }

        /// <summary>
        /// Returns true only when the connect and the write both succeed; any exception is written
        /// to the console and yields false.
        /// </summary>
        public static bool VpnSendMessageOnPipe(string JSONStr, MessageCallBackData.MessageType msgType, int timeout)
        {
            bool ret = false;

            try
            {
                NamedPipeClientStream pipeClient = new NamedPipeClientStream(".", DEF_SEND_VPN_PIPE_NAME, System.IO.Pipes.PipeDirection.Out);
                // Waits up to timeout milliseconds for the service's server; if none appears, the
                // TimeoutException lands in the catch and the method returns false.
                pipeClient.Connect(timeout);

                // Write it to the VPN service's pipe

                using (StreamWriter sw = new StreamWriter(pipeClient, new UTF8Encoding(false),4 * 1024))
                {
                    // AutoFlush pushes the text into the pipe on Write. The encoder writes no byte
                    // order mark, so the receiver's data begins with the JSON itself.
                    sw.AutoFlush = true;
                    sw.Write(JSONStr);
                }

                pipeClient.Close();
                // Status and log queries leave m_lastMsgType alone, so incoming messages keep the
                // type of the last other command sent.
                if (msgType != MessageCallBackData.MessageType.queryStatus && msgType!=MessageCallBackData.MessageType.queryLogs)
                { 
                    m_lastMsgType = msgType;
                    NETraceLogs.Write(NETraceLogs.LogLevel.Debug,NETraceLogs.FormType.NEUnknown,$"SendMsg:{m_lastMsgType.ToString()}");
                }
				ret = true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to write to the VPN Service pipe: " + e.ToString());
            }

            return ret;
        }

        /// <summary>
        /// Duplicates are kept and each copy is invoked; there is no way to remove a callback.
        /// </summary>
        public void SetMessageCallback(Func<string, MessageCallBackData.MessageType,int> callbackFunc)
        {
            m_vpnPipeMsgCBMutex.WaitOne();
            m_PipeMessageCallBack.Add(callbackFunc);
            m_vpnPipeMsgCBMutex.ReleaseMutex();
        }

        public bool CheckPipeInited() {
            return m_pipeInited;
        }

        /// <summary>
        /// The flag is set before the thread starts, so the listener's first wake-up does not read
        /// it as a stop request.
        /// </summary>
        public void StartVPNPipe()
        {
            m_readVPNPipe = true;

            // Run the pipe-listening loop on its own thread.
            m_vpnThread = new Thread(VpnPipeListenerThreadFunc);

            m_vpnThread.Start();
        }

        /// <summary>
        /// Clearing the flag first matters: the signal wakes the waiting listener, which then sees
        /// false and closes the server.
        /// </summary>
        public void StopVpnPipe()
        {
            m_readVPNPipe = false;
            m_readPipeSignal.Set();
        }

        /// <summary>
        /// Runs on a thread-pool thread; the callback's int result is discarded.
        /// </summary>
        private static void CallBackProcess(Object stateInfo)
        {
            CallbackInfo callbackInfo = (CallbackInfo)stateInfo;
            callbackInfo.m_callbackFunc?.Invoke(callbackInfo.m_msg, callbackInfo.m_msgType);
        }

        /// <summary>
        /// Copies the list under the mutex so callbacks run without holding it. Each one is queued
        /// separately, so their running order is not fixed.
        /// </summary>
        private void NotifyMsg(string msg)
        {
            m_vpnPipeMsgCBMutex.WaitOne();
            List<Func<string, MessageCallBackData.MessageType, int>> callbackList = new List<Func<string, MessageCallBackData.MessageType, int>>();
            foreach (Func<string, MessageCallBackData.MessageType, int> item in m_PipeMessageCallBack)
            {
                callbackList.Add(item);
            }
            MessageCallBackData.MessageType msgType = m_lastMsgType;
            m_vpnPipeMsgCBMutex.ReleaseMutex();

            foreach (Func<string, MessageCallBackData.MessageType, int> item in callbackList)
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
            // Any failure while listening marks the pipe as not initialized.
            try
            {
                NamedPipeServerStream pipeServer = null;
                try
                {
                    // Example: with the default name and owner string S, the name becomes
                    // "NEPipeStClientS". A later start sees that suffix and keeps the name rather
                    // than doubling it.
                    if (!NetExtenderUtil.GetNetLogonStatus())
                    {
                        if (!DEF_LIST_VPN_PIPE_NAME.EndsWith(NECommonUtil.GetOwnerString(), StringComparison.Ordinal))
                            ModifyPipeName(DEF_LIST_VPN_PIPE_NAME + NECommonUtil.GetOwnerString());
                        // Inbound only, with at most one instance. The Asynchronous option lets
                        // BeginWaitForConnection complete on another thread.
                        pipeServer = new NamedPipeServerStream(DEF_LIST_VPN_PIPE_NAME, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                    }
                    else
                    {
                        if (!DEF_LIST_VPN_PIPE_NAME.EndsWith("PreLogon", StringComparison.Ordinal))
                            ModifyPipeName(DEF_LIST_VPN_PIPE_NAME + "PreLogon");
                        pipeServer = new NamedPipeServerStream(DEF_LIST_VPN_PIPE_NAME, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                    }
                }
                catch 
                {
                    // If the server cannot be created, the flag is cleared and the thread ends
                    // without listening.
                    m_pipeInited = false;
                    return;
                }
                // The completion callback only sets the signal; all reading happens on this thread
                // after WaitOne returns.
                IAsyncResult waitForConnectionResult = pipeServer.BeginWaitForConnection(asyn => m_readPipeSignal.Set(), null);
                while (true)
                {
                    m_readPipeSignal.WaitOne();
                    m_readPipeSignal.Reset();

                    // A stop request is checked before a completed connection, so stopping wins
                    // even if a client has just connected.
                    if (m_readVPNPipe == false)
                    {
                        pipeServer.Close();
                        break;
                    }

                    if (waitForConnectionResult.IsCompleted == true)
                    {
                        pipeServer.EndWaitForConnection(waitForConnectionResult);

                        StreamReader sr = new StreamReader(pipeServer);
                        string line;
                        string receivedMessage = "";

                        // Reads until the client closes its end. ReadLine drops line breaks, so
                        // "a\nb" arrives as "ab".
                        while ((line = sr.ReadLine()) != null)
                        {
                            receivedMessage += line;
                        }

                        // Disconnect frees the single instance so the next BeginWaitForConnection
                        // can accept another client.
                        pipeServer.Disconnect();

                        // Now we need to restart the listener so that we can listen for messages again.
                        waitForConnectionResult = pipeServer.BeginWaitForConnection(asyn => m_readPipeSignal.Set(), pipeServer);
                        // Dispatch comes after re-arming, and NotifyMsg only queues work, so the
                        // next client is not kept waiting.
                        NotifyMsg(receivedMessage);
                    }
                }
            }
            catch (Exception)
            {
                // Any later failure also ends the thread and marks the pipe as not initialized.
                m_pipeInited = false;
            }
        }
    } // End of class
}
