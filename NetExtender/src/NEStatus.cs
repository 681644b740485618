/*
 * Shows live VPN connection details and lets the user disconnect. The constructor registers two
 * callbacks with the shared MessageHandler; each parses a response into a status or info object,
 * stores it in a field, and queues a UI refresh with BeginInvoke. The status refresh also seeds a
 * one-second timer that counts connected seconds for the clock label. ClearStatus resets the
 * fields and labels and stops that timer. The disconnect button sends a disconnect message and
 * then raises UpdateStatus for any subscriber.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NetExtender.Properties;

namespace NetExtender
{
    public partial class NEStatus : UserControl
    {
        /// <summary>
        /// Static, so every NEStatus instance shares this one parser.
        /// </summary>
        private static ParseVpnMessage m_vpnResponseParser = new ParseVpnMessage();
        private readonly MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
        /// <summary>
        /// Each callback replaces these references wholesale. The Update methods then read the
        /// latest object on the UI thread.
        /// </summary>
        private ParseVpnMessage.vpnQueryStatus m_currentStatus = new ParseVpnMessage.vpnQueryStatus();
        private ParseVpnMessage.vpnQueryConnInfoResult m_currentInfo = new ParseVpnMessage.vpnQueryConnInfoResult();
        /// <summary>
        /// Resolves to System.Windows.Forms.Timer, the only Timer among the imported namespaces, so
        /// Tick is raised on the UI thread.
        /// </summary>
        private readonly Timer m_connectedTimer = new Timer();
        /// <summary>
        /// Whole seconds connected. It is seeded from the server's connectTime and then advanced by
        /// one on each tick.
        /// </summary>
        private ulong m_connectedTime;

        public NEStatus()
        {
            InitializeComponent();
            // These fonts replace the ones the designer assigned.
            StatusTitleLabel.Font = NECommonUtil.m_nunitoBold32;
            serverLabel.Font = NECommonUtil.m_nunitoBold14;
            clientIPLabel.Font = NECommonUtil.m_nunitoBold14;
            clientIPV6Label.Font = NECommonUtil.m_nunitoBold14;
            serverNameLabel.Font = NECommonUtil.m_nunitoRegular14;
            clientIPNameLabel.Font = NECommonUtil.m_nunitoRegular14;
            clientIPV6NameLabel.Font = NECommonUtil.m_nunitoRegular14;
            DisconnectButton.buttonFont = NECommonUtil.m_nunitoRegular16;
            sentNumLabel.Font = NECommonUtil.m_nunitoRegular14;
            receivedNumLabel.Font = NECommonUtil.m_nunitoRegular14;
            throughputNumLabel.Font = NECommonUtil.m_nunitoRegular14;
            timeLabel.Font = NECommonUtil.m_nunitoRegular14;

            DisconnectButton.buttonText = Localization.Disconnect;
            DisconnectButton.buttonType = NEClientButton.ButtonType.redFull;
            DisconnectButton.buttonFocusEnable = false;
            
            // Each constructed instance adds its own pair of callbacks to the singleton handler.
            InitMessageCallBack();
            // 1000 ms, so each tick adds exactly one second to m_connectedTime.
            m_connectedTimer.Interval = 1000;
            m_connectedTimer.Tick += ConnectedTime_Tick;

            StatusTitleLabel.Text = Localization.StatusTitle;
            serverLabel.Text = Localization.Server;
            clientIPLabel.Text = Localization.ClientIP;
            clientIPV6Label.Text = Localization.ClientIPv6;
            sentLabel.Text = Localization.Sent;
            receiveLabel.Text = Localization.Received;
            throughputLabel.Text = Localization.Throughput;
            timeConnectLabel.Text = Localization.Connected;
        }
        public void ClearStatus()
        {
            m_currentStatus.clear();
            m_currentInfo.clear();

            DisconnectButton.buttonText = Localization.Disconnect;
            DisconnectButton.buttonEvent = true;

            sentNumLabel.Text = "0"+Localization.Byte;
            receivedNumLabel.Text = "0"+Localization.Byte;
            // UpdateConnectionStatus finds Localization.Sec in this text to recover the previous
            // value, so the suffix must stay in this label.
            throughputNumLabel.Text = "0" +Localization.Byte+ Localization.Sec;
            timeLabel.Text = "00:00:00";

            serverNameLabel.Text = "";
            clientIPNameLabel.Text = "";
            clientIPV6NameLabel.Text = "";
            
            // Stopping also zeroes the counter, so the next CONNECTED status seeds the clock again
            // from the server's value.
            ConnectedTimerStop();
        }
        public void SetButtonConnected()
        {
            DisconnectButton.buttonText = Localization.Disconnect;
            DisconnectButton.buttonEvent = true;
        }
        // connected time
        private void ConnectedTime_Tick(object sender, EventArgs e)
        {
            m_connectedTime++;
            BeginInvoke(new MethodInvoker(UpdateTime));
        }
        public void ConnectedTimerStart(ulong connectedTime)
        {

            // The counter is seeded only while the timer is stopped. Later status updates leave
            // the running count alone and the ticks keep advancing it.
            if (!m_connectedTimer.Enabled)
            {
                m_connectedTimer.Start();
                m_connectedTime = connectedTime;
            }
        }
        public void ConnectedTimerStop()
        {
            if (m_connectedTimer.Enabled)
            {
                m_connectedTimer.Stop();
                m_connectedTime = 0;
            }
        }
        // status callback
        private void InitMessageCallBack()
        {
           
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.query_status_type,
                QueryConnectionStatusCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.query_conn_info_response_type,
                QueryConnectionInfoCallBack);
        }
        private int QueryConnectionStatusCallBack(MessageCallBackData.MessageData cbData)
        {
            // Responses with any other status are ignored but still return 1, the same as handled
            // ones.
            if (cbData.m_status == "CONNECTED")
            {
                var vpnStatus = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnQueryStatus>(cbData);
                // The default comparer with null amounts to a null check; it filters out responses
                // the parser could not turn into an object.
                if (!EqualityComparer<ParseVpnMessage.vpnQueryStatus>.Default.Equals(vpnStatus, null))
                {
                    SetCurrentStatus(vpnStatus);
                    // The field is set before the refresh is queued, so UpdateConnectionStatus
                    // reads this response.
                    BeginInvoke(new MethodInvoker(UpdateConnectionStatus));
                }
            }
            return 1;

        }
        private int QueryConnectionInfoCallBack(MessageCallBackData.MessageData cbData)
        {
            var connectionInfo = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnQueryConnInfoResult>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnQueryConnInfoResult>.Default.Equals(connectionInfo, null))
            {
                SetCurrentInfo(connectionInfo);
                BeginInvoke(new MethodInvoker(UpdateConnectionInfo));
            }
            return 1;

        }
        private void SetCurrentStatus(ParseVpnMessage.vpnQueryStatus status)
        {
            m_currentStatus = status;
        }
        private void SetCurrentInfo(ParseVpnMessage.vpnQueryConnInfoResult info)
        {
            m_currentInfo = info;
        }
        private void UpdateTime()
        {
            // Example: 3725 seconds gives 3725 % 60 = 05, 3725 / 60 % 60 = 02 and 3725 / 3600 =
            // 01, so the label shows 01:02:05. Hours do not wrap at 24.
            string second = (m_connectedTime % 60).ToString("00");
            string minute = (m_connectedTime / 60 % 60).ToString("00");
            string hour = (m_connectedTime / 60 / 60).ToString("D2");
            timeLabel.Text = $"{hour}:{minute}:{second}";
        }
        /// <summary>
        /// The byte counts arrive as decimal strings and are parsed with ulong.Parse, which throws
        /// on text that is not a number. Each label's current text is passed in as the fallback
        /// value.
        /// </summary>
        private void UpdateConnectionStatus()
        {
            // sent
            sentNumLabel.Text = FormatBytes(ulong.Parse(m_currentStatus.sendBytes), sentNumLabel.Text);
            
            // receive
            receivedNumLabel.Text = FormatBytes(ulong.Parse(m_currentStatus.recvBytes), receivedNumLabel.Text);
            
            // throughput
            string throughput =
                throughputNumLabel.Text.Substring(0, throughputNumLabel.Text.IndexOf(Localization.Sec));
            // The throughput fallback is the current label text with its Sec suffix removed, and
            // the suffix is added back after formatting.
            throughputNumLabel.Text = FormatBytes(ulong.Parse(m_currentStatus.currentThroughput), throughput) +
                                       Localization.Sec;

            // time for connection timer
            ConnectedTimerStart(ulong.Parse(m_currentStatus.connectTime));
        }
        /// <summary>
        /// The method divides by 1024 until the value drops below 1024 or the units run out, then
        /// picks the matching suffix. Example: 1536 gives one pass with dBytes = 1.5 and i = 1, so
        /// the result is 1.5 followed by the KByte suffix.
        /// </summary>
        private static string FormatBytes(ulong bytes, string defaultValue)
        {
            string[] suffix = { Localization.Byte, Localization.KByte, Localization.MByte, Localization.GByte, Localization.TByte};
            double dBytes = bytes;
            if (dBytes < 0)
            {
                return defaultValue;
            }
            int i = 0;

            while (i < suffix.Length && bytes >= 1024)
            {
                // The fraction comes only from the last division, because bytes has already been
                // truncated by the earlier passes.
                dBytes = bytes / 1024.0;
                ++i;
                bytes /= 1024;
            }

            // The 0.## format keeps up to two decimals and drops trailing zeros, and a space
            // separates the number from the unit.
            return string.Format("{0:0.##} {1}", dBytes, suffix[i]);
        }

        private void UpdateConnectionInfo()
        {
            serverNameLabel.Text = m_currentInfo.host;
            clientIPNameLabel.Text = m_currentInfo.clientIPv4Addr;

            // A null or empty IPv6 address is shown as the localized not-configured text instead
            // of a blank.
            if (string.IsNullOrEmpty(m_currentInfo.clientIPv6Addr))
            {
                clientIPV6NameLabel.Text = Localization.NotConfigured;
            }
            else
            {
                clientIPV6NameLabel.Text = m_currentInfo.clientIPv6Addr;
            }
           
        }

        // Draw split line
        private void SpliteLeftPanel_Paint(object sender, PaintEventArgs e)
        {
            Brush brush;

            // The gradient runs from dark grey to white, left to right. The right panel mirrors
            // it, so the two 144-pixel strips meet in white at the centre.
            brush = new System.Drawing.Drawing2D.LinearGradientBrush(SpliteLeftPanel.ClientRectangle, Color.FromArgb(80,80,80), Color.White, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(brush, SpliteLeftPanel.ClientRectangle);
        }

        private void SpliteRightPanel_Paint(object sender, PaintEventArgs e)
        {
            Brush brush;
            brush = new System.Drawing.Drawing2D.LinearGradientBrush(SpliteRightPanel.ClientRectangle, Color.White,Color.FromArgb(80,80,80), System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(brush, SpliteRightPanel.ClientRectangle);

        }
        

        // disconnect event
        private void DisconnectButton_ccBtnEvent(object sender, EventArgs e)
        {

            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin,"Disconnect is clicked in status page");
            // buttonEvent is turned off here and set back to true by ClearStatus or
            // SetButtonConnected.
            DisconnectButton.buttonText = Localization.Disconnecting;
            DisconnectButton.buttonEvent = false;
            
            m_vpnMsgHandler.GenerateDisconnectMsg().SendVpnMessage(3000);
            NELogin.SetConnectScript(true);

            // The event is raised only if something has subscribed to it.
            if (UpdateStatus != null)
            {
                UpdateStatus.Invoke();
            }
        }
        /// <summary>
        /// The handler takes no arguments; subscribers must query whatever state they need
        /// themselves.
        /// </summary>
        public delegate void ccUpdateStatus();
        public event ccUpdateStatus UpdateStatus;
        
    }
}
