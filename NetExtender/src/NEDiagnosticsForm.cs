/*
 * Runs six network diagnostics (ping, traceroute, DNS lookup, ipconfig followed by the route
 * table, iperf3 throughput and a TCP connect test) and streams their output into a scrolling
 * label. Tab labels pick a page through m_pageAction, and each page initializer resets the layout
 * through ClearControls. The start button and the Enter key both call DoExecute, which starts a
 * run or stops the current one depending on m_running. Command output arrives on reader threads,
 * and the socket test's messages come from a worker thread; both pass through AppendText into
 * buffer and then, on the UI thread, into resultLabel. A thumb drawn on scrollButtonEx mirrors
 * scrollPanel's AutoScrollPosition and also moves it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NetExtender.NEBasicControl;
using NetExtender.Properties;
using System.Drawing;
using System.Net;
using System.Net.Sockets;

namespace NetExtender
{
    /// <summary>
    /// name: NEDiagnosticsForm 
    /// function: Main page object "Diagnostics"
    /// </summary>
    public partial class NEDiagnosticsForm : UserControl
    {
        private enum TabType
        {
            ping,
            tracert,
            dnsLookup,
            iperf
        }
        /// <summary>
        /// Tab labels in the order InitLabelList adds them. The click and hover handlers walk this
        /// list to clear the other labels' select and hover state, and EnableControls turns all of
        /// them on or off together.
        /// </summary>
        private List<NEClientControlLabel> m_controlLabelList;
        /// <summary>
        /// The current tool page. CommonDisplayPage sets it before the page initializer runs, and
        /// the Enter key and start button pass it to DoExecute to pick the command.
        /// </summary>
        private LabelEventArgs.ControlType m_controType;
        /// <summary>
        /// Maps each tab's control type to its page initializer. InitLabelList fills it once, and
        /// CommonDisplayPage looks entries up by the clicked label's type.
        /// </summary>
        private Dictionary<LabelEventArgs.ControlType, Action> m_pageAction;
        /// <summary>
        /// The two IP version labels. They are kept apart from the tab list, so choosing a version
        /// does not deselect the tool tab.
        /// </summary>
        private List<NEClientControlLabel> m_ipLabelList;
        /// <summary>
        /// The chosen address family, ipv4 or ipv6. It is read when a run builds its command line
        /// or picks the socket family, so a change applies from the next start.
        /// </summary>
        private LabelEventArgs.ControlType m_ipType;
        /// <summary>
        /// True while the left button is held down on the scroll thumb. MouseMove scrolls only in
        /// this state, and the thumb is painted white while it holds.
        /// </summary>
        private bool m_isScrollButtonClicked = false;
        /// <summary>
        /// Thumb height in pixels inside scrollButtonEx. It is recomputed each time the output text
        /// is measured again.
        /// </summary>
        private int m_scrollCurrentHeight;

        /// <summary>
        /// Screen Y of the cursor when a thumb drag began. Drag distance is measured from it.
        /// </summary>
        private int m_mouseY;
        /// <summary>
        /// Only Y is used. It is the thumb's top inside scrollButtonEx, derived from the panel's
        /// scroll offset in proportion to the content height.
        /// </summary>
        private Point m_scrollPosition;
        /// <summary>
        /// The panel's scroll offset, as a positive number, at the moment a thumb drag began.
        /// </summary>
        private int m_scrollFirstY;
        /// <summary>
        /// True from the start of a run until its cleanup ends. DoExecute uses it to choose between
        /// start and stop. AppendText drops every line that arrives while it is false, so output
        /// that comes in after a stop is discarded.
        /// </summary>
        private bool m_running = false;
        /// <summary>
        /// The command process of the current run. It is null between runs and during a TCP test.
        /// </summary>
        Process process;
        /// <summary>
        /// Cancellation for the current run. While it is not null, a run or its cleanup is still in
        /// progress, and DoExecute refuses a new start.
        /// </summary>
        CancellationTokenSource cts;
        /// <summary>
        /// Text boxes whose rounded borders groupBox_Paint draws; true means the box has focus.
        /// ClearControls removes hostTextbox on pages without a host field, so no border is drawn
        /// there.
        /// </summary>
        private Dictionary<NEClientTextbox, bool> m_textBoxFocusEx = new Dictionary<NEClientTextbox, bool>();
        /// <summary>
        /// Top Y of scrollPanel and scrollButtonEx. It is 140 when the host row is shown and 120
        /// when it is hidden.
        /// </summary>
        private int m_location = 140;
        /// <summary>
        /// The full output text of the current run. resultLabel shows its contents, and it keeps
        /// growing after the display stops updating at the size cap in AppendText.
        /// </summary>
        private StringBuilder buffer = new StringBuilder();
        /// <summary>
        /// function:
        ///     constrction of NEDiagnosticsForm obj
        /// </summary>
        public NEDiagnosticsForm()
        {
            // Controls are created first, then fonts and localized texts replace the values set in
            // InitializeComponent.
            InitializeComponent();
            nameLabel.Font = NECommonUtil.m_nunitoBold28;
            nameLabel.Text = Localization.DiagnosticsTitle;
            groupBox.Font = NECommonUtil.m_nunitoRegular16;
            hostLabel.Font = NECommonUtil.m_nunitoRegular14;
            resultLabel.Font = NECommonUtil.m_nunitoRegular12;
            hostLabel.Text = Localization.HostIPAdderss;

            enterButton.buttonFont = NECommonUtil.m_nunitoRegular14;
            enterButton.buttonText = Localization.Start;
            enterButton.buttonFocusEnable = false;
            systemButton.buttonFont = NECommonUtil.m_nunitoRegular14;
            systemButton.buttonText = Localization.EventViewer;
            systemButton.buttonFocusEnable = false;

            // The custom thumb starts hidden. AppendText shows it once the output grows taller
            // than the visible area.
            scrollButtonEx.BackColor = NECommonUtil.s_controlPropertyBackColor;
            scrollButtonEx.Hide();

            // The native scroll bars are switched off while AutoScroll is briefly disabled.
            // AutoScroll is then turned back on, so the panel can still be scrolled through
            // AutoScrollPosition, which the custom thumb sets.
            scrollPanel.HorizontalScroll.Maximum = 0;
            scrollPanel.AutoScroll = false;
            scrollPanel.VerticalScroll.Visible = false;
            scrollPanel.AutoScroll = true;
            // Wheel scrolling moves the panel content by itself. The handler only brings the thumb
            // back in line with the new offset.
            scrollPanel.MouseWheel += ScrollPanel_MouseWheel;

            pendingPictureBox.Hide();

            pingLabel.UserFont = NECommonUtil.m_nunitoRegular14;
            tracertLabel.UserFont = NECommonUtil.m_nunitoRegular14;
            dnsLabel.UserFont = NECommonUtil.m_nunitoRegular14;
            ipconfigLabel.UserFont = NECommonUtil.m_nunitoRegular14;
            iperfLabel.UserFont = NECommonUtil.m_nunitoRegular14;
            ipv4Label.UserFont = NECommonUtil.m_nunitoRegular14;
            ipv6Label.UserFont = NECommonUtil.m_nunitoRegular14;
            tcpLabel.UserFont = NECommonUtil.m_nunitoRegular14;
            infoPictureBox.Image = Resources.info_active;
            notifyLabel.Font = NECommonUtil.m_nunitoRegular13;
            notifyLabel.Text = Localization.IperfNotify;
            resultLabel.labelType = NEClientLabel.LabelType.Diagnostics;
            notifyLabel.Hide();
            infoPictureBox.Hide();
            // The host box starts unfocused, and groupBox_Paint draws its border from this entry.
            m_textBoxFocusEx.Add(hostTextbox, false);

            InitLabelList();

            // The ping tab and IPv4 start out selected and m_controType matches them, without
            // InitPing being run. The group title set in InitializeComponent already fits the ping
            // page.
            this.pingLabel.UserSelect = true;
            m_controType = LabelEventArgs.ControlType.ping;

            this.ipv4Label.UserSelect = true;
            m_ipType = LabelEventArgs.ControlType.ipv4;
        }

        /// <summary>
        /// function:
        ///     init labels
        /// </summary>
        private void InitLabelList()
        {
            this.m_controlLabelList = new List<NEClientControlLabel>();
            this.m_pageAction = new Dictionary<LabelEventArgs.ControlType, Action>();

            this.m_controlLabelList.Add(this.pingLabel);
            this.m_controlLabelList.Add(this.tracertLabel);
            this.m_controlLabelList.Add(this.dnsLabel);
            this.m_controlLabelList.Add(this.ipconfigLabel);
            this.m_controlLabelList.Add(this.iperfLabel);
            this.m_controlLabelList.Add(this.tcpLabel);
            // The keys must cover every tab type, because CommonDisplayPage indexes this map
            // directly when the current tab is clicked again.
            this.m_pageAction.Add(LabelEventArgs.ControlType.ping, this.InitPing);
            this.m_pageAction.Add(LabelEventArgs.ControlType.traceroute, this.InitTraceroute);
            this.m_pageAction.Add(LabelEventArgs.ControlType.dnslookup, this.InitDNSLookup);
            this.m_pageAction.Add(LabelEventArgs.ControlType.ipconfig, this.Initipconfig);
            this.m_pageAction.Add(LabelEventArgs.ControlType.iperf, this.InitiPerf);
            this.m_pageAction.Add(LabelEventArgs.ControlType.tcp, this.InitTCP);

            this.m_ipLabelList = new List<NEClientControlLabel>();

            this.m_ipLabelList.Add(this.ipv4Label);
            this.m_ipLabelList.Add(this.ipv6Label);
        }

        /// <summary>
        /// function:
        ///     click lable callback
        /// </summary>
        private void LeftLabel_ccClickEvent(object sender, LabelEventArgs e)
        {
            // Every label other than the clicked one is deselected. The clicked label's own state
            // is not changed here.
            foreach (NEClientControlLabel ncl in this.m_controlLabelList)
            {
                if (ncl.UserControlType != e.Data)
                {
                    ncl.UserSelect = false;
                }
            }
            // The page switch happens after the deselection, so only the new tab appears selected
            // when the page is rebuilt.
            this.CommonDisplayPage(e.Data);
        }

        /// <summary>
        /// function:
        ///     hover lable callback
        /// </summary>
        private void LeftLabel_ccHoverEvent(object sender, LabelEventArgs e)
        {
            // Clears hover on every label except the one under the pointer.
            foreach (NEClientControlLabel ncl in this.m_controlLabelList)
            {
                if (ncl.UserControlType != e.Data)
                {
                    ncl.UserHover = false;
                }
            }
        }

        /// <summary>
        /// function:
        ///     display different child page
        /// </summary>
        public void CommonDisplayPage(LabelEventArgs.ControlType type)
        {
            // A different tab is recorded before its initializer runs, so Initipconfig's DoExecute
            // call already sees ipconfig. Clicking the current tab again reruns its initializer,
            // which clears the host text and the output, and on the ipconfig page runs both
            // commands again.
            if (this.m_controType != type)
            {
                this.m_controType = type;
                if (this.m_pageAction.ContainsKey(type))
                {
                    this.m_pageAction[type]();
                }
            }
            else
            {
                this.m_pageAction[type]();
            }
        }

        private void ScrollPanel_MouseWheel(object sender, MouseEventArgs e)
        {
            // The thumb track is placed back at m_location. The thumb top is the scroll offset
            // divided by the content height, times the track height. For example, an offset of 390
            // in a 780-pixel label with a 195-pixel track gives 97.
            scrollButtonEx.Location = new Point(scrollButtonEx.Location.X, m_location);
            m_scrollPosition.Y = (int)((-scrollPanel.AutoScrollPosition.Y * 1.0f / resultLabel.Height) * scrollButtonEx.Height);
            scrollButtonEx.Refresh();
        }

        /// <summary>
        /// function:
        ///     intial some controls
        /// </summary>
        private void ClearControls(bool showIPversion, bool showHost, LabelEventArgs.ControlType type)
        {
            // Every page switch clears the host text, the output, the pending bar and the thumb,
            // so no earlier result stays on a new page.
            this.hostTextbox.UserText = "";
            resultLabel.Text = "";
            pendingPictureBox.Hide();
            scrollButtonEx.Hide();
            if (showIPversion)
            {
                ipv4Label.Show();
                ipv6Label.Show();
            }
            else
            {
                ipv4Label.Hide();
                ipv6Label.Hide();
            }
            if (showHost)
            {
                // With the host row, the panel starts at 140 and is 195 high, so its bottom edge
                // is at 335.
                m_location = 140;
                hostLabel.Show();
                this.hostTextbox.Show();
                scrollPanel.Location = new Point(scrollPanel.Location.X, m_location);
                scrollPanel.Size = new Size(scrollPanel.Width, 195);
                resultLabel.Size = new Size(resultLabel.Width, 195);
                scrollButtonEx.Size = new Size(scrollButtonEx.Width, 195);
                scrollButtonEx.Location = new Point(scrollButtonEx.Location.X, m_location);

                this.enterButton.Location = new Point(170, 88);
                enterButton.buttonText = Localization.Start;
                // The guard stops a duplicate-key exception when a host page follows another host
                // page, since the entry is still in the dictionary then.
                if (!this.m_textBoxFocusEx.ContainsKey(this.hostTextbox))
                {
                    this.m_textBoxFocusEx.Add(this.hostTextbox, false);
                }
            }
            else
            {
                // Without the host row, the panel starts 20 pixels higher and is 20 pixels taller,
                // so its bottom stays at 335. The start button moves into the host label's place
                // and reads Refresh.
                m_location = 120;
                hostLabel.Hide();
                this.hostTextbox.Hide();
                scrollPanel.Location = new Point(scrollPanel.Location.X, m_location);
                scrollPanel.Size = new Size(scrollPanel.Width, 215);
                resultLabel.Size = new Size(resultLabel.Width, 215);
                scrollButtonEx.Size = new Size(scrollButtonEx.Width, 215);
                scrollButtonEx.Location = new Point(scrollButtonEx.Location.X, m_location);
                this.enterButton.Location = this.hostLabel.Location;
                enterButton.buttonText = Localization.Refresh;
                // Remove on a key that is not present returns false without throwing, so two
                // host-less pages in a row are fine.
                this.m_textBoxFocusEx.Remove(this.hostTextbox);
            }
            // The iperf3 installation notice is shown only on the iperf page.
            if (type == LabelEventArgs.ControlType.iperf)
            {
                notifyLabel.Show();
                infoPictureBox.Show();
            }
            else
            {
                notifyLabel.Hide();
                infoPictureBox.Hide();
            }
        }

        /// <summary>
        /// function:
        ///     ping page
        /// </summary>
        private void InitPing()
        {
            groupBox.Text = Localization.Ping;
            this.ClearControls(true, true, LabelEventArgs.ControlType.ping);
            // Focus is cleared after the layout change, so the host box is unfocused and its
            // border is repainted in the normal color.
            ResetFocus();
        }

        /// <summary>
        /// function:
        ///     traceroute page
        /// </summary>
        private void InitTraceroute()
        {
            groupBox.Text = Localization.Traceroute;
            this.ClearControls(true, true, LabelEventArgs.ControlType.traceroute);
            ResetFocus();
        }

        /// <summary>
        /// function:
        ///     dns lookup page
        /// </summary>
        private void InitDNSLookup()
        {
            groupBox.Text = Localization.DNSLookup;
            // The DNS lookup page hides the IP version labels, because the nslookup command line
            // does not use m_ipType.
            this.ClearControls(false, true, LabelEventArgs.ControlType.dnslookup);
            ResetFocus();
        }

        /// <summary>
        /// function:
        ///     ipconfig page
        /// </summary>
        private void Initipconfig()
        {
            groupBox.Text = Localization.IPconfig;
            // The ipconfig page has no host field and starts at once. m_controType is already
            // ipconfig here, because CommonDisplayPage sets it before calling this method.
            this.ClearControls(false, false, LabelEventArgs.ControlType.ipconfig);
            this.DoExecute(this.m_controType);
            ResetFocus();
        }

        /// <summary>
        /// function:
        ///     iperf page
        /// </summary>
        private void InitiPerf()
        {
            groupBox.Text = Localization.iPerf;
            // Same layout as ping, plus the iperf3 notice that ClearControls shows for this type.
            this.ClearControls(true, true, LabelEventArgs.ControlType.iperf);
            ResetFocus();
        }

        /// <summary>
        /// function:
        ///     tcp page
        /// </summary>
        private void InitTCP()
        {
            groupBox.Text = Localization.TCPConnection;
            this.ClearControls(true, true, LabelEventArgs.ControlType.tcp);
            ResetFocus();
        }

        /// <summary>
        /// function:
        ///     enter host text box callback
        /// </summary>
        private void hostTextbox_Enter(object sender, EventArgs e)
        {
            // Marks the box as focused. Refresh then repaints the group box synchronously, so the
            // border switches to the select color.
            this.m_textBoxFocusEx[hostTextbox] = true;
            this.Refresh();
        }

        private void ResetFocus()
        {
            // The keys are copied into a list first, because assigning through the indexer while
            // enumerating the dictionary's Keys throws InvalidOperationException.
            foreach (var k in new List<NEClientTextbox>(this.m_textBoxFocusEx.Keys))
            {
                this.m_textBoxFocusEx[k] = false;
            }
            // Clearing ActiveControl takes the focus away from the host box.
            this.ActiveControl = null;
            this.Refresh();
        }

        /// <summary>
        /// function:
        ///     leave host text box callback
        /// </summary>
        private void hostTextbox_Leave(object sender, EventArgs e)
        {
            // Leaving the box resets every focus flag and repaints the borders in the normal
            // color.
            ResetFocus();
        }

        /// <summary>
        /// function:
        ///     paint borders of text boxes
        /// </summary>
        private void groupBox_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;//高质量
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            Pen normalPen = new Pen(new SolidBrush(NECommonUtil.s_controlNormalBorderColor), 1);
            Pen selectPen = new Pen(new SolidBrush(NECommonUtil.s_controlSelectBorderColor), 1);

            int borderRadius = 2;

            Rectangle rect = Rectangle.Empty;

            foreach (var item in this.m_textBoxFocusEx)
            {
                // The border is the box's bounds grown by one pixel on each side. For hostTextbox
                // at (170,51) with size 190×23, the rectangle is (169,50) with size 192×25 and a
                // 2-pixel corner radius.
                rect.Location = item.Key.Location;
                rect.Size = item.Key.Size;
                rect.X -= 1;
                rect.Y -= 1;
                rect.Height += 2;
                rect.Width += 2;
                using (System.Drawing.Drawing2D.GraphicsPath gp =
                    NECommonUtil.GetRoundedRectangle(rect, borderRadius, true, true, true, true))
                {
                    // The pen is chosen by the focus flag: the select color for a focused box and
                    // the normal color otherwise.
                    if (!item.Value && normalPen != null)
                    {
                        g.DrawPath(normalPen, gp);
                    }
                    else if (item.Value && selectPen != null)
                    {
                        g.DrawPath(selectPen, gp);
                    }
                }
            }
        }

        private void EnableControls(bool enable, LabelEventArgs.ControlType type)
        {
            // While a run is active, all tab and IP labels and the host box are disabled, so the
            // page, the address family and the host text cannot change under it.
            foreach (NEClientControlLabel ncl in this.m_controlLabelList)
            {
                ncl.Enabled = enable;
            }
            foreach (NEClientControlLabel ncl in this.m_ipLabelList)
            {
                ncl.Enabled = enable;
            }
            this.hostTextbox.Enabled = enable;
            // For tools that take a host, the button stays enabled and reads Stop, so a second
            // press reaches DoExecute's stop path. ipconfig has no stop: its button is disabled
            // until both of its commands finish, and it keeps the Refresh text.
            if (type != LabelEventArgs.ControlType.ipconfig)
            {
                if (enable)
                    enterButton.buttonText = Localization.Start;
                else
                    enterButton.buttonText = Localization.Stop;
            }
            else
            {
                this.enterButton.Enabled = enable;
            }
            // The pending bar is visible exactly while the controls are disabled.
            if (enable)
            {
                pendingPictureBox.Hide();
            }
            else
            {
                pendingPictureBox.Show();
            }
        }

        private void DoTCPTest(CancellationToken token)
        {
            // Runs on a thread-pool thread. m_running is set here because DoExecute's tcp branch
            // does not set it, and AppendText discards everything while it is false.
            m_running = true;

            Socket socket = null;
            // This first socket is only a placeholder. The loop closes it and creates a new socket
            // for each address it tries.
            if (m_ipType == LabelEventArgs.ControlType.ipv4)
            {
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
            else
            {
                socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
            }

            String remoteHost = "";
            String remotePort = "";
            // IPv4 input is split at the first colon. For example, "example.com:443" gives host
            // "example.com" and port "443". Without a colon the port is "80".
            if (m_ipType == LabelEventArgs.ControlType.ipv4)
            {
                if (hostTextbox.UserText.Contains(":"))
                {

                    int begin = 0;
                    int end = hostTextbox.UserText.IndexOf(":", begin);
                    remoteHost = hostTextbox.UserText.Substring(0, end - begin);
                    remotePort = hostTextbox.UserText.Substring(end + 1);
                }
                else
                {
                    remoteHost = hostTextbox.UserText;
                    remotePort = "80";
                }
            }
            else
            {
                // In the bracket form, "[fe80::1]:8080" has "]:" at index 8. The host is the first
                // 9 characters, "[fe80::1]", with its brackets kept, and the port is "8080", taken
                // from index 10.
                if (hostTextbox.UserText.Contains("]:"))
                {
                    int begin = 0;
                    int end = hostTextbox.UserText.IndexOf("]:", begin);
                    remoteHost = hostTextbox.UserText.Substring(0, end - begin + 1);
                    remotePort = hostTextbox.UserText.Substring(end + 2);
                }
                else if (hostTextbox.UserText.StartsWith("["))
                {
                    remoteHost = hostTextbox.UserText;
                    remotePort = "80";
                }
                else
                {
                    // The text up to the first space is tested as a bare IPv6 literal. If it is
                    // one, port 80 is used, because its colons are address separators and not a
                    // port separator.
                    var hostNoSpace = this.hostTextbox.UserText;
                    if (hostNoSpace.Contains(' '))
                    {
                        hostNoSpace = hostNoSpace.Substring(0, this.hostTextbox.UserText.IndexOf(' '));
                    }

                    IPAddress ipAddress;
                    if (IPAddress.TryParse(hostNoSpace, out ipAddress) && ipAddress.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        remoteHost = hostTextbox.UserText;
                        remotePort = "80";
                    }
                    else if (hostTextbox.UserText.Contains(":"))
                    {
                        int begin = 0;
                        int end = hostTextbox.UserText.IndexOf(":", begin);
                        remoteHost = hostTextbox.UserText.Substring(0, end - begin);
                        remotePort = hostTextbox.UserText.Substring(end + 1);
                    }
                    else
                    {
                        remoteHost = hostTextbox.UserText;
                        remotePort = "80";
                    }
                }
            }



            // 80 is only the starting value. It is overwritten once the port text converts.
            int port = 80;
            IPAddress[] ipAddresses;

            try
            {
                IPAddress ipAddress;
                // A literal address gives a single candidate and skips DNS. A name is resolved,
                // and every address in its host entry is tried in order.
                if (IPAddress.TryParse(remoteHost, out ipAddress))
                {
                    ipAddresses = new IPAddress[] { ipAddress };
                }
                else
                {
                    IPHostEntry remoteHostEntry = Dns.GetHostEntry(remoteHost);
                    ipAddresses = remoteHostEntry.AddressList;
                }
                // Convert throws FormatException for text like "abc" and OverflowException beyond
                // the int range; both reach the second catch. A value like 70000 passes here and
                // fails later inside the loop, where IPEndPoint rejects it.
                port = Convert.ToInt32(remotePort);
            }
            catch (SocketException)
            {
                // A SocketException can only come from the lookup here, so the failure is reported
                // as name resolution.
                AppendText($"Name resolution failed!");
                AppendText($"TCP connection test failed!");
                return;
            }
            catch
            {
                AppendText($"Invalid port number specified!");
                AppendText($"TCP connection test failed!");
                return;
            }
            // The header echoes the host and port text as they were entered, not the resolved
            // address.
            AppendText($"Starting TCP connection test to {remoteHost}, port:{remotePort}");
            AppendText("");

            var connected = false;
            bool isCorrectIPType = false;
            foreach (var item in ipAddresses)
            {
                // Each attempt gets its own event and socket, so a late completion of an earlier
                // attempt cannot signal a later one.
                ManualResetEvent connectDone = new ManualResetEvent(false);
                // Cancellation is checked before each address, so a stop takes effect between
                // attempts without printing anything.
                if (token.IsCancellationRequested)
                {
                    return;
                }
                // Addresses of the other family are skipped. If none are left, isCorrectIPType
                // stays false.
                if (m_ipType == LabelEventArgs.ControlType.ipv4 && item.AddressFamily != AddressFamily.InterNetwork)
                {
                    continue;
                }
                if (m_ipType == LabelEventArgs.ControlType.ipv6 && item.AddressFamily != AddressFamily.InterNetworkV6)
                {
                    continue;
                }
                isCorrectIPType = true;
                try
                {
                    // Closing the previous socket also ends a connect attempt from an earlier
                    // address that timed out and is still pending.
                    socket.Close();
                    socket = new Socket(item.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    SocketAsyncEventArgs socketEvent = new SocketAsyncEventArgs();
                    socketEvent.RemoteEndPoint = new IPEndPoint(item, port);
                    socketEvent.Completed += (object s, SocketAsyncEventArgs e) => {
                        connectDone.Set();
                    };

                    if (socket.ConnectAsync(socketEvent));
                    else
                    {
                        connectDone.Set(); //I/O操作执行成功，将同步执行操作，必须手动引发已完成事件
                    }

                    // WaitAny returns 0 when the connect completes, 1 when a stop cancels the
                    // token, and WaitHandle.WaitTimeout after 3000 ms. A name with three
                    // unreachable addresses therefore takes about nine seconds.
                    int result = WaitHandle.WaitAny(new WaitHandle[] { connectDone, token.WaitHandle }, 3000);

                    // Completion alone is not enough: SocketError must be Success. A refused
                    // connection completes with an error code and ends up in the failure branch.
                    if (result == 0 && socketEvent.SocketError == SocketError.Success)
                    {
                        AppendText($"Connecting to IP Address: {item}:{remotePort}");
                        connected = true;
                        break;
                    }
                    else if (result == 1 && token.IsCancellationRequested)
                    {
                        return;
                    }
                    else
                    {
                        // IPv6 addresses are printed in brackets, so their port suffix stays
                        // readable.
                        if (item.AddressFamily == AddressFamily.InterNetworkV6)
                        {
                            AppendText($"Connecting to IP Address: [{item}]:{remotePort}");
                            AppendText($"Cannot connect to: [{item}]:{remotePort}");
                        }
                        else
                        {
                            AppendText($"Connecting to IP Address: {item}:{remotePort}");
                            AppendText($"Cannot connect to: {item}:{remotePort}");
                        }
                        AppendText("");

                    }
                }
                catch
                {
                    // Exceptions such as an out-of-range port in IPEndPoint are reported like a
                    // failed attempt, and the loop moves on to the next address.
                    if (item.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        AppendText($"Connecting to IP Address: [{item}]:{remotePort}");
                        AppendText($"Cannot connect to: [{item}]:{remotePort}");
                    }
                    else
                    {
                        AppendText($"Connecting to IP Address: {item}:{remotePort}");
                        AppendText($"Cannot connect to: {item}:{remotePort}");
                    }
                    AppendText("");
                }
            }
            // For example, IPv6 chosen for a name that only has IPv4 addresses. ClearText removes
            // the header line, and only the failure message is left.
            if (!isCorrectIPType)
            {
                ClearText();
                AppendText($"Name resolution failed!");
                AppendText($"TCP connection test failed!");
                return;
            }
            if (connected)
            {
                AppendText($"TCP connection test successful!");
                // Only a connected socket is shut down. The break left it in socket.
                socket.Shutdown(SocketShutdown.Both);
                socket.Close();
            }
            else
            {
                AppendText($"TCP connection test failed!");
            }
        }

        private static bool IsSafeHostText(string text)
        {
            // Empty or null text passes, so an empty host still reaches the command builder.
            if (string.IsNullOrEmpty(text))
            {
                return true;
            }
            // The check returns false if any of the listed characters appears anywhere in the
            // text; DoExecute then returns without starting or showing a message. It also covers
            // quotes and line breaks, which the key press filter does not block.
            return text.IndexOfAny(new char[] { ';', '`', '$', '>', '<', '&', '|', '^', '"', '\'', '\r', '\n' }) < 0;
        }

        /// <summary>
        /// function:
        ///     the main function
        /// </summary>
        private async void DoExecute(LabelEventArgs.ControlType type)
        {
            // A press while a run is active is a stop. m_running is cleared first so that
            // AppendText drops later output, and then the token is cancelled. The run's own
            // continuation does the process kill and re-enables the controls once its wait
            // returns.
            if (m_running)
            {
                try
                {
                    m_running = false;
                    if (cts != null)
                    {
                        cts.Cancel();//设置取消状态
                        cts.Dispose();
                    }
                }
                catch (Exception e)
                {
                    NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEProperties, $"Kill process failed, {e.ToString()}");
                }
            }
            else
            {
                // The TCP test uses sockets rather than a command line, and ipconfig ignores the
                // host text, so only the other tools have the text checked.
                if (type != LabelEventArgs.ControlType.tcp && type != LabelEventArgs.ControlType.ipconfig && !IsSafeHostText(hostTextbox.UserText))
                {
                    return;
                }
                // A stopped run that has not finished its cleanup still holds cts.
                if (cts != null)
                {
                    return;
                }
                Console.WriteLine("action3");
                // A start resets the shown output, the buffer and the thumb position, then
                // disables the controls before any work begins.
                resultLabel.Text = "";
                buffer.Clear();
                m_scrollPosition.Y = 0;
                EnableControls(false, type);
                cts = new CancellationTokenSource();
                // The tcp branch creates no process, so process stays null and the cleanup below
                // only disposes cts.
                if (type == LabelEventArgs.ControlType.tcp)
                {
                    var token = cts.Token;
                    await Task.Run(() =>
                    {
                        DoTCPTest(token);
                    }, token);
                }
                else
                {
                    // The tool runs through a hidden cmd.exe with stdout and stderr redirected.
                    // Redirection needs UseShellExecute set to false.
                    process = new Process();
                    process.EnableRaisingEvents = true;
                    process.StartInfo = new ProcessStartInfo
                    {
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        FileName = "cmd.exe",
                        RedirectStandardError = true,
                        RedirectStandardOutput = true

                    };
                    // Each case builds "/C" followed by the tool's command line. The host text is
                    // appended as typed; for example, IPv6 ping becomes "/C ping -6 " followed by
                    // the host.
                    switch (type)
                    {
                        case LabelEventArgs.ControlType.ping:
                            if (m_ipType == LabelEventArgs.ControlType.ipv4)
                            {
                                process.StartInfo.Arguments = "/C ping -4 " + hostTextbox.UserText;
                            }
                            else
                            {
                                process.StartInfo.Arguments = "/C ping -6 " + hostTextbox.UserText;
                            }
                            break;
                        case LabelEventArgs.ControlType.traceroute:
                            if (m_ipType == LabelEventArgs.ControlType.ipv4)
                            {
                                process.StartInfo.Arguments = "/C tracert -4 " + hostTextbox.UserText;
                            }
                            else
                            {
                                process.StartInfo.Arguments = "/C tracert -6 " + hostTextbox.UserText;
                            }
                            break;
                        case LabelEventArgs.ControlType.dnslookup:
                            process.StartInfo.Arguments = "/C nslookup " + hostTextbox.UserText;
                            break;
                        case LabelEventArgs.ControlType.ipconfig:
                            process.StartInfo.Arguments = "/C ipconfig /all";
                            break;
                        case LabelEventArgs.ControlType.iperf:
                            // When the program data folder is a junction, the run ends before
                            // anything starts. Both objects are disposed and set to null, the
                            // controls are enabled again, and m_running is never set.
                            if (NECommonUtil.IsJunctionFolder(NECommonUtil.PROGRAMDATA_PATH_STR))
                            {
                                process.Dispose();
                                process = null;
                                cts.Dispose();
                                cts = null;
                                EnableControls(true, type);
                                return;
                            }
                            // iperf3 runs with the program data folder as its working directory.
                            process.StartInfo.WorkingDirectory = NECommonUtil.PROGRAMDATA_PATH_STR;
                            if (m_ipType == LabelEventArgs.ControlType.ipv4)
                            {
                                if (hostTextbox.UserText.Contains(":"))
                                {
                                    int begin = 0;
                                    int end = hostTextbox.UserText.IndexOf(":", begin);
                                    string host = hostTextbox.UserText.Substring(0, end - begin);
                                    string port = hostTextbox.UserText.Substring(end + 1);
                                    process.StartInfo.Arguments = "/C iperf3 -4 -c " + host + " -p " + port + " --forceflush";
                                }
                                else
                                {
                                    process.StartInfo.Arguments = "/C iperf3 -4 -c " + hostTextbox.UserText + " --forceflush";
                                }
                            }
                            else
                            {
                                // "[fe80::1]:5201" gives host "[fe80::1]", passed to iperf3 with
                                // its brackets, and port "5201".
                                if (hostTextbox.UserText.Contains("]:"))
                                {
                                    int begin = 0;
                                    int end = hostTextbox.UserText.IndexOf("]:", begin);
                                    string host = hostTextbox.UserText.Substring(0, end - begin + 1);
                                    string port = hostTextbox.UserText.Substring(end + 2);
                                    process.StartInfo.Arguments = "/C iperf3 -6 -c " + host + " -p " + port + " --forceflush";
                                }
                                else if (hostTextbox.UserText.StartsWith("["))
                                {
                                    process.StartInfo.Arguments = "/C iperf3 -6 -c " + hostTextbox.UserText + " --forceflush";
                                }
                                else
                                {
                                    var hostNoSpace = this.hostTextbox.UserText;
                                    if (hostNoSpace.Contains(' '))
                                    {
                                        hostNoSpace = hostNoSpace.Substring(0, this.hostTextbox.UserText.IndexOf(' '));
                                    }

                                    IPAddress ipAddress;
                                    if (IPAddress.TryParse(hostNoSpace, out ipAddress) && ipAddress.AddressFamily == AddressFamily.InterNetworkV6)
                                    {
                                        process.StartInfo.Arguments = "/C iperf3 -6 -c " + hostTextbox.UserText + " --forceflush";
                                    }
                                    else if (hostTextbox.UserText.Contains(":"))
                                    {
                                        int begin = 0;
                                        int end = hostTextbox.UserText.IndexOf(":", begin);
                                        string host = hostTextbox.UserText.Substring(0, end - begin);
                                        string port = hostTextbox.UserText.Substring(end + 1);
                                        process.StartInfo.Arguments = "/C iperf3 -6  -c " + host + " -p " + port + " --forceflush";
                                    }
                                    else
                                    {
                                        process.StartInfo.Arguments = "/C iperf3 -6 -c " + hostTextbox.UserText + " --forceflush";
                                    }
                                }
                            }
                            break;
                        case LabelEventArgs.ControlType.tcp:
                            process.StartInfo.FileName = "powershell.exe";
                            if (m_ipType == LabelEventArgs.ControlType.ipv4)
                            {
                                if (hostTextbox.UserText.Contains(":"))
                                {
                                    int begin = 0;
                                    int end = hostTextbox.UserText.IndexOf(":", begin);
                                    string host = hostTextbox.UserText.Substring(0, end - begin);
                                    string port = hostTextbox.UserText.Substring(end + 1);

                                    string testCommand = "Test-NetConnection '" + host + "' -Port " + port;
                                    process.StartInfo.Arguments = "-NoProfile -ExecutionPolicy Bypass -Command \"" + testCommand + "\"";
                                }
                                else
                                {
                                    string testCommand = "Test-NetConnection '" + hostTextbox.UserText + "' -Port 80";
                                    process.StartInfo.Arguments = "-NoProfile -ExecutionPolicy Bypass -Command \"" + testCommand + "\"";
                                }
                            }
                            else
                            {
                                if (hostTextbox.UserText.Contains("]:"))
                                {
                                    int begin = 0;
                                    int end = hostTextbox.UserText.IndexOf("]:", begin);
                                    string host = hostTextbox.UserText.Substring(0, end - begin + 1);
                                    string port = hostTextbox.UserText.Substring(end + 2);

                                    string testCommand = "Test-NetConnection '" + host + "' -Port " + port;
                                    process.StartInfo.Arguments = "-NoProfile -ExecutionPolicy Bypass -Command \"" + testCommand + "\"";
                                }
                                else if (hostTextbox.UserText.StartsWith("["))
                                {
                                    string testCommand = "Test-NetConnection '" + hostTextbox.UserText + "' -Port 80";
                                    process.StartInfo.Arguments = "-NoProfile -ExecutionPolicy Bypass -Command \"" + testCommand + "\"";
                                }
                                else
                                {
                                    var hostNoSpace = this.hostTextbox.UserText;
                                    if (hostNoSpace.Contains(' '))
                                    {
                                        hostNoSpace = hostNoSpace.Substring(0, this.hostTextbox.UserText.IndexOf(' '));
                                    }

                                    IPAddress ipAddress;
                                    if (IPAddress.TryParse(hostNoSpace, out ipAddress) && ipAddress.AddressFamily == AddressFamily.InterNetworkV6)
                                    {
                                        string testCommand = "Test-NetConnection '" + hostTextbox.UserText + "' -Port 80";
                                        process.StartInfo.Arguments = "-NoProfile -ExecutionPolicy Bypass -Command \"" + testCommand + "\"";
                                    }
                                    else if (hostTextbox.UserText.Contains(":"))
                                    {
                                        int begin = 0;
                                        int end = hostTextbox.UserText.IndexOf(":", begin);
                                        string host = hostTextbox.UserText.Substring(0, end - begin);
                                        string port = hostTextbox.UserText.Substring(end + 1);


                                        string testCommand = "Test-NetConnection '" + host + "' -Port " + port;
                                        process.StartInfo.Arguments = "-NoProfile -ExecutionPolicy Bypass -Command \"" + testCommand + "\"";
                                    }
                                    else
                                    {
                                        string testCommand = "Test-NetConnection '" + hostTextbox.UserText + "' -Port 80";
                                        process.StartInfo.Arguments = "-NoProfile -ExecutionPolicy Bypass -Command \"" + testCommand + "\"";
                                    }


                                }

                            }
                            break;
                    }
                    // The full command line is written to the diagnostics log before the process
                    // starts.
                    NETraceLogs.WriteDiagnosticsCmd(process.StartInfo.Arguments);
                    // These handlers run on reader threads, once per line. When the stream ends,
                    // the last callback has null Data, and AppendLine then adds an empty line.
                    process.OutputDataReceived += (sender, e) =>
                    {
                        AppendText(e.Data);
                    };

                    // 设置异步接收错误数据的事件处理程序
                    process.ErrorDataReceived += (sender, e) =>
                    {
                        AppendText(e.Data);
                    };
                    // Set before the process starts, so its first lines are not dropped. From here
                    // a second press takes the stop path.
                    m_running = true;
                    process.Start();
                    // 开始异步接收进程的输出和错误数据
                    process.BeginOutputReadLine();
                    // Asynchronous reading can only begin after Start, and both streams are read,
                    // so neither can fill up and stall the tool.
                    process.BeginErrorReadLine();
                    try
                    {
                        await Task.Run(() =>
                        {
                            try
                            {
                                // The loop waits in one-second steps, so a stop press is noticed
                                // within about a second. It ends on exit or cancellation; a
                                // cancelled process is still running then and is killed in the
                                // cleanup below.
                                while (process != null && !process.HasExited)
                                {
                                    process.WaitForExit(1000);
                                    if (cts.IsCancellationRequested)
                                    {
                                        break;
                                    }
                                }
                            }
                            catch
                            {

                            }

                        });

                    }
                    catch
                    {

                    }
                    // When cmd reports that iperf3 is not found, a restart hint is appended
                    // straight to resultLabel, not to buffer. The continuation after await runs on
                    // the UI thread here. The label and thumb are then resized as in AppendText,
                    // but without the 5-pixel minimum.
                    if (m_running && type == LabelEventArgs.ControlType.iperf && resultLabel.Text.Contains("is not recognized as an internal or external command"))
                    {
                        resultLabel.Text += Localization.iPerfRestart + Environment.NewLine;
                        Size size = new Size(540, 195);
                        Size sizeAfter = TextRenderer.MeasureText(resultLabel.Text, resultLabel.Font, size, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
                        resultLabel.Size = new Size(resultLabel.Size.Width, sizeAfter.Height);
                        if (sizeAfter.Height > 195)
                        {
                            m_scrollCurrentHeight = (int)(((scrollPanel.Height * 1.0f) / sizeAfter.Height) * scrollButtonEx.Height);
                            scrollButtonEx.Visible = true;
                            scrollButtonEx.Refresh();
                        }
                        else
                        {
                            scrollButtonEx.Visible = false;
                        }
                    }
                }

                if (type == LabelEventArgs.ControlType.ipconfig && m_running)
                {
                    // The finished ipconfig process is waited for until its redirected output is
                    // read to the end, then disposed before process is reassigned. Only the second
                    // one goes through the cleanup below.
                    await Task.Run(() => process.WaitForExit());
                    process.Dispose();
                    process = new Process();
                    process.EnableRaisingEvents = true;
                    process.StartInfo = new ProcessStartInfo
                    {
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        FileName = "cmd.exe",
                        RedirectStandardError = true,
                        RedirectStandardOutput = true,
                        Arguments = "/C route PRINT"
                    };
                    NETraceLogs.WriteDiagnosticsCmd(process.StartInfo.Arguments);
                    process.OutputDataReceived += (sender, e) =>
                    {
                        AppendText(e.Data);
                    };

                    // 设置异步接收错误数据的事件处理程序
                    process.ErrorDataReceived += (sender, e) =>
                    {
                        AppendText(e.Data);
                    };
                    // route PRINT output is appended after ipconfig's output in the same buffer,
                    // because buffer is not cleared between the two commands.
                    process.Start();
                    // 开始异步接收进程的输出和错误数据
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    try
                    {
                        await Task.Run(() =>
                        {
                            try
                            {
                                while (process != null && !process.HasExited)
                                {
                                    process.WaitForExit(1000);
                                    if (cts.IsCancellationRequested)
                                    {
                                        break;
                                    }
                                }
                            }
                            catch
                            {

                            }

                        });

                    }
                    catch
                    {

                    }
                }

                try
                {
                    if (process != null)
                    {
                        // The whole tree under cmd.exe is killed, so a tool it started, such as
                        // ping, ends with it. For a process that already exited, the id can still
                        // be read and the kill attempts fail quietly.
                        KillProcessAndChildren(process.Id);

                        // The wait for exit runs on a worker thread, so the UI stays responsive
                        // during cleanup.
                        await Task.Run(() =>
                        {
                            try
                            {
                                process.WaitForExit();
                            }
                            catch
                            {

                            }
                        });

                        // Asynchronous reads are cancelled before Close and Dispose release the
                        // redirected streams.
                        process.CancelErrorRead();
                        process.CancelOutputRead();

                        process.Close();
                        process.Dispose();
                    }
                    if (cts != null)
                    {
                        cts.Dispose();
                    }
                }
                catch
                {

                }
                finally
                {
                    // The fields are set to null even if cleanup threw, so a leftover cts cannot
                    // block the next start.
                    process = null;
                    cts = null;
                }

                // On a normal end, m_running is cleared only here. After a stop it is already
                // false.
                m_running = false;
                // The controls are enabled again, the button goes back to Start, and the pending
                // bar is hidden.
                EnableControls(true, type);
            }
        }
        void KillProcessAndChildren(int pid)
        {
            // Process id 0 is neither searched nor killed, which also ends the recursion there.
            if (pid == 0)
            {
                return;
            }
            try
            {
                // WMI finds the direct children by ParentProcessID, and the recursion reaches
                // grandchildren, so children are killed before their parent.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher
                        ("Select * From Win32_Process Where ParentProcessID=" + pid);
                ManagementObjectCollection moc = searcher.Get();
                foreach (ManagementObject mo in moc)
                {
                    KillProcessAndChildren(Convert.ToInt32(mo["ProcessID"]));
                }
            }
            catch (NotImplementedException) /* no WMI under mono: the children are not found */ { }
            try
            {
                // The parent is killed after its children. An id that no longer exists throws, and
                // the catch ignores it.
                Process.GetProcessById(pid).Kill();
            }
            catch /* process already exited */ { }
        }

        private void AppendText(string text)
        {
            // Lines are ignored when no run is active. This discards output that arrives after a
            // stop or after cleanup.
            if (!m_running)
            {
                return;
            }
            // Every line is logged and buffered, even after the display stops updating.
            NETraceLogs.WriteDiagnosticsContent(text);
            buffer.AppendLine(text);
            // The label is updated only while buffer holds fewer than 65535 characters. Beyond
            // that, lines are still logged and buffered, but the label keeps the last text it
            // showed.
            if (buffer.Length < 65535)
            {
                // Invoke blocks the calling reader or worker thread until the UI update is done,
                // so lines appear in the order they arrived.
                resultLabel.Invoke(new Action(() =>
                {
                    resultLabel.Text = buffer.ToString();
                    Size size = new Size(540, 195);
                    // The text is measured with word wrap at width 540, and the label's height is
                    // set to the result, so the panel can scroll through all of it.
                    Size sizeAfter = TextRenderer.MeasureText(resultLabel.Text, resultLabel.Font, size, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
                    resultLabel.Size = new Size(resultLabel.Size.Width, sizeAfter.Height);
                    if (sizeAfter.Height > 195)
                    {
                        // Thumb height equals visible height divided by content height, times the
                        // track height. For example, 195 / 780 × 195 = 48.
                        m_scrollCurrentHeight = (int)(((scrollPanel.Height * 1.0f) / sizeAfter.Height) * scrollButtonEx.Height);
                        // The thumb is never thinner than 5 pixels. Content 20000 pixels tall
                        // would give 1.9, which becomes 5.
                        if (m_scrollCurrentHeight < 5)
                        {
                            m_scrollCurrentHeight = 5;
                        }
                        scrollButtonEx.Visible = true;
                        scrollButtonEx.Refresh();
                    }
                    else
                    {
                        scrollButtonEx.Visible = false;
                    }

                }));
            }
        }

        private void ClearText()
        {
            // Called from the TCP worker thread, so the work is marshalled to the UI thread. Empty
            // text measures one line high, so the label shrinks and the thumb is hidden.
            resultLabel.Invoke(new Action(() =>
            {
                Console.WriteLine("action2");
                resultLabel.Text = "";
                buffer.Clear();
                Size size = new Size(540, 195);
                Size sizeAfter = TextRenderer.MeasureText(resultLabel.Text, resultLabel.Font, size, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
                resultLabel.Size = new Size(resultLabel.Size.Width, sizeAfter.Height);
                if (sizeAfter.Height > 195)
                {
                    m_scrollCurrentHeight = (int)(((scrollPanel.Height * 1.0f) / sizeAfter.Height) * scrollButtonEx.Height);
                    scrollButtonEx.Visible = true;
                    scrollButtonEx.Refresh();
                }
                else
                {
                    scrollButtonEx.Visible = false;
                }

            }));
        }

        private void hostTextbox_ccKeyUpEvent(object sender, KeyEventArgs e)
        {
            // Return in the host box acts like the start button: it starts a run, or stops one
            // that is active.
            if (e.KeyCode == Keys.Return)
            {
                DoExecute(this.m_controType);
            }
        }

        private void enterButton_ccMouseUpEvent(object sender, EventArgs e)
        {
            // The press starts or stops depending on m_running.
            DoExecute(this.m_controType);
        }

        /// <summary>
        /// function:
        ///     change ip version
        /// </summary>
        public void CommonChangeIPversion(LabelEventArgs.ControlType type)
        {
            // Types other than ipv4 and ipv6 are ignored. The stored value is read at the next
            // start.
            if (type != LabelEventArgs.ControlType.ipv4 && type != LabelEventArgs.ControlType.ipv6)
            {
                return;
            }
            this.m_ipType = type;
        }

        /// <summary>
        /// function:
        ///     click lable callback
        /// </summary>
        private void ipLabel_ccClickEvent(object sender, LabelEventArgs e)
        {
            // The other version label is deselected, so exactly one version stays highlighted.
            foreach (NEClientControlLabel ncl in this.m_ipLabelList)
            {
                if (ncl.UserControlType != e.Data)
                {
                    ncl.UserSelect = false;
                }
            }
            this.CommonChangeIPversion(e.Data);
        }

        /// <summary>
        /// function:
        ///     hover lable callback
        /// </summary>
        private void ipLabel_ccHoverEvent(object sender, LabelEventArgs e)
        {
            foreach (NEClientControlLabel ncl in this.m_ipLabelList)
            {
                if (ncl.UserControlType != e.Data)
                {
                    ncl.UserHover = false;
                }
            }
        }

        private void systemButton_ccMouseUpEvent(object sender, EventArgs e)
        {
            // Opens Event Viewer through the shell association of the .msc file.
            Process.Start("eventvwr.msc");
        }

        private void scrollButtonEx_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            Brush brush = null;
            if (m_isScrollButtonClicked)
            {
                brush = new SolidBrush(Color.White);
            }
            else
            {
                brush = new SolidBrush(NECommonUtil.s_controlScollButtonColor);
            }

            // The thumb is 4 pixels wide. On the 20-pixel-wide control it sits at x = (20 − 14) /
            // 2 = 3, its top at m_scrollPosition.Y, its height m_scrollCurrentHeight, with a
            // corner radius of 2.
            using (System.Drawing.Drawing2D.GraphicsPath buttonPath =
                NECommonUtil.GetRoundedRectangle(new Rectangle((scrollButtonEx.Width - 14) / 2, m_scrollPosition.Y, 4, m_scrollCurrentHeight), 2, true, true, true, true))
            {
                e.Graphics.FillPath(brush, buttonPath);
            }
        }

        private void scrollButtonEx_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox pb = sender as PictureBox;
            if (e.Button == MouseButtons.Left)
            {
                // The hit test allows 5 pixels of slack above and below the thumb. A thumb at 40
                // with height 48 accepts Y from 35 to 93.
                if (e.Location.Y >= m_scrollPosition.Y - 5)
                {
                    if (e.Location.Y <= m_scrollPosition.Y + m_scrollCurrentHeight + 5)
                    {
                        // Screen coordinates are used, so the drag distance keeps counting after
                        // the cursor leaves the control.
                        m_mouseY = System.Windows.Forms.Cursor.Position.Y;
                        // The AutoScrollPosition getter returns a negative offset, so it is
                        // negated to get a positive start offset.
                        m_scrollFirstY = -scrollPanel.AutoScrollPosition.Y;
                        m_isScrollButtonClicked = true;
                        scrollButtonEx.Refresh();
                        pb.Focus();//button获得焦点，以便滚轮相应
                    }
                }
            }
        }
        private void scrollButtonEx_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_isScrollButtonClicked = false;
                scrollButtonEx.Refresh();
                Point point = new Point();

                // A release outside the thumb and its slack moves the content 100 pixels toward
                // the click. For example, an offset of 300 with a click below the thumb sets 400,
                // because the AutoScrollPosition setter takes positive values.
                if (e.Location.Y < m_scrollPosition.Y - 5 || e.Location.Y > m_scrollCurrentHeight + m_scrollPosition.Y + 5)
                {
                    //滚动条上下滚动速度
                    if (e.Location.Y <= m_scrollPosition.Y - 5)
                    {
                        point = new Point(scrollPanel.AutoScrollPosition.X, scrollPanel.AutoScrollPosition.Y);
                        point.Y = -point.Y - 100;
                    }
                    else
                    {
                        point = new Point(scrollPanel.AutoScrollPosition.X, scrollPanel.AutoScrollPosition.Y);
                        point.Y = -point.Y + 100;
                    }
                    scrollPanel.AutoScrollPosition = point;
                    scrollButtonEx.Location = new Point(scrollButtonEx.Location.X, m_location);
                    // The thumb is recomputed from the offset the panel actually took, so it
                    // follows even if the set value was adjusted.
                    m_scrollPosition.Y = (int)((-scrollPanel.AutoScrollPosition.Y * 1.0f / resultLabel.Height) * scrollButtonEx.Height);
                    scrollButtonEx.Refresh();
                }
            }
        }
        private void scrollButtonEx_MouseMove(object sender, MouseEventArgs e)
        {
            PictureBox pb = sender as PictureBox;
            // The control takes focus on every move over it, not only while dragging.
            pb.Focus();
            if (m_isScrollButtonClicked)
            {
                int mouseCurrentY = System.Windows.Forms.Cursor.Position.Y;
                int yDistance = mouseCurrentY - m_mouseY; //当前鼠标Y轴位置-按下鼠标时的Y轴位置 = 鼠标走过的距离
                Point point = new Point(scrollPanel.AutoScrollPosition.X, scrollPanel.AutoScrollPosition.Y);
                // The content scrolls 4 pixels for each pixel of drag. A start offset of 200 with
                // the cursor moved 10 pixels down gives 240.
                point.Y = m_scrollFirstY + 4 * yDistance;
                scrollPanel.AutoScrollPosition = point; //设置内容显示到哪个位置开始显示
                scrollButtonEx.Location = new Point(scrollButtonEx.Location.X, m_location);
                m_scrollPosition.Y = (int)((-scrollPanel.AutoScrollPosition.Y * 1.0f / resultLabel.Height) * scrollButtonEx.Height);
                scrollButtonEx.Refresh();
            }
        }

        private void hostTextbox_ccKeyPressEvent(object sender, KeyPressEventArgs e)
        {
            // Typed characters from this set are dropped before they reach the box. DoExecute's
            // IsSafeHostText still checks the whole text when a run starts.
            if (e.KeyChar == ';' || e.KeyChar == '`' || e.KeyChar == '$' || e.KeyChar == '>' || e.KeyChar == '<' || e.KeyChar == '&'|| e.KeyChar == '|'|| e.KeyChar == '^')
            {
                e.Handled = true;
            }
        }


        private void NEDiagnosticsForm_Load(object sender, EventArgs e)
        {
            // The host box is widened to 190 pixels when the control loads.
            hostTextbox.Size = new Size(190, hostTextbox.Height);
        }
    }
}
