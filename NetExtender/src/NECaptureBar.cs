/*
 * Provides a packet-capture toolbar control whose start, stop, save, view and clear buttons send
 * requests through m_vpnMsgHandler and whose display follows the replies. The constructor
 * registers five reply callbacks; each parses the reply's JSON and uses BeginInvoke to run a
 * matching handler on the control's thread, where m_status, m_packets and the label are updated.
 * m_status drives SwitchLabelStatus: 0 shows the start button with save, view and delete greyed, 1
 * shows the stop button, and 2 shows start with save, view and delete active. Load sends a check
 * request so the bar starts from the current capture state. NEToolTip draws the fixed-size custom
 * tooltips the buttons show on hover.
 */
using QRCoder;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Reflection;

namespace NetExtender
{
	public class NECaptureBar : UserControl
	{
        /// <summary>
        /// Starts in state 0 with only the start button visible; start and stop sit at the same
        /// location, and SwitchLabelStatus always hides one and shows the other. Callbacks are
        /// registered here, before Load sends its check request, so the reply to that request has a
        /// handler.
        /// </summary>
        public NECaptureBar()
        {
            InitializeComponent();
            captureLabel.Font = NECommonUtil.m_nunitoRegular14;
            captureLabel.Text = Properties.Localization.PacketCaptureOff;
            captureLabel.ForeColor = NECommonUtil.s_controlPanelNormalForeColor;
            lineLabel.BackColor = NECommonUtil.s_controlProfileBackColor;
            stopPictureBox.Hide();
            InitMessageCallBack();
            SwitchLabelStatus();
        }

        /// <summary>
        /// Registers one callback per reply type; every callback only parses and then posts work
        /// through BeginInvoke, leaving all control updates to the handlers below.
        /// </summary>
        private void InitMessageCallBack()
        {
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.start_packet_capture_type, StartPacketCaptureCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.stop_packet_capture_type, StopPacketCaptureCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.query_packet_capture_type, QueryPacketCaptureCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.clear_captured_packet_type, ClearCapturedPacketCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.check_packet_capture_type, CheckCapturedPacketCallBack);
        }

        /// <summary>
        /// Parses a start reply; a null parse result is dropped without any UI change. Every
        /// callback here returns 1 whatever the outcome.
        /// </summary>
        private int StartPacketCaptureCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnPacketCapture capture = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnPacketCapture>(cbData);
            if (null != capture)
            {
                this.BeginInvoke(new Action<ParseVpnMessage.vpnPacketCapture>(StartPacketCapture), capture);
            }

            return 1;
        }

        private int StopPacketCaptureCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnPacketCapture capture = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnPacketCapture>(cbData);
            if (null != capture)
            {
                this.BeginInvoke(new Action<ParseVpnMessage.vpnPacketCapture>(StopPacketCapture), capture);
            }

            return 1;
        }

        private int QueryPacketCaptureCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnQueryPacketCapture capture = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnQueryPacketCapture>(cbData);
            if (null != capture)
            {
                try
                {
                    // BeginInvoke throws when the control has no window handle, for example before
                    // it is shown or after it is destroyed; here such an exception is swallowed
                    // and that count update is lost.
                    this.BeginInvoke(new Action<ParseVpnMessage.vpnQueryPacketCapture>(QueryPacketCapture), capture);
                }
                catch
                {
                }
            }

            return 1;
        }

        private int CheckCapturedPacketCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnCheckPacketCapture capture = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnCheckPacketCapture>(cbData);
            if (null != capture)
            {
                this.BeginInvoke(new Action<ParseVpnMessage.vpnCheckPacketCapture>(CheckPacketCapture), capture);
            }

            return 1;
        }

        private int ClearCapturedPacketCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnPacketCapture capture = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnPacketCapture>(cbData);
            if (null != capture)
            {
                this.BeginInvoke(new Action<ParseVpnMessage.vpnPacketCapture>(ClearCapturedPacket), capture);
            }

            return 1;
        }

        /// <summary>
        /// The start click has already moved the bar to state 1 before this reply; on any result
        /// other than succeed this rolls it back to state 0 and shows the reply's message. A
        /// success reply changes nothing.
        /// </summary>
        private void StartPacketCapture(ParseVpnMessage.vpnPacketCapture packet)
        {
            if (packet.result != "succeed")
            {
                m_status = 0;
                SwitchLabelStatus();
                MainForm.ShowMessageForm(packet.defaultMessage, NEFloatingMsg.FloatingType.Error);
            }
        }

        /// <summary>
        /// Only reports failure; the state chosen by stopPictureBox_Click is kept even when the
        /// stop request fails.
        /// </summary>
        private void StopPacketCapture(ParseVpnMessage.vpnPacketCapture packet)
        {
            if (packet.result != "succeed")
            {
                MainForm.ShowMessageForm(packet.defaultMessage, NEFloatingMsg.FloatingType.Error);
            }
        }

        /// <summary>
        /// Updates the count text from a query reply: 120 packets gives the text 120 followed by
        /// the localized captured-packets suffix, zero gives the capturing text. A query reply
        /// always leaves the bar in state 1, and SwitchLabelStatus is called only when the state
        /// actually changes.
        /// </summary>
        private void QueryPacketCapture(ParseVpnMessage.vpnQueryPacketCapture packet)
        {
            if (packet.capturedPackets != 0)
            {
                m_packets = packet.capturedPackets;
                captureLabel.Text = packet.capturedPackets.ToString() + " " + Properties.Localization.PacketsCaptured;
            }
            else
            {
                m_packets = 0;
                captureLabel.Text = Properties.Localization.CapturingthePacket;
            }

            if (m_status != 1)
            {
                m_status = 1;
                SwitchLabelStatus();
            }
        }

        /// <summary>
        /// Clearing is confirmed only by this reply: on succeed all local state, including
        /// m_packets, returns to state 0; otherwise the state is left as it was.
        /// </summary>
        private void ClearCapturedPacket(ParseVpnMessage.vpnPacketCapture packet)
        {
            if (packet.result == "succeed")
            {
                ClearAllStatus();
            }
            else
            {
                MainForm.ShowMessageForm(packet.defaultMessage, NEFloatingMsg.FloatingType.Error);
            }
        }

        /// <summary>
        /// Maps a check reply to a state. isEnabled 0 with 42 packets gives state 2 and the label
        /// 42 plus suffix; isEnabled 1 with 42 gives state 1 with the count; isEnabled 1 with 0
        /// gives state 1 and the capturing text from SwitchLabelStatus. isEnabled 0 with 0 packets,
        /// or any other isEnabled value, matches no branch, so only m_packets changes.
        /// </summary>
        private void CheckPacketCapture(ParseVpnMessage.vpnCheckPacketCapture packet)
        {
            m_packets = packet.capturedPackets;
            if (0 == packet.isEnabled && m_packets != 0)
            {
                // Text is set before SwitchLabelStatus because states 1 and 2 keep the existing
                // text whenever m_packets is non-zero.
                captureLabel.Text = packet.capturedPackets.ToString() + " " + Properties.Localization.PacketsCaptured;
                m_status = 2;
                SwitchLabelStatus();
            }
            else if (1 == packet.isEnabled && m_packets != 0)
            {
                captureLabel.Text = packet.capturedPackets.ToString() + " " + Properties.Localization.PacketsCaptured;
                m_status = 1;
                SwitchLabelStatus();
            }
            else if (1 == packet.isEnabled && m_packets == 0)
            {
                m_status = 1;
                SwitchLabelStatus();
            }
        }

        /// <summary>
        /// Public entry that resets to state 0; the label reverts to the capture-off text and the
        /// three file buttons to their disabled images.
        /// </summary>
        public void ClearAllStatus()
        {
            m_bSaved = false;
            m_packets = 0;
            m_status = 0;
            SwitchLabelStatus();
        }

        /// <summary>
        /// Applies m_status to the buttons and label. In states 1 and 2 the label text is replaced
        /// only when m_packets is 0, so a caller wanting a packet count shown must set the text
        /// first; any value other than 0 or 1 falls into the state-2 branch.
        /// </summary>
        private void SwitchLabelStatus()
        {
            if (0 == m_status)
            {
                stopPictureBox.Hide();
                startPictureBox.Show();

                captureLabel.Text = Properties.Localization.PacketCaptureOff;
                captureLabel.ForeColor = NECommonUtil.s_controlPanelNormalForeColor;
                savePictureBox.BackgroundImage = Properties.Resources.save_disable;
                viewPictureBox.BackgroundImage = Properties.Resources.view_disable;
                deletePictureBox.BackgroundImage = Properties.Resources.delete_disable;
            }
            else if (1 == m_status)
            {
                stopPictureBox.Show();
                startPictureBox.Hide();

                if (0 == m_packets)
                {
                    captureLabel.Text = Properties.Localization.CapturingthePacket;
                }
                captureLabel.ForeColor = NECommonUtil.s_controlCaptureForeColor;
                savePictureBox.BackgroundImage = Properties.Resources.save_disable;
                viewPictureBox.BackgroundImage = Properties.Resources.view_disable;
                deletePictureBox.BackgroundImage = Properties.Resources.delete_disable;
            }
            else
            {
                stopPictureBox.Hide();
                startPictureBox.Show();
                if (0 == m_packets)
                {
                    captureLabel.Text = Properties.Localization.PacketCaptureOff;
                }
                captureLabel.ForeColor = NECommonUtil.s_controlPanelNormalForeColor;
                savePictureBox.BackgroundImage = Properties.Resources.save;
                viewPictureBox.BackgroundImage = Properties.Resources.view;
                deletePictureBox.BackgroundImage = Properties.Resources.delete;
            }
        }

        /// <summary>
        /// Moves to state 1 before the reply arrives so the stop button appears at once;
        /// StartPacketCapture reverts this on failure.
        /// </summary>
        private void startPictureBox_Click(object sender, EventArgs e)
        {
            if (m_bSaved)
            {
                m_bSaved = false;
            }

            m_status = 1;
            m_vpnMsgHandler.GenerateStartPacketCaptureMsg("true").SendVpnMessage(3000);
            SwitchLabelStatus();
        }

        private void stopPictureBox_Click(object sender, EventArgs e)
        {
            // The next state depends on the last count received from a query or check reply: with
            // 15 packets the bar goes to state 2 so the capture can be saved, viewed or cleared;
            // with 0 it returns to state 0.
            if (m_packets > 0)
            {
                m_status = 2;
            }
            else
            {
                m_status = 0;
            }
            m_vpnMsgHandler.GenerateStopPacketCaptureMsg().SendVpnMessage(3000);
            SwitchLabelStatus();
        }
        private void startPictureBox_MouseHover(object sender, EventArgs e)
        {
            startPictureBox.BackgroundImage = Properties.Resources.start_hover;
            // Type 1 selects the tooltip offset and arrow position that NEToolTip uses for the
            // start and stop buttons.
            toolTip.Show(1, Properties.Localization.StartPacketCapture, this, startPictureBox.Location, 5000);
        }

        private void stopPictureBox_MouseHover(object sender, EventArgs e)
        {
            stopPictureBox.BackgroundImage = Properties.Resources.stop_hover;
            toolTip.Show(1, Properties.Localization.StopPacketCapture, this, stopPictureBox.Location, 5000);
        }

        private void savePictureBox_Click(object sender, EventArgs e)
        {
            // Saving requires state 2 and an existing capture file at m_currentPath.
            if ((2 == m_status) && File.Exists(m_currentPath))
            {
                try
                {
                    // The copy is done only when NetExtenderUtil.GetNetLogonStatus returns false;
                    // otherwise the click does nothing.
                    if (!NetExtenderUtil.GetNetLogonStatus())
                    {
                        string capturePath = "";
                        int i = 0;
                        // Tries up to five GUID-based names under the user's Downloads folder,
                        // stopping at the first name with no existing file.
                        do
                        {
                            Guid newGuid = Guid.NewGuid();
                            string fileName = @"Downloads\NetExtenderPacketCapture-" + newGuid.ToString() + ".pcap";
                            capturePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), fileName);
                             ++i;
                        } while (File.Exists(capturePath) && i < 5);

                        // Once the counter reaches five the save is abandoned with an error
                        // message and a trace log entry.
                        if (5 <= i)
                        {
                            MainForm.ShowMessageForm(Properties.Localization.OpenPathFailed, NEFloatingMsg.FloatingType.Error);
                            string msg = string.Format("Can not open path {0}, and error is {1}", m_currentPath, "Can not save packets");
                            NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogin, msg);
                            return;
                        }


                        if (File.Exists(NECommonUtil.PACKET_CAPTURE_PATH_STR))
                        {
                            // Overwrite is allowed; the localized save message has its |REPLACE|
                            // marker swapped for the new path, and the folder is opened in
                            // Explorer with its path quoted so spaces survive argument splitting.
                            File.Copy(NECommonUtil.PACKET_CAPTURE_PATH_STR, capturePath, true);
                            MainForm.ShowMessageForm(Properties.Localization.SavePacketCapture.Replace("|REPLACE|", capturePath), NEFloatingMsg.FloatingType.Save);
                            System.Diagnostics.Process.Start("explorer.exe", "\"" + Path.GetDirectoryName(capturePath) + "\"");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the name search, copy or Explorer launch ends here with
                    // the same message and a trace log containing the exception text.
                    MainForm.ShowMessageForm(Properties.Localization.OpenPathFailed, NEFloatingMsg.FloatingType.Error);
                    string msg = string.Format("Can not open path {0}, and error is {1}", m_currentPath, ex.ToString());
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogin, msg);
                }

                return;
            }
        }

        /// <summary>
        /// Outside state 2 the disabled image is kept, while the tooltip is still shown.
        /// </summary>
        private void savePictureBox_MouseHover(object sender, EventArgs e)
        {
            if (2 == m_status)
            {
                savePictureBox.BackgroundImage = Properties.Resources.save_hover;
            }
            toolTip.Show(2, Properties.Localization.SaveCapturedPackets, this, savePictureBox.Location, 5000);
        }

        private void viewPictureBox_Click(object sender, EventArgs e)
        {
            // Passes the quoted capture file path to explorer.exe, under the same state,
            // file-existence and GetNetLogonStatus conditions as saving.
            if ((2 == m_status) && File.Exists(m_currentPath))
            {
                try
                {
                    if (!NetExtenderUtil.GetNetLogonStatus())
                    {
                        System.Diagnostics.Process.Start("explorer.exe", "\"" + m_currentPath + "\"");
                    }
                }
                catch (Exception ex)
                {
                    MainForm.ShowMessageForm(Properties.Localization.OpenPathFailed, NEFloatingMsg.FloatingType.Error);
                    string msg = string.Format("Can not open path {0}, and error is {1}", m_currentPath, ex.ToString());
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogin, msg);
                }
            }
        }

        private void viewPictureBox_MouseHover(object sender, EventArgs e)
        {
            if (2 == m_status)
            {
                viewPictureBox.BackgroundImage = Properties.Resources.view_hover;
            }
            toolTip.Show(3, Properties.Localization.ViewCapturedPackets, this, viewPictureBox.Location, 5000);
        }

        /// <summary>
        /// Sends only the clear request; the bar resets in ClearCapturedPacket once the reply
        /// reports succeed.
        /// </summary>
        private void deletePictureBox_Click(object sender, EventArgs e)
        {
            if (2 == m_status)
            {
                m_vpnMsgHandler.GenerateClearPacketCaptureMsg().SendVpnMessage(3000);
            }
        }

        private void deletePictureBox_MouseHover(object sender, EventArgs e)
        {
            if (2 == m_status)
            {
                deletePictureBox.BackgroundImage = Properties.Resources.delete_hover;
            }
            toolTip.Show(4, Properties.Localization.ClearCapturedPackets, this, deletePictureBox.Location, 5000);
        }

        /// <summary>
        /// Start and stop always restore their normal images, whereas the three file buttons
        /// restore theirs only in state 2 so a disabled image is not replaced.
        /// </summary>
        private void startPictureBox_MouseLeave(object sender, EventArgs e)
        {
            startPictureBox.BackgroundImage = Properties.Resources.start;
            toolTip.Hide(this);
        }

        private void stopPictureBox_MouseLeave(object sender, EventArgs e)
        {
            stopPictureBox.BackgroundImage = Properties.Resources.stop;
            toolTip.Hide(this);
        }

        private void savePictureBox_MouseLeave(object sender, EventArgs e)
        {
            if (2 == m_status)
            {
                savePictureBox.BackgroundImage = Properties.Resources.save;
            }
            toolTip.Hide(this);
        }

        private void viewPictureBox_MouseLeave(object sender, EventArgs e)
        {
            if (2 == m_status)
            {
                viewPictureBox.BackgroundImage = Properties.Resources.view;
            }
            toolTip.Hide(this);
        }

        private void deletePictureBox_MouseLeave(object sender, EventArgs e)
        {
            if (2 == m_status)
            {
                deletePictureBox.BackgroundImage = Properties.Resources.delete;
            }
            toolTip.Hide(this);
        }

        /// <summary>
        /// Requests the current capture state once the control loads; the reply reaches
        /// CheckPacketCapture and can restore state 1 or 2 for a capture already running or
        /// finished.
        /// </summary>
        private void NECaptureBar_Load(object sender, EventArgs e)
        {
            m_vpnMsgHandler.GenerateCheckPacketCaptureMsg().SendVpnMessage(3000);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places five 32 by 32 buttons 52 pixels apart at x 20, 72, 124 and 176, with start and
        /// stop stacked at the same point, the status label at x 237 and a one-pixel divider line
        /// across the top.
        /// </summary>
        private void InitializeComponent()
        {
            lineLabel = new System.Windows.Forms.Label();
            captureLabel = new System.Windows.Forms.Label();
            deletePictureBox = new System.Windows.Forms.PictureBox();
            viewPictureBox = new System.Windows.Forms.PictureBox();
            savePictureBox = new System.Windows.Forms.PictureBox();
            startPictureBox = new System.Windows.Forms.PictureBox();
            stopPictureBox = new System.Windows.Forms.PictureBox();
            toolTip = new NEToolTip();
            ((System.ComponentModel.ISupportInitialize)(deletePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(viewPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(savePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(startPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stopPictureBox)).BeginInit();
            SuspendLayout();
            // 
            // lineLabel
            // 
            lineLabel.Location = new System.Drawing.Point(10, 1);
            lineLabel.Name = "lineLabel";
            lineLabel.Size = new System.Drawing.Size(868, 1);
            lineLabel.TabIndex = 0;
            // 
            // captureLabel
            // 
            captureLabel.Location = new System.Drawing.Point(237, 19);
            captureLabel.Name = "captureLabel";
            captureLabel.Size = new System.Drawing.Size(308, 23);
            captureLabel.TabIndex = 5;
            captureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deletePictureBox
            // 
            deletePictureBox.BackgroundImage = Properties.Resources.delete;
            deletePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            deletePictureBox.Location = new System.Drawing.Point(176, 15);
            deletePictureBox.Name = "deletePictureBox";
            deletePictureBox.Size = new System.Drawing.Size(32, 32);
            deletePictureBox.TabIndex = 4;
            deletePictureBox.TabStop = false;
            deletePictureBox.Click += deletePictureBox_Click;
            deletePictureBox.MouseLeave += deletePictureBox_MouseLeave;
            deletePictureBox.MouseHover += deletePictureBox_MouseHover;
            // 
            // viewPictureBox
            // 
            viewPictureBox.BackgroundImage = Properties.Resources.view;
            viewPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            viewPictureBox.Location = new System.Drawing.Point(124, 15);
            viewPictureBox.Name = "viewPictureBox";
            viewPictureBox.Size = new System.Drawing.Size(32, 32);
            viewPictureBox.TabIndex = 3;
            viewPictureBox.TabStop = false;
            viewPictureBox.Click += viewPictureBox_Click;
            viewPictureBox.MouseLeave += viewPictureBox_MouseLeave;
            viewPictureBox.MouseHover += viewPictureBox_MouseHover;
            // 
            // savePictureBox
            // 
            savePictureBox.BackgroundImage = Properties.Resources.save;
            savePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            savePictureBox.Location = new System.Drawing.Point(72, 15);
            savePictureBox.Name = "savePictureBox";
            savePictureBox.Size = new System.Drawing.Size(32, 32);
            savePictureBox.TabIndex = 2;
            savePictureBox.TabStop = false;
            savePictureBox.Click += savePictureBox_Click;
            savePictureBox.MouseLeave += savePictureBox_MouseLeave;
            savePictureBox.MouseHover += savePictureBox_MouseHover;
            // 
            // startPictureBox
            // 
            startPictureBox.BackgroundImage = Properties.Resources.start;
            startPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            startPictureBox.Location = new System.Drawing.Point(20, 15);
            startPictureBox.Name = "startPictureBox";
            startPictureBox.Size = new System.Drawing.Size(32, 32);
            startPictureBox.TabIndex = 1;
            startPictureBox.TabStop = false;
            startPictureBox.Click += startPictureBox_Click;
            startPictureBox.MouseLeave += startPictureBox_MouseLeave;
            startPictureBox.MouseHover += startPictureBox_MouseHover;
            // 
            // stopPictureBox
            // 
            stopPictureBox.BackgroundImage = Properties.Resources.stop;
            stopPictureBox.Location = new System.Drawing.Point(20, 15);
            stopPictureBox.Name = "stopPictureBox";
            stopPictureBox.Size = new System.Drawing.Size(32, 32);
            stopPictureBox.TabIndex = 6;
            stopPictureBox.TabStop = false;
            stopPictureBox.Click += stopPictureBox_Click;
            stopPictureBox.MouseLeave += stopPictureBox_MouseLeave;
            stopPictureBox.MouseHover += stopPictureBox_MouseHover;
            // 
            // toolTip
            // 
            toolTip.AutoPopDelay = 5000;
            toolTip.BackColor = System.Drawing.Color.FromArgb(47, 48, 56);
            toolTip.InitialDelay = 1;
            toolTip.OwnerDraw = true;
            toolTip.ReshowDelay = 5000;
            // 
            // NECaptureBar
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.Transparent;
            Controls.Add(captureLabel);
            Controls.Add(deletePictureBox);
            Controls.Add(viewPictureBox);
            Controls.Add(savePictureBox);
            Controls.Add(startPictureBox);
            Controls.Add(lineLabel);
            Controls.Add(stopPictureBox);
            DoubleBuffered = true;
            Name = "NECaptureBar";
            Size = new System.Drawing.Size(888, 60);
            Load += NECaptureBar_Load;
            ((System.ComponentModel.ISupportInitialize)(deletePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(viewPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(savePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(startPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stopPictureBox)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Static, so one parser is shared by every NECaptureBar instance.
        /// </summary>
        private static ParseVpnMessage m_vpnResponseParser = new ParseVpnMessage();
        private MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
        private IContainer components;
        private Label lineLabel;
        private PictureBox startPictureBox;
        private PictureBox savePictureBox;
        private PictureBox viewPictureBox;
        private PictureBox deletePictureBox;
        private Label captureLabel;
        private PictureBox stopPictureBox;
        private NEToolTip toolTip;
        /// <summary>
        /// Path checked by save and view; it starts as the same value that save copies from.
        /// </summary>
        private string m_currentPath = NECommonUtil.PACKET_CAPTURE_PATH_STR;
        /// <summary>
        /// 0 shows start with the file buttons disabled, 1 shows stop, 2 shows start with the file
        /// buttons enabled.
        /// </summary>
        private int m_status;
        private bool m_bSaved;
        /// <summary>
        /// Last packet count taken from a query or check reply; decides whether stopping leads to
        /// state 2 or 0.
        /// </summary>
        private int m_packets;
    }


    /// <summary>
    /// Owner-drawn tooltip of fixed size whose placement and arrow position depend on a type code
    /// set by Show.
    /// </summary>
    public class NEToolTip : ToolTip
    {
        public NEToolTip()
        {
            this.OwnerDraw = true;
            this.Popup += new PopupEventHandler(this.OnPopup);
            this.Draw += new DrawToolTipEventHandler(this.OnDraw);
            this.InitialDelay = 1;
            this.ReshowDelay = 5000;
            this.BackColor = NECommonUtil.s_mainBottomColor;
        }

        /// <summary>
        /// Width of the fixed tooltip size, used to centre the tooltip in Show.
        /// </summary>
        public int userWidth
        {
            get
            {
                return this.m_size.Width;
            }
        }

        public int userHeight
        {
            get
            {
                return this.m_size.Height;
            }
        }

        /// <summary>
        /// Positions the tooltip centred on and above the given point. For the start button at (20,
        /// 15) with type 1: X = 20 - 207/2 + 80 = 20 - 103 + 80 = -3 and Y = 15 - 49 - 20 = -54.
        /// Type 2 adds 27 instead of 80, and any other type adds 17.
        /// </summary>
        public void Show(int type, string text, IWin32Window window, Point point, int duration)
        {
            m_type = type;
            m_string = text;
            Point pos = new Point(0, 0);
            if (m_type == 1)
            {
                pos = new Point(point.X - this.userWidth / 2 + 80, point.Y - this.userHeight - 20);
            }
            else if (m_type == 2)
            {
                pos = new Point(point.X - this.userWidth / 2 + 27, point.Y - this.userHeight - 20);
            }
            else
            {
                pos = new Point(point.X - this.userWidth / 2 + 17, point.Y - this.userHeight - 20);
            }
            base.Show(text, window, pos, duration);
        }

        /// <summary>
        /// Draws the source stretched into a new bitmap of the requested size; the caller receives
        /// the new bitmap and the source is left unchanged.
        /// </summary>
        private Bitmap ResizeBitmap(Bitmap srcImage, int newWidth, int newHeight)
        {
            Bitmap resizedBitmap = new Bitmap(newWidth, newHeight);
            using (Graphics graphics = Graphics.FromImage(resizedBitmap))
            {
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.DrawImage(srcImage, new Rectangle(0, 0, newWidth, newHeight));
            }

            return resizedBitmap;
        }

        /// <summary>
        /// Paints within e.Bounds, which OnPopup fixes at 207 by 49: the background image is
        /// stretched to 207 by 39, leaving a 10-pixel strip at the bottom for the arrow.
        /// </summary>
        private void OnDraw(object sender, DrawToolTipEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            SolidBrush brush = new SolidBrush(NECommonUtil.s_controlGridHeaderColor);
            Bitmap backroundImage = Properties.Resources.tooltipRect;
            Bitmap arrowImage = Properties.Resources.tooltipArrow;
            Size s = e.Bounds.Size;
            backroundImage = ResizeBitmap(backroundImage, s.Width, s.Height - 10);
            graphics.Clear(this.BackColor);

            if (m_type == 1)
            {
                // The arrow's top edge is at Height - 14, which is 35 for a 49-pixel tooltip, so
                // it starts four rows inside the 39-pixel background drawn over it next; type 1
                // keeps it near the left edge, and the other types centre it shifted 16 or 8
                // pixels left.
                graphics.DrawImage(arrowImage, 16, s.Height - 14);
            }
            else if (m_type == 2)
            {
                graphics.DrawImage(arrowImage, s.Width / 2 - arrowImage.Width / 2 - 16, s.Height - 14);
            }
            else
            {
                graphics.DrawImage(arrowImage, s.Width / 2 - arrowImage.Width / 2 - 8, s.Height - 14);
            }
            
            graphics.DrawImage(backroundImage, 0, 0);
            Rectangle rect = new Rectangle(Point.Empty, new Size(s.Width, s.Height - 10));
            // Text is centred in the background area only, not in the arrow strip.
            TextRenderer.DrawText(e.Graphics, m_string, NECommonUtil.m_nunitoRegular14, rect, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }


        /// <summary>
        /// Forces every tooltip to m_size whatever the text length, then clears the drop-shadow bit
        /// on the tooltip's window class. A class style is shared by all windows of that class, so
        /// the change outlasts this popup.
        /// </summary>
        private void OnPopup(object sender, PopupEventArgs e)
        {
            e.ToolTipSize = this.m_size;

            //获取窗体的句柄
            // Mono's ToolTip has no such property, and there is no drop shadow to clear.
            object handle = typeof(ToolTip).GetProperty("Handle", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(this);
            if (handle == null)
            {
                return;
            }
            IntPtr toolTipHandle = (IntPtr)handle;

            //获取窗口的样式
            int Style = GetClassLong(toolTipHandle, NEToolTip.GCL_STYLE);

            //判断窗口是否启用了阴影样式，如果启用了，则禁用阴影
            if ((Style & NEToolTip.CS_DROPSHADOW) == NEToolTip.CS_DROPSHADOW)
            {
                //按位与运算符清除窗口的阴影样式
                Style &= ~NEToolTip.CS_DROPSHADOW;

                //更新窗口的阴影样式
                NEToolTip.SetClassLong(toolTipHandle, NEToolTip.GCL_STYLE, Style);
            }
        }

        /// <summary>
        /// NECaptureBar passes 1 for start and stop, 2 for save, 3 for view and 4 for delete; 3, 4
        /// and any other value share the last branch in Show and OnDraw.
        /// </summary>
        private int m_type;

        public const int GCL_STYLE = (-26);
        //Windows窗口阴影渲染

        public const int CS_DROPSHADOW = 0x00020000;

        //获取窗口类样式

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetClassLong")]
        public static extern int GetClassLong(
            IntPtr hWnd,   //窗口句柄
            int nIndex     //设置参数类型，如果是-26则表示获取窗口样式。
            );

        //设置窗口样式

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetClassLong")]
        public static extern int SetClassLong(
            IntPtr hWnd, //窗口句柄
            int nIndex,  //设置参数类型，如果是-26则表示窗口样式。
            int dwNewLong//new一个新的参数，将其类型修改为相应的样式
            );

        /// <summary>
        /// Fixed size used both by OnPopup and by the position arithmetic in Show.
        /// </summary>
        private Size m_size = new Size(207, 49);

        /// <summary>
        /// Text drawn by OnDraw, replaced on each Show call.
        /// </summary>
        private string m_string = "";
    }
}
