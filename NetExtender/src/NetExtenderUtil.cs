/*
 * Holds shared connection and protocol constants, plus the process-wide netlogon flag, which
 * SetNetLogonMode sets and GetNetLogonStatus reads.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;

namespace NetExtender
{
    class NetExtenderUtil
    {
        public static readonly string CHOOSE_DURING_LOGIN = Properties.Localization.ChooseDuringLogin;
        public static readonly string CHOOSE_DURING_LOGIN_ENG = "Choose during login";
        public static readonly string VPN_PROTOCOL_AUTO_ENG = "auto";
        public static readonly string DEFAULT_ADD_CONNECTION = Properties.Localization.AddConnection + "...";
        public static bool isNetLogon = false;

        /// <summary>
        /// Maps display protocol names to internal names, for example "tls(tcp)" to "sslvpn";
        /// "auto" and "wireguard" map to themselves.
        /// </summary>
        public static readonly Dictionary<string, string> PROTOCOL_DIC = new Dictionary<string, string>()
        {
                    {VPN_PROTOCOL_AUTO_ENG, VPN_PROTOCOL_AUTO_ENG},
                    {"wireguard", "wireguard"},
                    {"tls(tcp)", "sslvpn"},
                    {"dtls(udp)", "dtlsvpn" }
        };

        /// <summary>
        /// A false request stays false. A true request is forced to false, and written back through
        /// ref, only when the process is not SYSTEM and the desktop path is non-empty and lacks
        /// "systemprofile".
        /// </summary>
        public static void SetNetLogonMode(ref bool mode)
        {
            if (mode == true)
            {
                /* netlogon 模式, 验证用户是否 SYSTEM 账户, 验证通过后保持 netlogon 模式 */
                if (!WindowsIdentity.GetCurrent().IsSystem)
                {
                    string desktopDir = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                    /* 1. 正常情况，用户注销后，拿不到桌面环境变量，为空；锁屏拿桌面环境变量，保护为空的情况
                     * 2. SYSTEM 情况下，拿不到桌面环境变量，保护为空的情况
                     * 3. 如果是普通用户，就不可能是 systemprofile，此时是自动设置的，将 netlogon 模式强制更改为 false */
                    if (!String.IsNullOrEmpty(desktopDir) && !desktopDir.Contains("systemprofile"))
                    {
                        mode = false;
                    }
                }
            }

            isNetLogon = mode;
        }

        public static bool GetNetLogonStatus()
        {
            return isNetLogon;
        }
    }
}
