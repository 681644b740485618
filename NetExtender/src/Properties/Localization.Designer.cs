namespace NetExtender.Properties
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Localization
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Localization()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NetExtender.Properties.Localization", typeof(Localization).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string About
        {
            get
            {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }

        internal static string AboutTipMessage
        {
            get
            {
                return ResourceManager.GetString("AboutTipMessage", resourceCulture);
            }
        }

        internal static string AboutTitle
        {
            get
            {
                return ResourceManager.GetString("AboutTitle", resourceCulture);
            }
        }

        internal static string Accept
        {
            get
            {
                return ResourceManager.GetString("Accept", resourceCulture);
            }
        }

        internal static string AddConnection
        {
            get
            {
                return ResourceManager.GetString("AddConnection", resourceCulture);
            }
        }

        internal static string Address
        {
            get
            {
                return ResourceManager.GetString("Address", resourceCulture);
            }
        }

        internal static string Alert
        {
            get
            {
                return ResourceManager.GetString("Alert", resourceCulture);
            }
        }

        internal static string AllowConnectBeforeLogin
        {
            get
            {
                return ResourceManager.GetString("AllowConnectBeforeLogin", resourceCulture);
            }
        }

        internal static string App
        {
            get
            {
                return ResourceManager.GetString("App", resourceCulture);
            }
        }

        internal static string AppBindTips
        {
            get
            {
                return ResourceManager.GetString("AppBindTips", resourceCulture);
            }
        }

        internal static string AppBindTipsPreLogon
        {
            get
            {
                return ResourceManager.GetString("AppBindTipsPreLogon", resourceCulture);
            }
        }

        internal static string ApplicationError
        {
            get
            {
                return ResourceManager.GetString("ApplicationError", resourceCulture);
            }
        }

        internal static string AttemptDomainLogonScript
        {
            get
            {
                return ResourceManager.GetString("AttemptDomainLogonScript", resourceCulture);
            }
        }

        internal static string Authenticating
        {
            get
            {
                return ResourceManager.GetString("Authenticating", resourceCulture);
            }
        }

        internal static string Auto
        {
            get
            {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }

        internal static string AutomaticallyConnect
        {
            get
            {
                return ResourceManager.GetString("AutomaticallyConnect", resourceCulture);
            }
        }

        internal static string AutomaticallyStart
        {
            get
            {
                return ResourceManager.GetString("AutomaticallyStart", resourceCulture);
            }
        }

        internal static string BackupCode
        {
            get
            {
                return ResourceManager.GetString("BackupCode", resourceCulture);
            }
        }

        internal static string BypassProxy
        {
            get
            {
                return ResourceManager.GetString("BypassProxy", resourceCulture);
            }
        }

        internal static string Byte
        {
            get
            {
                return ResourceManager.GetString("Byte", resourceCulture);
            }
        }

        internal static string Cancel
        {
            get
            {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }

        internal static string Cancelling
        {
            get
            {
                return ResourceManager.GetString("Cancelling", resourceCulture);
            }
        }

        internal static string CannotFindCertificate
        {
            get
            {
                return ResourceManager.GetString("CannotFindCertificate", resourceCulture);
            }
        }

        internal static string CannotRegister
        {
            get
            {
                return ResourceManager.GetString("CannotRegister", resourceCulture);
            }
        }

        internal static string CapturingthePacket
        {
            get
            {
                return ResourceManager.GetString("CapturingthePacket", resourceCulture);
            }
        }

        internal static string Certificate
        {
            get
            {
                return ResourceManager.GetString("Certificate", resourceCulture);
            }
        }

        internal static string CertificatePINInfo
        {
            get
            {
                return ResourceManager.GetString("CertificatePINInfo", resourceCulture);
            }
        }

        internal static string CertificatePINTitle
        {
            get
            {
                return ResourceManager.GetString("CertificatePINTitle", resourceCulture);
            }
        }

        internal static string ChangePasswordNow
        {
            get
            {
                return ResourceManager.GetString("ChangePasswordNow", resourceCulture);
            }
        }

        internal static string ChangePasswordSucceed
        {
            get
            {
                return ResourceManager.GetString("ChangePasswordSucceed", resourceCulture);
            }
        }

        internal static string ChangesSaved
        {
            get
            {
                return ResourceManager.GetString("ChangesSaved", resourceCulture);
            }
        }

        internal static string ChooseDuringLogin
        {
            get
            {
                return ResourceManager.GetString("ChooseDuringLogin", resourceCulture);
            }
        }

        internal static string CleaLogsTipMessage
        {
            get
            {
                return ResourceManager.GetString("CleaLogsTipMessage", resourceCulture);
            }
        }

        internal static string ClearCapturedPackets
        {
            get
            {
                return ResourceManager.GetString("ClearCapturedPackets", resourceCulture);
            }
        }

        internal static string Clearing
        {
            get
            {
                return ResourceManager.GetString("Clearing", resourceCulture);
            }
        }

        internal static string ClearLogs
        {
            get
            {
                return ResourceManager.GetString("ClearLogs", resourceCulture);
            }
        }

        internal static string ClearLogsDoubleCheck
        {
            get
            {
                return ResourceManager.GetString("ClearLogsDoubleCheck", resourceCulture);
            }
        }

        internal static string ClearWhenExit
        {
            get
            {
                return ResourceManager.GetString("ClearWhenExit", resourceCulture);
            }
        }

        internal static string ClientCertificate
        {
            get
            {
                return ResourceManager.GetString("ClientCertificate", resourceCulture);
            }
        }

        internal static string ClientIP
        {
            get
            {
                return ResourceManager.GetString("ClientIP", resourceCulture);
            }
        }

        internal static string ClientIPv6
        {
            get
            {
                return ResourceManager.GetString("ClientIPv6", resourceCulture);
            }
        }

        internal static string ConfigurationProxy
        {
            get
            {
                return ResourceManager.GetString("ConfigurationProxy", resourceCulture);
            }
        }

        internal static string Confirmation
        {
            get
            {
                return ResourceManager.GetString("Confirmation", resourceCulture);
            }
        }

        internal static string ConfirmPIN
        {
            get
            {
                return ResourceManager.GetString("ConfirmPIN", resourceCulture);
            }
        }

        internal static string Connect
        {
            get
            {
                return ResourceManager.GetString("Connect", resourceCulture);
            }
        }

        internal static string ConnectAgain
        {
            get
            {
                return ResourceManager.GetString("ConnectAgain", resourceCulture);
            }
        }

        internal static string ConnectAutoWithDefault
        {
            get
            {
                return ResourceManager.GetString("ConnectAutoWithDefault", resourceCulture);
            }
        }

        internal static string Connected
        {
            get
            {
                return ResourceManager.GetString("Connected", resourceCulture);
            }
        }

        internal static string ConnectedWithTunnelAll
        {
            get
            {
                return ResourceManager.GetString("ConnectedWithTunnelAll", resourceCulture);
            }
        }

        internal static string Connecting
        {
            get
            {
                return ResourceManager.GetString("Connecting", resourceCulture);
            }
        }

        internal static string Connection
        {
            get
            {
                return ResourceManager.GetString("Connection", resourceCulture);
            }
        }

        internal static string ConnectionScript
        {
            get
            {
                return ResourceManager.GetString("ConnectionScript", resourceCulture);
            }
        }

        internal static string ConnectionScriptTitle
        {
            get
            {
                return ResourceManager.GetString("ConnectionScriptTitle", resourceCulture);
            }
        }

        internal static string ConnectionTitle
        {
            get
            {
                return ResourceManager.GetString("ConnectionTitle", resourceCulture);
            }
        }

        internal static string ConnectPanel
        {
            get
            {
                return ResourceManager.GetString("ConnectPanel", resourceCulture);
            }
        }

        internal static string ConnectSettings
        {
            get
            {
                return ResourceManager.GetString("ConnectSettings", resourceCulture);
            }
        }

        internal static string ConnectSettingsTitle
        {
            get
            {
                return ResourceManager.GetString("ConnectSettingsTitle", resourceCulture);
            }
        }

        internal static string ConnectTipMessage
        {
            get
            {
                return ResourceManager.GetString("ConnectTipMessage", resourceCulture);
            }
        }

        internal static string ConnectTo
        {
            get
            {
                return ResourceManager.GetString("ConnectTo", resourceCulture);
            }
        }

        internal static string Continue
        {
            get
            {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }

        internal static string CreateBatchFailed
        {
            get
            {
                return ResourceManager.GetString("CreateBatchFailed", resourceCulture);
            }
        }

        internal static string Decline
        {
            get
            {
                return ResourceManager.GetString("Decline", resourceCulture);
            }
        }

        internal static string Delete
        {
            get
            {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        internal static string DeleteConnection
        {
            get
            {
                return ResourceManager.GetString("DeleteConnection", resourceCulture);
            }
        }

        internal static string Destination
        {
            get
            {
                return ResourceManager.GetString("Destination", resourceCulture);
            }
        }

        internal static string DetectProxy
        {
            get
            {
                return ResourceManager.GetString("DetectProxy", resourceCulture);
            }
        }

        internal static string Diagnostics
        {
            get
            {
                return ResourceManager.GetString("Diagnostics", resourceCulture);
            }
        }

        internal static string DiagnosticsTitle
        {
            get
            {
                return ResourceManager.GetString("DiagnosticsTitle", resourceCulture);
            }
        }

        internal static string DisableAutoUpgrade
        {
            get
            {
                return ResourceManager.GetString("DisableAutoUpgrade", resourceCulture);
            }
        }

        internal static string Disconnect
        {
            get
            {
                return ResourceManager.GetString("Disconnect", resourceCulture);
            }
        }

        internal static string Disconnected
        {
            get
            {
                return ResourceManager.GetString("Disconnected", resourceCulture);
            }
        }

        internal static string Disconnecting
        {
            get
            {
                return ResourceManager.GetString("Disconnecting", resourceCulture);
            }
        }

        internal static string DisplayNetExtender
        {
            get
            {
                return ResourceManager.GetString("DisplayNetExtender", resourceCulture);
            }
        }

        internal static string DNS
        {
            get
            {
                return ResourceManager.GetString("DNS", resourceCulture);
            }
        }

        internal static string DNSLookup
        {
            get
            {
                return ResourceManager.GetString("DNSLookup", resourceCulture);
            }
        }

        internal static string DnsServers
        {
            get
            {
                return ResourceManager.GetString("DnsServers", resourceCulture);
            }
        }

        internal static string DnsSuffix
        {
            get
            {
                return ResourceManager.GetString("DnsSuffix", resourceCulture);
            }
        }

        internal static string Domain
        {
            get
            {
                return ResourceManager.GetString("Domain", resourceCulture);
            }
        }

        internal static string EditConnectedBatchFile
        {
            get
            {
                return ResourceManager.GetString("EditConnectedBatchFile", resourceCulture);
            }
        }

        internal static string EditConnection
        {
            get
            {
                return ResourceManager.GetString("EditConnection", resourceCulture);
            }
        }

        internal static string EditDisconnectedBatchFile
        {
            get
            {
                return ResourceManager.GetString("EditDisconnectedBatchFile", resourceCulture);
            }
        }

        internal static string Email
        {
            get
            {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }

        internal static string EnableCaptureCache
        {
            get
            {
                return ResourceManager.GetString("EnableCaptureCache", resourceCulture);
            }
        }

        internal static string EnableDebugLog
        {
            get
            {
                return ResourceManager.GetString("EnableDebugLog", resourceCulture);
            }
        }

        internal static string EnableDefaultBrowser
        {
            get
            {
                return ResourceManager.GetString("EnableDefaultBrowser", resourceCulture);
            }
        }

        internal static string EnablePacketCapture
        {
            get
            {
                return ResourceManager.GetString("EnablePacketCapture", resourceCulture);
            }
        }

        internal static string EnableProxy
        {
            get
            {
                return ResourceManager.GetString("EnableProxy", resourceCulture);
            }
        }

        internal static string Enter
        {
            get
            {
                return ResourceManager.GetString("Enter", resourceCulture);
            }
        }

        internal static string EventViewer
        {
            get
            {
                return ResourceManager.GetString("EventViewer", resourceCulture);
            }
        }

        internal static string ExcludeLocalNetwork
        {
            get
            {
                return ResourceManager.GetString("ExcludeLocalNetwork", resourceCulture);
            }
        }

        internal static string ExecuteConnectedBatchFile
        {
            get
            {
                return ResourceManager.GetString("ExecuteConnectedBatchFile", resourceCulture);
            }
        }

        internal static string ExecuteDisconnectedBatchFile
        {
            get
            {
                return ResourceManager.GetString("ExecuteDisconnectedBatchFile", resourceCulture);
            }
        }

        internal static string ExitNetExtender
        {
            get
            {
                return ResourceManager.GetString("ExitNetExtender", resourceCulture);
            }
        }

        internal static string Exporting
        {
            get
            {
                return ResourceManager.GetString("Exporting", resourceCulture);
            }
        }

        internal static string ExportLogs
        {
            get
            {
                return ResourceManager.GetString("ExportLogs", resourceCulture);
            }
        }

        internal static string ExportLogsFailed
        {
            get
            {
                return ResourceManager.GetString("ExportLogsFailed", resourceCulture);
            }
        }

        internal static string FailedRequest
        {
            get
            {
                return ResourceManager.GetString("FailedRequest", resourceCulture);
            }
        }

        internal static string GByte
        {
            get
            {
                return ResourceManager.GetString("GByte", resourceCulture);
            }
        }

        internal static string GetSysProxy
        {
            get
            {
                return ResourceManager.GetString("GetSysProxy", resourceCulture);
            }
        }

        internal static string HideConsoleWindow
        {
            get
            {
                return ResourceManager.GetString("HideConsoleWindow", resourceCulture);
            }
        }

        internal static string HideWindow
        {
            get
            {
                return ResourceManager.GetString("HideWindow", resourceCulture);
            }
        }

        internal static string HostIPAdderss
        {
            get
            {
                return ResourceManager.GetString("HostIPAdderss", resourceCulture);
            }
        }

        internal static string InputInfo
        {
            get
            {
                return ResourceManager.GetString("InputInfo", resourceCulture);
            }
        }

        internal static string IntegrityCheck
        {
            get
            {
                return ResourceManager.GetString("IntegrityCheck", resourceCulture);
            }
        }

        internal static string InvalidPasscode
        {
            get
            {
                return ResourceManager.GetString("InvalidPasscode", resourceCulture);
            }
        }

        internal static string InvalidURI
        {
            get
            {
                return ResourceManager.GetString("InvalidURI", resourceCulture);
            }
        }

        internal static string IPconfig
        {
            get
            {
                return ResourceManager.GetString("IPconfig", resourceCulture);
            }
        }

        internal static string iPerf
        {
            get
            {
                return ResourceManager.GetString("iPerf", resourceCulture);
            }
        }

        internal static string IperfNotify
        {
            get
            {
                return ResourceManager.GetString("IperfNotify", resourceCulture);
            }
        }

        internal static string iPerfRestart
        {
            get
            {
                return ResourceManager.GetString("iPerfRestart", resourceCulture);
            }
        }

        internal static string IPV4
        {
            get
            {
                return ResourceManager.GetString("IPV4", resourceCulture);
            }
        }

        internal static string Ipv4Routes
        {
            get
            {
                return ResourceManager.GetString("Ipv4Routes", resourceCulture);
            }
        }

        internal static string IPV6
        {
            get
            {
                return ResourceManager.GetString("IPV6", resourceCulture);
            }
        }

        internal static string Ipv6Routes
        {
            get
            {
                return ResourceManager.GetString("Ipv6Routes", resourceCulture);
            }
        }

        internal static string KByte
        {
            get
            {
                return ResourceManager.GetString("KByte", resourceCulture);
            }
        }

        internal static string Load
        {
            get
            {
                return ResourceManager.GetString("Load", resourceCulture);
            }
        }

        internal static string Loading
        {
            get
            {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }

        internal static string LoginToComputer
        {
            get
            {
                return ResourceManager.GetString("LoginToComputer", resourceCulture);
            }
        }

        internal static string Logout
        {
            get
            {
                return ResourceManager.GetString("Logout", resourceCulture);
            }
        }

        internal static string Logs
        {
            get
            {
                return ResourceManager.GetString("Logs", resourceCulture);
            }
        }

        internal static string LogSaveToDir
        {
            get
            {
                return ResourceManager.GetString("LogSaveToDir", resourceCulture);
            }
        }

        internal static string LogsTipMessage1
        {
            get
            {
                return ResourceManager.GetString("LogsTipMessage1", resourceCulture);
            }
        }

        internal static string LogsTitle
        {
            get
            {
                return ResourceManager.GetString("LogsTitle", resourceCulture);
            }
        }

        internal static string LogstTipMessage2
        {
            get
            {
                return ResourceManager.GetString("LogstTipMessage2", resourceCulture);
            }
        }

        internal static string MByte
        {
            get
            {
                return ResourceManager.GetString("MByte", resourceCulture);
            }
        }

        internal static string MinimizeWhenClosed
        {
            get
            {
                return ResourceManager.GetString("MinimizeWhenClosed", resourceCulture);
            }
        }

        internal static string MinimizeWhenConnected
        {
            get
            {
                return ResourceManager.GetString("MinimizeWhenConnected", resourceCulture);
            }
        }

        internal static string More
        {
            get
            {
                return ResourceManager.GetString("More", resourceCulture);
            }
        }

        internal static string Name
        {
            get
            {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        internal static string Netmask
        {
            get
            {
                return ResourceManager.GetString("Netmask", resourceCulture);
            }
        }

        internal static string NewPassword
        {
            get
            {
                return ResourceManager.GetString("NewPassword", resourceCulture);
            }
        }

        internal static string Next
        {
            get
            {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }

        internal static string NotConfigured
        {
            get
            {
                return ResourceManager.GetString("NotConfigured", resourceCulture);
            }
        }

        internal static string OK
        {
            get
            {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }

        internal static string OldPassword
        {
            get
            {
                return ResourceManager.GetString("OldPassword", resourceCulture);
            }
        }

        internal static string OldPasswordNull
        {
            get
            {
                return ResourceManager.GetString("OldPasswordNull", resourceCulture);
            }
        }

        internal static string OneTimePasscode
        {
            get
            {
                return ResourceManager.GetString("OneTimePasscode", resourceCulture);
            }
        }

        internal static string OpenFileFailed
        {
            get
            {
                return ResourceManager.GetString("OpenFileFailed", resourceCulture);
            }
        }

        internal static string OpenPathFailed
        {
            get
            {
                return ResourceManager.GetString("OpenPathFailed", resourceCulture);
            }
        }

        internal static string OpenUrlFailed
        {
            get
            {
                return ResourceManager.GetString("OpenUrlFailed", resourceCulture);
            }
        }

        internal static string OverrideByServer
        {
            get
            {
                return ResourceManager.GetString("OverrideByServer", resourceCulture);
            }
        }

        internal static string PacketCapture
        {
            get
            {
                return ResourceManager.GetString("PacketCapture", resourceCulture);
            }
        }

        internal static string PacketCaptureOff
        {
            get
            {
                return ResourceManager.GetString("PacketCaptureOff", resourceCulture);
            }
        }

        internal static string PacketCaptureTitle
        {
            get
            {
                return ResourceManager.GetString("PacketCaptureTitle", resourceCulture);
            }
        }

        internal static string PacketsCaptured
        {
            get
            {
                return ResourceManager.GetString("PacketsCaptured", resourceCulture);
            }
        }

        internal static string Passcode
        {
            get
            {
                return ResourceManager.GetString("Passcode", resourceCulture);
            }
        }

        internal static string PasscodeTip
        {
            get
            {
                return ResourceManager.GetString("PasscodeTip", resourceCulture);
            }
        }

        internal static string Password
        {
            get
            {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }

        internal static string PasswordDifferent
        {
            get
            {
                return ResourceManager.GetString("PasswordDifferent", resourceCulture);
            }
        }

        internal static string PasswordExpireTip
        {
            get
            {
                return ResourceManager.GetString("PasswordExpireTip", resourceCulture);
            }
        }

        internal static string PIN
        {
            get
            {
                return ResourceManager.GetString("PIN", resourceCulture);
            }
        }

        internal static string PINDifferent
        {
            get
            {
                return ResourceManager.GetString("PINDifferent", resourceCulture);
            }
        }

        internal static string Ping
        {
            get
            {
                return ResourceManager.GetString("Ping", resourceCulture);
            }
        }

        internal static string PINNull
        {
            get
            {
                return ResourceManager.GetString("PINNull", resourceCulture);
            }
        }

        internal static string PipeFailed
        {
            get
            {
                return ResourceManager.GetString("PipeFailed", resourceCulture);
            }
        }

        internal static string Port
        {
            get
            {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }

        internal static string PortInvalid
        {
            get
            {
                return ResourceManager.GetString("PortInvalid", resourceCulture);
            }
        }

        internal static string PortRequire
        {
            get
            {
                return ResourceManager.GetString("PortRequire", resourceCulture);
            }
        }

        internal static string Prefix
        {
            get
            {
                return ResourceManager.GetString("Prefix", resourceCulture);
            }
        }

        internal static string PreLogon
        {
            get
            {
                return ResourceManager.GetString("PreLogon", resourceCulture);
            }
        }

        internal static string Properties
        {
            get
            {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }

        internal static string Protocol
        {
            get
            {
                return ResourceManager.GetString("Protocol", resourceCulture);
            }
        }

        internal static string Proxy
        {
            get
            {
                return ResourceManager.GetString("Proxy", resourceCulture);
            }
        }

        internal static string ProxyAuthenticateNull
        {
            get
            {
                return ResourceManager.GetString("ProxyAuthenticateNull", resourceCulture);
            }
        }

        internal static string ProxyInputInfo
        {
            get
            {
                return ResourceManager.GetString("ProxyInputInfo", resourceCulture);
            }
        }

        internal static string ProxyPasswordTitle
        {
            get
            {
                return ResourceManager.GetString("ProxyPasswordTitle", resourceCulture);
            }
        }

        internal static string ProxyTitle
        {
            get
            {
                return ResourceManager.GetString("ProxyTitle", resourceCulture);
            }
        }

        internal static string QrTips
        {
            get
            {
                return ResourceManager.GetString("QrTips", resourceCulture);
            }
        }

        internal static string Querying
        {
            get
            {
                return ResourceManager.GetString("Querying", resourceCulture);
            }
        }

        internal static string Received
        {
            get
            {
                return ResourceManager.GetString("Received", resourceCulture);
            }
        }

        internal static string Reconnecting
        {
            get
            {
                return ResourceManager.GetString("Reconnecting", resourceCulture);
            }
        }

        internal static string Refresh
        {
            get
            {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }

        internal static string RequestClientCertificate
        {
            get
            {
                return ResourceManager.GetString("RequestClientCertificate", resourceCulture);
            }
        }

        internal static string ResetPassword
        {
            get
            {
                return ResourceManager.GetString("ResetPassword", resourceCulture);
            }
        }

        internal static string ResetYourPassword
        {
            get
            {
                return ResourceManager.GetString("ResetYourPassword", resourceCulture);
            }
        }

        internal static string Routes
        {
            get
            {
                return ResourceManager.GetString("Routes", resourceCulture);
            }
        }

        internal static string RoutesTitle
        {
            get
            {
                return ResourceManager.GetString("RoutesTitle", resourceCulture);
            }
        }

        internal static string SAMLAuthentication
        {
            get
            {
                return ResourceManager.GetString("SAMLAuthentication", resourceCulture);
            }
        }

        internal static string SamlLogin
        {
            get
            {
                return ResourceManager.GetString("SamlLogin", resourceCulture);
            }
        }

        internal static string Save
        {
            get
            {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }

        internal static string SaveCapturedPackets
        {
            get
            {
                return ResourceManager.GetString("SaveCapturedPackets", resourceCulture);
            }
        }

        internal static string SavePacketCapture
        {
            get
            {
                return ResourceManager.GetString("SavePacketCapture", resourceCulture);
            }
        }

        internal static string ScratchCode
        {
            get
            {
                return ResourceManager.GetString("ScratchCode", resourceCulture);
            }
        }

        internal static string ScratchCodePreLogon
        {
            get
            {
                return ResourceManager.GetString("ScratchCodePreLogon", resourceCulture);
            }
        }

        internal static string Sec
        {
            get
            {
                return ResourceManager.GetString("Sec", resourceCulture);
            }
        }

        internal static string SecurityAlert
        {
            get
            {
                return ResourceManager.GetString("SecurityAlert", resourceCulture);
            }
        }

        internal static string SelectConnection
        {
            get
            {
                return ResourceManager.GetString("SelectConnection", resourceCulture);
            }
        }

        internal static string Sent
        {
            get
            {
                return ResourceManager.GetString("Sent", resourceCulture);
            }
        }

        internal static string Server
        {
            get
            {
                return ResourceManager.GetString("Server", resourceCulture);
            }
        }

        internal static string ServerCertificateTip1
        {
            get
            {
                return ResourceManager.GetString("ServerCertificateTip1", resourceCulture);
            }
        }

        internal static string ServerCertificateTip2
        {
            get
            {
                return ResourceManager.GetString("ServerCertificateTip2", resourceCulture);
            }
        }

        internal static string ServerRequire
        {
            get
            {
                return ResourceManager.GetString("ServerRequire", resourceCulture);
            }
        }

        internal static string ServerUnreachable
        {
            get
            {
                return ResourceManager.GetString("ServerUnreachable", resourceCulture);
            }
        }

        internal static string ServerUnreachableMsg
        {
            get
            {
                return ResourceManager.GetString("ServerUnreachableMsg", resourceCulture);
            }
        }

        internal static string ServiceNotResponse
        {
            get
            {
                return ResourceManager.GetString("ServiceNotResponse", resourceCulture);
            }
        }

        internal static string ServiceNotRunning
        {
            get
            {
                return ResourceManager.GetString("ServiceNotRunning", resourceCulture);
            }
        }

        internal static string ServiceVersion
        {
            get
            {
                return ResourceManager.GetString("ServiceVersion", resourceCulture);
            }
        }

        internal static string Settings
        {
            get
            {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }

        internal static string SettingsTitle
        {
            get
            {
                return ResourceManager.GetString("SettingsTitle", resourceCulture);
            }
        }

        internal static string ShowWindow
        {
            get
            {
                return ResourceManager.GetString("ShowWindow", resourceCulture);
            }
        }

        internal static string SMS
        {
            get
            {
                return ResourceManager.GetString("SMS", resourceCulture);
            }
        }

        internal static string Start
        {
            get
            {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }

        internal static string StartBatchFailed
        {
            get
            {
                return ResourceManager.GetString("StartBatchFailed", resourceCulture);
            }
        }

        internal static string StartPacketCapture
        {
            get
            {
                return ResourceManager.GetString("StartPacketCapture", resourceCulture);
            }
        }

        internal static string StartupComputer
        {
            get
            {
                return ResourceManager.GetString("StartupComputer", resourceCulture);
            }
        }

        internal static string Status
        {
            get
            {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }

        internal static string StatusNoProfile
        {
            get
            {
                return ResourceManager.GetString("StatusNoProfile", resourceCulture);
            }
        }

        internal static string StatusTitle
        {
            get
            {
                return ResourceManager.GetString("StatusTitle", resourceCulture);
            }
        }

        internal static string Stop
        {
            get
            {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }

        internal static string StopPacketCapture
        {
            get
            {
                return ResourceManager.GetString("StopPacketCapture", resourceCulture);
            }
        }

        internal static string TByte
        {
            get
            {
                return ResourceManager.GetString("TByte", resourceCulture);
            }
        }

        internal static string TCPConnection
        {
            get
            {
                return ResourceManager.GetString("TCPConnection", resourceCulture);
            }
        }

        internal static string Throughput
        {
            get
            {
                return ResourceManager.GetString("Throughput", resourceCulture);
            }
        }

        internal static string Traceroute
        {
            get
            {
                return ResourceManager.GetString("Traceroute", resourceCulture);
            }
        }

        internal static string Trust
        {
            get
            {
                return ResourceManager.GetString("Trust", resourceCulture);
            }
        }

        internal static string TryingToCancel
        {
            get
            {
                return ResourceManager.GetString("TryingToCancel", resourceCulture);
            }
        }

        internal static string TunnelAllMode
        {
            get
            {
                return ResourceManager.GetString("TunnelAllMode", resourceCulture);
            }
        }

        internal static string TwoFactorTitle
        {
            get
            {
                return ResourceManager.GetString("TwoFactorTitle", resourceCulture);
            }
        }

        internal static string UnlockAov
        {
            get
            {
                return ResourceManager.GetString("UnlockAov", resourceCulture);
            }
        }

        internal static string UpgradeDownloading
        {
            get
            {
                return ResourceManager.GetString("UpgradeDownloading", resourceCulture);
            }
        }

        internal static string UseProxyServer
        {
            get
            {
                return ResourceManager.GetString("UseProxyServer", resourceCulture);
            }
        }

        internal static string Username
        {
            get
            {
                return ResourceManager.GetString("Username", resourceCulture);
            }
        }

        internal static string UsingNetExtender
        {
            get
            {
                return ResourceManager.GetString("UsingNetExtender", resourceCulture);
            }
        }

        internal static string ValidValue
        {
            get
            {
                return ResourceManager.GetString("ValidValue", resourceCulture);
            }
        }

        internal static string Version
        {
            get
            {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }

        internal static string ViewCapturedPackets
        {
            get
            {
                return ResourceManager.GetString("ViewCapturedPackets", resourceCulture);
            }
        }

        internal static string ViewCertificate
        {
            get
            {
                return ResourceManager.GetString("ViewCertificate", resourceCulture);
            }
        }

        internal static string ViewLogs
        {
            get
            {
                return ResourceManager.GetString("ViewLogs", resourceCulture);
            }
        }

        internal static string VisibleToAllUsers
        {
            get
            {
                return ResourceManager.GetString("VisibleToAllUsers", resourceCulture);
            }
        }

        internal static string WhenBecomesConnected
        {
            get
            {
                return ResourceManager.GetString("WhenBecomesConnected", resourceCulture);
            }
        }

        internal static string WhenBecomesDisconnected
        {
            get
            {
                return ResourceManager.GetString("WhenBecomesDisconnected", resourceCulture);
            }
        }

        internal static string WhenConnecttingToServer
        {
            get
            {
                return ResourceManager.GetString("WhenConnecttingToServer", resourceCulture);
            }
        }

        internal static string WhenUsingBrowser
        {
            get
            {
                return ResourceManager.GetString("WhenUsingBrowser", resourceCulture);
            }
        }

        internal static string WinsServers
        {
            get
            {
                return ResourceManager.GetString("WinsServers", resourceCulture);
            }
        }

        internal static string Yes
        {
            get
            {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
