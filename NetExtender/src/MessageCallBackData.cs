/*
 * Defines the numeric codes for request and response messages and the tables that turn request
 * kinds and one-time-password choices into their string names. A caller picks a MessageType and
 * looks up its string in MessageTypeToString. MessageData holds one message's request type,
 * response type, status and text. Both dictionaries are built once when the type initializes and
 * are shared through static readonly fields.
 */
using System.Collections.Generic;

namespace NetExtender
{
    class MessageCallBackData
    {
        /// <summary>
        /// Values are set explicitly and do not follow declaration order (clientCertificatePIN is
        /// 36, setDefaultProfile is 37). Every number from 0 to 37 is used exactly once, so a new
        /// member starts at 38.
        /// </summary>
        public enum MessageType
        {
            /// <summary>
            /// none has no entry in MessageTypeToString, so looking it up with the indexer throws
            /// KeyNotFoundException. TryGetValue avoids that where none can occur.
            /// </summary>
            none = 0,
            connect = 1,
            clientCertificate = 2,
            clientCertificatePIN = 36,
            verifyServerCertificate = 3,
            otpCode = 5,
            otpMethod = 4,
            otpBind = 22,
            tfaCode = 23,
            changePassword = 6,
            pdaRegister = 7,
            listProfiles = 8,
            newProfile = 9,
            addProfile = 10,
            saveProfile = 11,
            deleteProfile = 12,
            detectProfile = 13,
            setDefaultProfile = 37,
            disconnect = 14,
            queryLogs = 15,
            queryConnInfo = 16,
            queryStatus = 17,
            queryScript = 20,
            cancel = 18,
            connectWithSession = 19,
            queryVersion = 21,
            startPacketCapture = 24,
            stopPacketCapture = 25,
            saveCapturedPacket = 26,
            clearCapturedPacket = 27,
            checkCapturedPacket = 28,
            exportLogs = 29,
            aovCode = 30,
            clearLogs = 31,
            proxyAuthenticate = 32,
            clearProxyAuthenticate = 33,
            queryProperties = 34,
            saveProperties = 35
        };

        /// <summary>
        /// Codes fall into numeric bands by name. 1–9 are status states, 20–27 errors and
        /// verification events, 30–43 requests for more input, 50–54 query and log results, 60–63
        /// aov and reconnect results, 70–72 status, script and version queries, 80 upgrade, 100–106
        /// profile results, 150–155 packet capture with 153 unused, and 200–204 display and custom
        /// data.
        /// </summary>
        public enum MessageResponseType
        {
            none_vpn_response_type = 0,
            status_idle_type = 1,
            status_authenticating_type = 2,
            status_authenticate_success_type = 3,
            status_connecting_type = 4,
            status_reconnecting_type = 5,
            status_connected_type = 6,
            status_canceled_type = 7,
            status_disconnected_type = 8,
            status_disconnecting_type = 9,
            connected_vpn_response_type = 10,
            disconnected_vpn_response_type = 11,
            error_vpn_response_type = 20,
            error_epc_response_type = 21,
            error_change_password_response_type = 22,
            verify_cert_vpn_response_type = 23,
            saml_logout_vpn_response_type = 24,
            verify_proxy_vpn_response_type = 25,
            error_vpn_auth_logout_type = 26,
            error_geo_bot_remediation_type = 27,
            client_cert_vpn_response_type = 30,
            need_otp_vpn_response_type = 31,
            need_saml_vpn_response_type = 32,
            need_duo_vpn_response_type = 33,
            need_epc_vpn_response_type = 34,
            need_pda_vpn_response_type = 35,
            need_pda_reg_vpn_response_type = 36,
            change_pass_vpn_response_type = 37,
            change_pass_succ_vpn_response_type = 38,
            otp_bind_vpn_response_type = 39,
            need_tfa_vpn_response_type = 40,
            need_tfa_info_response_type = 41,
            client_cert_pin_vpn_response_type = 42,
            client_need_more_data = 43,
            query_conn_info_response_type = 50,
            query_log_response_type = 51,
            export_log_response_type = 52,
            clear_log_response_type = 53,
            query_properties_response_type = 54,
            aov_unlock_response_type = 60,
            aov_unlock_verify_response_type = 61,
            connect_again_response_type = 62,
            clear_aov_user_password_response_type = 63,
            query_status_type = 70,
            query_script_type = 71,
            query_version_type = 72,
            need_upgrade_type = 80,
            profile_list_type = 100,
            profile_new_type = 101,
            profile_add_type = 102,
            profile_save_type = 103,
            profile_delete_type = 104,
            profile_detect_type = 105,
            profile_set_default_type = 106,
            start_packet_capture_type = 150,
            stop_packet_capture_type = 151,
            query_packet_capture_type = 152,
            clear_captured_packet_type = 154,
            check_packet_capture_type = 155,
            uri_secheme_type = 200,
            customized_data_type = 201,
            display_information_type = 202,
            display_scratch_code_type = 203,
            display_downloading_type =204
        };

        /// <summary>
        /// A plain mutable holder with public, unvalidated fields. m_dataType starts as an empty
        /// string and the other strings start null.
        /// </summary>
        public class MessageData
        {
            public MessageType m_type;
            public string m_dataType = "";
            public string m_data;
            public string m_status;
            public string m_rawData;
            public MessageResponseType m_responseType;

            /// <summary>
            /// Copies only m_data, m_rawData, m_status and m_type. m_dataType keeps its initializer
            /// value "" and m_responseType stays none_vpn_response_type (0), so neither comes
            /// across from other. A null other throws NullReferenceException at the first read.
            /// </summary>
            public MessageData(MessageData other)
            {
                this.m_data = other.m_data;
                this.m_rawData = other.m_rawData;
                this.m_status = other.m_status;
                this.m_type = other.m_type;
            }

            /// <summary>
            /// Leaves every field at its default: m_dataType is "", the other strings are null and
            /// both enums are 0.
            /// </summary>
            public MessageData()
            {

            }
        };


        /// <summary>
        /// Holds one entry for every MessageType except none. Most strings spell the member name,
        /// but four differ: verifyServerCertificate maps to "serverCertificateVerified",
        /// queryConnInfo to "queryConnectionInfo", aovCode to "aovUnlockVerify" and pdaRegister to
        /// "PDARegister". A new enum member without an entry here makes its indexer lookup throw.
        /// </summary>
        public static readonly Dictionary<MessageType, string> MessageTypeToString = new Dictionary<MessageType, string>
        {
            { MessageType.connect, "connect" },
            { MessageType.clientCertificate, "clientCertificate"},
            { MessageType.clientCertificatePIN, "clientCertificatePIN"},
            { MessageType.verifyServerCertificate, "serverCertificateVerified"},
            { MessageType.otpCode, "otpCode"},
            { MessageType.otpMethod, "otpMethod"},
            { MessageType.otpBind, "otpBind" },
            { MessageType.tfaCode, "tfaCode" },
            { MessageType.changePassword, "changePassword"},
            { MessageType.pdaRegister, "PDARegister"},
            { MessageType.listProfiles, "listProfiles"},
            { MessageType.newProfile, "newProfile"},
            { MessageType.addProfile, "addProfile"},
            { MessageType.saveProfile, "saveProfile"},
            { MessageType.deleteProfile, "deleteProfile"},
            { MessageType.detectProfile, "detectProfile"},
            { MessageType.setDefaultProfile, "setDefaultProfile"},
            { MessageType.disconnect, "disconnect"},
            { MessageType.queryLogs, "queryLogs"},
            { MessageType.queryConnInfo, "queryConnectionInfo"},
            { MessageType.queryStatus, "queryStatus"},
            { MessageType.queryScript, "queryScript"},
            { MessageType.cancel, "cancel"},
            { MessageType.connectWithSession, "connectWithSession"},
            { MessageType.queryVersion, "queryVersion"},
            { MessageType.startPacketCapture, "startPacketCapture" },
            { MessageType.stopPacketCapture, "stopPacketCapture"},
            { MessageType.saveCapturedPacket, "saveCapturedPacket"},
            { MessageType.clearCapturedPacket, "clearCapturedPacket"},
            { MessageType.checkCapturedPacket, "checkCapturedPacket"},
            { MessageType.exportLogs,"exportLogs"},
            { MessageType.aovCode, "aovUnlockVerify"},
            { MessageType.clearLogs, "clearLogs"},
            { MessageType.proxyAuthenticate, "proxyAuthenticate"},
            { MessageType.clearProxyAuthenticate, "clearProxyAuthenticate"},
            { MessageType.queryProperties, "queryProperties"},
            { MessageType.saveProperties, "saveProperties"},
        };

        /// <summary>
        /// Members take implicit values: email 0, app 1, backupcpde 2, sms 3. Reordering them
        /// changes their numbers.
        /// </summary>
        public enum OtpType
        {
            email,
            app,
            backupcpde,
            sms
        };

        /// <summary>
        /// Each entry repeats its member's spelling, including backupcpde. Renaming a member does
        /// not change its string here, so the two are edited together.
        /// </summary>
        public static readonly Dictionary<OtpType, string> OtpTypeToString = new Dictionary<OtpType, string>
        {
            { OtpType.email, "email" },
            { OtpType.app, "app"},
            { OtpType.backupcpde, "backupcpde"},
            { OtpType.sms, "sms"}
        };
    }
}
