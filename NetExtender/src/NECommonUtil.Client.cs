using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;

namespace NetExtender
{
    /// <summary>
    /// The client's part of NECommonUtil: fonts, colours, paths, credentials, routes and drawing
    /// helpers that only the client uses.
    /// </summary>
    public static partial class NECommonUtil
    {
        public struct NE_ROUTE_ENTRY
        {
            public string destIP;
            public string destMask;
        }

        public struct NE_ROUTE6_ENTRY
        {
            public string destIPv6;
            public string prefix;
        }

        /// <summary>
        /// HMAC-SHA1 key of the requests to the service. Its value is not part of these sources.
        /// </summary>
        public static readonly byte[] presharedkey = new byte[0];

        /// <summary>
        /// Prefix of the links the client is started with: netextender://&lt;base64 data&gt;/
        /// </summary>
        public const string URI_SCHEME_STR = "netextender://";

        /// <summary>
        /// Pixels between a label and the box it names.
        /// </summary>
        public const int s_controlGrap = 10;

        public static readonly string PROGRAMDATA_PATH_STR = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "NetExtender") + Path.DirectorySeparatorChar;
        public static readonly string PROGRAMDATA_SERVICE_PATH_STR = Path.Combine(PROGRAMDATA_PATH_STR, "Service") + Path.DirectorySeparatorChar;
        public static readonly string GUI_DEBUG_PATH_STR = Path.Combine(PROGRAMDATA_PATH_STR, "GUI", "NetExtenderGuiDebug.log");
        public static readonly string GUI_DIAGNOSTICS_PATH_STR = Path.Combine(PROGRAMDATA_PATH_STR, "GUI", "NetExtenderDiagnostics.log");
        public static readonly string CONNECTED_SCRIPT_PATH_STR = Path.Combine(PROGRAMDATA_PATH_STR, "Scripts", "NxConnect.bat");
        public static readonly string DISCONNECTED_SCRIPT_PATH_STR = Path.Combine(PROGRAMDATA_PATH_STR, "Scripts", "NxDisconnect.bat");
        public static readonly string CONNECTED_SCRIPT_PATH_STR_OLD = PROGRAMDATA_PATH_STR + "NxConnect.bat";
        public static readonly string DISCONNECTED_SCRIPT_PATH_STR_OLD = PROGRAMDATA_PATH_STR + "NxDisconnect.bat";
        public static readonly string REMOTE_SCRIPT_PATH_STR = Path.Combine(PROGRAMDATA_PATH_STR, "RemoteScripts") + Path.DirectorySeparatorChar;
        public static readonly string PACKET_CAPTURE_PATH_STR = Path.Combine(PROGRAMDATA_PATH_STR, "Capture", "NetExtenderPacketCapture.pcap");

        /// <summary>
        /// One file per credential target, holding the DPAPI-protected user name and password.
        /// </summary>
        private static readonly string CREDENTIAL_PATH_STR = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NetExtender", "Credentials");

        public static Font m_nunitoBold14;
        public static Font m_nunitoBold28;
        public static Font m_nunitoBold32;
        public static Font m_nunitoRegular11;
        public static Font m_nunitoRegular12;
        public static Font m_nunitoRegular13;
        public static Font m_nunitoRegular18;

        // Accent (orange) and its pressed shade.
        public static readonly Color s_controlNormalFullColor = Color.FromArgb(255, 121, 26);
        public static readonly Color s_controlSelectFullColor = Color.FromArgb(214, 96, 14);
        public static readonly Color s_controlTransparentFullColor = Color.FromArgb(48, 255, 121, 26);
        public static readonly Color s_controlCaptureForeColor = Color.FromArgb(255, 121, 26);
        public static readonly Color s_controlSelectRedColor = Color.FromArgb(190, 40, 40);
        // Borders of boxes and buttons.
        public static readonly Color s_controlNormalBorderColor = Color.FromArgb(102, 102, 102);
        public static readonly Color s_controlSelectBorderColor = Color.FromArgb(255, 121, 26);
        public static readonly Color s_controlProfileBackColor = Color.FromArgb(74, 75, 84);
        // Page and panel backgrounds.
        public static readonly Color s_controlPanelBackColor = Color.FromArgb(42, 42, 42);
        public static readonly Color s_controlPanelNormalColor = Color.FromArgb(37, 37, 37);
        public static readonly Color s_controlPanelHoverColor = Color.FromArgb(53, 53, 53);
        public static readonly Color s_controlGridHeaderColor = Color.FromArgb(49, 50, 59);
        public static readonly Color s_controlComboboxBackColor = Color.FromArgb(40, 40, 40);
        public static readonly Color s_controlPropertyBackColor = Color.FromArgb(42, 42, 42);
        public static readonly Color s_formTopBackColor = Color.FromArgb(42, 42, 42);
        public static readonly Color s_formTopPanelBackColor = Color.FromArgb(30, 30, 30);
        public static readonly Color s_formPopupBackColor = Color.FromArgb(40, 40, 40);
        public static readonly Color s_mainTopColor = Color.FromArgb(42, 42, 42);
        public static readonly Color s_mainBottomColor = Color.FromArgb(31, 31, 31);
        // Text.
        public static readonly Color s_controlPanelForeColor = Color.White;
        public static readonly Color s_controlPanelNormalForeColor = Color.FromArgb(180, 180, 180);
        public static readonly Color s_controlNamePanelForeColor = Color.FromArgb(203, 203, 203);
        public static readonly Color s_controlLableForeColor = Color.FromArgb(199, 199, 199);
        public static readonly Color s_controlScollButtonColor = Color.FromArgb(102, 102, 102);
        // Banners: error, saved, information.
        public static readonly Color s_controlFloatingWarnColor = Color.FromArgb(72, 56, 44);
        public static readonly Color s_controlFloatingSaveColor = Color.FromArgb(40, 64, 48);
        public static readonly Color s_controlFloatingDisplayColor = Color.FromArgb(63, 61, 61);

        private static byte[][] FontResources => new byte[][] { Properties.Resources.Nunito_Regular, Properties.Resources.Nunito_Bold };

        static partial void InitFonts(FontFamily family)
        {
            m_nunitoBold14 = NewFont(family, 14, FontStyle.Bold);
            m_nunitoBold28 = NewFont(family, 28, FontStyle.Bold);
            m_nunitoBold32 = NewFont(family, 32, FontStyle.Bold);
            m_nunitoRegular11 = NewFont(family, 11);
            m_nunitoRegular12 = NewFont(family, 12);
            m_nunitoRegular13 = NewFont(family, 13);
            m_nunitoRegular18 = NewFont(family, 18);
        }

        /// <summary>
        /// True for a domain (authentication) type that signs in through a web page (SAML), so no
        /// user name and password are asked or kept.
        /// </summary>
        public static bool CheckDomainType(string domainType)
        {
            return string.Equals(domainType, "saml", StringComparison.OrdinalIgnoreCase);
        }

        public static bool CheckFileExist(string path)
        {
            return File.Exists(path);
        }

        public static bool CheckRightClick(EventArgs e)
        {
            return e is MouseEventArgs me && me.Button == MouseButtons.Right;
        }

        /// <summary>
        /// Creates the folder and an empty script; false when it cannot be written.
        /// </summary>
        public static bool CreateBatchFile(string path)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, "");
                return true;
            }
            catch (Exception e)
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEUnknown, string.Format("Failed to create {0}, error:{1}", path, e.Message));
                return false;
            }
        }

        /// <summary>
        /// Grants the local Users group full control of the file; false when that fails.
        /// </summary>
        public static bool SetFileAccessRule(string path)
        {
            try
            {
                FileSecurity security = File.GetAccessControl(path);
                security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), FileSystemRights.FullControl, AccessControlType.Allow));
                File.SetAccessControl(path, security);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True when the file is a reparse point (junction or symbolic link) or does not exist:
        /// a missing file reports every attribute, as on Windows, so the log export skips it.
        /// </summary>
        public static bool IsJunctionFile(string path)
        {
            return (new FileInfo(path).Attributes & FileAttributes.ReparsePoint) != 0;
        }

        /// <summary>
        /// True when the folder or any folder above it is a reparse point.
        /// </summary>
        public static bool IsJunctionFolder(string path)
        {
            for (DirectoryInfo dir = new DirectoryInfo(path); dir != null; dir = dir.Parent)
            {
                if (dir.Exists && (dir.Attributes & FileAttributes.ReparsePoint) != 0)
                {
                    return true;
                }
            }
            return false;
        }

        public static void UpdateControlText(string text, Control control)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new Action<string, Control>(UpdateControlText), text, control);
                return;
            }
            control.Text = text;
        }

        /// <summary>
        /// A rectangle whose chosen corners are rounded with the given radius.
        /// </summary>
        public static GraphicsPath GetRoundedRectangle(Rectangle rect, int radius, bool topLeft = true, bool topRight = true, bool bottomRight = true, bool bottomLeft = true)
        {
            GraphicsPath path = new GraphicsPath();
            int d = radius * 2;
            if (topLeft) path.AddArc(rect.X, rect.Y, d, d, 180, 90);
            else path.AddLine(rect.X, rect.Y, rect.X, rect.Y);
            if (topRight) path.AddArc(rect.Right - d, rect.Y, d, d, 270, 90);
            else path.AddLine(rect.Right, rect.Y, rect.Right, rect.Y);
            if (bottomRight) path.AddArc(rect.Right - d, rect.Bottom - d, d, d, 0, 90);
            else path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);
            if (bottomLeft) path.AddArc(rect.X, rect.Bottom - d, d, d, 90, 90);
            else path.AddLine(rect.X, rect.Bottom, rect.X, rect.Bottom);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Clips the control to its current size with rounded corners.
        /// </summary>
        public static void SetControlRoundRectRgn(Control control, int radius)
        {
            using (GraphicsPath path = GetRoundedRectangle(new Rectangle(0, 0, control.Width, control.Height), radius))
            {
                control.Region = new Region(path);
            }
        }

        /// <summary>
        /// Routes from connectionInfo's allowedIPv4Addrs: comma-separated "address/mask" entries,
        /// the mask dotted or a prefix length ("10.0.0.0/255.0.0.0" or "10.0.0.0/8"); an entry
        /// without a mask is one host.
        /// </summary>
        public static List<NE_ROUTE_ENTRY> ConvertStringToIPv4RoutEntry(string routes)
        {
            List<NE_ROUTE_ENTRY> list = new List<NE_ROUTE_ENTRY>();
            foreach (string[] parts in SplitRoutes(routes))
            {
                string mask = parts.Length > 1 ? parts[1] : "32";
                if (int.TryParse(mask, out int bits) && bits >= 0 && bits <= 32)
                {
                    uint value = bits == 0 ? 0 : uint.MaxValue << (32 - bits);
                    mask = string.Format("{0}.{1}.{2}.{3}", value >> 24, (value >> 16) & 0xFF, (value >> 8) & 0xFF, value & 0xFF);
                }
                list.Add(new NE_ROUTE_ENTRY { destIP = parts[0], destMask = mask });
            }
            return list;
        }

        /// <summary>
        /// Routes from connectionInfo's allowedIPv6Addrs: comma-separated "address/prefix" entries
        /// ("fd00::/64"); an entry without a prefix is one host (128).
        /// </summary>
        public static List<NE_ROUTE6_ENTRY> ConvertStringToIPv6RoutEntry(string routes)
        {
            List<NE_ROUTE6_ENTRY> list = new List<NE_ROUTE6_ENTRY>();
            foreach (string[] parts in SplitRoutes(routes))
            {
                list.Add(new NE_ROUTE6_ENTRY { destIPv6 = parts[0], prefix = parts.Length > 1 ? parts[1] : "128" });
            }
            return list;
        }

        private static IEnumerable<string[]> SplitRoutes(string routes)
        {
            foreach (string entry in (routes ?? "").Split(','))
            {
                if (entry.Trim().Length > 0)
                {
                    yield return entry.Trim().Split('/');
                }
            }
        }

        /// <summary>
        /// Finds the certificates with the thumbprint (hex, no spaces) in the current user's store.
        /// </summary>
        public static bool SearchCertificateInStore(StoreName storeName, string thumbprint, ref X509Certificate2Collection certs)
        {
            X509Store store = new X509Store(storeName, StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                certs = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                return certs.Count > 0;
            }
            catch (Exception e)
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEUnknown, string.Format("Failed to search certificate store {0}, error:{1}", storeName, e.Message));
                return false;
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Opens the system certificate viewer over the window; returns "" when it was shown and
        /// the error text otherwise. The viewer is the same in pre-logon mode.
        /// </summary>
        public static string DisplayCertificate(X509Certificate2 cert, IntPtr hwnd, bool netLogon)
        {
            try
            {
                ShowCertificate(cert, hwnd);
                return "";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        // Kept apart so that a runtime without the viewer fails inside DisplayCertificate's try.
        private static void ShowCertificate(X509Certificate2 cert, IntPtr hwnd)
        {
            X509Certificate2UI.DisplayCertificate(cert, hwnd);
        }

        private static string CredentialFile(string target)
        {
            using (SHA1 sha = SHA1.Create())
            {
                return Path.Combine(CREDENTIAL_PATH_STR, BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(target))).Replace("-", ""));
            }
        }

        /// <summary>
        /// Keeps the user name and password of the target, each protected for the current user.
        /// </summary>
        public static bool WriteCredential(string target, string userName, string password)
        {
            try
            {
                Directory.CreateDirectory(CREDENTIAL_PATH_STR);
                File.WriteAllLines(CredentialFile(target), new string[] { (userName ?? "").ToSecureString().EncryptString(), (password ?? "").ToSecureString().EncryptString() });
                return true;
            }
            catch (Exception e)
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEUnknown, string.Format("Failed to write credential {0}, error:{1}", target, e.Message));
                return false;
            }
        }

        /// <summary>
        /// Reads back what WriteCredential kept; false, with the values untouched, when nothing is
        /// kept for the target.
        /// </summary>
        public static bool GetCredential(string target, ref string userName, ref string password)
        {
            try
            {
                string file = CredentialFile(target);
                if (!File.Exists(file))
                {
                    return false;
                }
                string[] lines = File.ReadAllLines(file);
                string keptUserName = lines[0].DecryptString().ToInsecureString();
                password = lines[1].DecryptString().ToInsecureString();
                userName = keptUserName;
                return true;
            }
            catch (Exception e)
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEUnknown, string.Format("Failed to read credential {0}, error:{1}", target, e.Message));
                return false;
            }
        }

        public static void RemoveCredential(string target)
        {
            try
            {
                File.Delete(CredentialFile(target));
            }
            catch (Exception e)
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEUnknown, string.Format("Failed to remove credential {0}, error:{1}", target, e.Message));
            }
        }
    }
}
