/*
 * Runs a Windows domain logon script for the current user on a background thread, using Win32
 * network calls to find the domain, its controller and the user's account record.
 * ExecuteLogonScript records the hide-window choice and starts DomainAuthThreadProc. That
 * procedure first tries a script on the configured server. If that does not start, it retries
 * lookups through GetDomainName, GetDomainControllerName and GetUserInfo, maps the home drive with
 * ConnectHomeDirectory, then launches the chosen script. m_CloseFlag and m_cts are shared with
 * Dispose and DelayCloseWorkerThread, which stop the retry loop or abort the thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Net.NetworkInformation;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.Management;
using System.Security.Principal;
using System.Windows.Forms;

namespace NetExtender
{
    class NEDomainAuthenticate : IDisposable
    {
        /// <summary>
        /// Set by ExecuteLogonScript before the worker starts, and read by the worker to start
        /// script processes with a hidden window.
        /// </summary>
        bool m_bHideWindow;

        /// <summary>
        /// The single worker running DomainAuthThreadProc; a new call to ExecuteLogonScript aborts
        /// a still-running one before replacing it.
        /// </summary>
        Thread m_workingThread;

        /// <summary>
        /// Once true, the worker's retry loop ends after its current attempt; set by Dispose and by
        /// the delayed close.
        /// </summary>
        bool m_CloseFlag;

        public  enum NetApiStatus
        {
            Success = 0,
            DCNotFound = 2453
        }

        /// <summary>
        /// Called right after failing Net API calls, only to add a code to trace messages.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern int GetLastError();

        /// <summary>
        /// Used with level 1, which fills a WKSTA_USER_INFO buffer that the caller must release
        /// with NetApiBufferFree.
        /// </summary>
        [DllImport("Netapi32.dll", SetLastError = true)]
        public static extern int NetWkstaUserGetInfo(
        [MarshalAs(UnmanagedType.LPWStr)] string reserved, int level, out IntPtr lpBuffer);

        [DllImport("Netapi32.dll", SetLastError = true)]
        public static extern int NetApiBufferFree(IntPtr Buffer);

        /// <summary>
        /// Fills a buffer holding the controller name as a Unicode string, which must be released
        /// with NetApiBufferFree.
        /// </summary>
        [DllImport("netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int NetGetDCName([MarshalAs(UnmanagedType.LPWStr)] string serverName,
            [MarshalAs(UnmanagedType.LPWStr)] string domainName, out IntPtr buffer);

        /// <summary>
        /// Used with level 3, which fills a USER_INFO_3 buffer that must be released with
        /// NetApiBufferFree.
        /// </summary>
        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int NetUserGetInfo(
        [MarshalAs(UnmanagedType.LPWStr)] string ServerName,
        [MarshalAs(UnmanagedType.LPWStr)] string UserName,
        int level, out IntPtr BufPtr);

        /// <summary>
        /// nSize is in/out: it passes the buffer capacity in characters and returns the length
        /// written.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetUserName(System.Text.StringBuilder lpBuffer, ref int nSize);

        /// <summary>
        /// Maps a network resource to a local device name; returns 0 on success or a Win32 error
        /// code.
        /// </summary>
        [DllImport("mpr.dll")]
        public static extern int WNetAddConnection2(NEDomainAuthenticate.NetResource netResource, string password, string username, int flags);
        /// <summary>
        /// Declared as a class rather than a struct so the marshaller passes it by reference, which
        /// the native call expects; field order must match the native layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class NetResource
        {
            public ResourceScope dwScope;
            public ResourceType dwType;
            public ResourceDisplaytype dwDisplayType;
            public int dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        public enum ResourceScope
        {
            Connected = 1,
            GlobalNetwork,
            Remembered,
            Recent,
            Context
        };

        public enum ResourceType
        {
            Any = 0,
            Disk = 1,
            Print = 2,
            Reserved = 8,
        }

        public enum ResourceDisplaytype
        {
            Generic = 0x0,
            Domain = 0x01,
            Server = 0x02,
            Share = 0x03,
            File = 0x04,
            Group = 0x05,
            Network = 0x06,
            Root = 0x07,
            Shareadmin = 0x08,
            Directory = 0x09,
            Tree = 0x0a,
            Ndscontainer = 0x0b
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern uint GetFileAttributes(string lpFileName);

        /// <summary>
        /// GetFileAttributes returns this value when the path cannot be read, which drives the
        /// parent-walking loop in ConnectHomeDirectory.
        /// </summary>
        private const uint INVALID_FILE_ATTRIBUTES = 0xFFFFFFFF;

        /// <summary>
        /// The only WNetAddConnection2 result that makes ConnectHomeDirectory return 1.
        /// </summary>
        private const int ERROR_ALREADY_ASSIGNED = 85;

        /// <summary>
        /// Sequential Unicode layout that must mirror the native level-3 user record field for
        /// field, or PtrToStructure reads shifted values.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct USER_INFO_3
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri3_name;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri3_password;

            public uint usri3_password_age;
            public uint usri3_priv;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri3_home_dir;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri3_comment;

            public uint usri3_flags;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri3_script_path;

            public uint usri3_auth_flags;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri3_full_name;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri3_usr_comment;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri3_parms;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri3_workstations;

            public uint usri3_last_logon;
            public uint usri3_last_logoff;
            public uint usri3_acct_expires;
            public uint usri3_max_storage;
            public uint usri3_units_per_week;
            public IntPtr usri3_logon_hours;
            public uint usri3_bad_pw_count;
            public uint usri3_num_logons;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri3_logon_server;

            public uint usri3_country_code;
            public uint usri3_code_page;
            public uint usri3_user_id;
            public uint usri3_primary_group_id;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri3_profile;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri3_home_dir_drive;

            public uint usri3_password_expired;

        }

        /// <summary>
        /// Supplies the server and script name tried first by DomainAuthThreadProc; either left
        /// empty skips that first attempt.
        /// </summary>
        public void SetServerAndLogonScript(string server, string logonScript)
        {
            m_strADServer = server;
            m_strServerLogonScriptFile = logonScript;
        }

        /// <summary>
        /// Aborts any live worker and starts a fresh one, so only one script run is in progress per
        /// instance.
        /// </summary>
        public int ExecuteLogonScript(bool hideWindow)
        {
            m_bHideWindow = hideWindow;
            if (m_workingThread != null)
            {
                if (m_workingThread.IsAlive)
                {
                    m_workingThread.Abort();
                }
            }
            m_workingThread = new Thread(DomainAuthThreadProc);
            m_workingThread.Start();
            if (m_workingThread != null)
                return 1;
            return 0;
        }

        /// <summary>
        /// Async void: three minutes after being called, it stops the worker unless Dispose cancels
        /// m_cts first. In that case the TaskCanceledException is caught and only traced.
        /// </summary>
        public async void DelayCloseWorkerThread()
        {
            try
            {
                await System.Threading.Tasks.Task.Delay(180000, m_cts.Token);

                // Setting the flag before aborting means the retry loop also stops if the abort
                // has not yet taken effect.
                m_CloseFlag = true;
                if (m_workingThread.IsAlive)
                {
                    m_workingThread.Abort();
                }
            }
            catch(System.Threading.Tasks.TaskCanceledException)
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Debug,
                    NETraceLogs.FormType.NELogin, "Domain task is cancelled.");
            }
       }

        /// <summary>
        /// Stops the worker the same way as the delayed close, then cancels any pending delay;
        /// m_cts is disposed here, so the instance cannot be reused.
        /// </summary>
        public void Dispose()
        {
            m_CloseFlag = true;
            if (m_workingThread != null && m_workingThread.IsAlive)
            {
                m_workingThread.Abort();
            }
            // Cancelling wakes DelayCloseWorkerThread through its TaskCanceledException path
            // instead of letting it abort a later worker.
            m_cts.Cancel();
            m_cts.Dispose();
        }

        /// <summary>
        /// Reads the logon domain and logon server of the current workstation user; returns 1 and
        /// fills both refs on success, or 0 and leaves them unchanged.
        /// </summary>
        public int GetDomainName(ref string domainName, ref string logonServer)
        {
            IntPtr pInfo = new IntPtr();
            if(NetWkstaUserGetInfo(null, 1, out pInfo) == 0)
            {
                // PtrToStructure copies the LPWStr fields into managed strings, so they stay
                // usable after the buffer is freed below.
                WKSTA_USER_INFO objInfo = (WKSTA_USER_INFO)Marshal.PtrToStructure(pInfo, typeof(WKSTA_USER_INFO));
                domainName = objInfo.wkui1_logon_domain;
                logonServer = objInfo.wkui1_logon_server;
                NETraceLogs.Write(NETraceLogs.LogLevel.Debug,
                    NETraceLogs.FormType.NELogin, String.Format("NetWkstaUserGetInfo: domainName:{0}, logonServer:{1}", domainName, logonServer));
                NetApiBufferFree(pInfo);

                return 1;
            }

            NetApiBufferFree(pInfo);

            return 0;
        }

        /// <summary>
        /// Asks the local machine for a controller of the given domain; on success logonServer is
        /// replaced with the returned name, otherwise it keeps the value from GetDomainName.
        /// </summary>
        public int GetDomainControllerName(string domainName, ref string logonServer)
        {
            int result = 0;
            string domain = "";
            if (!String.IsNullOrEmpty(domainName))
            {
                domain = domainName;
            }

            IntPtr ptrResult = IntPtr.Zero;
            // A null or empty domain becomes an empty string here, so Normalize never sees null.
            domain = domain.Normalize(NormalizationForm.FormC);
            try
            {
                int nResult = NetGetDCName(null, domain, out ptrResult);
                if (nResult == 0)
                {
                    // The string is copied out before the finally block frees the native buffer.
                    logonServer= Marshal.PtrToStringAuto(ptrResult);
                    result = 1;
                }
                else
                {
                    NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NELogin,
                    String.Format("NetGetDCName, result:{0},LastError:{1}", nResult, GetLastError()));
                }
            }
            finally
            {
                NetApiBufferFree(ptrResult);
            }

            return result;
        }

        /// <summary>
        /// Returns 1 with userInfo filled when the account record is found, otherwise 0 with
        /// userInfo untouched.
        /// </summary>
        public int GetUserInfo(string serverName, string user, ref USER_INFO_3 userInfo)
        {
            int result = 0;
            string strServer = "";
            if (!String.IsNullOrEmpty(serverName))
            {
                // The server name is turned into UNC form, so "dc01" becomes "\\dc01"; an empty or
                // null name stays an empty string.
                if (serverName[0] != '\\')
                {
                    strServer = String.Format("\\\\{0}", serverName);
                }
                else
                {
                    strServer = serverName;
                }
            }

            // 256 characters is the buffer capacity passed in; GetUserName rewrites size with the
            // length it used.
            int size = 256;
            System.Text.StringBuilder builder = new System.Text.StringBuilder(size);
            if (GetUserName(builder, ref size))
            {
                // When GetUserName succeeds, the user argument passed in is replaced by the name
                // of the account running this thread.
                user = builder.ToString();
            }
            else
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NELogin,
                     String.Format("GetUserInfo, user:{0}, GetLasterror:{1}", user, GetLastError()));
            }
               

            IntPtr pInfo = IntPtr.Zero;
            try
            {
                int nResult = NetUserGetInfo(strServer, user, 3, out pInfo);
                if (nResult == 0)
                {
                    userInfo = (USER_INFO_3)Marshal.PtrToStructure(pInfo, typeof(USER_INFO_3)); 
                    result = 1;
                }
                else
                {
                    NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NELogin,
                               String.Format("NetUserGetInfo, lngReturn:{0}, GetLastError:{1}", nResult, GetLastError()));
                }
            }
            finally
            {
                NetApiBufferFree(pInfo);
            }

            return result;
        }
        /// <summary>
        /// Maps the user's home directory to the home drive letter and returns the account's script
        /// path through scriptPath. Returns 1 only when WNetAddConnection2 reports
        /// ERROR_ALREADY_ASSIGNED; every other outcome gives 0.
        /// </summary>
        public int ConnectHomeDirectory(ref string scriptPath, USER_INFO_3 userInfo)
        {
            int result = 0;
            NEDomainAuthenticate.NetResource objNetResource = new NEDomainAuthenticate.NetResource();


            objNetResource.dwType = NEDomainAuthenticate.ResourceType.Disk;
            if (!String.IsNullOrEmpty(userInfo.usri3_home_dir_drive))
            {
                objNetResource.lpLocalName = userInfo.usri3_home_dir_drive;
            }
            else
            {
                objNetResource.lpLocalName = "";
            } 

            string str = "";
            if (!String.IsNullOrEmpty(userInfo.usri3_home_dir))
            {
                str = userInfo.usri3_home_dir;
                // Walks up the home path until GetFileAttributes accepts it. For example,
                // \\srv\home\ann\docs is tried, then \\srv\home\ann, and so on, stopping when a
                // path exists or no backslash is left.
                while (true)
                {
                    if (GetFileAttributes(str) == INVALID_FILE_ATTRIBUTES)
                    {
                        int index = str.LastIndexOf('\\');
                        if (index < 0)
                        {
                            break;
                        }
                        str = str.Substring(0, index);
                    }
                    else
                    {
                        break;
                    }
                }

                objNetResource.lpRemoteName = str;
            }
            else
            {
                objNetResource.lpRemoteName = "";
            }
     
            // The script path is handed back even when no drive is mapped, so the caller can still
            // run the script.
            scriptPath = userInfo.usri3_script_path;
            // Without a home drive letter no connection is attempted.
            if ((!String.IsNullOrEmpty(objNetResource.lpLocalName))
                && (WNetAddConnection2(objNetResource, null, null, 1) == ERROR_ALREADY_ASSIGNED))
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Sequential Unicode layout of the native level-1 workstation user record; the field order
        /// matters for PtrToStructure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WKSTA_USER_INFO
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string wkui1_username;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string wkui1_logon_domain;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string wkui1_oth_domains;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string wkui1_logon_server;
        }

        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern uint NetUserModalsGet(
               string server, int level,
               out IntPtr BufPtr);

        /// <summary>
        /// Declared as a class with sequential layout so PtrToStructure can fill it from the
        /// level-0 modals buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class USER_MODALS_INFO_0
        {
            public uint usrmod0_min_passwd_len;
            public uint usrmod0_max_passwd_age;
            public uint usrmod0_min_passwd_age;
            public uint usrmod0_force_logoff;
            public uint usrmod0_password_hist_len;
        }

        /// <summary>
        /// Turns the domain's maximum password age and the user's password age, both in seconds,
        /// into whole days left. It returns 1 when NetUserModalsGet succeeds and 0 otherwise,
        /// leaving dwExpireInDays unchanged on failure.
        /// </summary>
        private int GetPasswordExpirationDate(string server, uint passwordAge, ref int dwExpireInDays)
        {
            int result = 0;
            string serverUnc = "";
            if (!String.IsNullOrEmpty(server))
            {
                if (server[0] != '\\')
                {
                    serverUnc = String.Format("\\\\{0}", server);
                }
                else
                {
                    serverUnc = server;
                }
            }

            USER_MODALS_INFO_0 modalInfo = new USER_MODALS_INFO_0();
            IntPtr ptrPasswordInfo = IntPtr.Zero;
            try
            {
                if (NetUserModalsGet(serverUnc, 0, out ptrPasswordInfo) == 0)
                {
                    modalInfo = (USER_MODALS_INFO_0)Marshal.PtrToStructure(ptrPasswordInfo, typeof(USER_MODALS_INFO_0));

                    // A password already at or past the maximum age reports 0 days rather than a
                    // negative count.
                    if (modalInfo.usrmod0_max_passwd_age > passwordAge)
                    {
                        // The remaining seconds are divided by 86400 seconds per day, rounding
                        // down. For a maximum of 3628800 s and an age of 864000 s, the result is
                        // 2764800 / 86400 = 32.
                        dwExpireInDays = (int)(modalInfo.usrmod0_max_passwd_age - passwordAge) / 86400;
                    }
                    else
                    {
                        dwExpireInDays = 0;
                    }
                    result = 1;
                }
            }
            finally
            {
                NetApiBufferFree(ptrPasswordInfo);
            }


            return result;
        }

        /// <summary>
        /// Configured server and script name from SetServerAndLogonScript, also used as the
        /// fallback script name later.
        /// </summary>
        string m_strADServer = "";
        string m_strServerLogonScriptFile = "";
        /// <summary>
        /// Cancels the three-minute delay in DelayCloseWorkerThread; it is cancelled and disposed
        /// by Dispose.
        /// </summary>
        CancellationTokenSource m_cts = new CancellationTokenSource();

        /// <summary>
        /// Worker body. It first tries the configured script, then looks up the domain, controller
        /// and user record, maps the home drive, and runs the script it resolves.
        /// </summary>
        public void DomainAuthThreadProc()
        {
            string strDomainName = "";
            string strLogonServerName = "";
            int nRetryCount = 0;
            string strHomeDirectory = "";
            string strLogonScriptFile = "";
            NEDomainAuthenticate.USER_INFO_3 userInfo = new NEDomainAuthenticate.USER_INFO_3();

            // check domain script
            if ((!String.IsNullOrEmpty(m_strADServer)) &&
                (!String.IsNullOrEmpty(m_strServerLogonScriptFile)))
            {
                // A server "dc01" and script "logon.bat" give \\dc01\netlogon\logon.bat.
                string strScriptPath = String.Format("\\\\{0}\\netlogon\\{1}", m_strADServer, m_strServerLogonScriptFile);

                Process objProcess = new Process();
                objProcess.StartInfo.FileName = strScriptPath;
                if (m_bHideWindow)
                {
                    objProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                }
                try
                {
                    // A script that starts ends the worker; the domain lookups below run only when
                    // Start returns false or throws.
                    if (objProcess.Start())
                    {
                        return;
                    }
                }
                catch(Exception ex)
                {
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs,
                    String.Format("Failed to open {0} file, error is {1}", strScriptPath, ex));
                }
            }


            NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NELogin, String.Format("start to get domain script information"));
            nRetryCount = 0;
            // Up to 40 attempts with a 3-second sleep before each retry after the first, about 117
            // seconds of waiting, ending early on success or when m_CloseFlag is set.
            do
            {
                if (nRetryCount > 0)
                {
                    Thread.Sleep(3000);
                }
                nRetryCount++;

                NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NELogin,
                    String.Format("Try to run script: {0} times", nRetryCount.ToString()));

                int nRet = GetDomainName(ref strDomainName, ref strLogonServerName);
                if (nRet == 0)
                {
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogin,String.Format("Failed to GetDomainName,{0}", GetLastError()));
                    // In a do-while, continue jumps to the loop condition, so a failed domain
                    // lookup still counts as an attempt.
                    continue;
                }

                // Its result is ignored: on failure the logon server from GetDomainName is used
                // instead.
                GetDomainControllerName(strDomainName, ref strLogonServerName);
                NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NELogin,
                    String.Format("GetDomainControllerName: strDomainName:{0}, logonServer:{1}", strDomainName, strLogonServerName));

                // GetUserInfo replaces Environment.UserName with the GetUserName result when that
                // call succeeds.
                int nResult = GetUserInfo(strLogonServerName, Environment.UserName, ref userInfo);
                if (nResult != 0)
                {
                    break;
                }

                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogin,
                    String.Format("Failed to GetUserInfo ret = {0}, GetLastError,{1}", nResult, GetLastError())); 

            } while ((nRetryCount < 40) && (!m_CloseFlag));
            // Runs even when every attempt failed, in which case userInfo is still default and the
            // home-directory fields are null.
            ConnectHomeDirectory(ref strHomeDirectory, userInfo);

          
            // Script choice in order: the account's script path, then the configured script name,
            // then domain.bat, each under netlogon.
            strLogonScriptFile = "";
            if (!String.IsNullOrEmpty(strHomeDirectory))
            {
                strLogonScriptFile = String.Format("netlogon\\{0}", strHomeDirectory);
            }
            else if (!String.IsNullOrEmpty(m_strServerLogonScriptFile))
            {
                strLogonScriptFile = String.Format("netlogon\\{0}", m_strServerLogonScriptFile);
            }
            else
            {
                strLogonScriptFile = "netlogon\\domain.bat";
            }
            string file = "";
            if (!String.IsNullOrEmpty(strLogonServerName))
            {
                strLogonServerName.Trim();
                // Keeps only the text after the last backslash, so "\\dc01" becomes "dc01" and the
                // path becomes \\dc01\netlogon\logon.bat.
                strLogonServerName = strLogonServerName.Substring(strLogonServerName.LastIndexOf("\\") + 1);
                file = String.Format("\\\\{0}\\{1}", strLogonServerName, strLogonScriptFile);
            }
            else
            {
                // Without a server name the script path stays relative to the worker's current
                // directory.
                file = strLogonScriptFile;
            }

            if (!String.IsNullOrEmpty(file))
            {
                Process process = new Process();
                process.StartInfo.FileName = file;
                if (m_bHideWindow)
                {
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                }
                try
                {
                    process.Start();
                }
                catch(Exception ex)
                {
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs,
                    String.Format("Failed to open {0} file, error is {1}", file, ex));
                }
            }
        }
    }
}
