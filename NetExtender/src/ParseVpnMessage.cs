/*
 * Turns JSON replies from the VPN service into typed objects in two stages. ParseJson reads the
 * outer object's status and its optional data member. It picks a
 * MessageCallBackData.MessageResponseType from the status table or from the data's type member,
 * and wraps the result in a MessageData with the raw text and the request type the caller
 * supplies; it returns null for text it cannot classify. ParseDataJson then takes such a
 * MessageData, deserializes its m_data string into the nested class its response type selects, and
 * casts it to the T the caller asks for. The nested classes are property bags whose names match
 * JSON members, and a few add constructors or clear and compare helpers for holding and resetting
 * state.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace NetExtender
{
    /// <summary>
    /// Has no instance state of its own. Both parsing methods read only the two private static
    /// tables, so any instance gives the same results for the same input.
    /// </summary>
    class ParseVpnMessage
    {
        /// <summary>
        /// Profile record as sent by the service. Json.NET fills it by matching property names to
        /// JSON members: as entries of listProfiles and setDefaultProfile lists, and as the single
        /// profile of a newProfile reply.
        /// </summary>
        public class vpnProfiles
        {
            public String id { get; set; }
            public String name { get; set; }
            public String hostname { get; set; }
            public String domain { get; set; }
            public String authType { get; set; }
            public String vpnProto { get; set; }
            public String serverCert { get; set; }
            public String clientCert { get; set; }
            public String owner { get; set; }
            /// <summary>
            /// These flag fields are int here, while vpnConnected declares its isAlwaysOn as a
            /// String.
            /// </summary>
            public int isDefault { get; set; }
            public int isAlwaysOn { get; set; }
            public int isGlobal { get; set; }
        }

        /// <summary>
        /// Service profile plus the credentials kept with it. It adds copy constructors, a clear
        /// reset and a value comparison, so one copy can be held while another is edited and the
        /// two compared.
        /// </summary>
        public class vpnFullProfiles : vpnProfiles
        {
            /// <summary>
            /// Builds a full profile from one parsed from the service. The source type has no
            /// credentials, so userName and password start as null until they are set.
            /// </summary>
            public vpnFullProfiles(vpnProfiles baseObject)
            {
                this.id = baseObject.id;
                this.name = baseObject.name;
                this.hostname = baseObject.hostname;
                this.domain = baseObject.domain;
                this.authType = baseObject.authType;
                this.vpnProto = baseObject.vpnProto;
                this.clientCert = baseObject.clientCert;
                this.serverCert = baseObject.serverCert;
                this.owner = baseObject.owner;
                this.isDefault = baseObject.isDefault;
                this.isAlwaysOn = baseObject.isAlwaysOn;
            }

            /// <summary>
            /// Leaves string properties null and ints 0. Call clear when empty strings are wanted
            /// instead, because ObjectEqual treats null and "" as different.
            /// </summary>
            public vpnFullProfiles()
            {

            }
            /// <summary>
            /// Copy constructor that also carries userName and password. Strings are immutable, so
            /// later edits to either object's copied fields do not show up in the other.
            /// </summary>
            public vpnFullProfiles(vpnFullProfiles baseObject)
            {
                this.id = baseObject.id;
                this.name = baseObject.name;
                this.hostname = baseObject.hostname;
                this.domain = baseObject.domain;
                this.authType = baseObject.authType;
                this.vpnProto = baseObject.vpnProto;
                this.serverCert = baseObject.serverCert;
                this.clientCert = baseObject.clientCert;
                this.owner = baseObject.owner;
                this.isDefault = baseObject.isDefault;
                this.isAlwaysOn = baseObject.isAlwaysOn;
                this.userName = baseObject.userName;
                this.password = baseObject.password;
            }
            /// <summary>
            /// Credentials held alongside the profile. The base vpnProfiles has no such members, so
            /// they never come from a parsed profile list.
            /// </summary>
            public String userName { get; set; }
            public String password { get; set; }
            /// <summary>
            /// Resets the listed strings to "" rather than null, and isDefault and isAlwaysOn to 0.
            /// A cleared profile therefore compares equal in ObjectEqual only to another profile
            /// whose same fields are empty strings and zero.
            /// </summary>
            public void clear()
            {
                this.id = "";
                this.name = "";
                this.hostname = "";
                this.domain = "";
                this.authType = "";
                this.vpnProto = "";
                this.serverCert = "";
                this.clientCert = "";
                this.owner = "";
                this.isDefault = 0;
                this.isAlwaysOn = 0;
                this.userName = "";
                this.password = "";
            }
            public bool ObjectEqual(vpnFullProfiles profile)
            {
                // Compares by value: C# string == compares contents, so two separately built
                // copies with the same text match. A null field matches only another null, so a
                // fresh profile (nulls) and a cleared one ("") compare unequal. profile must not
                // be null, or reading profile.id throws.
                return (this.id == profile.id &&
                this.name == profile.name &&
                this.hostname == profile.hostname &&
                this.domain == profile.domain &&
                this.authType == profile.authType &&
                this.vpnProto == profile.vpnProto &&
                this.serverCert == profile.serverCert &&
                this.clientCert == profile.clientCert &&
                this.owner == profile.owner &&
                this.isDefault == profile.isDefault &&
                this.isAlwaysOn == profile.isAlwaysOn &&
                this.userName == profile.userName &&
                this.password == profile.password
                );
            }
        }


        /// <summary>
        /// Payload of a listProfiles reply. ParseDataJson selects this class for profile_list_type.
        /// </summary>
        public class vpnListProfiles
        {
            public String type { get; set; }
            /// <summary>
            /// Each entry is a plain vpnProfiles, without credentials.
            /// </summary>
            public List<vpnProfiles> profiles { get; set; }
        }

        /// <summary>
        /// Generic error payload. ParseDataJson uses it for EPC, auth-logout and geo-bot errors,
        /// and as the fallback for other error replies. It has the same userAgent, url, username
        /// and password members as vpnCommonSAML.
        /// </summary>
        public class vpnErrorData
        {
            public String type { get; set; }
            public String defaultMessage { get; set; }
            public String userAgent { get; set; }
            public String url { get; set; }
            public String username { get; set; }
            public String password { get; set; }
        }

        /// <summary>
        /// Error payload chosen for errors answering profile and proxy-authentication requests. It
        /// has an error member that vpnErrorData lacks.
        /// </summary>
        public class vpnProfileErrorData
        {
            public String type { get; set; }
            public String error { get; set; }
            public String defaultMessage { get; set; }
        }

        /// <summary>
        /// Domain entry listed in detectProfile, newProfile and needMoreData replies.
        /// </summary>
        public class vpnDomains
        {
            /// <summary>
            /// This is the only constructor, so Json.NET builds the object through it. It binds
            /// JSON members to the parameter names id, name, type and portal, then sets any
            /// remaining members on the properties by name.
            /// </summary>
            public vpnDomains(String id, String name, String type, String portal)
            {
                this.domainId = id;
                this.domainName = name;
                this.domainType = type;
                this.portalName = portal;
            }
            public String domainId { get; set; }
            public String domainName { get; set; }
            public String domainType { get; set; }
            public String portalName { get; set; }
        }

        /// <summary>
        /// detectProfile payload: the domains found for a host.
        /// </summary>
        public class vpnDetectProfile
        {
            public String type { get; set; }
            public List<vpnDomains> domains { get; set; }
        }

        /// <summary>
        /// newProfile payload, pairing one service profile with its list of domains.
        /// </summary>
        public class vpnNewProfile
        {
            public String type { get; set; }
            public vpnProfiles profile { get; set; }
            public List<vpnDomains> domains { get; set; }
        }

        /// <summary>
        /// setDefaultProfile reply, carrying the profile list together with an error member.
        /// </summary>
        public class vpnSetDefaultProfiles
        {
            public String type { get; set; }
            public String error { get; set; }
            public List<vpnProfiles> profiles { get; set; }
        }

        /// <summary>
        /// Certificate details for a verifyServerCertificate prompt. ParseJson also routes a reply
        /// here when its data has a known type but an error of verifyServerCertificate.
        /// </summary>
        public class vpnServerCertificate
        {
            public String type { get; set; }
            public String certInfo { get; set; }
            public String serverCert { get; set; }
            public String certError { get; set; }
        }

        /// <summary>
        /// One entry of the certList in a clientCertificates reply.
        /// </summary>
        public class vpnCertList
        {
            public vpnCertList(String cert, String issuer, String ha)
            {
                this.certName = cert; this.issuerName = issuer; this.hash = ha;
            }
            /// <summary>
            /// Json.NET uses this parameterless constructor. Because ParseDataJson ignores JSON
            /// nulls, a member that is missing or null stays "" rather than null.
            /// </summary>
            public vpnCertList()
            {
                this.certName = ""; this.issuerName = ""; this.hash = "";
            }
            public String certName { get; set; }
            public String issuerName { get; set; }
            public String hash { get; set; }
        }

        /// <summary>
        /// clientCertificates payload: the certificates offered to the user.
        /// </summary>
        public class vpnClientCertificates
        {
            public String type { get; set; }
            public List<vpnCertList> certList { get; set; }
        }

        /// <summary>
        /// clientCertificatesPIN payload. Unlike most payloads here, it declares no type member.
        /// </summary>
        public class vpnClientCertificatesPIN
        {
            public String hash { get; set; }
            public String defaultMessage { get; set; }
        }

        /// <summary>
        /// needOTP payload. The int members arrive as JSON numbers, and the string members carry
        /// the default type and the message texts.
        /// </summary>
        public class vpnNeedOTP
        {
            public String type { get; set; }
            public int email { get; set; }
            public int app { get; set; }
            public int appBound { get; set; }
            public int backupcode { get; set; }
            public int sms { get; set; }
            public int invalidPassword { get; set; }
            public String defaultType { get; set; }
            public String defaultMessage { get; set; }
            public String appBoundMessage { get; set; }
        }

        /// <summary>
        /// otpBind payload, carrying only a message besides its type.
        /// </summary>
        public class vpnOTPBind
        {
            public String type { get; set; }
            public String appBoundMessage { get; set; }
        }

        /// <summary>
        /// needTFA payload, carrying a message and a PIN string.
        /// </summary>
        public class vpnNeedTFA
        {
            public String type { get; set; }
            public String defaultMessage { get; set; }
            public String PIN { get; set; }
        }

        /// <summary>
        /// needTFAInfo payload: type and message only.
        /// </summary>
        public class vpnNeedTFAInfo
        {
            public String type { get; set; }
            public String defaultMessage { get; set; }
        }

        /// <summary>
        /// Shared by needSAML and samlLogout replies, because ParseDataJson maps both response
        /// types to this class.
        /// </summary>
        public class vpnCommonSAML
        {
            public String type { get; set; }
            public String userAgent { get; set; }
            public String url { get; set; }
            public String username { get; set; }
            public String password { get; set; }
        }
        /// <summary>
        /// needDUO payload. It has the same members as vpnCommonSAML but is a separate class, so T
        /// must be vpnNeedDUO for this response type or the cast in ParseDataJson fails.
        /// </summary>
        public class vpnNeedDUO
        {
            public String type { get; set; }
            public String userAgent { get; set; }
            public String url { get; set; }
            public String username { get; set; }
            public String password { get; set; }
        }
        /// <summary>
        /// verifyProxy payload.
        /// </summary>
        public class vpnProxyVerifyMessage
        {
            public String type { get; set; }
            public String defaultMessage { get; set; }
        }

        /// <summary>
        /// changePassword payload.
        /// </summary>
        public class vpnChangePasswordMessage
        {
            public String type { get; set; }
            public String defaultMessage { get; set; }
        }
        /// <summary>
        /// Type-only payload. It is used for needEPC, needPDA, changePasswordSuccess, connectAgain,
        /// clearAovUserAndPassword and downloading replies, where the parser reads nothing but the
        /// type.
        /// </summary>
        public class vpnCommonTypeMessage
        {
            public String type { get; set; }
        }

        /// <summary>
        /// scratchCode payload, carrying the PIN to display.
        /// </summary>
        public class vpnScratchCodeMessage
        {
            public String type { get; set; }
            public String PIN { get; set; }
        }
        /// <summary>
        /// needMoreData payload: the domains from which the user must choose.
        /// </summary>
        public class vpnNeedMoreDataMessage
        {
            public String type { get; set; }
            public List<vpnDomains> domains { get; set; }
        }
        /// <summary>
        /// Connection details from a connectionInfo reply. Addresses, DNS and WINS data arrive as
        /// strings, and tunnelAll and passwordExpire as ints.
        /// </summary>
        public class vpnQueryConnInfoResult
        {
            public String host { get; set; }
            public String clientIPv4Addr { get; set; }
            public String clientIPv6Addr { get; set; }
            public String allowedIPv4Addrs { get; set; }
            public String allowedIPv6Addrs { get; set; }
            public String dns { get; set; }
            public String dnsSuffix { get; set; }
            public String searchList { get; set; }
            public String winsServer { get; set; }
            public String altWINSServer { get; set; }
            public String userName { get; set; }
            public String authType { get; set; }
            public int tunnelAll { get; set; }
            public int passwordExpire { get; set; }
            /// <summary>
            /// Resets the strings to "" and tunnelAll to 0. passwordExpire alone is reset to -1, so
            /// a cleared object does not read as if 0 had been received for it.
            /// </summary>
            public void clear()
            {
                this.host = "";
                this.clientIPv4Addr = "";
                this.clientIPv6Addr = "";
                this.allowedIPv4Addrs = "";
                this.allowedIPv6Addrs = "";
                this.dns = "";
                this.dnsSuffix = "";
                this.searchList = "";
                this.winsServer = "";
                this.altWINSServer = "";
                this.userName = "";
                this.authType = "";
                this.tunnelAll = 0;
                this.passwordExpire = -1;
            }
        }
        /// <summary>
        /// Shared by queryLogs, exportLogs and clearLogs replies, with the result and the log path
        /// as text.
        /// </summary>
        public class vpnLogs
        {
            public String type { get; set; }
            public String result { get; set; }
            public String path { get; set; }
            public String defaultMessage { get; set; }
        }

        /// <summary>
        /// Payload for credential replies, which TypeDic maps to connected_vpn_response_type.
        /// </summary>
        public class vpnConnected
        {
            public String type { get; set; }
            public String result { get; set; }
            public String vpnProto { get; set; }
            public String isAlwaysOn { get; set; }
        }

        /// <summary>
        /// isUTMAndSAML replies map to disconnected_vpn_response_type and so parse into this
        /// type-only class.
        /// </summary>
        public class vpnDisconnected
        {
            public String type { get; set; }
        }
        /// <summary>
        /// needPDARegister payload.
        /// </summary>
        public class vpnNeedPdaRegister
        {
            public String type { get; set; }
            public String defaultMessage { get; set; }
        }

        /// <summary>
        /// queryStatus payload. Byte counts, throughput and times arrive as strings and are kept as
        /// text; only the two ratio fields are ints.
        /// </summary>
        public class vpnQueryStatus
        {
            public String type { get; set; }
            public String vpnProto { get; set; }
            public String profileName { get; set; }
            public String profileUser { get; set; }
            public String recvBytes { get; set; }
            public String sendBytes { get; set; }
            public int ratioIn { get; set; }
            public int ratioOut { get; set; }
            public String currentThroughput { get; set; }
            public String maxThroughput { get; set; }
            public String connectTime { get; set; }
            public String lastHandShake { get; set; }
            /// <summary>
            /// Zeroes the traffic and timing fields (to the string "0") and blanks lastHandShake.
            /// It leaves type, vpnProto, profileName and profileUser as they were.
            /// </summary>
            public void clear()
            {
                this.recvBytes = "0";
                this.sendBytes = "0";
                this.ratioIn = 0;
                this.ratioOut = 0;
                this.currentThroughput = "0";
                this.maxThroughput = "0";
                this.connectTime = "0";
                this.lastHandShake = "";
            }
        }

        /// <summary>
        /// Filled for uri_secheme_type. ParseJson never assigns that response type, so a
        /// MessageData carrying it has to be built by other code before ParseDataJson is called.
        /// </summary>
        public class vpnUriScheme
        {
            public String sessionID { get; set; }
            public String hostname { get; set; }
            public String username { get; set; }
        }

        /// <summary>
        /// displayInformation payload.
        /// </summary>
        public class vpnDisplayInformation
        {
            public String type { get; set; }
            public String defaultMessage { get; set; }
        }

        /// <summary>
        /// customizedData payload: session and host data combined with the profile fields, plus
        /// saveProfile as an int.
        /// </summary>
        public class vpnConnectWithSession
        {
            public String sessionID { get; set; }
            public String hostname { get; set; }
            public String username { get; set; }
            public String id { get; set; }
            public String name { get; set; }
            public String domain { get; set; }
            public String authType { get; set; }
            public String vpnProto { get; set; }
            public String serverCert { get; set; }
            public String clientCert { get; set; }
            public String owner { get; set; }
            public int isDefault { get; set; }
            public int saveProfile { get; set; }
        }
        /// <summary>
        /// needUpgrade payload with a path string.
        /// </summary>
        public class vpnUpgrade
        {
            public String type { get; set; }
            public String path { get; set; }
        }

        /// <summary>
        /// Remote script entry inside a script reply.
        /// </summary>
        public class vpnRemoteScriptFiles
        {
            public vpnRemoteScriptFiles(String file, String args)
            {
                this.remoteScriptsFile = file;
                this.remoteScriptsArgs = args;
            }
            /// <summary>
            /// Json.NET uses this parameterless constructor, so members that are absent or null
            /// stay empty strings.
            /// </summary>
            public vpnRemoteScriptFiles()
            {
                this.remoteScriptsFile = "";
                this.remoteScriptsArgs = "";
            }
            public String remoteScriptsFile { get; set; }
            public String remoteScriptsArgs { get; set; }
        }

        /// <summary>
        /// Local script entry inside a script reply: path, arguments and directory.
        /// </summary>
        public class vpnLocalScriptFiles
        {
            public vpnLocalScriptFiles(String path, String args, String dir)
            {
                this.localScriptPath = path;
                this.localScriptArgs = args;
                this.localScriptDir = dir;
            }
            /// <summary>
            /// Parameterless constructor used by Json.NET, starting every string as "".
            /// </summary>
            public vpnLocalScriptFiles()
            {
                this.localScriptPath = "";
                this.localScriptArgs = "";
                this.localScriptDir = "";
            }
            public String localScriptPath { get; set; }
            public String localScriptArgs { get; set; }
            public String localScriptDir { get; set; }
        }


        /// <summary>
        /// script reply payload.
        /// </summary>
        public class vpnScript
        {
            /// <summary>
            /// Starts the strings as "" and both lists as new empty lists. A reply that lacks those
            /// members, or gives them as null (which ParseDataJson ignores), still yields usable
            /// empty lists. Json.NET adds parsed items into these existing lists.
            /// </summary>
            public vpnScript()
            {
                this.type = "";
                this.authServer = "";
                this.logonScript = "";
                this.localScriptsFiles = new List<vpnLocalScriptFiles>();
                this.remoteScriptsFiles = new List<vpnRemoteScriptFiles>();
            }
            public String type { get; set; }
            public String authServer { get; set; }
            public String logonScript { get; set; }
            public List<vpnLocalScriptFiles> localScriptsFiles { get; set; }
            public List<vpnRemoteScriptFiles> remoteScriptsFiles { get; set; }
        }

        /// <summary>
        /// version reply payload.
        /// </summary>
        public class vpnVersion
        {
            public String type { get; set; }
            public String version { get; set; }
        }

        /// <summary>
        /// Result of start, stop and clear packet-capture requests, which share this class.
        /// </summary>
        public class vpnPacketCapture
        {
            public String type { get; set; }
            public String result { get; set; }
            public String defaultMessage { get; set; }
        }
        /// <summary>
        /// queryCapturedPackets payload with the packet count as an int.
        /// </summary>
        public class vpnQueryPacketCapture
        {
            public String type { get; set; }
            public int capturedPackets { get; set; }
        }
        /// <summary>
        /// checkCapturedPacket payload with the count and an int isEnabled.
        /// </summary>
        public class vpnCheckPacketCapture
        {
            public String type { get; set; }
            public int capturedPackets { get; set; }
            public int isEnabled { get; set; }
        }
        /// <summary>
        /// Save-capture result shape, with result, path and message. The switch in ParseDataJson
        /// has no case that selects it.
        /// </summary>
        public class vpnSavePacketCapture
        {
            public String type { get; set; }
            public String result { get; set; }
            public String path { get; set; }
            public String defaultMessage { get; set; }
        }
        /// <summary>
        /// unlockAov payload. Like the verify result below, it has no type member.
        /// </summary>
        public class vpnAovUnlockResult
        {
            public String result { get; set; }
            public String message { get; set; }
        }
        /// <summary>
        /// verifyUnlockAovCode payload.
        /// </summary>
        public class vpnAovUnlockVerifyResult
        {
            public String result { get; set; }
            public String message { get; set; }
        }
        /// <summary>
        /// Maps the outer status string to a response type. ParseJson consults it first: a status
        /// missing here makes the whole reply return null. It also supplies the response type when
        /// data is empty or has no type member. Keys match exactly and case-sensitively, so
        /// "connected" would not be found.
        /// </summary>
        private static readonly Dictionary<string, MessageCallBackData.MessageResponseType> StatusDic = new Dictionary<string, MessageCallBackData.MessageResponseType>()
		{
            { "IDLE", MessageCallBackData.MessageResponseType.status_idle_type },
            { "AUTHENTICATING", MessageCallBackData.MessageResponseType.status_authenticating_type },
            { "AUTH_SUCCESS", MessageCallBackData.MessageResponseType.status_authenticate_success_type },
            { "CONNECTING",MessageCallBackData.MessageResponseType.status_connecting_type },
            { "CONNECTED",MessageCallBackData.MessageResponseType.status_connected_type },
            { "RECONNECTING", MessageCallBackData.MessageResponseType.status_reconnecting_type },
            { "CANCELED", MessageCallBackData.MessageResponseType.status_canceled_type },
            { "DISCONNECTING", MessageCallBackData.MessageResponseType.status_disconnecting_type },
            { "DISCONNECTED", MessageCallBackData.MessageResponseType.status_disconnected_type },
            { "ERROR", MessageCallBackData.MessageResponseType.error_vpn_response_type}
        };
        /// <summary>
        /// Maps the data's type member to a response type. A type missing here makes ParseJson
        /// return null, so each new message type needs an entry here and, to get a payload object,
        /// a matching case in ParseDataJson. addProfile, saveProfile, deleteProfile and
        /// queryProperties map to values that ParseDataJson has no case for. authenticateSuccess
        /// gives the same value as status AUTH_SUCCESS.
        /// </summary>
        private static readonly Dictionary<string, MessageCallBackData.MessageResponseType> TypeDic = new Dictionary<string, MessageCallBackData.MessageResponseType>()
		{
            { "verifyServerCertificate", MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type },
            { "samlLogout", MessageCallBackData.MessageResponseType.saml_logout_vpn_response_type },
            { "verifyProxy", MessageCallBackData.MessageResponseType.verify_proxy_vpn_response_type },
            { "clientCertificates",MessageCallBackData.MessageResponseType.client_cert_vpn_response_type },
            { "clientCertificatesPIN",MessageCallBackData.MessageResponseType.client_cert_pin_vpn_response_type },
            { "needOTP",MessageCallBackData.MessageResponseType.need_otp_vpn_response_type },
            { "otpBind", MessageCallBackData.MessageResponseType.otp_bind_vpn_response_type },
            { "needSAML",MessageCallBackData.MessageResponseType.need_saml_vpn_response_type },
            { "needDUO",MessageCallBackData.MessageResponseType.need_duo_vpn_response_type },
            { "needTFA", MessageCallBackData.MessageResponseType.need_tfa_vpn_response_type },
            { "needEPC", MessageCallBackData.MessageResponseType.need_epc_vpn_response_type },
            { "needPDA", MessageCallBackData.MessageResponseType.need_pda_vpn_response_type },
            { "needPDARegister", MessageCallBackData.MessageResponseType.need_pda_reg_vpn_response_type },
            { "changePassword",MessageCallBackData.MessageResponseType.change_pass_vpn_response_type },
            { "changePasswordSuccess",MessageCallBackData.MessageResponseType.change_pass_succ_vpn_response_type },
            { "authenticateSuccess", MessageCallBackData.MessageResponseType.status_authenticate_success_type },
            { "needTFAInfo", MessageCallBackData.MessageResponseType.need_tfa_info_response_type },
            { "needMoreData", MessageCallBackData.MessageResponseType.client_need_more_data },
            { "connectionInfo", MessageCallBackData.MessageResponseType.query_conn_info_response_type },
            { "queryLogs", MessageCallBackData.MessageResponseType.query_log_response_type },
            { "exportLogs", MessageCallBackData.MessageResponseType.export_log_response_type },
            { "clearLogs", MessageCallBackData.MessageResponseType.clear_log_response_type },
            { "queryProperties", MessageCallBackData.MessageResponseType.query_properties_response_type },
            { "queryStatus", MessageCallBackData.MessageResponseType.query_status_type },
            { "needUpgrade", MessageCallBackData.MessageResponseType.need_upgrade_type },
            { "script",MessageCallBackData.MessageResponseType.query_script_type },
            { "version",MessageCallBackData.MessageResponseType.query_version_type },
            { "detectProfile", MessageCallBackData.MessageResponseType.profile_detect_type },
            { "newProfile", MessageCallBackData.MessageResponseType.profile_new_type },
            { "addProfile",MessageCallBackData.MessageResponseType.profile_add_type },
            { "saveProfile",MessageCallBackData.MessageResponseType.profile_save_type },
            { "deleteProfile", MessageCallBackData.MessageResponseType.profile_delete_type },
            { "listProfiles",MessageCallBackData.MessageResponseType.profile_list_type },
            { "setDefaultProfile", MessageCallBackData.MessageResponseType.profile_set_default_type },
            { "credential",MessageCallBackData.MessageResponseType.connected_vpn_response_type },
            { "isUTMAndSAML", MessageCallBackData.MessageResponseType.disconnected_vpn_response_type },
            { "commonError", MessageCallBackData.MessageResponseType.error_vpn_response_type },
            { "commonSuccess", MessageCallBackData.MessageResponseType.error_vpn_response_type },
            { "authLogout", MessageCallBackData.MessageResponseType.error_vpn_auth_logout_type },
            { "epcCustomError", MessageCallBackData.MessageResponseType.error_epc_response_type },
            { "changePasswordError", MessageCallBackData.MessageResponseType.error_change_password_response_type },
            { "customizedData", MessageCallBackData.MessageResponseType.customized_data_type },
            { "geoBotRemediation", MessageCallBackData.MessageResponseType.error_geo_bot_remediation_type },
            { "queryCapturedPackets", MessageCallBackData.MessageResponseType.query_packet_capture_type },
            { "startPacketCapture", MessageCallBackData.MessageResponseType.start_packet_capture_type},
            { "stopPacketCapture", MessageCallBackData.MessageResponseType.stop_packet_capture_type},
            { "clearCapturedPacket", MessageCallBackData.MessageResponseType.clear_captured_packet_type},
            { "checkCapturedPacket", MessageCallBackData.MessageResponseType.check_packet_capture_type},
            { "unlockAov", MessageCallBackData.MessageResponseType.aov_unlock_response_type},
            { "verifyUnlockAovCode", MessageCallBackData.MessageResponseType.aov_unlock_verify_response_type},
            { "connectAgain", MessageCallBackData.MessageResponseType.connect_again_response_type},
            { "displayInformation", MessageCallBackData.MessageResponseType.display_information_type },
            { "clearAovUserAndPassword", MessageCallBackData.MessageResponseType.clear_aov_user_password_response_type},
            { "scratchCode", MessageCallBackData.MessageResponseType.display_scratch_code_type},
            { "downloading", MessageCallBackData.MessageResponseType.display_downloading_type}
        };

        //parse data json
        public T ParseDataJson<T>(MessageCallBackData.MessageData data)
        {
            // Deserializes data.m_data into the class chosen by data.m_responseType and returns it
            // as T. T must be that class or a base of it, such as object; any other T makes the
            // (T)(object) cast throw, which the outer catch logs before returning default(T).
            // Response types with no case, such as the status_* values, profile_add_type or
            // query_properties_response_type, also return default(T), which is null for class
            // types.
            T resultObj = default(T);
            // NullValueHandling.Ignore skips JSON nulls, so properties keep their constructor
            // values, such as vpnCertList's empty strings or vpnScript's empty lists.
            // MissingMemberHandling.Ignore lets replies carry members these classes do not
            // declare.
            JsonSerializerSettings settings =
           new JsonSerializerSettings
           {
               NullValueHandling = NullValueHandling.Ignore,
               MissingMemberHandling = MissingMemberHandling.Ignore
           };
            // Any exception below, whether from malformed m_data or a wrong T, is caught at the
            // end, so the caller receives default(T) instead of an exception.
            try
            {
                // Each case builds the concrete class and then converts it through object, which
                // is what lets the compiler accept the cast to the open type T.
                switch (data.m_responseType)
                {
                    case MessageCallBackData.MessageResponseType.profile_list_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnListProfiles>(data.m_data, settings);
                        break;
                    // newProfile replies also carry domains, unlike the other profile replies.
                    case MessageCallBackData.MessageResponseType.profile_new_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnNewProfile>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.profile_detect_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnDetectProfile>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.profile_set_default_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnSetDefaultProfiles>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnServerCertificate>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.client_cert_vpn_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnClientCertificates>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.client_cert_pin_vpn_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnClientCertificatesPIN>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.need_otp_vpn_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnNeedOTP>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.otp_bind_vpn_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnOTPBind>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.need_tfa_vpn_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnNeedTFA>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.need_tfa_info_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnNeedTFAInfo>(data.m_data, settings);
                        break;
                    // samlLogout and needSAML share one payload class.
                    case MessageCallBackData.MessageResponseType.saml_logout_vpn_response_type:
                    case MessageCallBackData.MessageResponseType.need_saml_vpn_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnCommonSAML>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.need_duo_vpn_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnNeedDUO>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.verify_proxy_vpn_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnProxyVerifyMessage>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.change_pass_vpn_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnChangePasswordMessage>(data.m_data, settings);
                        break;
                    // These replies carry nothing beyond type, so they share vpnCommonTypeMessage.
                    case MessageCallBackData.MessageResponseType.need_epc_vpn_response_type:
                    case MessageCallBackData.MessageResponseType.need_pda_vpn_response_type:
                    case MessageCallBackData.MessageResponseType.change_pass_succ_vpn_response_type:
                    case MessageCallBackData.MessageResponseType.connect_again_response_type:
                    case MessageCallBackData.MessageResponseType.clear_aov_user_password_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnCommonTypeMessage>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.display_scratch_code_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnScratchCodeMessage>(data.m_data, settings);
                        break;
                    // downloading also parses as type-only, in a case of its own.
                    case MessageCallBackData.MessageResponseType.display_downloading_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnCommonTypeMessage>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.client_need_more_data:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnNeedMoreDataMessage>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.query_conn_info_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnQueryConnInfoResult>(data.m_data, settings);
                        break;
                    // The three log operations share vpnLogs.
                    case MessageCallBackData.MessageResponseType.query_log_response_type:
                    case MessageCallBackData.MessageResponseType.export_log_response_type:
                    case MessageCallBackData.MessageResponseType.clear_log_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnLogs>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.query_status_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnQueryStatus>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.connected_vpn_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnConnected>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.disconnected_vpn_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnDisconnected>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.need_pda_reg_vpn_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnNeedPdaRegister>(data.m_data, settings);
                        break;
                    // Reachable only when the caller sets this response type itself, since
                    // ParseJson never produces it.
                    case MessageCallBackData.MessageResponseType.uri_secheme_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnUriScheme>(data.m_data, settings);
                        break;
                    // customizedData, the one TypeDic entry that maps to customized_data_type,
                    // parses into the session-and-profile class.
                    case MessageCallBackData.MessageResponseType.customized_data_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnConnectWithSession>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.display_information_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnDisplayInformation>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.need_upgrade_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnUpgrade>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.query_script_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnScript>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.query_version_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnVersion>(data.m_data, settings);
                        break;
                    // The three packet-capture actions share vpnPacketCapture.
                    case MessageCallBackData.MessageResponseType.start_packet_capture_type:
                    case MessageCallBackData.MessageResponseType.stop_packet_capture_type:
                    case MessageCallBackData.MessageResponseType.clear_captured_packet_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnPacketCapture>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.query_packet_capture_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnQueryPacketCapture>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.check_packet_capture_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnCheckPacketCapture>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.aov_unlock_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnAovUnlockResult>(data.m_data, settings);
                        break;
                    case MessageCallBackData.MessageResponseType.aov_unlock_verify_response_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnAovUnlockVerifyResult>(data.m_data, settings);
                        break;
                    // These error types always use vpnErrorData, whatever request produced them.
                    case MessageCallBackData.MessageResponseType.error_epc_response_type:
                    case MessageCallBackData.MessageResponseType.error_vpn_auth_logout_type:
                    case MessageCallBackData.MessageResponseType.error_geo_bot_remediation_type:
                        resultObj = (T)(object)JsonConvert.DeserializeObject<vpnErrorData>(data.m_data, settings);
                        break;
                    // Generic and change-password errors pick their class from m_type, the request
                    // type that ParseJson recorded from lastMsgType. Profile and proxy requests
                    // get vpnProfileErrorData, which has an error member.
                    case MessageCallBackData.MessageResponseType.error_vpn_response_type:
                    case MessageCallBackData.MessageResponseType.error_change_password_response_type:
                        switch (data.m_type)
                        {
                            case MessageCallBackData.MessageType.addProfile:
                            case MessageCallBackData.MessageType.detectProfile:
                            case MessageCallBackData.MessageType.newProfile:
                            case MessageCallBackData.MessageType.saveProfile:
                            case MessageCallBackData.MessageType.deleteProfile:
                            case MessageCallBackData.MessageType.listProfiles:
                            case MessageCallBackData.MessageType.proxyAuthenticate:
                            case MessageCallBackData.MessageType.setDefaultProfile:
                                // Tries the profile error class first. Deserialization fails on
                                // malformed JSON or a member of the wrong kind, and the cast fails
                                // whenever T is not vpnProfileErrorData. Either way the catch
                                // retries as vpnErrorData: a caller passing T = vpnErrorData hits
                                // an InvalidCastException here and then gets the vpnErrorData
                                // result.
                                try
                                {
                                    resultObj = (T)(object)JsonConvert.DeserializeObject<vpnProfileErrorData>(data.m_data, settings);
                                }
                                catch
                                {
                                    // If this second attempt also throws, the outer catch logs it
                                    // and default(T) is returned.
                                    resultObj = (T)(object)JsonConvert.DeserializeObject<vpnErrorData>(data.m_data, settings);
                                }
                                break;
                            // Errors from other requests, including a proxyAuthenticate-free login
                            // flow, go straight to vpnErrorData.
                            default:
                                resultObj = (T)(object)JsonConvert.DeserializeObject<vpnErrorData>(data.m_data, settings);
                                break;
                        }
                        break;
                    // Unlisted response types leave resultObj as default(T) without any log entry.
                    default:
                        break;
                }
                // For a matched case this is the freshly built payload object cast to T.
                return resultObj;
            }
            catch (Exception e)
            {
                // Logs the full exception text and returns resultObj. That is still default(T),
                // because the assignment that failed never completed.
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEUnknown, String.Format("Cannot parse data,eror:{0}", e.ToString()));
                return resultObj;
            }
        }

        //handle json result data
        public MessageCallBackData.MessageData ParseJson(string jsonData, MessageCallBackData.MessageType lastMsgType)
        {
            // Classifies one raw reply. It returns null for empty input, text that is not a JSON
            // object, a status missing from StatusDic, or a data type missing from TypeDic.
            // Otherwise it returns a MessageData with the raw text, lastMsgType, the status, the
            // data member as a JSON string and the chosen response type. Examples:
            // {"status":"IDLE","data":{"type":"listProfiles","error":"OK"}} yields
            // profile_list_type; the same reply with error "Bad" yields error_vpn_response_type;
            // {"status":"CONNECTED"} yields status_connected_type.
            if (jsonData == "") return null;
            JObject result = null;
            try
            {
                // Parse failures, including JSON that is an array or a bare value rather than an
                // object, are caught and reported as null.
                result = JObject.Parse(jsonData);
            }
            catch
            {
                return null;
            }
            if (result == null)
            {
                return null;
            }
            // A new MessageData is built per reply, so callers never share one between messages.
            var messageData = new MessageCallBackData.MessageData();
            messageData.m_rawData = jsonData;
            // The request type is stored so that ParseDataJson can choose an error class by the
            // request that produced this reply.
            messageData.m_type = lastMsgType;
            messageData.m_status = result["status"].ToString();
            // data is kept as JSON text, which ParseDataJson later deserializes again. A reply
            // without data gets "", which sends it down the status-only path below.
            if (result.ContainsKey("data"))
                messageData.m_data = result["data"].ToString();
            else
                messageData.m_data = "";
            // Status is checked before data, so an unknown status discards the reply even when its
            // data has a known type.
            if (StatusDic.ContainsKey(messageData.m_status))
            {
                // With empty data the status alone decides; for example, DISCONNECTED gives
                // status_disconnected_type.
                if (((string.IsNullOrEmpty(messageData.m_data))))
                {
                    //no data, using status responseType
                    messageData.m_responseType = StatusDic[messageData.m_status];
                }
                else
                {
                    // m_data is parsed again as an object so its type and error members can be
                    // inspected.
                    JObject msgData = JObject.Parse(messageData.m_data);
                    if (msgData.ContainsKey("type"))
                    {
                        // Order of checks: the type must be known first; then the error member,
                        // when present, can override it. For example, type listProfiles with error
                        // verifyServerCertificate becomes a certificate prompt, not a profile
                        // list.
                        if (TypeDic.ContainsKey(msgData["type"].ToString()))
                        {
                            //error=OK need return default values
                            if (msgData.ContainsKey("error"))
                            {
                                //certificate error return data and type not match
                                if (msgData["error"].ToString() == "verifyServerCertificate")
                                {
                                    // A verifyServerCertificate error overrides the type, so
                                    // ParseDataJson will build a vpnServerCertificate from this
                                    // data.
                                    messageData.m_responseType = MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type;
                                }
                                else if (msgData["error"].ToString() == "OK")
                                {
                                    // error OK is treated as success, and the type member decides
                                    // the response type as if no error were present.
                                    messageData.m_responseType = TypeDic[msgData["type"].ToString()];
                                }
                                else
                                {
                                    // Any other error value turns the reply into a generic error.
                                    // ParseDataJson then picks vpnProfileErrorData or vpnErrorData
                                    // from m_type.
                                    messageData.m_responseType = MessageCallBackData.MessageResponseType.error_vpn_response_type;
                                }
                            }
                            else
                                messageData.m_responseType = TypeDic[msgData["type"].ToString()];
                        }
                        else
                            //unknown type, may new add value
                            return null;
                    }
                    else
                    {
                        //no type message
                        messageData.m_responseType = StatusDic[messageData.m_status];
                    }
                }
            }
            else
                //unknown message
                return null;
            // Every path that reaches here has assigned m_responseType in one of the branches
            // above.
            return messageData;
        }
    }
}
