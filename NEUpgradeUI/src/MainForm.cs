/*
 * Shows a borderless progress window for a client upgrade. It first kills running client
 * processes, registers response handlers on the shared MessageHandler, asks for customized data,
 * sends the start-upgrade request and then polls status every three seconds. Replies arrive
 * through the callbacks, which lower a count of unanswered queries and queue label updates with
 * BeginInvoke. A complete status relaunches the client, forwards the saved customized data and
 * exits. An error status, or a poll left unanswered for over 120 seconds, shows a localized error
 * and reveals the close button, which sends a close message and exits.
 */
using NetExtender;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace NEUpgradeUI
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Used only to pull defaultMessage out of error-status payloads in ErrorStatusCallBack.
        /// </summary>
        private static ParseUpgradeMessage s_upgradeResponseParser = new ParseUpgradeMessage();
        private static object m_queryCountLock = new object();
        /// <summary>
        /// Incremented for each status query sent and decremented by each status callback;
        /// QueryStatus_Tick only sends a new query while it reads zero.
        /// </summary>
        private static int m_queryCount = 0;
        /// <summary>
        /// Time the last status query was sent. The first tick always sends a query, so this is set
        /// before the 120-second check first compares against it.
        /// </summary>
        private static DateTime m_queryUtcTime = new DateTime();

        /// <summary>
        /// Reading Instance in a field initializer runs before the constructor body, so the pipe is
        /// created and started before any callback is registered or any request is sent.
        /// </summary>
        private MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
        private bool m_isMouseDown;
        /// <summary>
        /// Negated click point inside the form, added to the screen cursor position while dragging.
        /// </summary>
        private Point m_mouseOffset;
        /// <summary>
        /// A Windows Forms timer raises Tick on the form's own thread, so QueryStatus_Tick runs
        /// alongside the BeginInvoke updates, not in parallel with them.
        /// </summary>
        private System.Windows.Forms.Timer m_queryStatusTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Raw reply JSON from the last customized-data message. It stays empty if no reply arrives
        /// before completion, and CompleteStatus sends it back unchanged.
        /// </summary>
        private string m_customizedData = "";

        /// <summary>
        /// Keys are used both by fixed lookups such as "upgrade" and by defaultMessage strings from
        /// the upgrade service, which ErrorStatus treats as keys.
        /// </summary>
        private static readonly Dictionary<string, string> EngErrorMessages = new Dictionary<string, string>()
        {
            { "initialize", "Initializing..." },
            { "perform", "Performing..." },
            { "success", "Success" },
            { "error", "Error" },
            { "upgrade", "NetExtender is upgrading. Status: " },
            { "cannotclose", "Cannot close NetExtender Client." },
            { "unknown", "Unknown error" },

            /*
             * Error messages from upgrade service:
             * Precondition failed:
            */
            { "serviceNotResponse", "NetExtender upgrade service is not responding." },

            // Upgrade failed:
            { "upgradeDetectServiceFailed", "Upgrade Service failed to detect NetExtender service." },
            { "upgradeUninstallerNotFound", "Upgrade Service can not find uninstaller." },
            { "upgradeUninstallFailed", "Failed to uninstall NetExtender service." },
            { "upgradeUninstallTimeout", "Uninstall NetExtender service timeout." },
            { "upgradeInstallerNotFound", "Upgrade Service can not find installer." },
            { "upgradeInstallFailed", "Failed to install NetExtender service." },
        };

        /// <summary>
        /// Holds the same keys as EngErrorMessages; the fixed indexer lookups through currentErrors
        /// throw KeyNotFoundException if a key is absent.
        /// </summary>
        private static readonly Dictionary<string, string> JapErrorMessages = new Dictionary<string, string>()
        {
            { "initialize", "初期化中..." },
            { "perform", "実行中..." },
            { "success", "成功" },
            { "error", "エラー" },
            { "upgrade", "NetExtender はアップグレード中です。状況: " },
            { "cannotclose", "NetExtender クライアントが終了できません。" },
            { "unknown", "不明なエラーです。" },

            /*
             * Error messages from upgrade service:
             * Precondition failed:
            */
            { "serviceNotResponse", "NetExtender アップグレード サービスが応答しません。" },

            // Upgrade failed:
            { "upgradeDetectServiceFailed", "アップグレード サービスが NetExtender サービスの検知に失敗しました。" },
            { "upgradeUninstallerNotFound", "アップグレード サービスがアンインストーラを見つけられません。" },
            { "upgradeUninstallFailed", "NetExtender サービスのアンインストールに失敗しました。" },
            { "upgradeUninstallTimeout", "NetExtender サービスのアンインストールがタイムアウトしました。" },
            { "upgradeInstallerNotFound", "アップグレード サービスがインストーラを見つけられません。" },
            { "upgradeInstallFailed", "NetExtender サービスのインストールに失敗しました。" },
        };

        /// <summary>
        /// Refers to one of the two static tables rather than a copy, so writing to it would change
        /// that table.
        /// </summary>
        private Dictionary<string, string> currentErrors = new Dictionary<string, string>();

        public MainForm()
        {
            InitializeComponent();

            // A dark theme gets the light logo and any other theme the dark one.
            if (NECommonUtil.IsDarkTheme())
            {
                this.Icon = Properties.Resources.logo_light;
            }
            else
            {
                this.Icon = Properties.Resources.logo_dark;
            }
            messageLabel.Font = NECommonUtil.m_nunitoRegular16;
            errorLabel.Font = NECommonUtil.m_nunitoRegular14;
            errorLabel.ForeColor = NECommonUtil.s_controlRedBorderColor;
            pictureBox1.BackgroundImage = Properties.Resources.Logo_TELBETRO;
            closePictureBox.BackgroundImage = Properties.Resources.Close;

            // Rounds the window corners with radius 16. The close button stays hidden until
            // ErrorStatus shows it.
            NECommonUtil.SetFormRoundRectRgn(this, 16);
            closePictureBox.Visible = false;

            // Only the exact string "ja-jp" selects Japanese; every other culture value falls back
            // to English.
            if ("ja-jp" == NECommonUtil.GetCulture())
            {
                currentErrors = JapErrorMessages;
            }
            else
            {
                currentErrors = EngErrorMessages;
            }

            // If killing the client fails, ErrorStatus has already shown "cannotclose" and no
            // handlers, requests or polling are set up.
            if (CloseUI())
            {
                messageLabel.Text = currentErrors["upgrade"] + currentErrors["initialize"];
                errorLabel.Text = "";

                // Handlers are registered before the first request so its reply finds a callback
                // list to dispatch to.
                InitMessageCallBack();

                m_vpnMsgHandler.QueryCustomizedData();
                // Blocks the UI thread for one second between the customized-data query and the
                // start request; a later reply is still stored by CustomizedDataCallBack.
                Thread.Sleep(1000);

                m_vpnMsgHandler.SendStartUpgradeMsg();
                // The first poll happens three seconds after the timer starts, not immediately.
                m_queryStatusTimer.Interval = 3000;
                m_queryStatusTimer.Tick += new EventHandler(QueryStatus_Tick);
                StartHandleQueryTimer();
            }
        }

        private bool CloseUI()
        {
            try
            {
                // Returns true when every matching process was killed or none was running. Any
                // exception from the lookup or a Kill call shows "cannotclose" and returns false.
                Process[] processes = Process.GetProcessesByName(NECommonUtil.CLIENTNAME_STR);
                foreach (Process p in processes)
                {
                    p.Kill();
                }
            }
            catch
            {
                ErrorStatus("cannotclose");
                return false;
            }
            return true;
        }

        private void InitMessageCallBack()
        {
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.status_idle_type, IdleStatusCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.status_complete_type, CompleteStatusCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.status_error_type, ErrorStatusCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.status_perform_type, PerformStatusCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.customized_data_type, CustomizedDataCallBack);
        }

        private int IdleStatusCallBack(MessageCallBackData.MessageData cbData)
        {
            // Each status callback lowers the outstanding-query count so the next tick can poll
            // again. BeginInvoke hands the label change to the form's thread.
            DecreaseQueryCount();
            BeginInvoke(new Action<string>(UpdateMessage), currentErrors["initialize"]);
            return 1;
        }

        private int CompleteStatusCallBack(MessageCallBackData.MessageData cbData)
        {
            // Polling stops before the completion work is queued, so no further status queries are
            // sent.
            StopHandleQueryTimer();
            DecreaseQueryCount();
            BeginInvoke(new MethodInvoker(CompleteStatus));
            return 1;
        }

        private int ErrorStatusCallBack(MessageCallBackData.MessageData cbData)
        {
            StopHandleQueryTimer();
            DecreaseQueryCount();
            ParseUpgradeMessage.upgradeStatusData upgradeInfo = s_upgradeResponseParser.ParseDataJson<ParseUpgradeMessage.upgradeStatusData>(cbData);
            // When the payload cannot be parsed, nothing is shown. Polling is already stopped, so
            // the window keeps its last status text.
            if (upgradeInfo != null)
            {
                BeginInvoke(new Action<string>(ErrorStatus), upgradeInfo.defaultMessage);
            }
            return 1;
        }

        private int PerformStatusCallBack(MessageCallBackData.MessageData cbData)
        {
            DecreaseQueryCount();
            BeginInvoke(new Action<string>(UpdateMessage), currentErrors["perform"]);
            return 1;
        }

        private int CustomizedDataCallBack(MessageCallBackData.MessageData cbData)
        {
            // Only stored here; it neither changes the query count nor updates the labels.
            m_customizedData = cbData.m_rawData;

            return 1;
        }

        private void QueryStatus_Tick(Object sender, EventArgs e)
        {
            if (GetQueryCount() == 0)
            {
                m_vpnMsgHandler.SendQueryStatusMsg();
                IncreaseQueryCount();
                m_queryUtcTime = DateTime.UtcNow;
            }

            // Example: a query sent at one tick gets no reply, so the count stays 1, no new query
            // is sent and m_queryUtcTime is not refreshed. The first tick more than 120 s later
            // stops polling and shows serviceNotResponse. While replies keep coming, each new
            // query refreshes the time.
            if((DateTime.UtcNow - m_queryUtcTime).TotalSeconds > 120)
            {
                StopHandleQueryTimer();
                BeginInvoke(new Action<string>(ErrorStatus), "serviceNotResponse");
            }
        }

        public void StartHandleQueryTimer()
        {
            // The Enabled checks make repeated start or stop calls have no further effect.
            if (m_queryStatusTimer.Enabled == false)
            {
                m_queryStatusTimer.Start();
            }
        }

        public void StopHandleQueryTimer()
        {
            if (m_queryStatusTimer.Enabled == true)
            {
                m_queryStatusTimer.Stop();
            }
        }

        private int GetQueryCount()
        {
            int ret_val = 0;
            // Every read and write goes through the same lock because the callbacks and the timer
            // tick may touch the count from different threads.
            lock (m_queryCountLock)
            {
                ret_val = m_queryCount;
            }
            return ret_val;
        }

        private void IncreaseQueryCount()
        {
            lock (m_queryCountLock)
            {
                m_queryCount++;
            }
        }

        private void DecreaseQueryCount()
        {
            lock (m_queryCountLock)
            {
                m_queryCount--;
            }
        }

        private void UpdateMessage(string message)
        {
            messageLabel.Text = currentErrors["upgrade"] + message;
        }

        /// <summary>
        /// message is looked up as a key, for example "upgradeInstallFailed" shows that failure
        /// text, and any unmatched key, including a service message not in the table, shows the
        /// "unknown" text.
        /// </summary>
        private void ErrorStatus(string message)
        {
            messageLabel.Text = currentErrors["upgrade"] + currentErrors["error"];
            if (currentErrors.ContainsKey(message))
            {
                errorLabel.Text = currentErrors[message];
            }
            else
            {
                errorLabel.Text = currentErrors["unknown"];
            }
            closePictureBox.Visible = true;
        }

        /// <summary>
        /// Runs on the form's thread through BeginInvoke, so the window is unresponsive for up to
        /// ten seconds of WaitForInputIdle plus the two-second sleep.
        /// </summary>
        private void CompleteStatus()
        {
            UpdateMessage(currentErrors["success"]);

            // Builds the client path by replacing every occurrence of the upgrade UI name in this
            // executable's own path with the client executable name.
            string clientPath = Application.ExecutablePath.Replace(NECommonUtil.UPGRADEUINAME_STR, NECommonUtil.CLIENTEXENAME_STR);
            var process = System.Diagnostics.Process.Start(clientPath);
            process.WaitForInputIdle(10 * 1000);

            Thread.Sleep(2000);
            // Sends the customized data captured earlier, or an empty string if none arrived, then
            // stops the pipe before exiting.
            m_vpnMsgHandler.SendCustomizedData(m_customizedData);
            MessageHandler.Stop();
            Application.Exit();
        }

        private void MainForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Example: a left click at (20, 10) inside the form stores (-20, -10); with the
                // cursor later at screen (500, 300), MainForm_MouseMove moves the form to (480,
                // 290), keeping the grab point under the cursor.
                m_mouseOffset = new Point(-e.X, -e.Y);
                m_isMouseDown = true;
            }
        }

        private void MainForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_isMouseDown)
            {
                Point mousePos = Control.MousePosition;
                mousePos.Offset(m_mouseOffset.X, m_mouseOffset.Y);
                Location = mousePos;
            }
        }

        private void MainForm_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_isMouseDown = false;
            }
        }

        private void closePictureBox_MouseHover(object sender, EventArgs e)
        {
            closePictureBox.BackgroundImage = Properties.Resources.Close_Highlight;
        }

        private void closePictureBox_MouseLeave(object sender, EventArgs e)
        {
            closePictureBox.BackgroundImage = Properties.Resources.Close;
        }

        private void closePictureBox_Click(object sender, EventArgs e)
        {
            // The close button is only visible after ErrorStatus, so this path ends the upgrade UI
            // after a failure.
            m_vpnMsgHandler.SendCloseMsg();
            MessageHandler.Stop();
            Application.Exit();
        }
    }
}
