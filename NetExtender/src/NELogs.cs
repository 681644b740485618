/*
 * Runs the Logs page, where the user can view, export and clear logs and turn debug logging on or
 * off. View and Clear send a request through the shared message handler singleton. Each finishes
 * in a registered callback, which parses the reply and uses BeginInvoke to move the UI update onto
 * the control's thread. Export runs ExportQueryLogs on a new thread: it collects log files and
 * command output into a zip under the user's Downloads folder, then posts EndExportLogs back. The
 * three operations have one busy flag each but share one pending bar, and each completion method
 * resets its own flag and button before asking HidPendingBar to hide the bar.
 */
using NetExtender.Properties;
using NetExtender.Settings;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Diagnostics;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using static NetExtender.NECommonUtil;
using static NetExtender.ParseVpnMessage;

namespace NetExtender
{
    public partial class NELogs : UserControl
    {
        private MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
        /// <summary>
        /// Service-side log names, each prefixed in ExportQueryLogs with
        /// PROGRAMDATA_SERVICE_PATH_STR by plain string concatenation, so that path has to end with
        /// a separator.
        /// </summary>
        private static readonly List<string> serviceLogList = new List<string> { "NetExtender.log", "NetExtender.log.zip", "NetExtender-full.log", "NetExtender-full.log.zip", "NetExtender-wireguard.log", "NetExtender-wireguard.log.zip" };
        /// <summary>
        /// GUI-side log names, prefixed with PROGRAMDATA_PATH_STR in the same way.
        /// </summary>
        private static readonly List<string> uiLogList = new List<string> { "NetExtenderGui.log", "NetExtenderGui.log.zip", "NetExtenderPreLogonGui.log" };
        private Settings.Properties m_properties = Settings.Properties.Instance;
        /// <summary>
        /// Busy flags, one per operation. Each is set when its button starts the operation and
        /// cleared by its completion method; HidPendingBar reads all three.
        /// </summary>
        private bool isViewingLog;
        private bool isExportingLog;
        private bool isClearingLog;

        public NELogs()
        {
            InitializeComponent();
            // Replaces the fonts and texts set in InitializeComponent with the shared fonts and
            // localized strings, so these assignments have to come after it.
            this.aboutLabel.Font = m_nunitoBold32;
            this.aboutContentLabel.Font = m_nunitoRegular16;
            this.viewLogsButton.buttonFont = NECommonUtil.m_nunitoRegular16;
            this.exportLogsButton.buttonFont = NECommonUtil.m_nunitoRegular16;
            this.clearContentLabel.Font = NECommonUtil.m_nunitoRegular16;
            this.clearLogsButton.buttonFont = NECommonUtil.m_nunitoRegular16;

            // Overrides the designer's buttonFocusEnable = true for all three buttons.
            this.viewLogsButton.buttonFocusEnable = false;
            this.exportLogsButton.buttonFocusEnable = false;
            this.clearLogsButton.buttonFocusEnable = false;
            // Registers the reply handlers on the singleton handler; each NELogs instance adds its
            // own pair.
            InitMessageCallBack();
            this.aboutContentLabel.Text = Localization.LogsTipMessage1 + "\n" + Localization.LogstTipMessage2;
            this.aboutLabel.Text = Localization.LogsTitle;
            this.clearContentLabel.Text = Localization.CleaLogsTipMessage;

            this.viewLogsButton.buttonText = Localization.ViewLogs;
            this.exportLogsButton.buttonText = Localization.ExportLogs;
            this.clearLogsButton.buttonText = Localization.ClearLogs;
            this.enableDebugCheckbox.userText = Localization.EnableDebugLog;
        }

        /// <summary>
        /// Static, so one parser serves the query and clear callbacks of every instance.
        /// </summary>
        private static ParseVpnMessage m_vpnResponseParser = new ParseVpnMessage();

        private void InitMessageCallBack()
        {
            // Replies of these two types go to QueryLogsCallBack and ClearLogsCallBack, which
            // finish what viewLogsButton_ccBtnEvent and clearLogsButton_ccMouseUpEvent started.
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.query_log_response_type, QueryLogsCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.clear_log_response_type, ClearLogsCallBack);

        }

        /// <summary>
        /// Lets other code see whether an export is still running on its worker thread.
        /// </summary>
        public bool isNowExportingLog()
        {
            return isExportingLog;
        }

        public void InitProperties()
        {
            // Copies the stored enableDebugLog flag into the checkbox. The send that asks for
            // properties happens in NELogs_VisibleChanged.
            PropertyArgs properties = m_properties.GetProperties();
            enableDebugCheckbox.userChecked = properties.enableDebugLog;
        }

        private int QueryLogsCallBack(MessageCallBackData.MessageData cbData)
        {
            // If parsing yields the default value, nothing is queued, so the busy flag and the
            // disabled button are not reset here. The method returns 1 in every case.
            vpnLogs logs = m_vpnResponseParser.ParseDataJson<vpnLogs>(cbData);
            if (!EqualityComparer<vpnLogs>.Default.Equals(logs, default(vpnLogs)))
            {
                // BeginInvoke queues UpdateQueryLogs on the control's UI thread, so this handler
                // can be called from any thread without touching controls directly.
                this.BeginInvoke(new Action<vpnLogs>(UpdateQueryLogs), logs);
            }
            return 1;
        }

        private int ClearLogsCallBack(MessageCallBackData.MessageData cbData)
        {
            // Same shape as QueryLogsCallBack, but the parsed reply goes to ClearLogs.
            vpnLogs logs = m_vpnResponseParser.ParseDataJson<vpnLogs>(cbData);
            if (!EqualityComparer<vpnLogs>.Default.Equals(logs, default(vpnLogs)))
            {
                this.BeginInvoke(new Action<vpnLogs>(ClearLogs), logs);
            }
            return 1;
        }

        private void HidPendingBar()
        {
            // The pending bar is shared. For example, if a view finishes while an export is still
            // running, isExportingLog is still true and the bar stays until EndExportLogs clears
            // it.
            if (isViewingLog == false && isExportingLog == false && isClearingLog == false)
            {
                MainForm.HidePendingBar();
            }
        }

        private void UpdateQueryLogs(vpnLogs logs)
        {
            // State is reset before the logon-status check, so the button comes back even when
            // that early return skips opening the files.
            isViewingLog = false;
            viewLogsButton.buttonEvent = true;
            viewLogsButton.buttonText = Localization.ViewLogs;
            HidPendingBar();
            if (NetExtenderUtil.GetNetLogonStatus())
            {
                return;
            }
            // Only the exact string "succeed" counts as success; any other result shows the
            // reply's defaultMessage.
            if (logs.result == "succeed")
            {
                try
                {
                    // Opens the path returned by the service in Notepad. This start has its own
                    // try, so if it fails the GUI debug log below is still opened.
                    ProcessStartInfo startInfo = new ProcessStartInfo { FileName = "notepad.exe", Arguments = "/W " + logs.path };
                    System.Diagnostics.Process.Start(startInfo);
                }
                catch (Exception e)
                {
                    MainForm.ShowMessageForm(Localization.OpenPathFailed, NEFloatingMsg.FloatingType.Error);
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, string.Format("Failed to open {0} file, error is {1}", logs.path, e));
                }
                try
                {
                    // Opens the GUI debug log as a second, separate Notepad process.
                    ProcessStartInfo startInfo2 = new ProcessStartInfo { FileName = "notepad.exe", Arguments = NECommonUtil.GUI_DEBUG_PATH_STR };
                    System.Diagnostics.Process.Start(startInfo2);
                }
                catch (Exception ex)
                {
                    MainForm.ShowMessageForm(Localization.OpenPathFailed, NEFloatingMsg.FloatingType.Error);
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, string.Format("Failed to open {0} file, error is {1}", NECommonUtil.GUI_DEBUG_PATH_STR, ex));
                }
            }
            else
            {
                MainForm.ShowMessageForm(logs.defaultMessage, NEFloatingMsg.FloatingType.Error);
            }
        }

        /// <summary>
        /// Runs cmd through cmd.exe with no window and writes its standard output to file. It
        /// returns true only when nothing was written to standard error, the target file did not
        /// already exist and the write succeeded; any exception is logged and gives false.
        /// </summary>
        private bool RunCommand(string file, string cmd)
        {
            try
            {
                Process process = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        FileName = "cmd.exe",
                        Arguments = "/C " + cmd,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        UseShellExecute = false,
                        CreateNoWindow = true,
                    }
                };
                NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NELogs, string.Format("Exporting {0} log", cmd));
                process.Start();
                // Standard output is read to the end before WaitForExit, so the child process does
                // not block on a full output pipe before it exits.
                string result = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                string error = process.StandardError.ReadToEnd();
                // Any text on standard error counts as failure, even if the command also produced
                // output.
                if (!string.IsNullOrEmpty(error))
                {
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, string.Format("Failed to run {0}, error: {1}", cmd, error));
                    return false;
                }

                // Refuses to overwrite: an existing file at the target path makes this call return
                // false instead of replacing it.
                if (File.Exists(file))
                {
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, string.Format("Failed to save to {0}, file exist", file));
                    return false;
                }

                File.WriteAllText(file, result);
                return true;
            }
            catch (Exception e)
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, string.Format("Failed to run {0}, error: {1}", cmd, e.ToString()));
            }
            return false;
        }

        /// <summary>
        /// Runs on the worker thread started by exportLogsButton_ccMouseUpEvent, so it touches no
        /// controls directly. Inside the try, the finally block always posts EndExportLogs with the
        /// result.
        /// </summary>
        private void ExportQueryLogs()
        {
            if (NetExtenderUtil.GetNetLogonStatus())
            {
                return;
            }
            string zipPath = "";
            bool issucceed = false;
            try
            {
                // If the ProgramData log folder is a junction, the whole export is aborted through
                // the catch below, and nothing is zipped.
                if (IsJunctionFolder(PROGRAMDATA_PATH_STR))
                {
                    throw new IOException("Junction folder detect", Marshal.GetLastWin32Error());
                }
                List<string> files = new List<string>();
                foreach (string file in uiLogList)
                {
                    files.Add(PROGRAMDATA_PATH_STR + file);
                }
                foreach (string file in serviceLogList)
                {
                    files.Add(PROGRAMDATA_SERVICE_PATH_STR + file);
                }
                files.Add(GUI_DEBUG_PATH_STR);
                files.Add(GUI_DEBUG_PATH_STR + ".zip");
                files.Add(GUI_DIAGNOSTICS_PATH_STR);
                files.Add(GUI_DIAGNOSTICS_PATH_STR + ".zip");
                files.Add(CONNECTED_SCRIPT_PATH_STR);
                files.Add(DISCONNECTED_SCRIPT_PATH_STR);
                // BaseDirectory is concatenated with the file names directly, so the two JSON
                // files are taken from the application folder.
                string currentFolder = AppDomain.CurrentDomain.BaseDirectory;
                files.Add(currentFolder + "connection.json");
                files.Add(currentFolder + "properties.json");

                string temp = Path.GetTempPath();
                // The timestamp is taken once, so every temp file and the zip name share the same
                // yyyyMMddHHmmss stamp. This lets each RunCommand path be rebuilt exactly for the
                // files.Add that follows.
                DateTime now = DateTime.Now;
                if (RunCommand(Path.Combine(temp, "systeminfo-" + now.ToString("yyyyMMddHHmmss") + ".txt"), "systeminfo"))
                {
                    files.Add(Path.Combine(temp, "systeminfo-" + now.ToString("yyyyMMddHHmmss") + ".txt"));
                }

                if (RunCommand(Path.Combine(temp, "routeinfo-" + now.ToString("yyyyMMddHHmmss") + ".txt"), "route PRINT"))
                {
                    files.Add(Path.Combine(temp, "routeinfo-" + now.ToString("yyyyMMddHHmmss") + ".txt"));
                }

                if (RunCommand(Path.Combine(temp, "ipconfiginfo-" + now.ToString("yyyyMMddHHmmss") + ".txt"), "ipconfig /all"))
                {
                    files.Add(Path.Combine(temp, "ipconfiginfo-" + now.ToString("yyyyMMddHHmmss") + ".txt"));
                }

                // If the wmic listing fails (error output, existing file or exception), sc query
                // is tried instead and saved under a "service.sc-" name. At most one of the two
                // files is added.
                if (RunCommand(Path.Combine(temp, "service-" + now.ToString("yyyyMMddHHmmss") + ".txt"), "wmic service get /all /format:table"))
                {
                    files.Add(Path.Combine(temp, "service-" + now.ToString("yyyyMMddHHmmss") + ".txt"));
                }
                else if (RunCommand(Path.Combine(temp, "service.sc-" + now.ToString("yyyyMMddHHmmss") + ".txt"), "sc query"))
                {
                    files.Add(Path.Combine(temp, "service.sc-" + now.ToString("yyyyMMddHHmmss") + ".txt"));
                }

                // Same fallback for drivers: wmic first, then sc query type= driver under a
                // "sysdriver.sc-" name.
                if (RunCommand(Path.Combine(temp, "sysdriver-" + now.ToString("yyyyMMddHHmmss") + ".txt"), "wmic sysdriver get /all /format:table"))
                {
                    files.Add(Path.Combine(temp, "sysdriver-" + now.ToString("yyyyMMddHHmmss") + ".txt"));
                }
                else if (RunCommand(Path.Combine(temp, "sysdriver.sc-" + now.ToString("yyyyMMddHHmmss") + ".txt"), "sc query type= driver"))
                {
                    files.Add(Path.Combine(temp, "sysdriver.sc-" + now.ToString("yyyyMMddHHmmss") + ".txt"));
                }

                if (RunCommand(Path.Combine(temp, "systemHotfixes-" + now.ToString("yyyyMMddHHmmss") + ".txt"), "wmic qfe get /all /format:table"))
                {
                    files.Add(Path.Combine(temp, "systemHotfixes-" + now.ToString("yyyyMMddHHmmss") + ".txt"));
                }

                if (RunCommand(Path.Combine(temp, "systemProxy-" + now.ToString("yyyyMMddHHmmss") + ".txt"), "reg query \"HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\""))
                {
                    files.Add(Path.Combine(temp, "systemProxy-" + now.ToString("yyyyMMddHHmmss") + ".txt"));
                }

                // The zip goes in Downloads as NetExtender-<stamp>.zip. If that name is taken, the
                // loop tries NetExtender-<stamp>-0.zip through -9.zip, so there are at most 11
                // candidates.
                zipPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + @"\Downloads\NetExtender-" + now.ToString("yyyyMMddHHmmss") + ".zip";
                try
                {
                    int i = 0;
                    while (File.Exists(zipPath) && i < 10)
                    {
                        zipPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + @"\Downloads\NetExtender-" + now.ToString("yyyyMMddHHmmss") + "-" + i + ".zip";
                        i++;
                    }
                    // If all 11 names exist, this throws. The inner catch turns it into its own
                    // IOException and the outer catch logs it.
                    if (File.Exists(zipPath))
                    {
                        throw new IOException("Failed to create zip file", Marshal.GetLastWin32Error());
                    }
                    using (ZipArchive archive = ZipFile.Open(zipPath, ZipArchiveMode.Create))
                    {
                        foreach (string file in files)
                        {
                            // Any file for which IsJunctionFile returns true is left out of the
                            // zip with a debug message, and the remaining files are still added.
                            if (IsJunctionFile(file))
                            {
                                NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NELogs, string.Format("File {0} not found or not correct", file));
                                continue;
                            }
                            // Each entry keeps only its file name, so the archive is flat and has
                            // no folder structure.
                            archive.CreateEntryFromFile(file, Path.GetFileName(file));
                        }
                    }
                }
                catch
                {
                    throw new IOException("Failed to create zip file", Marshal.GetLastWin32Error());
                }
                if (!string.IsNullOrEmpty(zipPath))
                {
                    // Opens Explorer on the Downloads folder that holds the new zip, and only then
                    // marks the export as succeeded.
                    System.Diagnostics.Process.Start("explorer.exe", "\"" + Path.GetDirectoryName(zipPath) + "\"");
                    issucceed = true;
                }
                else
                {
                    throw new IOException("Failed to find zip file", Marshal.GetLastWin32Error());
                }
            }
            catch (Exception ex)
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, string.Format("Failed export log, error: {0}", ex.ToString()));
            }
            finally
            {
                // Posts the result back to the UI thread whether the export succeeded or threw, so
                // the button and the busy flag are restored.
                this.BeginInvoke(new Action<bool>(EndExportLogs), issucceed);
            }
        }

        /// <summary>
        /// Runs on the UI thread, so it can show the failure message and reset the export button,
        /// flag and pending bar.
        /// </summary>
        private void EndExportLogs(bool issucceed)
        {
            if (!issucceed)
            {
                MainForm.ShowMessageForm(Localization.ExportLogsFailed, NEFloatingMsg.FloatingType.Error);
            }
            isExportingLog = false;
            exportLogsButton.buttonEvent = true;
            exportLogsButton.buttonText = Localization.ExportLogs;
            HidPendingBar();
        }

        private void ClearLogs(vpnLogs logs)
        {
            // Resets the clear operation's state first, so the button comes back whether the
            // service reports success or failure.
            isClearingLog = false;
            clearLogsButton.buttonEvent = true;
            clearLogsButton.buttonText = Localization.ClearLogs;
            HidPendingBar();
            // Only "succeed" counts as success; on success nothing is shown and a line is written
            // to the trace log.
            if (logs.result != "succeed")
            {
                MainForm.ShowMessageForm(logs.defaultMessage, NEFloatingMsg.FloatingType.Error);
                return;
            }
            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogs, "Clear all logs success");
        }

        private void viewLogsButton_ccBtnEvent(object sender, EventArgs e)
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogs, "View logs button clicked");
            // Sends a query-logs request to the service; the reply comes back through
            // QueryLogsCallBack. Setting buttonEvent to false keeps the button disabled until
            // UpdateQueryLogs sets it back to true.
            m_vpnMsgHandler.GenerateQueryLogsMsg().SendVpnMessage(3000);
            viewLogsButton.buttonEvent = false;
            viewLogsButton.buttonText = Localization.Querying;
            isViewingLog = true;
            MainForm.ShowPendingBar();
        }

        private void exportLogsButton_ccMouseUpEvent(object sender, EventArgs e)
        {
            // Does nothing while the logon status check is true; ExportQueryLogs checks the same
            // status again on the worker thread.
            if (NetExtenderUtil.GetNetLogonStatus())
            {
                return;
            }
            NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NELogs, "Export logs button clicked");

            exportLogsButton.buttonEvent = false;
            exportLogsButton.buttonText = Localization.Exporting;
            isExportingLog = true;
            MainForm.ShowPendingBar();

            // The export runs on a separate thread because it starts several external commands and
            // writes a zip, which would otherwise block the UI thread.
            Thread thread = new Thread(ExportQueryLogs);
            thread.Start();
        }

        /// <summary>
        /// The left and right divider panels are each 144 wide, at x = 89 and x = 233. The left one
        /// fades from gray to white and the right one from white to gray, so each pair forms one
        /// line that is white in the middle and gray at both ends.
        /// </summary>
        private void SpliteLeftPanel_Paint(object sender, PaintEventArgs e)
        {
            Brush brush = new LinearGradientBrush(this.SpliteLeftPanel.ClientRectangle, Color.FromArgb(80, 80, 80), Color.White, LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(brush, this.SpliteLeftPanel.ClientRectangle);
        }

        private void SpliteRightPanel_Paint(object sender, PaintEventArgs e)
        {
            Brush brush = new LinearGradientBrush(this.SpliteRightPanel.ClientRectangle, Color.White, Color.FromArgb(80, 80, 80), LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(brush, this.SpliteRightPanel.ClientRectangle);
        }

        /// <summary>
        /// Same gradient as SpliteLeftPanel_Paint for the second divider row.
        /// </summary>
        private void SplitLeft2Panel_Paint(object sender, PaintEventArgs e)
        {
            Brush brush = new LinearGradientBrush(this.SplitLeft2Panel.ClientRectangle, Color.FromArgb(80, 80, 80), Color.White, LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(brush, this.SplitLeft2Panel.ClientRectangle);
        }

        private void SplitRight2Panel_Paint(object sender, PaintEventArgs e)
        {
            Brush brush = new LinearGradientBrush(this.SplitRight2Panel.ClientRectangle, Color.White, Color.FromArgb(80, 80, 80), LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(brush, this.SplitRight2Panel.ClientRectangle);
        }
        /// <summary>
        /// Same gradient as SpliteLeftPanel_Paint for the third divider row, above the debug
        /// checkbox.
        /// </summary>
        private void SpliteLeft3Panel_Paint(object sender, PaintEventArgs e)
        {
            Brush brush = new LinearGradientBrush(this.SpliteLeft3Panel.ClientRectangle, Color.FromArgb(80, 80, 80), Color.White, LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(brush, this.SpliteLeft3Panel.ClientRectangle);
        }

        private void SpliteRight3Panel_Paint(object sender, PaintEventArgs e)
        {
            Brush brush = new LinearGradientBrush(this.SpliteRight3Panel.ClientRectangle, Color.White, Color.FromArgb(80, 80, 80), LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(brush, this.SpliteRight3Panel.ClientRectangle);
        }

        private void clearLogsButton_ccMouseUpEvent(object sender, EventArgs e)
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogs, "Clear logs button clicked");
            // The setup calls around the dialog are undone after it closes, by the two calls at
            // the end of this method. Those calls run whether the user confirms or cancels.
            MainForm.SetHandleQueryStatus(false);
            MainForm.ShowTransparentBox("", false);
            PopupForms.NEErrorForm nEErrorForm = new PopupForms.NEErrorForm();
            MainForm.setPanding_Status(true, nEErrorForm);
            nEErrorForm.UserNeedClose = true;
            nEErrorForm.StartPosition = FormStartPosition.CenterParent;
            nEErrorForm.SetErrMessage(Localization.ClearLogsDoubleCheck);
            // Only on OK: the local GUI trace log is cleared first, then the service is asked to
            // clear its logs. Its reply goes to ClearLogsCallBack, which resets the button and
            // hides the bar.
            if (nEErrorForm.ShowDialog(this) == DialogResult.OK)
            {
                NETraceLogs.ClearLog();
                m_vpnMsgHandler.GenerateClearLogsMsg().SendVpnMessage(3000);

                clearLogsButton.buttonEvent = false;
                clearLogsButton.buttonText = Localization.Clearing;
                isClearingLog = true;
                MainForm.ShowPendingBar();
            }
            MainForm.SetHandleQueryStatus(true);
            MainForm.setPanding_Status(false, null);
        }

        private void enableDebugCheckbox_ccCheckBoxSelectEvent(object sender, CheckEventArgs e)
        {
            // Each checkbox change is saved straight to the shared properties instance.
            m_properties.SetEnableDebugLog(e.m_checked);
        }

        private void NELogs_VisibleChanged(object sender, EventArgs e)
        {
            // Every time the page becomes visible, a properties query is sent again, so the page
            // can pick up values that changed while it was hidden.
            if (this.Visible == true)
            {
                m_vpnMsgHandler.GenerateQueryPropertiesMsg().SendVpnMessage(3000);
            }
        }
    }
}
