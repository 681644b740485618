/*
 * Connects the GUI forms to the VPN service over a pipe. It builds signed JSON requests and hands
 * each parsed reply to the handlers registered for its response type. The first read of Instance
 * runs Init, which creates one empty handler list per response type, then creates the Pipe,
 * registers NotifyHandlerCallBack and starts it. Incoming text is parsed by ParseVpnMessage,
 * logged with secret fields masked, and dispatched under m_msgCBMutex. Outgoing Generate* methods
 * fill a data JObject and wrap it with FormatJsonData into an action, source and timestamp
 * envelope with an HMAC-SHA1 signature. SendJsonStr writes a JSON string to the pipe, one sender
 * at a time under m_sendMessageMutex.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using NetExtender.Settings;
using NetExtender.Properties;
using static NetExtender.ParseVpnMessage;

namespace NetExtender
{
    /// <summary>
    /// response dispatch handler and generate message function.
    /// </summary>
    internal class MessageHandler
    {
        /// <summary>
        /// Assigned only in Init. The static Stop dereferences it, so Instance must have been read
        /// at least once before Stop is called.
        /// </summary>
        private static Pipe m_pipeHandler;
        /// <summary>
        /// The private constructor is empty, so the real setup is not done by the Lazy factory; the
        /// Instance getter runs Init separately.
        /// </summary>
        private static readonly Lazy<MessageHandler> _instance = new Lazy<MessageHandler>(() => new MessageHandler());
        /// <summary>
        /// Set only after Init returns, so Init runs on the first read of Instance and is skipped
        /// on later reads.
        /// </summary>
        private static bool m_inst = false;

        //last message mutex
        private static Mutex m_lastMessageTypeMutex = new Mutex();
        
        //send message mutex
        private static Mutex m_sendMessageMutex = new Mutex();

        //response parser
        private static ParseVpnMessage m_vpnResponseParser = new ParseVpnMessage();

        /// <summary>
        /// Guards m_vpnMsgCBs for add, remove, lookup and dispatch. A System.Threading.Mutex can be
        /// re-entered by the thread that owns it, so a handler running during dispatch can call
        /// AddMessageCallBack or RemoveMessageCallBack on the same thread without blocking.
        /// </summary>
        private static Mutex m_msgCBMutex = new Mutex();
        //response message form handler callback functions
        private static Dictionary<MessageCallBackData.MessageResponseType, List<Func<MessageCallBackData.MessageData, int>>> m_vpnMsgCBs = new Dictionary<MessageCallBackData.MessageResponseType, List<Func<MessageCallBackData.MessageData, int>>>();

        //singleton
        private MessageHandler()
        {
        }

        /// <summary>
        /// Every caller goes through this getter, which is what starts the pipe; the returned
        /// object holds no state of its own beyond the statics.
        /// </summary>
        public static MessageHandler Instance
        {
            get
            {
                if (!m_inst)
                {
                    // Init must finish before the flag is set. If Init throws, the flag stays
                    // false and the next read of Instance tries again.
                    Init();
                    m_inst = true;
                }

                // Returns the single instance created by the Lazy wrapper on first use.
                return _instance.Value;
            }
        }

        protected virtual void Finalizer()
        {
        }

        /// <summary>
        /// Order matters: the callback table is filled before the pipe starts, and the callback is
        /// registered before StartVPNPipe. This way a reply arriving right after start already
        /// finds a handler list for its type.
        /// </summary>
        private static void Init()
        {
            // Builds the handler table first, so replies delivered once the pipe is running never
            // miss a key.
            InitMessageDictonary();

            m_pipeHandler = new Pipe();
            // Every message read from the pipe is routed to NotifyHandlerCallBack together with
            // the message type the pipe reports.
            m_pipeHandler.SetMessageCallback(NotifyHandlerCallBack);
            m_pipeHandler.StartVPNPipe();
        }

        /// <summary>
        /// Adds one empty list for every value of MessageResponseType. Because of this, the later
        /// ContainsKey checks fail only for a value cast from an integer outside the enum.
        /// Dictionary.Add throws on a repeated key, so this must run only once, which the m_inst
        /// flag in Instance arranges.
        /// </summary>
        private static void InitMessageDictonary()
        {
            //initialize callback list
            foreach (MessageCallBackData.MessageResponseType type in Enum.GetValues(typeof(MessageCallBackData.MessageResponseType)))
            {
                List<Func<MessageCallBackData.MessageData, int>> list = new List<Func<MessageCallBackData.MessageData, int>>();
                m_vpnMsgCBs.Add(type, list);
            }
        }

        public bool CheckPipeInited()
        {
            // Delegates the readiness check to the pipe object that Init created.
            return m_pipeHandler.CheckPipeInited();
        }

        public static void Stop()
        {
            // Stops the pipe created in Init; the handler table and registered handlers are left
            // as they are.
            m_pipeHandler.StopVpnPipe();
        }

        //gui client pipe 
        private static int NotifyHandlerCallBack(string jsonData, MessageCallBackData.MessageType msgType)
        {
            // The message type handed in by the pipe decides how ParseJson reads the reply.
            //parse data and callback by message form directly
            MessageCallBackData.MessageData response = m_vpnResponseParser.ParseJson(jsonData, msgType);

            // Replies of type query_status_type are dispatched but not logged; every other parsed
            // reply is written to the debug log first.
            if (response != null && response.m_responseType != MessageCallBackData.MessageResponseType.query_status_type)
            {
                // Matches a quoted key named password, PIN or appBoundMessage, a colon with
                // optional whitespace, and a quoted value taken up to the next quote. Group 1
                // keeps the key name so it can be written back.
                string passwordPattern = @"""((password|PIN|appBoundMessage))""\s*:\s*""(.*?)""";
                // Only the logged copy is masked; the parsed response dispatched below comes from
                // the unmasked text. For example, {"password" : "abc"} is logged as {"password":
                // "****"}, since the replacement also rewrites the spacing around the colon.
                string filterPassword = Regex.Replace(jsonData, passwordPattern, "\"$1\": \"****\"");
                // TrimEnd('\0') drops trailing NUL characters from the logged text only.
                NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEUnknown,
                    String.Format("lastType:{0},responseType:{1},data:{2}", msgType.ToString(), response.m_responseType.ToString(), filterPassword.TrimEnd('\0')));
            }

            // A reply the parser returns as null is neither logged nor dispatched.
            if (response != null)
                NotifyFormCallBackFunc(response);

            // The return value is 0 whatever the parse outcome.
            return 0;
        }

        /// <summary>
        /// Appends the handler to the list for its type. Adding the same delegate twice makes it
        /// run twice per reply. A type with no list is ignored without a log entry.
        /// </summary>
        public void AddMessageCallBack(MessageCallBackData.MessageResponseType type, Func<MessageCallBackData.MessageData, int> callbackFunc)
        {
            m_msgCBMutex.WaitOne();
            if (m_vpnMsgCBs.ContainsKey(type))
            {
                try
                {
                    m_vpnMsgCBs[type].Add(callbackFunc);
                }
                catch (Exception)
                {
                    // This is logged when List.Add throws. Because the mutex is taken and released
                    // outside the try, the release still runs after the catch.
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEUnknown,
                        String.Format("Add callback failed, type:{0},callback:{1}", type, callbackFunc.ToString()));
                }
            }
            m_msgCBMutex.ReleaseMutex();
        }

        /// <summary>
        /// List.Remove deletes only the first matching entry. Delegates match when they wrap the
        /// same method and target, so a new lambda with the same body will not remove an earlier
        /// one.
        /// </summary>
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
        /// Returns true only when the type has a list with at least one handler; registering and
        /// then removing every handler makes it false again.
        /// </summary>
        public bool FindMessageCallBack(MessageCallBackData.MessageResponseType type)
        {
            bool isexist = false;

            m_msgCBMutex.WaitOne();
            if (m_vpnMsgCBs.ContainsKey(type) && m_vpnMsgCBs[type].Count > 0)
            {
                isexist = true;
            }
            m_msgCBMutex.ReleaseMutex();

            return isexist;
        }

        private static void NotifyFormCallBackFunc(MessageCallBackData.MessageData response)
        {
            // Handlers run on the pipe callback thread while m_msgCBMutex is held. A handler that
            // adds or removes handlers for the type being dispatched changes the list from the next
            // reply on. Handlers for other types can block on this mutex until dispatch finishes.
            m_msgCBMutex.WaitOne();
            try
            {
                if (m_vpnMsgCBs.ContainsKey(response.m_responseType))
                {
                    // Iterating over a copy keeps a handler that adds or removes handlers for this
                    // same type from changing the list being enumerated, which would make foreach
                    // throw InvalidOperationException.
                    foreach (Func<MessageCallBackData.MessageData, int> func in new List<Func<MessageCallBackData.MessageData, int>>(m_vpnMsgCBs[response.m_responseType]))
                    {
                        // Each handler's int result is ignored. If a handler throws, the remaining
                        // handlers for this reply are skipped, the exception leaves this method,
                        // and the finally block still releases the mutex.
                        func(response);
                    }
                }
            }
            finally
            {
                m_msgCBMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Holding m_sendMessageMutex keeps concurrent callers from interleaving writes on the
        /// pipe. The timeout is passed straight to Pipe.VpnSendMessageOnPipe, whose result is
        /// returned.
        /// </summary>
        public bool SendJsonStr(string JSON, MessageCallBackData.MessageType msgType, int timeout)
        {
            bool ret = false;
            m_sendMessageMutex.WaitOne();
            ret = Pipe.VpnSendMessageOnPipe(JSON, msgType, timeout);
            m_sendMessageMutex.ReleaseMutex();
            return ret;
        }

        /// <summary>
        /// Unpacks a full profile into the field-by-field overload; isAgain comes from the caller,
        /// not from the profile.
        /// </summary>
        public VpnMessage GenerateConnectMsg(vpnFullProfiles profile, int isAgain)
        {
            return GenerateConnectMsg(profile.id, profile.owner, profile.name, profile.hostname, profile.userName, profile.password, profile.domain, profile.authType, profile.vpnProto, profile.clientCert, profile.serverCert, profile.isDefault, profile.isAlwaysOn, isAgain);
        }

        /// <summary>
        /// Builds the connect request's data object with the credentials, certificate choices and
        /// flags, then wraps it with the connect action string.
        /// </summary>
        public VpnMessage GenerateConnectMsg(string id, string owner, string profileName, string hostName, string userName, string passWord, string domain, string authType, string vpnProto, string clientCert, string serverCert, int isDefualt, int isAlwaysOn, int isAgain)
        {
            JObject dataContent = new JObject();

            dataContent.Add("id", id);

            string OwnerName = owner;
            // An owner of "AlwaysOnUser" or an empty string is replaced by the current Windows
            // account name. Any other owner is sent unchanged.
            if ("AlwaysOnUser" == owner || "" == owner)
                OwnerName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            dataContent.Add("owner", OwnerName);

            dataContent.Add("name", profileName);
            dataContent.Add("hostname", hostName);
            dataContent.Add("username", userName);
            dataContent.Add("password", passWord);
            dataContent.Add("domain", domain);
            dataContent.Add("authType", authType);

            // The localized Auto label is first turned into the English constant so that the
            // PROTOCOL_DIC lookup sees the English form. A value with no dictionary entry is sent
            // as given.
            if (vpnProto == Localization.Auto)
            {
                vpnProto = NetExtenderUtil.VPN_PROTOCOL_AUTO_ENG;
            }
            if (NetExtenderUtil.PROTOCOL_DIC.ContainsKey(vpnProto))
            {
                vpnProto = NetExtenderUtil.PROTOCOL_DIC[vpnProto];
            }
            dataContent.Add("vpnProto", vpnProto);

            dataContent.Add("clientCert", clientCert);
            dataContent.Add("serverCert", serverCert);
            dataContent.Add("isDefault", isDefualt);
            dataContent.Add("isAlwaysOn", isAlwaysOn);
            // The net-logon status is read when the message is built, not when it is sent.
            dataContent.Add("isNetLogon", NetExtenderUtil.GetNetLogonStatus());

            dataContent.Add("isAgain", isAgain);

            dataContent.Add("noUpgrade", 0);  //Disable the auto update functionality, default not be disable.

            // The action string comes from MessageTypeToString; the dictionary indexer throws if
            // the connect type has no entry there.
            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.connect], dataContent), MessageCallBackData.MessageType.connect);
        }

        public VpnMessage GenerateServerCertAcceptMsg(string serverCert, bool accept)
        {
            // Maps true to "accept" and false to "reject", the two result strings the string
            // overload sends.
            return GenerateServerCertAcceptMsg(serverCert, accept ? "accept" : "reject");
        }

        public VpnMessage GenerateServerCertAcceptMsg(string serverCert, string result)
        {
            JObject dataContent = new JObject();

            dataContent.Add("serverCert", serverCert);
            dataContent.Add("result", result);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.verifyServerCertificate], dataContent), MessageCallBackData.MessageType.verifyServerCertificate);
        }

        public VpnMessage GenerateOtpBindMsg()
        {
            // otpBind carries no data object, only the envelope fields.
            return GenerateCommonMsg(MessageCallBackData.MessageType.otpBind); 
        }

        public VpnMessage GenerateOtpMethodMsg(MessageCallBackData.OtpType otpSelect)
        {
            // Converts the enum choice to its wire string through OtpTypeToString before building
            // the message.
            return GenerateOtpMethodMsg(MessageCallBackData.OtpTypeToString[otpSelect]);
        }

        public VpnMessage GenerateOtpMethodMsg(string otpSelect)
        {
            JObject dataContent = new JObject();

            dataContent.Add("otpSelect", otpSelect);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.otpMethod], dataContent), MessageCallBackData.MessageType.otpMethod);
        }

        /// <summary>
        /// Sends the unlock code under the key "code" with the aovCode action.
        /// </summary>
        public VpnMessage GenerateAovUnlockCodeMsg(string aovCode)
        {
            JObject dataContent = new JObject();

            dataContent.Add("code", aovCode);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.aovCode], dataContent), MessageCallBackData.MessageType.aovCode);
        }

        public VpnMessage GenerateOtpCodeMsg(string otpCode)
        {
            JObject dataContent = new JObject();

            dataContent.Add("otpCode", otpCode);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.otpCode], dataContent), MessageCallBackData.MessageType.otpCode);
        }

        public VpnMessage GenerateTfaCodeMsg(string tfaCode)
        {
            JObject dataContent = new JObject();

            dataContent.Add("tfaCode", tfaCode);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.tfaCode], dataContent), MessageCallBackData.MessageType.tfaCode);
        }
        
        /// <summary>
        /// Forwards the certificate's name, issuer name and hash to the string overload.
        /// </summary>
        public VpnMessage GenerateClientCertificateMsg(vpnCertList cert)
        {
            return GenerateClientCertificateMsg(cert.certName, cert.issuerName, cert.hash);
        }

        public VpnMessage GenerateClientCertificateMsg(string certName, string issuerName, string hash)
        {
            JObject dataContent = new JObject();

            dataContent.Add("certName", certName);
            dataContent.Add("issuerName", issuerName);
            dataContent.Add("hash", hash);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.clientCertificate], dataContent), MessageCallBackData.MessageType.clientCertificate);
        }

        /// <summary>
        /// Uses the same clientCertificate action as the certificate selection message; the two
        /// differ only in their data fields, hash with PIN here versus name, issuer and hash there.
        /// </summary>
        public VpnMessage GenerateClientCertificatePINMsg(string hash, string pin)
        {
            JObject dataContent = new JObject();

            dataContent.Add("hash", hash);
            dataContent.Add("PIN", pin);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.clientCertificate], dataContent), MessageCallBackData.MessageType.clientCertificate);
        }

        /// <summary>
        /// Both passwords go inside the signed content as given; nothing is hashed or masked before
        /// sending.
        /// </summary>
        public VpnMessage GenerateChangePasswordMsg(string oldPassword, string newPassword)
        {
            JObject dataContent = new JObject();

            dataContent.Add("oldPassword", oldPassword);
            dataContent.Add("newPassword", newPassword);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.changePassword], dataContent), MessageCallBackData.MessageType.changePassword);
        }

        /// <summary>
        /// Maps true to "accept" and false to "reject" for the PDARegister field.
        /// </summary>
        public VpnMessage GeneratePdaRegisterMsg(bool accept)
        {
            return GeneratePdaRegisterMsg(accept ? "accept" : "reject");
        }

        public VpnMessage GeneratePdaRegisterMsg(string result)
        {
            JObject dataContent = new JObject();

            dataContent.Add("PDARegister", result);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.pdaRegister], dataContent), MessageCallBackData.MessageType.pdaRegister);
        }

        /// <summary>
        /// serverCert is included only when non-empty, so an omitted or empty certificate leaves
        /// the key out entirely. FormatProfileJsonData nests these fields under data.profile.
        /// </summary>
        public VpnMessage GenerateDetectProfileMsg(string owner, string hostname, string serverCert = "")
        {
            JObject dataContent = new JObject();

            dataContent.Add("owner", owner);
            dataContent.Add("hostname", hostname);
            if (!String.IsNullOrEmpty(serverCert))
            {
                dataContent.Add("serverCert", serverCert);
            }

            return new VpnMessage(FormatProfileJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.detectProfile], dataContent), MessageCallBackData.MessageType.detectProfile);
        }

        /// <summary>
        /// Same layout as detectProfile, plus the profile name; the optional serverCert follows the
        /// same non-empty rule.
        /// </summary>
        public VpnMessage GenerateNewProfileMsg(string owner, string name, string hostname, string serverCert = "")
        {
            JObject dataContent = new JObject();

            dataContent.Add("owner", owner);
            dataContent.Add("name", name);
            dataContent.Add("hostname", hostname);
            if (!String.IsNullOrEmpty(serverCert))
            {
                dataContent.Add("serverCert", serverCert);
            }

            return new VpnMessage(FormatProfileJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.newProfile], dataContent), MessageCallBackData.MessageType.newProfile);
        }
                
        /// <summary>
        /// Unpacks a profile into the field-by-field overload, including isGlobal and both
        /// certificate fields.
        /// </summary>
        public VpnMessage GenerateAddProfileMsg(vpnProfiles profile)
        {
            return GenerateAddProfileMsg(profile.id, profile.owner, profile.name, profile.hostname, profile.domain, profile.authType, profile.vpnProto, profile.isGlobal, profile.clientCert, profile.serverCert);
        }

        public VpnMessage GenerateAddProfileMsg(string id, string owner, string name, string hostname, string domain, string authTpye, string vpnProto, int isGlobal, string clientCert, string serverCert = "")
        {
            JObject dataContent = new JObject();

            dataContent.Add("id", id);
            dataContent.Add("owner", owner);
            dataContent.Add("name", name);
            dataContent.Add("hostname", hostname);
            // The localized "choose during login" label is replaced by its English constant so the
            // stored value does not depend on the GUI language; clientCert is normalized the same
            // way below.
            if (domain == NetExtenderUtil.CHOOSE_DURING_LOGIN)
            {
                domain = NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG;
            }
            dataContent.Add("domain", domain);
            dataContent.Add("authType", authTpye);
            // Protocol normalization matches the connect message: localized Auto goes to English
            // first, then PROTOCOL_DIC maps known names.
            if (vpnProto == Localization.Auto)
            {
                vpnProto = NetExtenderUtil.VPN_PROTOCOL_AUTO_ENG;
            }
            if (NetExtenderUtil.PROTOCOL_DIC.ContainsKey(vpnProto))
            {
                vpnProto = NetExtenderUtil.PROTOCOL_DIC[vpnProto];
            }
            dataContent.Add("vpnProto", vpnProto);
            if (clientCert == NetExtenderUtil.CHOOSE_DURING_LOGIN)
            {
                clientCert = NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG;
            }
            dataContent.Add("clientCert", clientCert);
            if (!String.IsNullOrEmpty(serverCert))
            {
                dataContent.Add("serverCert", serverCert);
            }
            dataContent.Add("isGlobal", isGlobal);

            // Nested under data.profile with the addProfile action.
            return new VpnMessage(FormatProfileJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.addProfile], dataContent), MessageCallBackData.MessageType.addProfile);
        }

        /// <summary>
        /// Unpacks a full profile into the field-by-field save overload.
        /// </summary>
        public VpnMessage GenerateSaveProfileMsg(vpnFullProfiles fullProfile)
        {
            return GenerateSaveProfileMsg(fullProfile.id, fullProfile.owner, fullProfile.name, fullProfile.hostname, fullProfile.domain, fullProfile.authType, fullProfile.vpnProto, fullProfile.isGlobal, fullProfile.clientCert, fullProfile.serverCert);
        }

        /// <summary>
        /// Mirrors GenerateAddProfileMsg field for field; only the action differs. Any change to
        /// one should be made in both so add and save send the same profile shape.
        /// </summary>
        public VpnMessage GenerateSaveProfileMsg(string id, string owner, string name, string hostname, string domain, string authTpye, string vpnProto, int isGlobal, string clientCert, string serverCert = "")
        {
            JObject dataContent = new JObject();

            dataContent.Add("id", id);
            dataContent.Add("owner", owner);
            dataContent.Add("name", name);
            dataContent.Add("hostname", hostname);
            if (domain == NetExtenderUtil.CHOOSE_DURING_LOGIN)
            {
                domain = NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG;
            }
            dataContent.Add("domain", domain);
            dataContent.Add("authType", authTpye);
            if (vpnProto == Localization.Auto)
            {
                vpnProto = NetExtenderUtil.VPN_PROTOCOL_AUTO_ENG;
            }
            if (NetExtenderUtil.PROTOCOL_DIC.ContainsKey(vpnProto))
            {
                vpnProto = NetExtenderUtil.PROTOCOL_DIC[vpnProto];
            }
            dataContent.Add("vpnProto", vpnProto);
            if (clientCert == NetExtenderUtil.CHOOSE_DURING_LOGIN)
            {
                clientCert = NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG;
            }
            dataContent.Add("clientCert", clientCert);
            if (!String.IsNullOrEmpty(serverCert))
            {
                dataContent.Add("serverCert", serverCert);
            }
            dataContent.Add("isGlobal", isGlobal);

            // Nested under data.profile with the saveProfile action.
            return new VpnMessage(FormatProfileJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.saveProfile], dataContent), MessageCallBackData.MessageType.saveProfile);
        }

        /// <summary>
        /// Uses FormatJsonData directly, so owner and id sit under data with no profile wrapper,
        /// unlike add and save.
        /// </summary>
        public VpnMessage GenerateDeleteProfileMsg(string owner, string id)
        {
            JObject dataContent = new JObject();

            dataContent.Add("owner", owner);
            dataContent.Add("id", id);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.deleteProfile], dataContent), MessageCallBackData.MessageType.deleteProfile);
        }
        

        /// <summary>
        /// Same flat owner and id layout as delete, with the setDefaultProfile action.
        /// </summary>
        public VpnMessage GenerateSetDefaultProfileMsg(string owner, string id)
        {
            JObject dataContent = new JObject();

            dataContent.Add("owner", owner);
            dataContent.Add("id", id);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.setDefaultProfile], dataContent), MessageCallBackData.MessageType.setDefaultProfile);
        }

        /// <summary>
        /// Sends only the owner; the reply is delivered later through the handlers registered for
        /// its response type.
        /// </summary>
        public VpnMessage GenerateListProfileMsg(string owner)
        {
            JObject dataContent = new JObject();

            dataContent.Add("owner", owner);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.listProfiles], dataContent), MessageCallBackData.MessageType.listProfiles);
        }

        /// <summary>
        /// Unpacks the session request into the field-by-field overload.
        /// </summary>
        public VpnMessage GenerateConnectWithSessionMsg(vpnConnectWithSession connect)
        {
            return GenerateConnectWithSessionMsg(connect.sessionID, connect.username, connect.hostname, connect.id, connect.name, connect.domain, connect.authType, connect.vpnProto, connect.serverCert, connect.clientCert, connect.owner, connect.isDefault, connect.saveProfile);
        }

        /// <summary>
        /// Unlike the profile messages, serverCert and clientCert are always included here, even
        /// when empty. Domain and clientCert get no "choose during login" translation; only
        /// vpnProto is normalized.
        /// </summary>
        public VpnMessage GenerateConnectWithSessionMsg(string sessionID, string username, string hostname, string id, string name, string domain, string authType, string vpnProto, string serverCert, string clientCert, string owner, int isDefault, int saveProfile)
        {
            JObject dataContent = new JObject();

            dataContent.Add("sessionID", sessionID);
            dataContent.Add("owner", owner);
            dataContent.Add("id", id);
            dataContent.Add("name", name);
            dataContent.Add("username", username);
            dataContent.Add("hostname", hostname);
            dataContent.Add("domain", domain);
            dataContent.Add("authType", authType);
            if (vpnProto == Localization.Auto)
            {
                vpnProto = NetExtenderUtil.VPN_PROTOCOL_AUTO_ENG;
            }
            if (NetExtenderUtil.PROTOCOL_DIC.ContainsKey(vpnProto))
            {
                vpnProto = NetExtenderUtil.PROTOCOL_DIC[vpnProto];
            }
            dataContent.Add("vpnProto", vpnProto);
            dataContent.Add("serverCert", serverCert);
            dataContent.Add("clientCert", clientCert);
            dataContent.Add("isDefault", isDefault);
            dataContent.Add("saveProfile", saveProfile);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.connectWithSession], dataContent), MessageCallBackData.MessageType.connectWithSession);
        }

        /// <summary>
        /// Unpacks the proxy settings into the field-by-field overload.
        /// </summary>
        public VpnMessage GenerateProxyAuthenticateMsg(ProxyConfig proxy)
        {
            return GenerateProxyAuthenticateMsg(proxy.type, proxy.hostname, proxy.port, proxy.username, proxy.password, proxy.pacURL, proxy.bypassString, proxy.proxyFilePath);
        }
        /// <summary>
        /// Every field, including port, is sent as a string, exactly as given.
        /// </summary>
        public VpnMessage GenerateProxyAuthenticateMsg(string type, string hostname, string port, string username, string password, string pacURL, string byPassString, string proxyFilePath)
        {
            JObject dataContent = new JObject();

            dataContent.Add("type", type);
            dataContent.Add("hostname", hostname);
            dataContent.Add("port", port);
            dataContent.Add("username", username);
            dataContent.Add("password", password);
            dataContent.Add("pacURL", pacURL);
            dataContent.Add("byPassString", byPassString);
            dataContent.Add("proxyFilePath", proxyFilePath);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.proxyAuthenticate], dataContent), MessageCallBackData.MessageType.proxyAuthenticate);
        }

        /// <summary>
        /// Passes no data, so the envelope has no data key at all. Most parameterless requests
        /// below are built this way.
        /// </summary>
        public VpnMessage GenerateCommonMsg(MessageCallBackData.MessageType type)
        {
            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[type]), type);
        }


        public VpnMessage GenerateQueryStatusMsg()
        {
            return GenerateCommonMsg(MessageCallBackData.MessageType.queryStatus);
        }


        public VpnMessage GenerateQueryScriptMsg()
        {
            return GenerateCommonMsg(MessageCallBackData.MessageType.queryScript);
        }

        public VpnMessage GenerateQueryLogsMsg()
        {
            return GenerateCommonMsg(MessageCallBackData.MessageType.queryLogs);
        }

        /// <summary>
        /// Sends the export path and the GUI log text together with the exportLogs action.
        /// </summary>
        public VpnMessage GenerateExportLogsMsg(string path, string guiLog)
        {
            JObject dataContent = new JObject();

            dataContent.Add("path", path);
            dataContent.Add("guiLog",guiLog);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.exportLogs], dataContent), MessageCallBackData.MessageType.exportLogs);
        }

        public VpnMessage GenerateClearLogsMsg()
        {
            return GenerateCommonMsg(MessageCallBackData.MessageType.clearLogs);
        }

        public VpnMessage GenerateQueryConnectionInfoMsg()
        {
            return GenerateCommonMsg(MessageCallBackData.MessageType.queryConnInfo);
        }

        public VpnMessage GenerateDisconnectMsg()
        {
            return GenerateCommonMsg(MessageCallBackData.MessageType.disconnect);
        }

        public VpnMessage GenerateCancelMsg()
        {
            return GenerateCommonMsg(MessageCallBackData.MessageType.cancel);
        }

        /// <summary>
        /// Sends the culture string with the queryVersion action.
        /// </summary>
        public VpnMessage GenerateQueryVersionMsg(string culture)
        {
            JObject dataContent = new JObject();

            dataContent.Add("culture", culture);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.queryVersion], dataContent), MessageCallBackData.MessageType.queryVersion);
        }
        //Packet Capture begin
        public VpnMessage GenerateStartPacketCaptureMsg(string enable)
        {
            // The enable argument is sent as a string under the key enableCache.
            JObject dataContent = new JObject();
            dataContent.Add("enableCache", enable);
            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.startPacketCapture], dataContent), MessageCallBackData.MessageType.startPacketCapture);
        }

        public VpnMessage GenerateStopPacketCaptureMsg()
        {
            return GenerateCommonMsg(MessageCallBackData.MessageType.stopPacketCapture);
        }

        public VpnMessage GenerateClearPacketCaptureMsg()
        {
            return GenerateCommonMsg(MessageCallBackData.MessageType.clearCapturedPacket);
        }

        public VpnMessage GenerateCheckPacketCaptureMsg()
        {
            return GenerateCommonMsg(MessageCallBackData.MessageType.checkCapturedPacket);
        }
        //Packet Capture end

        //Properties begin
        public VpnMessage GenerateQueryPropertiesMsg()
        {
            return GenerateCommonMsg(MessageCallBackData.MessageType.queryProperties);
        }

        /// <summary>
        /// The property payload is sent as one string value, not as a nested JSON object.
        /// </summary>
        public VpnMessage GenerateSavePropertiesMsg(string property)
        {
            JObject dataContent = new JObject();

            dataContent.Add("property", property);

            return new VpnMessage(FormatJsonData(MessageCallBackData.MessageTypeToString[MessageCallBackData.MessageType.saveProperties], dataContent), MessageCallBackData.MessageType.saveProperties);
        }
        //Properties end

        public static string ToHex(byte[] bytes)
        {
            // Writes each byte as two lowercase hex digits, so the output is twice the input
            // length. For example, {0x0A, 0xFF} becomes "0aff", and an empty array gives an empty
            // string.
            StringBuilder result = new StringBuilder(bytes.Length * 2);

            foreach (byte b in bytes)
                result.Append(b.ToString("x2"));

            return result.ToString();
        }

        public static string HmacSha1(string message)
        {
            // Keys HMAC-SHA1 with NECommonUtil.presharedkey and hashes the message's UTF-8 bytes.
            // The 20-byte digest becomes 40 hex characters, and the using block disposes the HMAC
            // object.
            using (var hmac = new System.Security.Cryptography.HMACSHA1(NECommonUtil.presharedkey))
            {
                return ToHex(hmac.ComputeHash(Encoding.UTF8.GetBytes(message)));
            }
        }


        /// <summary>
        /// Builds the envelope {"content":{"action","source","data"?,"timeStamp"},"signature"}.
        /// data is omitted when null, and the signature covers only content.
        /// </summary>
        public string FormatJsonData(string action, JObject data = null)
        {
            JObject contentJson = new JObject();

            contentJson.Add("action", action);
            // Stamps the request with this client's pipe name as its source.
            contentJson.Add("source", Pipe.GetPipeName());

            if (data != null)
            {
                contentJson.Add("data", data);
            }

            // Whole seconds since the Unix epoch in UTC, stored as a decimal string rather than a
            // JSON number.
            long unixTimeStamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            contentJson.Add("timeStamp", unixTimeStamp.ToString());

            JObject messageJson = new JObject();
            messageJson.Add("content", contentJson);

            // The signature is computed over the compact serialization of content, not over the
            // indented text returned below. A receiver checking it must hash content serialized
            // the same compact way with the same key order.
            string signature = HmacSha1(contentJson.ToString(Newtonsoft.Json.Formatting.None));
            messageJson.Add("signature", signature);

            // Returns the default indented serialization; the indentation does not affect the
            // signature, which was already computed.
            return messageJson.ToString();
        }

        /// <summary>
        /// Nests the given fields under a "profile" key, so they end up at data.profile in the
        /// envelope.
        /// </summary>
        public string FormatProfileJsonData(string action, JObject data)
        {
            JObject dataContent = new JObject();

            dataContent.Add("profile", data);

            return FormatJsonData(action, dataContent);
        }
    }
}
