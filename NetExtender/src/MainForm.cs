/*
 * Runs the client's main window. A left column of navigation panels picks which page control fills
 * the content area. The window, the tray icon and its context menu follow the VPN connection
 * state, and all talk with the background service goes through the MessageHandler singleton. A
 * thread-pool timer polls the service for status, and the reply callbacks registered in
 * InitMessageCallBack store their data and hand work to the UI thread with BeginInvoke, where
 * UpdateStatus and the page controls react. A static overlay form sits 56 pixels below the
 * window's top edge to show loading and error text, and static helpers reach the single live form
 * through Instance, so the constructor must run before any of them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Security.Authentication;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using System.Xml.XPath;
using Microsoft.Toolkit.Uwp.Notifications;
using Newtonsoft.Json;
using NetExtender.Settings;
using NetExtender.Properties;
using NetExtender.PopupForms;

namespace NetExtender
{
    /// <summary>
    /// Only one instance is expected: the constructor stores itself in the static Instance, and
    /// several static helpers read it without a null check, so they must not run before
    /// construction.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Color table for the tray context menu. Item borders and the hover highlight share one
        /// color. The drop-down background and all three image-margin gradient stops share another,
        /// so the margin draws as a flat band rather than a gradient.
        /// </summary>
        public class MyColorTable : ProfessionalColorTable
        {
            public override Color MenuItemBorder
            {
                get { return NECommonUtil.s_controlNormalFullColor; }
            }

            public override Color MenuItemSelected
            {
                get { return NECommonUtil.s_controlNormalFullColor; }
            }

            public override Color ToolStripDropDownBackground
            {
                get { return NECommonUtil.s_controlPanelNormalColor; }
            }

            public override Color ImageMarginGradientBegin
            {
                get { return NECommonUtil.s_controlPanelNormalColor; }
            }

            public override Color ImageMarginGradientMiddle
            {
                get { return NECommonUtil.s_controlPanelNormalColor; }
            }

            public override Color ImageMarginGradientEnd
            {
                get { return NECommonUtil.s_controlPanelNormalColor; }
            }
        }

        /// <summary>
        /// Installed on notifyMenu in MainForm_Load. It keeps the professional renderer's layout
        /// with MyColorTable's colors, but draws its own white submenu arrow and check mark.
        /// </summary>
        public class MyRenderer : ToolStripProfessionalRenderer
        {
            public MyRenderer() : base(new MyColorTable())
            { }

            /// <summary>
            /// Base is not called, so only this white chevron appears. Example: a 10x16 arrow
            /// rectangle at (0,0) becomes 6x4 at (2,6) after Inflate(-2,-6), and the points are
            /// (2,6), (8,8) and (2,10).
            /// </summary>
            protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
            {
                // 设置抗锯齿质量
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                // 创建一个新的 Rectangle，表示要绘制箭头的区域
                Rectangle newRec = new Rectangle(e.ArrowRectangle.Location, e.ArrowRectangle.Size);

                // 缩小 newRec，以便绘制箭头的时候不会紧贴着背景
                newRec.Inflate(-2, -6);

                // 绘制箭头线条
                e.Graphics.DrawLines(Pens.White, new Point[]
                {
                    // 第 1 个点，位于 newRec 的左上角
                    new Point(newRec.Left, newRec.Top),

                    // 第 2 个点，位于 newRec 的右边中间
                    new Point(newRec.Right, newRec.Top + newRec.Height / 2),

                    // 第 3 个点， 位于 newRec 的左下角
                    new Point(newRec.Left, newRec.Top + newRec.Height)
                });
            }

            /// <summary>
            /// Base is not called, so the stock check image is replaced by a white square outline
            /// with a tick. Example: a 16x16 image rectangle at (0,0) becomes 8x8 at (4,4) after
            /// Inflate(-4,-4), and the tick runs (4,8) to (6,12) to (12,4).
            /// </summary>
            protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
            {
                // 设置抗锯齿质量
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                // 创建一个新的 Rectangle，表示要绘制对钩的区域
                Rectangle newRec = new Rectangle(e.ImageRectangle.Location, e.ImageRectangle.Size);

                // 绘制正方形边框
                e.Graphics.DrawRectangle(Pens.White, newRec);

                // 缩小 newRec，以便绘制对钩的时候不会紧贴着边框
                newRec.Inflate(-4, -4);

                // 绘制“对钩”线段
                e.Graphics.DrawLines(Pens.White, new Point[]
                {
                    // 第 1 个点 (左边中间)
                    new Point(newRec.Left,newRec.Bottom-newRec.Height/2),

                    // 第 2 个点(下边中间右侧1/3处)
                    new Point(newRec.Left+newRec.Width/3,newRec.Bottom),

                    // 第 3 个点(右上角)
                    new Point(newRec.Right,newRec.Top)
                });
            }

        }

        /// <summary>
        /// Shared by every reply handler here. When ParseDataJson returns null, the caller drops
        /// that reply.
        /// </summary>
        private static ParseVpnMessage s_vpnResponseParser = new ParseVpnMessage();
        /// <summary>
        /// Builds every outgoing service message and dispatches replies to the callbacks added in
        /// InitMessageCallBack.
        /// </summary>
        readonly MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
        /// <summary>
        /// Latest query_status reply. SetCurrentStatus writes it from the callback and UpdateStatus
        /// reads it later on the UI thread, so a newer reply can replace it before UpdateStatus
        /// runs.
        /// </summary>
        private MessageCallBackData.MessageData m_currentStatus = new MessageCallBackData.MessageData();
        /// <summary>
        /// Service status code last acted on, such as "IDLE" or "CONNECTED". UpdateStatus skips a
        /// reply that repeats it. The URI and session paths treat empty or "IDLE" as disconnected.
        /// neLogin_UserUpdateStatusPic also writes it directly.
        /// </summary>
        private string m_lastStatus = "";
        /// <summary>
        /// Profile that the tray's quick-connect item connects to. It is set from the default
        /// profile whenever the tray menu is built.
        /// </summary>
        private string m_lastProfileName = "";
        /// <summary>
        /// Localized status text taken from neLogin. It is compared with Localization strings, not
        /// with the service's status codes.
        /// </summary>
        private string m_currentStatusStr = "";
        /// <summary>
        /// Vertical steps for stacking the left column: 18 for the MORE label and 69 for each
        /// navigation panel. These match the designer sizes; the status label's 36-pixel step is
        /// written inline.
        /// </summary>
        private const int LABEL_HEIGHT = 18;
        private const int CONTROL_HEIGHT = 69;
        private const int CONTROL_AJUSTMENT = 4;
        private const int MAX_ONWAY_QUERY_STATUS = 2;
        /// <summary>
        /// Delay before the window appears. Starting it schedules Mainform_Shown one second later,
        /// and that handler stops it, so each start fires once.
        /// </summary>
        readonly private System.Windows.Forms.Timer m_openTimer = new System.Windows.Forms.Timer();
        private bool m_isMouseDown = false;
        /// <summary>
        /// Negated cursor position inside the title panel at mouse-down. Adding it to the screen
        /// cursor position gives the window's new top-left while dragging.
        /// </summary>
        private Point m_mouseOffset;
        /// <summary>
        /// Overlay for loading and error text, kept 56 pixels below the window's top. It is static
        /// so the static Show/Hide helpers can reach it from any thread.
        /// </summary>
        public static NETransparentForm s_transparentForm;
        /// <summary>
        /// Maps each navigation type to its page. CommonDisplayPage shows one entry and hides the
        /// rest.
        /// </summary>
        private Dictionary<ControlEventArgs.ControlType, UserControl> m_pageDictionary = null;
        /// <summary>
        /// Per page, whether the large status picture (showStatusPanel) is shown next to it.
        /// </summary>
        private Dictionary<UserControl, bool> m_pageShowStatus = null;
        /// <summary>
        /// Column positions for the collapsed layout, used when m_showPanelAll is false.
        /// ResetControlPanelLocation and controlPanel_ccClickEvent index the active map with the
        /// selected panel, so any panel that can be selected must be a key in it.
        /// </summary>
        private Dictionary<Control, Point> m_controlPanelLocationSmall = null;
        /// <summary>
        /// Column positions for the expanded layout, which adds the status, routes and DNS panels.
        /// </summary>
        private Dictionary<Control, Point> m_controlPanelLocationAll = null;
        /// <summary>
        /// All seven navigation panels, including hidden ones. It is used to move the selection
        /// ball and to clear selection and hover.
        /// </summary>
        private List<NEBasicControl.NEClientControlPanel> m_controlPanelList = null;
        /// <summary>
        /// True while connected or disconnecting. ResetControlPanelLocation then uses the expanded
        /// layout.
        /// </summary>
        private bool m_showPanelAll = false;
        /// <summary>
        /// Page currently shown. When the column collapses and this names status, routes or DNS,
        /// the selection moves back to the connection panel.
        /// </summary>
        private ControlEventArgs.ControlType m_controType = ControlEventArgs.ControlType.connection;
        /// <summary>
        /// Last customized_data reply. The worker thread in WaitInitDoneToConnectWithSession builds
        /// its session connect from it.
        /// </summary>
        private ParseVpnMessage.vpnConnectWithSession m_customizedData = new ParseVpnMessage.vpnConnectWithSession();
        /// <summary>
        /// Chooses the caption drawn under the status picture in showStatus_Paint.
        /// </summary>
        private StatusEventArgs.ConnectType m_connectType = StatusEventArgs.ConnectType.Normal;
        private System.Threading.Timer m_queryStatusTimer;
        /// <summary>
        /// The threading timer can start a tick while the previous one is still sending. This flag
        /// makes such a tick return at once.
        /// </summary>
        private bool queryStatusTimerRunning = false;
        /// <summary>
        /// Set through ShowTransparentBox's blockHide argument. While it is set, HideTransparentBox
        /// ignores requests unless forceHide is passed.
        /// </summary>
        private static bool m_blockHide = false;
        /// <summary>
        /// When false, QueryStatus_Tick sends nothing and QueryStatusCallBack drops status replies.
        /// The session and URI connect paths clear it while the last status is IDLE or empty.
        /// </summary>
        private static bool m_handleQueryStatus = true;
        private static object m_queryStatusLock = new object();
        private static object m_queryCountLock = new object();
        /// <summary>
        /// Status queries sent and not yet answered. A normal poll is sent only when it is zero,
        /// and it changes under m_queryCountLock.
        /// </summary>
        public static int m_queryCount = 0;
        /// <summary>
        /// UTC time of the last query sent. The 20-second resend check measures from it.
        /// </summary>
        private static DateTime m_queryUtcTime;
        /// <summary>
        /// Resends in a row with no reply in between. Any reply resets it to zero in
        /// DecreaseQueryCount, and above 1 each tick shows the not-responding box.
        /// </summary>
        private static int m_queryTimeout = 0;
        /// <summary>
        /// True while a popup set through setPanding_Status is open. Tray actions then bring that
        /// popup forward instead of acting, and UpdateStatus leaves the overlay up.
        /// </summary>
        static bool m_pendingStatus = false;
        static bool m_runScript = false;
        /// <summary>
        /// One-shot pass for the next WM_QUIT or WM_DESTROY seen by WndProc. It is set before
        /// hides, minimizes and restores, because changing ShowInTaskbar can recreate the window
        /// handle and WndProc otherwise exits on the WM_DESTROY that follows.
        /// </summary>
        bool m_notDestroy = false;
        /// <summary>
        /// Popup brought forward by tray actions while m_pendingStatus is true. setPanding_Status
        /// sets it to null when the popup ends.
        /// </summary>
        static NEBasicPopupForm m_PopedForms = new NEBasicPopupForm();
        /// <summary>
        /// Passed to neLogin at construction and to UpdateDisconnectedStatus on every disconnect.
        /// </summary>
        private bool m_connectWithSession = false;

        /// <summary>
        /// The single live form. Static helpers use it to reach instance controls.
        /// </summary>
        private static MainForm Instance;

        [DllImport("user32.dll")]
        private static extern int ShowWindow(IntPtr hWnd, uint Msg);
        /// <summary>
        /// 0x00020000 is WS_MINIMIZEBOX and CS_DBLCLKS enables double-click messages. CreateParams
        /// adds both so the borderless window can still be minimized from the taskbar.
        /// </summary>
        private const int WS_MINIMIZEBOX = 0x00020000; // Winuser.h中定义
        private const int CS_DBLCLKS = 8;

        /// <summary>
        /// backgournd starts the form hidden in the tray and skips the fade-in. runScript sets the
        /// static script flag. connectWithSession is passed to the login page.
        /// </summary>
        public MainForm(bool connectWithSession,bool backgournd=false,bool runScript=false,bool netlogon=false)
        {
            // MainForm_Move reads it, and the window may move while it is being built.
            s_transparentForm = new NETransparentForm();
            // Must come first: everything below reads controls that it creates.
            InitializeComponent();
            NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEMain, "Main form is initializing");
            Icon = NetExtender.Properties.Resources.logo_light;
            // Tray icon follows the system theme. notifyMenu_Opened and updateTrayMenuDisconnected
            // repeat this choice.
            if (NECommonUtil.IsDarkTheme())
            {
                notifyIcon.Icon = NetExtender.Properties.Resources.nx_dark_normal_256;
            }
            else {
                notifyIcon.Icon = NetExtender.Properties.Resources.nx_light_normal_256;
            }
            // Set before HidePendingBar, which does nothing while Instance is null.
            Instance = this;
            // Title panel back to 56 pixels and the pending strip hidden, the idle look.
            HidePendingBar();
            if (NetExtenderUtil.GetNetLogonStatus())
            {
                minButton.Hide();
            }
            // A background start goes straight to the tray. m_notDestroy is set because turning
            // ShowInTaskbar off can recreate the handle, and WndProc would take the resulting
            // WM_DESTROY as an exit.
            if (backgournd)
            {
                Hide();
                m_notDestroy = true;
                ShowInTaskbar = false;
                WindowState = FormWindowState.Minimized;
                notifyIcon.Visible = true;
            }
            Text = "NetExtender";
            titleLabel.Font = NECommonUtil.m_nunitoRegular16;
            userLoginLab.Font = NECommonUtil.m_nunitoRegular12;
            statusLabel.Font = NECommonUtil.m_nunitoRegular13;
            moreLab.Font = NECommonUtil.m_nunitoRegular13;
            hideMenu.Font = NECommonUtil.m_nunitoRegular11;
            hideMenu.Text = NetExtender.Properties.Localization.ExitNetExtender;
            connectStripMenuItem.Text = NetExtender.Properties.Localization.ConnectPanel;
            DoubleBuffered = true;
            // Keeps an '&' in the user initials from being read as a mnemonic.
            userLoginLab.UseMnemonic = false;
            showMenu.Font = NECommonUtil.m_nunitoRegular11;
            statusToolStripMenuItem.Font = NECommonUtil.m_nunitoRegular11;
            connectionProfile.Font = NECommonUtil.m_nunitoRegular11;
            connectPreProfile.Font = NECommonUtil.m_nunitoRegular11;
            connectStripMenuItem.Font = NECommonUtil.m_nunitoRegular11;
            m_connectWithSession = connectWithSession;
            SetRunScrpit(runScript);
            neLogin.SetConnectWithSession(m_connectWithSession);
            // Reply handlers are added before CheckServiceRunStatus sends the first queries.
            InitMessageCallBack();
            // These collections must exist before InitControlPanels and InitPages fill them.
            m_pageDictionary = new Dictionary<ControlEventArgs.ControlType, UserControl>();
            m_pageShowStatus = new Dictionary<UserControl, bool>();
            m_controlPanelLocationSmall = new Dictionary<Control, Point>();
            m_controlPanelLocationAll = new Dictionary<Control, Point>();
            m_controlPanelList = new List<NEBasicControl.NEClientControlPanel>();
            showStatus.Image = NetExtender.Properties.Resources.normal;

            // Rounded-corner region with radius 16. MainForm_Resize applies it again after each
            // restore.
            NECommonUtil.SetFormRoundRectRgn(this, 16);
            // Order matters here. InitControlPanels needs the collections. CheckServiceRunStatus
            // sets the overlay's Owner before it shows the overlay, and InitPages must run before
            // CommonDisplayPage looks pages up.
            InitControlPanels();
            CheckServiceRunStatus();
            // Marks the connection panel selected to match the page shown two lines below. The
            // ball was already placed by InitControlPanels.
            controlPanelConnection.UserSelect = true;
            InitPages();
            CommonDisplayPage(ControlEventArgs.ControlType.connection);
            neTopPanel.Hide();
            userLoginLab.Hide();
            neChangePasswordTip.UserClose = true;
            neChangePasswordTip.Hide();
            // CheckServiceRunStatus has already created the timer when the pipe is up. This covers
            // the pipe-failure case, where the field is still null.
            if (m_queryStatusTimer == null)
            {
                StartHandleQueryTimer();
            }
            moreLab.Text = NetExtender.Properties.Localization.More;
            statusLabel.Text = NetExtender.Properties.Localization.StatusTitle;
            m_openTimer.Interval = 1000;
            m_openTimer.Tick += new EventHandler(Mainform_Shown);
            // The designer sets Opacity to 0, so the window is invisible until Mainform_Shown runs
            // one second after this start. A background start never starts the timer.
            if (!backgournd) {
                Mainform_Active();
                m_openTimer.Start();
            }
        }
        /// <summary>
        /// 激活mainform界面
        /// </summary>
        public static void Mainform_Active()
        {
            //存储TopMost并暂时将TopMost设为true再设为false 窗口就可以置顶到最前端
            bool topmost = Instance.TopMost;
            // Uses Instance, so it needs a constructed form. Setting TopMost back to its saved
            // value leaves the window raised without keeping it on top.
            Instance.TopMost = true;
            Instance.TopMost = topmost;
        }
        /// <summary>
        /// 关闭右击菜单栏
        /// </summary>
        public static void closeTrayMenu()
        {
           // Needs a constructed form, like the other static helpers that use Instance.
           Instance.notifyMenu.Close();
        }
        /// <summary>
        /// Handler for m_openTimer. Stopping first makes each start fire once. It makes the window
        /// fully opaque, after the constructor or Mainform_Hide left it at 0, and sets the overlay
        /// to 0.8.
        /// </summary>
        private void Mainform_Shown(object sender,EventArgs e)
        {
            m_openTimer.Stop();
            base.Show();
            Opacity = 1.0;
            s_transparentForm.SetFormOpacity(0.8);
        }
        /// <summary>
        /// Makes the window and overlay fully transparent without hiding them. Restore paths call
        /// this and then start m_openTimer, so the window returns one second later. The tray paths
        /// do not start the timer.
        /// </summary>
        private void Mainform_Hide()
        {
            Opacity=0.00;
            s_transparentForm.SetFormOpacity(0.0);
        }
        /// <summary>
        /// 增加query消息的计数
        /// </summary>
        private void IncreaseQueryCount()
        {
            // The count is changed from the timer tick and from QueryStatusCallBack, so every
            // access takes m_queryCountLock.
            lock (m_queryCountLock)
            {
                m_queryCount++;
            }
        }

        /// <summary>
        /// 减少query消息的计数
        /// </summary>
        private void DecreaseQueryCount()
        {
            lock (m_queryCountLock)
            {
                // If a reply arrives after ResetQueryCount has zeroed the count, this takes it
                // below zero. The zero test in QueryStatus_Tick then skips normal sends until the
                // 20-second resend resets it.
                m_queryCount--;
                // Any reply ends a run of unanswered resends, so the not-responding box stops.
                m_queryTimeout = 0;
            }
        }

        /// <summary>
        /// 获取当前query消息的计数
        /// </summary>
        /// <returns></returns>
        private int GetQueryCount()
        {
            int count = 0; ;
            lock (m_queryCountLock)
            {
                // Read under the same lock as the writers.
                count = m_queryCount;
            }
            return count;
        }

        /// <summary>
        /// 将query消息的计数重置为0
        /// </summary>
        private void ResetQueryCount()
        {
            lock (m_queryCountLock)
            {
                // Only the 20-second resend calls this, so the resend counts as the single
                // outstanding query.
                m_queryCount = 0;
            }
        }

        /// <summary>
        /// 设置是否中断PendingStatus
        /// </summary>
        /// <param name="status"></param>
        public static void setPanding_Status(bool status, NEBasicPopupForm popedForm)
        {
            // Popups call this as they open and close. With status false the popup reference
            // becomes null, which is why profile_Click and connectPrefore_Click also test
            // m_PopedForms for null.
            m_pendingStatus = status;
            if (status)
            {
                m_PopedForms = popedForm;
            }
            else
            {
                m_PopedForms = null;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread every 5 s, or every 30 s under net logon. Example with no
        /// replies: a query goes out at t=0, later ticks see a count of 1 and send nothing, the
        /// first tick after 20 s resets and resends with m_queryTimeout at 1, the next resend makes
        /// it 2, and from then on each tick shows the not-responding box until a reply arrives.
        /// </summary>
        private void QueryStatus_Tick(object state)
        {
            if (queryStatusTimerRunning)
                return;

            queryStatusTimerRunning = true;
            try
            {
                // A normal poll needs polling enabled and nothing outstanding, so at most one
                // normal query is in flight.
                if (GetHandleQueryStatus() && GetQueryCount() == 0)
                {
                    // A failed send is not counted and the time is not updated. The not-responding
                    // box shows, and the 20-second check below retries later.
                    if (m_vpnMsgHandler.GenerateQueryStatusMsg().SendVpnMessage(1000))
                    {
                        IncreaseQueryCount();

                        // Sending in this branch refreshes the time, so the 20-second check in the
                        // same tick only fires when this tick sent nothing.
                        m_queryUtcTime = DateTime.UtcNow;
                        m_queryTimeout = 0;
                    }
                    else
                    {
                        ShowTransparentBox(NetExtender.Properties.Localization.ServiceNotResponse);
                    }
                }

                if (GetHandleQueryStatus())
                {
                    TimeSpan UtcDiff = DateTime.UtcNow - m_queryUtcTime;
                    //电脑锁屏等时候，会出现第一条消息超时，这个时候发下一条query message，会出现一条消息处理的时间比较久，这样就接收消息就没有阻塞
                    //在这种情况下，正常只有两条回复，这个地方就超时2次都没有返回，就认为消息回复异常，弹出消息框
                    if (m_queryTimeout > 1)
                    {
                        ShowTransparentBox(NetExtender.Properties.Localization.ServiceNotResponse);
                    }
                    // Example: query sent at 12:00:00 UTC with no reply; a tick at 12:00:25 sees
                    // 25 s and resends. The resend uses a shorter argument than the normal send.
                    if (UtcDiff.TotalSeconds > 20)
                    {
                        NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NEMain, "Try to send query status message again");
                        // Drops the unanswered query so the resend becomes the one outstanding
                        // query.
                        ResetQueryCount();
                        if (m_vpnMsgHandler.GenerateQueryStatusMsg().SendVpnMessage(100))
                        {
                            IncreaseQueryCount();
                            m_queryUtcTime = DateTime.UtcNow;
                            // Counts resends in a row. The check above reads it on the next tick,
                            // not this one.
                            m_queryTimeout++;
                        }
                        else
                        {
                            ShowTransparentBox(NetExtender.Properties.Localization.ServiceNotResponse);
                        }
                    }
                }
            }
            finally
            {
                // In finally, so the tick can run again even if a send throws.
                queryStatusTimerRunning = false;
            }
        }

        public static void SetHandleQueryStatus(bool handle)
        {
            // Written from UI and worker threads and read from the timer thread, so it is accessed
            // only under m_queryStatusLock.
            lock (m_queryStatusLock)
            {
                m_handleQueryStatus = handle;
            }
        }

        public static bool GetHandleQueryStatus()
        {
            bool handle = true;
            lock (m_queryStatusLock)
            {
                handle = m_handleQueryStatus;
            }
            return handle;
        }
        public static bool GetRunScrpit()
        {
            // Plain static flag with no lock. UpdateStatus clears it on every status change except
            // CONNECTED.
            return m_runScript;
        }

        public static void SetRunScrpit(bool script)
        {
            m_runScript = script;
        }

        /// <summary>
        /// Due time 0 gives an immediate first tick. Calling again on an existing timer restarts it
        /// with an immediate tick. The period depends on the net logon state at the time of the
        /// call.
        /// </summary>
        public void StartHandleQueryTimer()
        {
            if (m_queryStatusTimer == null)
            {
                if (NetExtenderUtil.GetNetLogonStatus())
                {
                    m_queryStatusTimer = new System.Threading.Timer(QueryStatus_Tick, null, 0, 30000); // 30 秒一次
                }
                else
                {
                    m_queryStatusTimer = new System.Threading.Timer(QueryStatus_Tick, null, 0, 5000); // 5 秒一次
                }
            }
            else
            {
                if (NetExtenderUtil.GetNetLogonStatus())
                {
                    m_queryStatusTimer.Change(0, 30000); // 30 秒一次
                }
                else
                {
                    m_queryStatusTimer.Change(0, 5000); // 5 秒一次
                }
            }
        }

        public void StopHandleQueryTimer()
        {
            if (m_queryStatusTimer != null)
            {
                // -1 for both arguments is Timeout.Infinite. The timer stops but is not disposed,
                // so StartHandleQueryTimer can resume it with Change.
                m_queryStatusTimer.Change(-1, -1);
            }
        }

        private void CheckServiceRunStatus()
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NEMain, "Checking if service is running...");
            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NEMain, string.Format("Client owner name is:{0}", NECommonUtil.GetOwnerString()));
            // Set before any ShowTransparentBox call, because that method places the overlay from
            // Owner.Location.
            s_transparentForm.Owner = this;
            if (m_vpnMsgHandler.CheckPipeInited())
            {
                try
                {
                    // The status query goes out only when the properties query could be sent. It
                    // is counted as outstanding so the first timer tick does not send a second
                    // one.
                    if (m_vpnMsgHandler.GenerateQueryPropertiesMsg().SendVpnMessage(1000))
                    {
                        NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NEMain, "Querying service status...");
                        m_vpnMsgHandler.GenerateQueryStatusMsg().SendVpnMessage(1000);
                        IncreaseQueryCount();
                        ShowTransparentBox(NetExtender.Properties.Localization.Load);
                    }
                    else
                    {
                        ShowTransparentBox(NetExtender.Properties.Localization.ServiceNotRunning);
                    }
                }
                catch
                {
                    // Any exception while sending is shown as service-not-running, not passed to
                    // the constructor.
                    ShowTransparentBox(NetExtender.Properties.Localization.ServiceNotRunning);
                }

                // Polling starts even when the sends above failed, so each tick tries again. On
                // pipe failure the constructor starts the timer instead.
                StartHandleQueryTimer();
            }
            else
            {
                ShowTransparentBox(NetExtender.Properties.Localization.PipeFailed);
            }
        }

        private void InitMessageCallBack()
        {
            // Six reply types, each routed to one handler below. The handlers run off the UI
            // thread and use BeginInvoke for anything that touches controls.
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.query_status_type, QueryStatusCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.customized_data_type, CustomizedDataCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.query_version_type, QueryVersionCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.query_conn_info_response_type, QueryConnectionInfoCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.query_properties_response_type, QueryPropertiesInfoCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.display_information_type, DisplayInfoCallBack);
        }
        /// <summary>
        /// 管理控制panel
        /// </summary>
        public void InitControlPanels()
        {

            // The list always holds all seven panels. Mode only changes visibility and which
            // position map a panel appears in.
            m_controlPanelList.Add(controlPanelConnection);
            m_controlPanelList.Add(controlPanelStatus);
            m_controlPanelList.Add(controlPanelRoutes);
            m_controlPanelList.Add(controlPanelDns);
            m_controlPanelList.Add(controlPanelProperties);
            m_controlPanelList.Add(controlPanelLogs);
            m_controlPanelList.Add(controlPanelAbout);
            // Net logon mode hides properties, logs and the three connected-only panels. The
            // collapsed column is then the status label at y 0, connection at 36, MORE at 105 and
            // about at 123.
            if (NetExtenderUtil.GetNetLogonStatus())
            {
                controlPanelProperties.Visible = false;
                controlPanelLogs.Visible = false;
                controlPanelStatus.Visible = false;
                controlPanelRoutes.Visible = false;
                controlPanelDns.Visible = false;
                neStatus.ClearStatus();
                //小窗口参数
                Point lowPoint = new Point(0, 0);
                statusLabel.Location = lowPoint;
                m_controlPanelLocationSmall.Add(statusLabel, lowPoint);
                lowPoint.Y = lowPoint.Y + 36;
                // Point is a struct, so each Add stores a copy. Moving lowPoint afterwards does
                // not change entries already stored.
                m_controlPanelLocationSmall.Add(controlPanelConnection, lowPoint);
                lowPoint.Y = lowPoint.Y + CONTROL_HEIGHT;
                m_controlPanelLocationSmall.Add(moreLab, lowPoint);
                lowPoint.Y = lowPoint.Y + LABEL_HEIGHT;
                m_controlPanelLocationSmall.Add(controlPanelAbout, lowPoint);
                //大窗口参数
                lowPoint.X = lowPoint.Y = 0;
                // Expanded net-logon layout: label 0, connection 36, status 105, MORE 174, routes
                // 192, DNS 261, about 330.
                m_controlPanelLocationAll.Add(statusLabel, lowPoint);
                lowPoint.Y = lowPoint.Y + 36;
                m_controlPanelLocationAll.Add(controlPanelConnection, lowPoint);
                lowPoint.Y = lowPoint.Y + CONTROL_HEIGHT;
                m_controlPanelLocationAll.Add(controlPanelStatus, lowPoint);
                lowPoint.Y = lowPoint.Y + CONTROL_HEIGHT;
                m_controlPanelLocationAll.Add(moreLab, lowPoint);
                lowPoint.Y = lowPoint.Y + LABEL_HEIGHT;
                m_controlPanelLocationAll.Add(controlPanelRoutes, lowPoint);
                lowPoint.Y = lowPoint.Y + CONTROL_HEIGHT;
                m_controlPanelLocationAll.Add(controlPanelDns, lowPoint);
                lowPoint.Y = lowPoint.Y + CONTROL_HEIGHT;
                m_controlPanelLocationAll.Add(controlPanelAbout, lowPoint);


                m_showPanelAll = false;
                ResetControlPanelLocation();
                // With the connection panel at x 0, a 111-wide panel, the 16-pixel ball and a
                // 56-pixel title panel: X = 111 - 8 - 2 = 101 and Y = 0 + 56 + 36 + 26 = 118.
                lowPoint.X = controlPanelConnection.Width - selectBall.Width / 2 - 2;
                Point connectionLocation = controlPanelConnection.Location;
                lowPoint.Y = connectionLocation.X + titlePanel.Height + 36 + (controlPanelConnection.Height - selectBall.Height) / 2;
                selectBall.Location = lowPoint;
            }
            else
            {
                //小窗口参数
                controlPanelStatus.Visible = false;
                controlPanelRoutes.Visible = false;
                controlPanelDns.Visible = false;
                neStatus.ClearStatus();
                // Normal collapsed layout: label 0, connection 36, MORE 105, properties 123, logs
                // 192, about 261.
                Point lowPoint = new Point(0, 0);
                statusLabel.Location = lowPoint;
                m_controlPanelLocationSmall.Add(statusLabel, lowPoint);
                lowPoint.Y = lowPoint.Y + 36;
                m_controlPanelLocationSmall.Add(controlPanelConnection, lowPoint);
                lowPoint.Y = lowPoint.Y + CONTROL_HEIGHT;
                m_controlPanelLocationSmall.Add(moreLab, lowPoint);
                lowPoint.Y = lowPoint.Y + LABEL_HEIGHT;
                m_controlPanelLocationSmall.Add(controlPanelProperties, lowPoint);
                lowPoint.Y = lowPoint.Y + CONTROL_HEIGHT;
                m_controlPanelLocationSmall.Add(controlPanelLogs, lowPoint);
                lowPoint.Y = lowPoint.Y + CONTROL_HEIGHT;
                m_controlPanelLocationSmall.Add(controlPanelAbout, lowPoint);
                //大窗口参数
                lowPoint.X = lowPoint.Y = 0;
                // Expanded layout: label 0, connection 36, status 105, MORE 174, routes 192, DNS
                // 261, properties 330, logs 399, about 468. These match the designer positions.
                m_controlPanelLocationAll.Add(statusLabel, lowPoint);
                lowPoint.Y = lowPoint.Y + 36;
                m_controlPanelLocationAll.Add(controlPanelConnection, lowPoint);
                lowPoint.Y = lowPoint.Y + CONTROL_HEIGHT;
                m_controlPanelLocationAll.Add(controlPanelStatus, lowPoint);
                lowPoint.Y = lowPoint.Y + CONTROL_HEIGHT;
                m_controlPanelLocationAll.Add(moreLab, lowPoint);
                lowPoint.Y = lowPoint.Y + LABEL_HEIGHT;
                m_controlPanelLocationAll.Add(controlPanelRoutes, lowPoint);
                lowPoint.Y = lowPoint.Y + CONTROL_HEIGHT;
                m_controlPanelLocationAll.Add(controlPanelDns, lowPoint);
                lowPoint.Y = lowPoint.Y + CONTROL_HEIGHT;
                m_controlPanelLocationAll.Add(controlPanelProperties, lowPoint);
                lowPoint.Y = lowPoint.Y + CONTROL_HEIGHT;
                m_controlPanelLocationAll.Add(controlPanelLogs, lowPoint);
                lowPoint.Y = lowPoint.Y + CONTROL_HEIGHT;
                m_controlPanelLocationAll.Add(controlPanelAbout, lowPoint);

                m_showPanelAll = false;
                ResetControlPanelLocation();
                lowPoint.X = controlPanelConnection.Width - selectBall.Width / 2 - 2;
                Point connectionLocation = controlPanelConnection.Location;
                lowPoint.Y = connectionLocation.X + titlePanel.Height + 36 + (controlPanelConnection.Height - selectBall.Height) / 2;
                selectBall.Location = lowPoint;
            }

        }
        /// <summary>
        /// 重计算控制panel的坐标
        /// </summary>
        private void ResetControlPanelLocation()
        {
            // 重新设置所有location并改变显示
            if (m_showPanelAll == true)
            {
                // Expanded mode shows the three connected-only panels, then moves every mapped
                // control to its stored position.
                controlPanelStatus.Visible = true;
                controlPanelRoutes.Visible = true;
                controlPanelDns.Visible = true;
                foreach (KeyValuePair<Control, Point> kv in m_controlPanelLocationAll)
                {
                    kv.Key.Location = kv.Value;
                }
            }
            else
            {
                // Collapsed mode hides those three panels again before moving the remaining
                // controls.
                controlPanelStatus.Visible = false;
                controlPanelRoutes.Visible = false;
                controlPanelDns.Visible = false;
                foreach (KeyValuePair<Control, Point> kv in m_controlPanelLocationSmall)
                {
                    kv.Key.Location = kv.Value;
                }
                // m_controType tracks the page, not the panels. When it names one of the panels
                // just hidden, the connection panel is asked to take the selection.
                if (m_controType == ControlEventArgs.ControlType.status ||
                        m_controType == ControlEventArgs.ControlType.routes ||
                        m_controType == ControlEventArgs.ControlType.dns)
                {
                    controlPanelConnection.SetControlSelect();
                }
            }
            // 改变selectBall显示
            foreach (NEBasicControl.NEClientControlPanel iter in m_controlPanelList)
            {
                // Places the ball on whichever panel is selected. Example: the routes panel at y
                // 192 in expanded mode gives X = 0 + 111 - 8 - 2 = 101 and Y = 192 + 56 + 26 =
                // 274. The map lookup throws if the selected panel is missing from the active
                // layout.
                if (iter.UserSelect == true)
                {
                    Point lowPoint;
                    if (m_showPanelAll)
                    {
                        lowPoint = m_controlPanelLocationAll[iter];
                    }
                    else
                    {
                        lowPoint = m_controlPanelLocationSmall[iter];
                    }
                    lowPoint.X = lowPoint.X + iter.Width - selectBall.Width / 2 - 2;
                    lowPoint.Y = lowPoint.Y + 56 + (iter.Height - selectBall.Height) / 2;
                    selectBall.Location = lowPoint;
                }
            }
        }

        public void InitPages()
        {
            // One page per navigation type. All pages share the content area at (110,56), so only
            // one may be visible at a time.
            m_pageDictionary.Add(ControlEventArgs.ControlType.connection, neLogin);
            m_pageDictionary.Add(ControlEventArgs.ControlType.properties, neProperties);
            m_pageDictionary.Add(ControlEventArgs.ControlType.about, neAbout);
            m_pageDictionary.Add(ControlEventArgs.ControlType.logs, neLogs);
            m_pageDictionary.Add(ControlEventArgs.ControlType.status, neStatus);
            m_pageDictionary.Add(ControlEventArgs.ControlType.dns, neDns);
            m_pageDictionary.Add(ControlEventArgs.ControlType.routes, neRoutes);

            // The properties and logs pages hide the status picture. Every other page shows it
            // next to its content.
            m_pageShowStatus.Add(neLogin, true);
            m_pageShowStatus.Add(neProperties, false);
            m_pageShowStatus.Add(neAbout, true);
            m_pageShowStatus.Add(neLogs, false);
            m_pageShowStatus.Add(neStatus, true);
            m_pageShowStatus.Add(neDns, true);
            m_pageShowStatus.Add(neRoutes, true);

            // All pages start hidden. The constructor then calls CommonDisplayPage, which shows
            // the connection page.
            neLogin.Hide();
            neProperties.Hide();
            neAbout.Hide();
            neLogs.Hide();
            neStatus.Hide();
            neDns.Hide();
            neRoutes.Hide();
            showStatusPanel.Hide();
        }


        /// <summary>
        /// Copies the window position into the caller's Point.
        /// </summary>
        public void GetLocation(ref Point location)
        {
            location.X = this.Location.X;
            location.Y = this.Location.Y;
        }

        private int QueryStatusCallBack(MessageCallBackData.MessageData cbData)
        {
            // Counted down for every reply, even one dropped below, so a dropped reply still lets
            // the next poll go out.
            DecreaseQueryCount();
            //只有在存在连接的情况下取消，才允许新的立场query status消息
            if (GetHandleQueryStatus())
            {
                // The reply is stored before BeginInvoke. If two replies arrive before
                // UpdateStatus runs, it sees only the newer one, possibly twice.
                SetCurrentStatus(cbData);
                BeginInvoke(new MethodInvoker(UpdateStatus));
            }
            return (1);
        }

        private int QueryVersionCallBack(MessageCallBackData.MessageData cbData)
        {
            // Version text goes to the About page on the UI thread. A reply that fails to parse is
            // ignored.
            var data = s_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnVersion>(cbData);
            if (data != null)
            {
                BeginInvoke(new Action<string>(neAbout.SetServiceVersion), data.version);
            }
            return (1);
        }

        private int QueryConnectionInfoCallBack(MessageCallBackData.MessageData cbData)
        {
            var data = s_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnQueryConnInfoResult>(cbData);
            if (data != null)
            {
                // Password expiry days and user name are applied on the UI thread in the order
                // posted.
                BeginInvoke(new Action<int>(UpdateChangePasswordTips), data.passwordExpire);
                BeginInvoke(new Action<string>(UpdateTopPanel), data.userName);
            }
            return (1);
        }

        private int QueryPropertiesInfoCallBack(MessageCallBackData.MessageData cbData)
        {
            // Passes the raw reply text through unparsed. NEProperties reads it.
            BeginInvoke(new Action<string>(InitProperties), cbData.m_data);
            return (1);
        }

        private int DisplayInfoCallBack(MessageCallBackData.MessageData cbData)
        {
            var data = s_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnDisplayInformation>(cbData);
            if (data != null)
            {
                // The service's default message is shown as a floating notice on the UI thread.
                BeginInvoke(new Action<string>(DisplayInformation), data.defaultMessage);
            }
            return (1);
        }

        private int CustomizedDataCallBack(MessageCallBackData.MessageData cbData)
        {
            var data = s_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnConnectWithSession>(cbData);
            if (data != null)
            {
                // Stored before posting UpdateCustomizedData, which starts the worker that reads
                // it.
                SetCurrentCustomizedData(data);
                BeginInvoke(new MethodInvoker(UpdateCustomizedData));
            }
            return (1);
        }
        private void InitProperties(string properties)
        {
            // Properties first, then the logs page reinitializes.
            neProperties.InitProperties(properties);
            neLogs.InitProperties();
        }

        private void DisplayInformation(string defaultMessage)
        {
            ShowMessageForm(defaultMessage, NEFloatingMsg.FloatingType.Display);
        }

        internal void SetCurrentCustomizedData(ParseVpnMessage.vpnConnectWithSession data)
        {
            m_customizedData = data;
        }

        internal void SetCurrentStatus(MessageCallBackData.MessageData status)
        {
            m_currentStatus = status;
        }

        void WaitInitDoneToConnectWithSession()
        {
            // Runs on its own thread. It checks every 500 ms whether the profile list has loaded,
            // giving up after 21 checks, about 10.5 s.
            int count = 0;
            bool connectWithProfile = false;
            do
            {
                //check if profiles is intialized
                if (neLogin.QueryListProfileIsDown() == true)
                {
                    NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NEMain, string.Format("connect on session with connection name: {0}", m_customizedData.name));
                    // The profile is looked up by name. When none exists, one is built from the
                    // customized data, with always-on forced to 0, and added through the login
                    // page.
                    ParseVpnMessage.vpnProfiles connProfile = neLogin.QueryProfile(m_customizedData.name);
                    Boolean isAddProfile = false;
                    if (connProfile == null)
                    {
                        connProfile = new ParseVpnMessage.vpnFullProfiles();
                        connProfile.id = m_customizedData.id;
                        connProfile.name = m_customizedData.name;
                        connProfile.hostname = m_customizedData.hostname;
                        connProfile.domain = m_customizedData.domain;
                        connProfile.authType = m_customizedData.authType;
                        connProfile.vpnProto = m_customizedData.vpnProto;
                        connProfile.serverCert = m_customizedData.serverCert;
                        connProfile.clientCert = m_customizedData.clientCert;
                        connProfile.owner = m_customizedData.owner;
                        connProfile.isDefault = m_customizedData.isDefault;
                        connProfile.isAlwaysOn = 0;
                        neLogin.AddProfile(connProfile);
                        isAddProfile = true;
                    }

                    // The session user name is put on a vpnFullProfiles built from the profile. An
                    // empty name becomes "Unknown".
                    ParseVpnMessage.vpnFullProfiles currentProfile = new ParseVpnMessage.vpnFullProfiles(connProfile);
                    currentProfile.userName = m_customizedData.username;
                    if (string.IsNullOrEmpty(currentProfile.userName))
                    {
                        currentProfile.userName = "Unknown";
                    }

                    connectWithProfile = true;
                    neLogin.SetConnectWithSession(true);
                    neLogin.SetCurrentProfile(currentProfile, isAddProfile);
                    neLogin.SetNeedInitProfile(connProfile.name);
                    // The profile list redraw is posted to the UI thread. The other neLogin calls
                    // above run on this worker thread.
                    BeginInvoke(new MethodInvoker(neLogin.UpdateProfiles));
                    break;
                }
                count++;
                Thread.Sleep(500);
            } while (count <= 20);



            if (connectWithProfile == true)
            {
                // The session connect is sent from this worker thread after the wait loop.
                m_vpnMsgHandler.GenerateConnectWithSessionMsg(m_customizedData).SendVpnMessage(3000);

                //disconnected状态收到IDLE状态不要刷新界面
                if ((m_lastStatus == "IDLE") || (string.IsNullOrEmpty(m_lastStatus)))
                {
                    SetHandleQueryStatus(false);
                }
                // Restarts the timer with an immediate tick. While polling is disabled, the ticks
                // send nothing.
                StartHandleQueryTimer();
            }
            else
            {
                //在listprofiles时失败，需告知用户重新连接
                BeginInvoke(new MethodInvoker(() => ShowMessageForm(NetExtender.Properties.Localization.ConnectAgain, NEFloatingMsg.FloatingType.Error)));
                StartHandleQueryTimer();
            }
        }

        private void UpdateCustomizedData()
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEMain, "start connect with customized data");
            // The wait loop sleeps, so it runs on a separate thread instead of blocking the UI
            // thread.
            Thread th = new Thread(WaitInitDoneToConnectWithSession);
            th.Start();
        }

        private void UpdateChangePasswordTips(int expireDays)
        {
            // Not shown under net logon.
            if (!NetExtenderUtil.GetNetLogonStatus())
            {
                // UserClose also means the tip is not active. When it is true and the days are
                // non-negative, the tip is armed and shown; every other case marks it closed and
                // hides it. Negative days never show it.
                if (expireDays >= 0 && neChangePasswordTip.UserClose)
                {
                    NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEMain, string.Format("expireDays is {0}", expireDays));
                    neChangePasswordTip.UserClose = false;
                    neChangePasswordTip.SetExpireDay(expireDays);
                    //1st query status在登录属性页时也会发送，此时如果显示只会不停的闪烁，所以在界面显示时隐藏tips
                    if (controlPanelProperties.UserSelect)
                    {
                        neChangePasswordTip.Hide();
                    }
                    else
                    {
                        neChangePasswordTip.Show();
                    }
                }
                else
                {
                    neChangePasswordTip.UserClose = true;
                    if (neChangePasswordTip.Visible)
                    {
                        neChangePasswordTip.Hide();
                    }
                }
            }

        }

        private void UpdateTopPanel(string userName)
        {
            if (!string.IsNullOrEmpty(userName))
            {
                if (neTopPanel.UserName != userName)
                {
                    // The avatar shows up to two uppercase letters: "alice" gives "AL" and "jo"
                    // gives "JO". A name that equals the stored one changes nothing except the
                    // repaint.
                    if (userName.Length > 2)
                    {
                        userLoginLab.Text = userName.Substring(0, 2).ToUpper();
                        neTopPanel.UserName = userName;
                        neLogin.GetCurrentProfile().userName = userName;
                    }
                    else
                    {
                        userLoginLab.Text = userName.ToUpper();
                        neTopPanel.UserName = userName;
                        neLogin.GetCurrentProfile().userName = userName;
                    }
                }
            }
            else
            {

                // An empty name shows "UN", and "Unknown" is stored in the top panel and the
                // current profile.
                userLoginLab.Text = "UN";
                neTopPanel.UserName = "Unknown";
                neLogin.GetCurrentProfile().userName = "Unknown";
            }

            Invalidate();

        }
        public static string GetCurrentStatus()
        {
            // Returns the service's status code, not localized text. It needs a constructed form.
            return Instance.m_lastStatus;
        }
        public static bool isExportingLog()
        {
            // Null-checked, so it can be called before the form exists.
            return Instance != null && Instance.neLogs.isNowExportingLog();
        }
        private void UpdateStatus()
        {
            // Runs on the UI thread through BeginInvoke. A reply that fails to parse leaves
            // everything as it was.
            var data = s_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnQueryStatus>(m_currentStatus);
            if (data == null)
            {
                return;
            }
            // A repeated status only hides the overlay, and only when no popup is pending. This is
            // the usual case on each 5-second poll.
            if (m_lastStatus == m_currentStatus.m_status)
            {
                if (!m_pendingStatus)
                {
                    HideTransparentBox();
                }
                return;
            }
            NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEMain, string.Format("UpdateStatus from {0} to {1}", m_lastStatus, m_currentStatus.m_status));
            // IDLE, CANCELED and any status string not listed here are all handled as
            // disconnected.
            switch (m_currentStatus.m_status)
            {
                case "AUTHENTICATING":
                case "AUTH_SUCCESS":
                case "CONNECTING":
                    //如果是因为其他的原因导致了connecting就把script标志位改掉
                    SetRunScrpit(false);
                    neLogin.SetNeedInitProfile(data);
                    neLogin.UpdateConnectingStatus(false);
                    break;
                case "RECONNECTING":
                    //如果是因为其他的原因导致了connecting就把script标志位改掉
                    SetRunScrpit(false);
                    neLogin.SetNeedInitProfile(data);
                    neLogin.UpdateConnectingStatus(true);
                    break;
                case "CONNECTED":
                    neLogin.SetNeedInitProfile(data);
                    // The protocol is set before UpdateConnectedStatus so the connected view can
                    // read it.
                    neLogin.SetCurrentVpnProto(data.vpnProto);
                    neLogin.UpdateConnectedStatus();
                    break;
                case "DISCONNECTING":
                    SetRunScrpit(false);
                    neLogin.SetNeedInitProfile(data);
                    neLogin.UpdateDisconnectingStatus();
                    break;
                case "IDLE":
                case "CANCELED":
                default:
                    SetRunScrpit(false);
                    neLogin.UpdateDisconnectedStatus(m_connectWithSession, true);
                    if (neChangePasswordTip.Visible)
                    {
                        neChangePasswordTip.UserClose = true;
                        neChangePasswordTip.Hide();
                    }
                    break;
            }
            // m_blockHide can still keep the overlay up, for example after ShowErrorDialog.
            if (!m_pendingStatus)
            {
                HideTransparentBox();
            }

            // Recorded only after the change has been handled. The repeat test above compares
            // against it.
            m_lastStatus = m_currentStatus.m_status;
            // Each status change asks again for the service version, in the current culture, and
            // the properties. Their replies refresh the About and Properties pages.
            m_vpnMsgHandler.GenerateQueryVersionMsg(NECommonUtil.GetCulture()).SendVpnMessage(3000);
            m_vpnMsgHandler.GenerateQueryPropertiesMsg().SendVpnMessage(3000);
        }
        /// <summary>
        /// 余注销等操作时隐藏手动登陆框
        /// </summary>
        public void HideMainWindow()
        {
            // Can be called from any thread, because the work is posted to the form's thread.
            this.BeginInvoke(new MethodInvoker(HideMainWindowInvoker));
        }

        private void HideMainWindowInvoker()
        {
            // Minimizes to the taskbar, not the tray, and keeps the tray icon visible.
            if (WindowState != FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Minimized;
                ShowInTaskbar = true;
                notifyIcon.Visible = true;
            }
        }
        /// <summary>
        /// ARServerc重启时复原手动登陆框
        /// </summary>
        public void ShowMainWindow()
        {
            // Set before posting, because restoring from the tray turns ShowInTaskbar back on,
            // which can recreate the handle.
            m_notDestroy = true;
            this.BeginInvoke(new MethodInvoker(ShowMainWindowInvoker));
        }

        // Mono reports Normal once ShowInTaskbar = false has made the window again, and under a window
        // manager for a window it iconified; going to the tray clears ShowInTaskbar, which showMenu_Click reads.
        private bool InTray => WindowState == FormWindowState.Minimized || !ShowInTaskbar;

        private void ShowMainWindowInvoker()
        {
            // From the tray: return to Normal, re-own the overlay, return to the taskbar, go
            // transparent, restore the overlay's last state, then fade in after one second. A
            // visible window is only brought to the front.
            if (InTray)
            {
                WindowState = FormWindowState.Normal;
                s_transparentForm.Owner = this;
                ShowInTaskbar = true;
                Mainform_Hide();
                ShowLastTransparentBox();
                m_openTimer.Start();
            }
            else
            {
                this.BringToFront();
            }
        }

        public void HandleUri(string uri)
        {
            m_notDestroy = true;
            // Posted to the UI thread. m_notDestroy is set first because UpdateUriScheme may
            // restore the window from the tray.
            this.BeginInvoke(new Action<string>(UpdateUriScheme), uri);
        }

        internal void HandleUriSchemeThread(ParseVpnMessage.vpnUriScheme uriScheme)
        {
            ParseVpnMessage.vpnConnectWithSession uriSchemeConnect = new ParseVpnMessage.vpnConnectWithSession();
            int count = 0;
            bool connectWithProfile = false;
            // Same wait as the session path: 21 checks 500 ms apart. Here the profile is looked up
            // by host name.
            do
            {
                //check if profiles is intialized
                if (neLogin.QueryListProfileIsDown() == true)
                {
                    ParseVpnMessage.vpnProfiles connProfile = neLogin.QueryProfile(uriScheme.hostname);

                    bool isAddProfile = false;
                    if (connProfile == null)
                    {
                        // A new profile gets a fresh GUID, uses the host name as its name, leaves
                        // the domain to be chosen at login, has an empty auth type and protocol
                        // "auto", is owned by the current Windows account, and is marked default
                        // and saved.
                        uriSchemeConnect.sessionID = uriScheme.sessionID;
                        uriSchemeConnect.hostname = uriScheme.hostname;
                        uriSchemeConnect.username = uriScheme.username;
                        uriSchemeConnect.id = Guid.NewGuid().ToString();
                        uriSchemeConnect.name = uriScheme.hostname;
                        uriSchemeConnect.domain = NetExtenderUtil.CHOOSE_DURING_LOGIN;
                        uriSchemeConnect.authType = "";
                        uriSchemeConnect.vpnProto = "auto";
                        uriSchemeConnect.owner = WindowsIdentity.GetCurrent().Name;
                        uriSchemeConnect.isDefault = 1;
                        uriSchemeConnect.saveProfile = 1;
                        isAddProfile = true;

                        connProfile = new ParseVpnMessage.vpnFullProfiles();
                        connProfile.id = uriSchemeConnect.id;
                        connProfile.name = uriSchemeConnect.name;
                        connProfile.hostname = uriSchemeConnect.hostname;
                        connProfile.domain = uriSchemeConnect.domain;
                        connProfile.authType = uriSchemeConnect.authType;
                        connProfile.vpnProto = uriSchemeConnect.vpnProto;
                        connProfile.owner = uriSchemeConnect.owner;
                        connProfile.isDefault = uriSchemeConnect.isDefault;
                        connProfile.isAlwaysOn = 0;
                        neLogin.AddProfile(connProfile);
                    }
                    else
                    {
                        // An existing profile keeps its id, name, domain, auth type, protocol and
                        // owner, and is not saved again. Host, session and user name always come
                        // from the URI.
                        uriSchemeConnect.sessionID = uriScheme.sessionID;
                        uriSchemeConnect.hostname = uriScheme.hostname;
                        uriSchemeConnect.username = uriScheme.username;
                        uriSchemeConnect.id = connProfile.id;
                        uriSchemeConnect.name = connProfile.name;
                        uriSchemeConnect.domain = connProfile.domain;
                        uriSchemeConnect.authType = connProfile.authType;
                        uriSchemeConnect.vpnProto = connProfile.vpnProto;
                        uriSchemeConnect.owner = connProfile.owner;
                        uriSchemeConnect.isDefault = 1;
                        uriSchemeConnect.saveProfile = 0;
                    }
                    ParseVpnMessage.vpnFullProfiles currentProfile = new ParseVpnMessage.vpnFullProfiles(connProfile);
                    currentProfile.userName = uriSchemeConnect.username;
                    if (string.IsNullOrEmpty(currentProfile.userName))
                    {
                        currentProfile.userName = "Unknown";
                    }

                    connectWithProfile = true;
                    neLogin.SetConnectWithSession(true);
                    neLogin.SetCurrentProfile(currentProfile, isAddProfile);
                    neLogin.SetNeedInitProfile(connProfile.name);
                    BeginInvoke(new MethodInvoker(neLogin.UpdateProfiles));
                    break;
                }
                count++;
                Thread.Sleep(500);
            } while (count <= 20);



            if (connectWithProfile == true)
            {
                // Sent from this worker thread once the profile is ready.
                m_vpnMsgHandler.GenerateConnectWithSessionMsg(uriSchemeConnect).SendVpnMessage(3000);
                //disconnected use uri schema后状态会变成IDLE， 然后connecting，此时收到IDLE不要刷新界面
                if ((m_lastStatus=="IDLE") || (string.IsNullOrEmpty(m_lastStatus)))
                {
                    SetHandleQueryStatus(false);
                }
                StartHandleQueryTimer();
            }
            else
            {
                // On the window's thread, and waited for, so the poll starts again once it is closed.
                Invoke(new MethodInvoker(() => ShowErrorDialog(NetExtender.Properties.Localization.InvalidURI)));
                StartHandleQueryTimer();
            }
        }
        public void UpdateUriScheme(string uri)
        {
            // The window is restored from the tray first, even for the toast activation that
            // returns just below.
            if (InTray)
            {
                ShowMainForm();
            }
            //处理系统强制退出问题，再次发送的是toast-activated，这个地方直接退出，不走设置的退出流程
            if (uri == "-toastactivated")
            {
                return;
            }
            NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEMain, "Handle uri scheme"); 
            
         
            try
            {
                // Accepted only while disconnected, so a second click during a connect is dropped.
                // The text is decoded by turning "%3D" back into "=", removing the scheme prefix,
                // trimming slashes from both ends, then base64 to bytes and UTF-8 text, which is
                // parsed as JSON into vpnUriScheme.
                if ((m_lastStatus == "IDLE") || (string.IsNullOrEmpty(m_lastStatus)))

                {
                    //base64编码允许的内容包含：0-9、a-z、A-Z、+、/以及=
                    //微软自己转换编码的时候把=替换成了%3D，这个地方还原回=试下
                    byte[] decodedBytes =Convert.FromBase64String(uri.Replace("%3D", "=").Replace(NECommonUtil.URI_SCHEME_STR, "").Trim('/'));
                    // Wrapped in a MessageData so the shared reply parser can read it.
                    MessageCallBackData.MessageData messageData = new MessageCallBackData.MessageData();
                    messageData.m_responseType = MessageCallBackData.MessageResponseType.uri_secheme_type;
                    messageData.m_data = System.Text.Encoding.UTF8.GetString(decodedBytes);
                    //讲uri信息转换为json格式
                    ParseVpnMessage.vpnUriScheme uriScheme;
                    uriScheme = s_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnUriScheme>(messageData);
                    // A null parse result is dropped with no message.
                    if (uriScheme != null)
                    {
                        // The wait for profiles sleeps, so it runs off the UI thread.
                        Thread th = new Thread(() =>
                        {
                            HandleUriSchemeThread(uriScheme);
                        });
                        th.Start();
                    }
                }
                else
                {

                    NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEMain, string.Format("Drop message incase customer click twice,current status:{0}",m_lastStatus));
                }
            }
            catch (Exception)
            {
                // Any exception during decoding or parsing, such as bad base64, ends up here and
                // shows the invalid-URI dialog.
                ShowErrorDialog(NetExtender.Properties.Localization.InvalidURI);

            }
        }
        private void ShowErrorDialog(string message)
        {
            // The overlay is shown blank with blockHide first, so status updates cannot hide it.
            // It stays up after the dialog closes until a forced hide or a later non-blocking
            // ShowTransparentBox clears m_blockHide.
            ShowTransparentBox("", true);
            NEErrorForm errorForm = new NEErrorForm();
            errorForm.SetErrMessage(message);
            errorForm.UserNeedClose = true;
            errorForm.StartPosition = FormStartPosition.CenterParent;
            // Modal and centered on this form. The call returns only after the user closes it.
            errorForm.ShowDialog(this);
        }
        /// <summary>
        /// Callable from any thread, and it marshals to the overlay's thread when needed. The
        /// overlay's Owner must already be set, because its position is taken from Owner.Location
        /// plus 56. blockHide is recorded after the overlay is shown.
        /// </summary>
        public static void ShowTransparentBox(string showString = "", bool blockHide = false)
        {
            if (s_transparentForm.InvokeRequired)
            {
                s_transparentForm.BeginInvoke(new MethodInvoker(() =>
                {
                    s_transparentForm.Location = new Point(s_transparentForm.Owner.Location.X, s_transparentForm.Owner.Location.Y + 56);
                    s_transparentForm.ShowTransparentForm(showString);
                    m_blockHide = blockHide;
                }));
            }
            else
            {
                s_transparentForm.Location = new Point(s_transparentForm.Owner.Location.X, s_transparentForm.Owner.Location.Y + 56);
                s_transparentForm.ShowTransparentForm(showString);
                m_blockHide = blockHide;
            }
        }
        public static void SaveLastTransparentBoxStatus()
        {
            // Stores the overlay's current state. ShowLastTransparentBox restores it when the
            // window returns.
            s_transparentForm.SaveLastShowStatus();
        }
        /// <summary>
        /// 如果mainFrom最小化时，solited隧道连接失败弹窗，然后mainForm回复，此时弹窗仍保持上一次状态
        /// </summary>
        public static void ShowLastTransparentBox()
        {
            // Runs on the calling thread without marshalling. The callers here are UI-thread
            // handlers.
            s_transparentForm.Location = new Point(s_transparentForm.Owner.Location.X, s_transparentForm.Owner.Location.Y + 56);
            // 可能会被遮挡 让其在最上面
            s_transparentForm.BringToFront();
            //由于断线状态需要保持，这个地方没有将状态恢复到mainform之前弹出状态
            s_transparentForm.ShowLastTransparentForm();
        }

        public static void HideTransparentBox(bool forceHide = false)
        {
            // Visible is read on the calling thread before any marshalling. An overlay that is
            // already hidden returns here.
            if (!s_transparentForm.Visible)
            {
                return;
            }

            if (s_transparentForm.InvokeRequired)
            {
                s_transparentForm.BeginInvoke(new MethodInvoker(() =>
                {
                    // forceHide overrides the block. Any hide that happens also clears the block.
                    if (forceHide || !m_blockHide)
                    {
                        s_transparentForm.Hide();
                        m_blockHide = false;
                    }
                }));
            }
            else
            {
                if (forceHide || !m_blockHide)
                {
                    s_transparentForm.Hide();
                    m_blockHide = false;
                }
            }
        }

        public static void ShowMessageForm(string message, NEFloatingMsg.FloatingType type = NEFloatingMsg.FloatingType.Error)
        {
            // Each call adds a new floating notice to the form, 828 wide at (150,72), on top of
            // the other controls. Callers here reach it on the UI thread.
            NEFloatingMsg globalMsg = new NEFloatingMsg();
            Instance.Controls.Add(globalMsg);
            globalMsg.FloatingSize = 828;
            globalMsg.Location = new Point(150, 72);
            globalMsg.UserType = type;
            globalMsg.BringToFront();
            globalMsg.Show();
            globalMsg.FadeIn(message);
        }
        /// <summary>
        /// 获取mainform的当前坐标
        /// </summary>
        public static Point GetMainFormPosition()
        {
            // Returns a copy of the window position. It needs a constructed form.
            return new Point(Instance.Location.X,Instance.Location.Y);
        }
        /// <summary>
        /// 显示彩带
        /// </summary>
        public static void ShowPendingBar()
        {
            if (Instance != null)
            {
                // The title panel shrinks to 52 and the 4-pixel pending strip at y 52 appears, so
                // the content still starts at 56. HidePendingBar reverses this.
                Instance.titlePanel.Size = new Size(Instance.titlePanel.Width, 52);
                Instance.pendingPictureBox.Show();
            }
        }
        /// <summary>
        /// 隐藏彩带
        /// </summary>
        public static void HidePendingBar()
        {
            if (Instance != null)
            {
                Instance.titlePanel.Size = new Size(Instance.titlePanel.Width, 56);
                Instance.pendingPictureBox.Hide();
            }
        }

        /// <summary>
        /// 显示mainForm
        /// </summary>
        public static void ShowMainForm()
        {
            // Only acts when the window is minimized or in the tray. It follows the same restore
            // sequence as ShowMainWindowInvoker and also resets the close button image.
            if (Instance != null && Instance.InTray)
            {
                Instance.m_notDestroy = true;
                Instance.closeButton.BackgroundImage = NetExtender.Properties.Resources.close;
                Instance.Show();
                Instance.Mainform_Hide();
                Instance.WindowState = FormWindowState.Normal;
                s_transparentForm.Owner = Instance;
                Instance.ShowInTaskbar = true;
                ShowLastTransparentBox();
                Instance.m_openTimer.Start();
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The background is drawn using a vertical linear gradient
            if (ClientRectangle.Width != 0)
            {
                LinearGradientBrush gBrush =
                    new LinearGradientBrush(ClientRectangle, NECommonUtil.s_mainTopColor, NECommonUtil.s_mainBottomColor, 90);
                e.Graphics.FillRectangle(gBrush, this.ClientRectangle);
                gBrush.Dispose();
            }
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
        }

        private void TitlePanel_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.m_isMouseDown = false;
            }
        }

        private void TitlePanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.m_isMouseDown == true)
            {
                Point currentLocation = Cursor.Position;
                currentLocation.Offset(m_mouseOffset.X, m_mouseOffset.Y);
                Location = currentLocation;
            }
        }

        private void TitlePanel_MouseDown(object sender, MouseEventArgs e)
        {
            // Any press on the title bar closes the user drop-down.
            neTopPanel.Hide();
            if (e.Button == MouseButtons.Left)
            {
                // The title panel sits at the form's origin, so panel coordinates equal form
                // coordinates. Example: a click at (200,20) with the cursor at screen (700,320)
                // puts the window at (500,300) on the next move.
                this.m_mouseOffset = new Point(-e.X, -e.Y);
                this.m_isMouseDown = true;
            }

        }
        /// <summary>
        /// 退出程序
        /// </summary>
        private void ExitApplicationFunc(bool _logout = false)
        {
            // Only a logout sends a disconnect before shutting down.
            if (_logout)
            {
                m_vpnMsgHandler.GenerateDisconnectMsg().SendVpnMessage(3000);
            }
            StopHandleQueryTimer();
            neStatus.ConnectedTimerStop();
            MessageHandler.Stop();
            NETraceLogs.StopLog();
            // Removes the tray icon before the process ends.
            notifyIcon.Dispose();
            Application.Exit();
            // Environment.Exit ends the process even if worker threads started here are still
            // running.
            System.Environment.Exit(0);
        }


        private void CloseButton_Click(object sender, EventArgs e)
        {
            // Under net logon, closing always exits. Otherwise the minimizeWhenClose property
            // decides between the tray and an exit.
            if (NetExtenderUtil.GetNetLogonStatus())
            {
                Close();
                Dispose();
                ExitApplicationFunc();
            }
            else
            {
                PropertyArgs argProperty = neProperties.GetCurrentProperties();
                if (argProperty.minimizeWhenClose)
                {
                    // Turning ShowInTaskbar off can recreate the handle, so WndProc must let that
                    // WM_DESTROY through.
                    m_notDestroy = true;
                    //最小化到托盘
                    WindowState = FormWindowState.Minimized;
                    ShowInTaskbar = false;
                    notifyIcon.Visible = true;
                    Mainform_Hide();
                }
                else
                {
                    // Packet capture is stopped and cleared only when it is enabled and set to
                    // clear on exit.
                    if (argProperty.packetCaptureConfig.packetCaptureEnable && argProperty.packetCaptureConfig.clearWhenExit)
                    {
                        m_vpnMsgHandler.GenerateStopPacketCaptureMsg().SendVpnMessage(3000);
                        m_vpnMsgHandler.GenerateClearPacketCaptureMsg().SendVpnMessage(3000);
                    }
                    // Close leads to WM_DESTROY. If m_notDestroy is clear, WndProc runs
                    // ExitApplicationFunc during Close; if it is still set, that message passes
                    // through and the explicit call below ends the process.
                    Close();
                    Dispose();
                    ExitApplicationFunc();
                }
            }

        }

        private void MinButton_Click(object sender, EventArgs e)
        {
            // Minimizes to the taskbar, not the tray. The tray icon is also shown.
            WindowState = FormWindowState.Minimized;
            ShowInTaskbar = true;
            notifyIcon.Visible = true;
        }

        private void NENotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a left double-click restores. m_notDestroy is set even when the window is
            // already showing.
            if (e.Button == MouseButtons.Left)
            {
                m_notDestroy = true;
                closeButton.BackgroundImage = NetExtender.Properties.Resources.close;
                if (InTray)
                {
                    Show();
                    Mainform_Hide();
                    WindowState = FormWindowState.Normal;
                    s_transparentForm.Owner = this;
                    ShowInTaskbar = true;
                    ShowLastTransparentBox();
                    m_openTimer.Start();
                }
            }
        }

        private void ExitMenu_Click(object sender, EventArgs e)
        {
            PropertyArgs argProperty = neProperties.GetCurrentProperties();
            if (argProperty.packetCaptureConfig.packetCaptureEnable && argProperty.packetCaptureConfig.clearWhenExit)
            {
                m_vpnMsgHandler.GenerateStopPacketCaptureMsg().SendVpnMessage(3000);
                m_vpnMsgHandler.GenerateClearPacketCaptureMsg().SendVpnMessage(3000);
            }
            //托盘直接退出时判断当前状态，如果pending状态取消
            m_currentStatusStr = neLogin.GetCurrentStatus();
            // Compared with localized text. Any state other than Disconnected or Connected counts
            // as an attempt in progress and is cancelled first.
            if (m_currentStatusStr != NetExtender.Properties.Localization.Disconnected && m_currentStatusStr != NetExtender.Properties.Localization.Connected)
            {
                neLogin.CancelFromTrayMenu();
            }
            Close();
            Dispose();
            ExitApplicationFunc();
        }

        private void CloseButton_MouseHover(object sender, EventArgs e)
        {
            // Hover and leave handlers swap button images. The restore paths also reset the close
            // image.
            closeButton.BackgroundImage = NetExtender.Properties.Resources.closeHighlight;
        }

        private void CloseButton_MouseLeave(object sender, EventArgs e)
        {
            closeButton.BackgroundImage = NetExtender.Properties.Resources.close;
        }

        private void MinButton_MouseHover(object sender, EventArgs e)
        {
            minButton.BackgroundImage = NetExtender.Properties.Resources.minHightlight;
        }

        private void MinButton_MouseLeave(object sender, EventArgs e)
        {
            minButton.BackgroundImage = NetExtender.Properties.Resources.minimize;
        }

        private void ShowStatus_MouseClick(object sender, MouseEventArgs e)
        {
            //如果在login页面点击状态图标会收起profiles
            neLogin.HiddenProfiles();
        }

        public void CommonDisplayPage(ControlEventArgs.ControlType type)
        {
            m_controType = type;
            // Every other page is hidden first. A type missing from the map leaves all pages
            // hidden.
            foreach (KeyValuePair<ControlEventArgs.ControlType, UserControl> kv in m_pageDictionary)
            {
                if (kv.Key != type)
                {
                    kv.Value.Hide();
                }
            }
            if (m_pageDictionary.ContainsKey(type))
            {
                m_pageDictionary[type].Show();
                this.ActiveControl = m_pageDictionary[type];
                // The status picture follows m_pageShowStatus. The password tip is hidden on the
                // Properties page and shown again elsewhere only if it is armed (UserClose false)
                // and not visible.
                if (m_pageShowStatus[m_pageDictionary[type]])
                {
                    showStatusPanel.Show();
                }
                else
                {
                    showStatusPanel.Hide();
                }
                if (type == ControlEventArgs.ControlType.properties)
                {
                    if (neChangePasswordTip.Visible)
                    {
                        neChangePasswordTip.Hide();
                    }
                }
                else
                {
                    if (!neChangePasswordTip.UserClose && !neChangePasswordTip.Visible)
                    {
                        neChangePasswordTip.Show();
                    }
                }
            }
        }

        private void neStatus_UpdateStatus()
        {
            // Disconnect requests from both the status page and the user drop-down go through the
            // login page.
            neLogin.RegisterDisconnect();
        }

        private void neTopPanel_UpdateStatus()
        {
            neLogin.RegisterDisconnect();
        }
        private void neLogin_UserUpdateStatusPic(object sender, StatusEventArgs e)
        {
            // Driven by the login page, not by the poll. Writing m_lastStatus here means the next
            // poll with the same code is treated as no change in UpdateStatus.
            m_connectType = e.data;
            showStatus.Enabled = true;
            neTopPanel.Hide();
            switch (e.data)
            {
                // Disconnected or failed: collapsed column, status "IDLE", tray menu rebuilt for
                // connecting, and a toast except under net logon.
                case StatusEventArgs.ConnectType.Normal:
                case StatusEventArgs.ConnectType.ConnectError:
                    showStatus.Image = NetExtender.Properties.Resources.normal;
                    m_showPanelAll = false;
                    ResetControlPanelLocation();
                    m_lastStatus = "IDLE";
                    userLoginLab.Hide();
                    neStatus.ClearStatus();
                    updateTrayMenuDisconnected();
                    if (!NetExtenderUtil.GetNetLogonStatus())
                    {
                        try
                        {
                            new ToastContentBuilder().AddText("NetExtender").AddText(NetExtender.Properties.Localization.Status + ": " + NetExtender.Properties.Localization.Disconnected).Show();
                        }
                        catch (Exception ec)
                        {
                            // A toast that fails to show is only logged.
                            NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEMain, string.Format("Toast creat failed {0}", ec.ToString()));
                        }
                    }
                    break;
                case StatusEventArgs.ConnectType.Connected:
                    updateTrayMenuConnected();
                    // Status picture by tunnel protocol. Any unlisted protocol gets the SSL VPN
                    // picture.
                    switch (e.vpnProto)
                    {
                        case "wireguard":
                            showStatus.Image = NetExtender.Properties.Resources.Connected_Wireguard;
                            break;
                        case "dtlsvpn":
                            showStatus.Image = NetExtender.Properties.Resources.Connected_DTLS;
                            break;
                        case "sslvpn":
                        default:
                            showStatus.Image = NetExtender.Properties.Resources.Connected_SSLVPN;
                            break;
                    }
                    m_showPanelAll = true;
                    ResetControlPanelLocation();
                    neStatus.SetButtonConnected();
                    m_lastStatus = "CONNECTED";
                    userLoginLab.Show();
                    UpdateTopPanel(e.userName);
                    if (!NetExtenderUtil.GetNetLogonStatus())
                    {
                        try
                        {
                            new ToastContentBuilder().AddText("NetExtender").AddText(NetExtender.Properties.Localization.Status + ": " + NetExtender.Properties.Localization.Connected).Show();
                        }
                        catch (Exception ec)
                        {
                            NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEMain, string.Format("Toast creat failed {0}", ec.ToString()));
                        }
                    }
                    // 成功连接后
                    if (neProperties.GetCurrentProperties().minimizeAfterConnected)
                    {
                        m_notDestroy = true;
                        //最小化到托盘
                        WindowState = FormWindowState.Minimized;
                        ShowInTaskbar = false;
                        notifyIcon.Visible = true;
                    }
                    break;
                case StatusEventArgs.ConnectType.Connecting:
                    showStatus.Image = NetExtender.Properties.Resources.connecting;
                    m_showPanelAll = false;
                    ResetControlPanelLocation();
                    m_lastStatus = "CONNECTING";
                    userLoginLab.Hide();
                    break;
                // Disconnecting keeps the expanded column and does not change m_lastStatus.
                case StatusEventArgs.ConnectType.Disconnecting:
                    showStatus.Image = NetExtender.Properties.Resources.disconnecting;
                    m_showPanelAll = true;
                    ResetControlPanelLocation();
                    break;
            }
        }

        private void neLogin_UserUpdateChangePasswordTip(object sender, CheckEventArgs e)
        {
            // Records the user's choice in the login page's checkbox as closed or not.
            neChangePasswordTip.UserClose = e.m_checked;
            if (neChangePasswordTip.Visible)
            {
                neChangePasswordTip.Hide();
            }
        }

        private void controlPanel_ccClickEvent(object sender, ControlEventArgs e)
        {
            // Clears the selection on every other panel and moves the ball to the clicked one,
            // then shows its page. The ball math matches ResetControlPanelLocation.
            foreach (NEBasicControl.NEClientControlPanel iter in m_controlPanelList)
            {
                if (iter.UserControlType != e.Data)
                {
                    iter.UserSelect = false;
                    continue;
                }
                else
                {
                    Point lowPoint;
                    if (m_showPanelAll)
                    {
                        lowPoint = m_controlPanelLocationAll[iter];
                    }
                    else
                    {
                        lowPoint = m_controlPanelLocationSmall[iter];
                    }
                    lowPoint.X = lowPoint.X + iter.Width - selectBall.Width / 2 - 2;
                    lowPoint.Y = lowPoint.Y + 56 + (iter.Height - selectBall.Height) / 2;
                    selectBall.Location = lowPoint;
                }
            }
            CommonDisplayPage(e.Data);
        }

        private void controlPanel_ccHoverEvent(object sender, ControlEventArgs e)
        {
            // Only the panel under the pointer keeps its hover highlight.
            foreach (NEBasicControl.NEClientControlPanel iter in m_controlPanelList)
            {
                if (iter.UserControlType != e.Data)
                {
                    iter.UserHover = false;
                }
            }
        }

        private void showStatus_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            // Empty for Normal and ConnectError, so only the picture shows.
            string connectText = "";
            if (m_connectType == StatusEventArgs.ConnectType.Connected)
            {
                connectText = NetExtender.Properties.Localization.Connected;
            }
            else if (m_connectType == StatusEventArgs.ConnectType.Connecting)
            {
                connectText = NetExtender.Properties.Localization.Connecting;
            }
            else if (m_connectType == StatusEventArgs.ConnectType.Disconnecting)
            {
                connectText = NetExtender.Properties.Localization.Disconnecting;
            }
            Font statusFont = NECommonUtil.m_nunitoRegular14;
            SizeF statusTextSize = e.Graphics.MeasureString(connectText, statusFont);
            PointF statusTextLocation = new PointF();
            // Centered horizontally, below the middle. Example: a 346x380 picture and an 80x20
            // caption give X = 173 - 40 = 133 and Y = 190 + 10 + 5 = 205.
            statusTextLocation.X = showStatus.Width / 2 - statusTextSize.Width / 2;
            statusTextLocation.Y = showStatus.Height / 2 + statusTextSize.Height / 2 + 5;
            e.Graphics.DrawString(connectText, statusFont, Brushes.White, statusTextLocation);
        }

        private void MainForm_Move(object sender, EventArgs e)
        {
            // Keeps the overlay 56 pixels below the window's top edge as the window moves.
            s_transparentForm.Location = new Point(Location.X, Location.Y + 56);
        }

        private void userLoginLab_Click(object sender, EventArgs e)
        {
            // Toggles the user drop-down. It is placed under the avatar and shifted left by its
            // UserWith.
            if (!neTopPanel.Visible)
            {
                Point newLocation = new Point(userLoginLab.Location.X, userLoginLab.Location.Y);
                newLocation.X += userLoginLab.Width / 2 - (neTopPanel.UserWith - 20);
                newLocation.Y += userLoginLab.Height;
                neTopPanel.Location = newLocation;
                neTopPanel.BringToFront();
                neTopPanel.Show();
            }
            else
            {
                if (neTopPanel.Visible)
                {
                    neTopPanel.Hide();
                }
            }
        }

        private void selectBall_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            Brush backTopBrush = new SolidBrush(NECommonUtil.s_controlPanelBackColor);
            Brush backBottomBrush = new SolidBrush(NECommonUtil.s_formTopPanelBackColor);
            Rectangle rect = new Rectangle(Point.Empty, selectBall.Size);
            // For a 16x16 ball, the first color fills x 0–10 and the second x 7–17, then the ball
            // image covers the whole 16x16.
            rect.Width = rect.Width / 2 + 2;
            e.Graphics.FillRectangle(backTopBrush, rect);
            rect.X = rect.Width / 2 + 2;
            e.Graphics.FillRectangle(backBottomBrush, rect);
            rect = new Rectangle(Point.Empty, selectBall.Size);
            e.Graphics.DrawImage(NetExtender.Properties.Resources.ball, rect);
        }
        protected override void WndProc(ref Message m)
        {
            // 0x14 is WM_ERASEBKGND. OnPaint fills the whole client area, so skipping the erase
            // avoids painting twice.
            if (m.Msg == 0x14)
            {
                // Ignore the msg sent when the Background painting
                return;
            }
            // 0x201 and 0x204 are left and right button-down. 0x210 is WM_PARENTNOTIFY, whose
            // wParam carries a child control's button-down, so clicks on child controls count too.
            // A click outside both the drop-down and the avatar closes the drop-down.
            if (m.Msg == 0x201 || (m.Msg == 0x210 && m.WParam.ToInt32() == 0x201)  // 鼠标左键按下
				|| m.Msg == 0x204 || (m.Msg == 0x210 && m.WParam.ToInt32() == 0x204)) // 鼠标右键按下
            {
                if (!neTopPanel.ClientRectangle.Contains(neTopPanel.PointToClient(Cursor.Position)))
                {
                    if (!userLoginLab.ClientRectangle.Contains(userLoginLab.PointToClient(Cursor.Position)))
                    {
                        neTopPanel.Hide();
                    }
                }
            }
            // m_notDestroy is used once. Example: minimizing to the tray sets it, the handle
            // recreation's WM_DESTROY passes and clears it, and a later WM_DESTROY or WM_QUIT
            // exits the app.
            if (m.Msg == 0x0012 || m.Msg == 0x0002) // WM_QUIT WM_DESTROY
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEMain, string.Format("Received WM_DESTROY message,m_notDestroy is {0}", m_notDestroy));
                if (m_notDestroy)
                {
                    m_notDestroy = false;
                    base.WndProc(ref m);
                    return;
                }
                ExitApplicationFunc();
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Read each time the handle is created or recreated, so these styles come back after every
        /// recreation.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style |= WS_MINIMIZEBOX;
                cp.ClassStyle |= CS_DBLCLKS;
                return cp;
            }
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
            // Restores the caption and the rounded region whenever the window is not minimized.
            if (WindowState != FormWindowState.Minimized)
            {
                Text = "NetExtender";
                NECommonUtil.SetFormRoundRectRgn(this, 16);
            }
        }

        private void MainForm_Activated(object sender, EventArgs e)
        {
            // When the window becomes active, it is raised and any leftover hover highlight is
            // cleared.
            if (WindowState != FormWindowState.Minimized)
            {
                Mainform_Active();
                foreach (NEBasicControl.NEClientControlPanel iter in m_controlPanelList)
                {
                    iter.UserHover = false;
                }
            }
        }

        private void notifyMenu_Opened(object sender, EventArgs e)
        {
            // The first item shows or hides the window, depending on whether the window is in the
            // tray (ShowInTaskbar false).
            if (!ShowInTaskbar)
            {
                showMenu.Text = NetExtender.Properties.Localization.ShowWindow;
            }
            else
            {
                showMenu.Text = NetExtender.Properties.Localization.HideWindow;
            }

            string currentConName = "";
            string connectionStr = NetExtender.Properties.Localization.Connection + ": ";
            m_currentStatusStr = neLogin.GetCurrentStatus();
            statusToolStripMenuItem.Text = NetExtender.Properties.Localization.Status + ": " + m_currentStatusStr;
            statusToolStripMenuItem.Enabled = false;
            var defaultProfile = neLogin.GetDefaultProfile();
            var currentConLab = neLogin.GetConnectLabelName();
            int count = 0;
            // Connection line: the live connection label when connected, otherwise the default
            // profile name. Without a default profile, only a live connection label can fill it.
            if (defaultProfile != null && !string.IsNullOrEmpty(defaultProfile.name))
            {
                m_lastProfileName = defaultProfile.name;
                if (m_currentStatusStr == NetExtender.Properties.Localization.Connected)
                {
                    connectionStr += currentConLab;
                }
                else
                {
                    connectionStr += m_lastProfileName;
                }
            }
            else if (defaultProfile == null && m_currentStatusStr == NetExtender.Properties.Localization.Connected && !string.IsNullOrEmpty(currentConLab))
            {
                // 只有command line的时候没有defaultProfile
                connectionStr += currentConLab;
            }
            //profile为空且连接状态不是connected
            else
            {
                // No usable profile: only an Add Connection item is shown. connectPrefore_Click
                // recognizes this case by comparing the item's text with AddConnection.
                connectionProfile.Visible = false;
                connectStripMenuItem.Visible = false;
                statusToolStripMenuItem.Text = NetExtender.Properties.Localization.StatusNoProfile;
                connectPreProfile.Text = NetExtender.Properties.Localization.AddConnection;
                connectPreProfile.Visible = true;
                connectPreProfile.Enabled = true;
                return;
            }
            //不为空且不是disconnected
            if (m_currentStatusStr != NetExtender.Properties.Localization.Disconnected)
            {
                connectionProfile.Visible = true;
                connectionProfile.Enabled = false;
                statusToolStripMenuItem.Enabled = false;
                connectStripMenuItem.Visible = false;
                if (m_currentStatusStr == NetExtender.Properties.Localization.Connected)
                {
                    notifyIcon.Icon = NetExtender.Properties.Resources.logo_light;
                    connectPreProfile.Text = NetExtender.Properties.Localization.Disconnect;
                }
                else
                {
                    connectPreProfile.Text = NetExtender.Properties.Localization.Cancel;
                    // Cancel is disabled while a cancel or disconnect is already under way.
                    if (m_currentStatusStr == NetExtender.Properties.Localization.TryingToCancel || m_currentStatusStr == NetExtender.Properties.Localization.Disconnecting)
                    {
                        connectPreProfile.Enabled = false;
                    }

                }
                connectionProfile.Text = textLengthChange(connectionStr);
            }
            //不为空且为disconnected
            else
            {
                if(NECommonUtil.IsDarkTheme())
                {
                    notifyIcon.Icon = NetExtender.Properties.Resources.nx_dark_normal_256;
                }
                else{
                    notifyIcon.Icon = NetExtender.Properties.Resources.nx_light_normal_256;
                }
                connectionProfile.Visible = false;
                connectStripMenuItem.Visible = true;
                connectPreProfile.Enabled = true;
                // The profile submenu is rebuilt from scratch each time the menu opens. The
                // default profile gets an icon and becomes the quick-connect target; with no
                // default, the quick item's text stays empty.
                connectStripMenuItem.DropDownItems.Clear();
                foreach (var pro in neLogin.GetCurrentProfiles())
                {
                    ToolStripMenuItem profileItem = new ToolStripMenuItem(textLengthChange(pro.name));
                    profileItem.Font = NECommonUtil.m_nunitoRegular11;
                    if (pro.isDefault == 1)
                    {
                        currentConName = NetExtender.Properties.Localization.ConnectTo + pro.name;
                        m_lastProfileName = pro.name;
                        profileItem.Image = NetExtender.Properties.Resources.Status_Normal_Icon_16x16;
                    }
                    // Text may be shortened, but Name keeps the full profile name, which
                    // profile_Click passes to ConnectSelectProfile.
                    profileItem.Name = pro.name;
                    connectStripMenuItem.DropDownItems.Add(profileItem);
                    // The list was cleared above, so index count is the item just added.
                    connectStripMenuItem.DropDownItems[count].Click += new EventHandler(profile_Click);
                    count++;
                }
                connectPreProfile.Text = textLengthChange(currentConName);
                connectStripMenuItem.DropDown.ForeColor = Color.White;
            }
        }

        private void neChangePasswordTip_changePasswordCallBackEvent(object sender, StringEventArgs e)
        {
            // Passes the new password from the tip to the current profile.
            neLogin.SetCurrentProfileNewPassword(e.m_string);
        }

        public void neProperties_ccPropertiesChangeEvent(object sender, PropertiesEventArgs e)
        {
            if (e.m_type == PropertiesEventArgs.ControlType.enablePacketCapture)
            {
                // The packet capture bar on the login page follows the checkbox.
                neLogin.ShowPacketCaptureBar(e.m_checked);
            }
        }

        private void neLogin_Load(object sender, EventArgs e)
        {
            //启动设置packet capture bar
            PropertyArgs argProperty = neProperties.GetCurrentProperties();
            // When the login page loads, the bar matches the saved packet capture setting.
            neLogin.ShowPacketCaptureBar(argProperty.packetCaptureConfig.packetCaptureEnable);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Installed at load time so the tray menu uses the custom colors and drawing.
            notifyMenu.Renderer = new MyRenderer();
        }

        private void showMenu_Click(object sender, EventArgs e)
        {
            // An open popup takes precedence over showing or hiding the window.
            if (m_pendingStatus)
            {
                m_PopedForms.BringToFront();
                m_PopedForms.Show();
            }
            else
            {
                // Toggles on ShowInTaskbar. Both branches set m_notDestroy because changing it can
                // recreate the handle.
                if (!ShowInTaskbar)
                {
                    m_notDestroy = true;
                    closeButton.BackgroundImage = NetExtender.Properties.Resources.close;
                    Mainform_Hide();

                    WindowState = FormWindowState.Normal;
                    s_transparentForm.Owner = this;
                    ShowInTaskbar = true;
                    ShowLastTransparentBox();
                    m_openTimer.Start();
                }
                else
                {
                    m_notDestroy = true;
                    WindowState = FormWindowState.Minimized;
                    ShowInTaskbar = false;
                    notifyIcon.Visible = true;
                    Mainform_Hide();
                }
            }

        }

        private void profile_Click(object sender, EventArgs e)
        {
            // With a popup open, the click only brings it forward and does not connect.
            if (m_pendingStatus && m_PopedForms != null)
            {
                m_PopedForms.BringToFront();
                m_PopedForms.Show();
            }
            else
            {
                showWindow();
                // 显示窗口
                string currentName = ((ToolStripMenuItem)sender).Name;
                neLogin.ConnectSelectProfile(currentName);
            }

        }
        public void updateTrayMenuConnected()
        {
            // Puts the tray menu into its connected state ahead of the next Opened rebuild.
            statusToolStripMenuItem.Text = NetExtender.Properties.Localization.Status + ": " + NetExtender.Properties.Localization.Connected;
            connectionProfile.Visible = true;
            connectionProfile.Enabled = false;
            connectPreProfile.Text = NetExtender.Properties.Localization.Disconnect;
            connectPreProfile.Enabled = true;
            notifyIcon.Icon = NetExtender.Properties.Resources.logo_light;
        }

        public void updateTrayMenuDisconnected()
        {
            string currentConName = "";
            // Mirrors the disconnected branch of notifyMenu_Opened, including the profile submenu
            // and the theme icon.
            statusToolStripMenuItem.Text = NetExtender.Properties.Localization.Status + ": " + NetExtender.Properties.Localization.Disconnect;
            connectionProfile.Visible = false;
            int count = 0;
            connectStripMenuItem.Visible = true;
            connectPreProfile.Enabled = true;
            connectStripMenuItem.DropDownItems.Clear();
            foreach (var pro in neLogin.GetCurrentProfiles())
            {
                ToolStripMenuItem profileItem = new ToolStripMenuItem(textLengthChange(pro.name));
                profileItem.Font = NECommonUtil.m_nunitoRegular11;
                if (pro.isDefault == 1)
                {
                    currentConName = NetExtender.Properties.Localization.ConnectTo + pro.name;
                    m_lastProfileName = pro.name;
                    profileItem.Image = NetExtender.Properties.Resources.Status_Normal_Icon_16x16;
                }
                profileItem.Name = pro.name;
                connectStripMenuItem.DropDownItems.Add(profileItem);
                connectStripMenuItem.DropDownItems[count].Click += new EventHandler(profile_Click);
                count++;
            }
            connectPreProfile.Text = textLengthChange(currentConName);
            connectStripMenuItem.DropDown.ForeColor = Color.White;
            if (NECommonUtil.IsDarkTheme())
            {
                notifyIcon.Icon = NetExtender.Properties.Resources.nx_dark_normal_256;
            }
            else
            {
                notifyIcon.Icon = NetExtender.Properties.Resources.nx_light_normal_256;
            }
        }
        public string textLengthChange(string text)
        {
            Size size = TextRenderer.MeasureText(text, connectPreProfile.Font);
            // Shortens text wider than 170 pixels in proportion to its width. Example: 40
            // characters measuring 340 pixels give a ratio of 2.0, so 40/2 - 3 = 17 characters are
            // kept and "..." is added.
            if (size.Width > 170)
            {
                int len = text.Length;
                double widthRatio = size.Width / 170.0;
                len = (int)(len / widthRatio) - 3;
                return text.Substring(0, len) + "...";
            }
            return text;
        }
        private void showWindow()
        {
            // Same precedence as the other tray actions: an open popup is brought forward first.
            if (m_pendingStatus)
            {
                m_PopedForms.BringToFront();
                m_PopedForms.Show();
            }
            else
            {
                // Set even when the window is already showing, so the next WM_DESTROY or WM_QUIT
                // is let through.
                m_notDestroy = true;
                if (InTray)
                {
                    closeButton.BackgroundImage = NetExtender.Properties.Resources.close;
                    Mainform_Hide();
                    WindowState = FormWindowState.Normal;
                    s_transparentForm.Owner = this;
                    ShowInTaskbar = true;
                    ShowLastTransparentBox();
                    m_openTimer.Start();
                }
            }
        }
        private void connectPrefore_Click(object sender, EventArgs e)
        {
            m_currentStatusStr = neLogin.GetCurrentStatus();
            // An attempt in progress is cancelled, and the pending flag is cleared at once.
            if (m_currentStatusStr != NetExtender.Properties.Localization.Connected && m_currentStatusStr != NetExtender.Properties.Localization.Disconnected)
            {
                neLogin.CancelFromTrayMenu();
                m_pendingStatus = false;
            }
            else
            {
                if (m_pendingStatus && m_PopedForms != null)
                {
                    m_PopedForms.BringToFront();
                    m_PopedForms.Show();
                }
                else
                {
                    showWindow();
                    // Connected means disconnect. Disconnected means either add a connection, when
                    // the item reads AddConnection, or connect to m_lastProfileName.
                    if (m_currentStatusStr == NetExtender.Properties.Localization.Connected)
                    {
                        neLogin.DisconnectFromTrayMenu();
                    }
                    else if (m_currentStatusStr == NetExtender.Properties.Localization.Disconnected)
                    {
                        if (connectPreProfile.Text == NetExtender.Properties.Localization.AddConnection)
                        {
                            neLogin.AddProfileFromTrayMenu();
                        }
                        else
                        {
                            neLogin.ConnectSelectProfile(m_lastProfileName);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Container for notifyMenu and notifyIcon, both created with it in InitializeComponent, so
        /// Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel titlePanel;
        private PictureBox showStatus;
        private PictureBox closeButton;
        private PictureBox minButton;
        private NotifyIcon notifyIcon;
        private ContextMenuStrip notifyMenu;
        private ToolStripMenuItem hideMenu;
        private PictureBox titlePic;
        private Label titleLabel;
        private Label userLoginLab;
        private NELogin neLogin;
        private NEAbout neAbout;
        private NELogs neLogs;
        private Label moreLab;
        private Label statusLabel;
        private Panel panel1;
        private NEBasicControl.NEClientControlPanel controlPanelRoutes;
        private NEBasicControl.NEClientControlPanel controlPanelStatus;
        private NEBasicControl.NEClientControlPanel controlPanelDns;
        private NEBasicControl.NEClientControlPanel controlPanelLogs;
        private NEBasicControl.NEClientControlPanel controlPanelAbout;
        private NEBasicControl.NEClientControlPanel controlPanelProperties;
        private PictureBox pictureBox1;
        private NEStatus neStatus;
        private NEBasicControl.NEClientControlPanel controlPanelConnection;
        private NEDNS neDns;
        private NERoutes neRoutes;
        private Label selectBall;
        private NETopPanel neTopPanel;
        private NEProperties neProperties;
        private NEChangePasswordTip neChangePasswordTip;
        private PictureBox pendingPictureBox;
        private Panel showStatusPanel;
        private ToolStripMenuItem statusToolStripMenuItem;
        private ToolStripMenuItem connectStripMenuItem;
        private ToolStripMenuItem showMenu;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem connectionProfile;
        private ToolStripMenuItem connectPreProfile;

        /// <summary>
        /// Disposing components also disposes the tray menu and tray icon.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a fixed 1000x618 borderless window that starts at Opacity 0. A 52-pixel title
        /// bar sits on top, a 110-wide navigation column starts at (0,56), and the seven pages are
        /// stacked at (110,56). Controls added earlier sit higher in z-order, so the user
        /// drop-down, password tip, status picture, pending strip and selection ball stay above the
        /// pages.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.titlePanel = new System.Windows.Forms.TableLayoutPanel();
            this.closeButton = new System.Windows.Forms.PictureBox();
            this.titlePic = new System.Windows.Forms.PictureBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.userLoginLab = new System.Windows.Forms.Label();
            this.minButton = new System.Windows.Forms.PictureBox();
            this.showStatus = new System.Windows.Forms.PictureBox();
            this.notifyMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.connectionProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.statusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectPreProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.connectStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.hideMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.moreLab = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.controlPanelConnection = new NetExtender.NEBasicControl.NEClientControlPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.controlPanelAbout = new NetExtender.NEBasicControl.NEClientControlPanel();
            this.controlPanelProperties = new NetExtender.NEBasicControl.NEClientControlPanel();
            this.controlPanelLogs = new NetExtender.NEBasicControl.NEClientControlPanel();
            this.controlPanelDns = new NetExtender.NEBasicControl.NEClientControlPanel();
            this.controlPanelRoutes = new NetExtender.NEBasicControl.NEClientControlPanel();
            this.controlPanelStatus = new NetExtender.NEBasicControl.NEClientControlPanel();
            this.selectBall = new System.Windows.Forms.Label();
            this.pendingPictureBox = new System.Windows.Forms.PictureBox();
            this.showStatusPanel = new System.Windows.Forms.Panel();
            this.neChangePasswordTip = new NetExtender.NEChangePasswordTip();
            this.neTopPanel = new NetExtender.NETopPanel();
            this.neLogin = new NetExtender.NELogin();
            this.neRoutes = new NetExtender.NERoutes();
            this.neDns = new NetExtender.NEDNS();
            this.neLogs = new NetExtender.NELogs();
            this.neAbout = new NetExtender.NEAbout();
            this.neStatus = new NetExtender.NEStatus();
            this.neProperties = new NetExtender.NEProperties();
            this.titlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.closeButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.titlePic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showStatus)).BeginInit();
            this.notifyMenu.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pendingPictureBox)).BeginInit();
            this.showStatusPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlePanel
            // 
            this.titlePanel.BackColor = System.Drawing.Color.FromArgb(72, 74, 85);
            this.titlePanel.ColumnCount = 6;
            this.titlePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.titlePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.titlePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.titlePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 156F));
            this.titlePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.titlePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.titlePanel.Controls.Add(this.closeButton, 5, 0);
            this.titlePanel.Controls.Add(this.titlePic, 0, 0);
            this.titlePanel.Controls.Add(this.titleLabel, 1, 0);
            this.titlePanel.Controls.Add(this.userLoginLab, 3, 0);
            this.titlePanel.Controls.Add(this.minButton, 4, 0);
            this.titlePanel.Location = new System.Drawing.Point(0, 0);
            this.titlePanel.Name = "titlePanel";
            this.titlePanel.RowCount = 1;
            this.titlePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.titlePanel.Size = new System.Drawing.Size(1000, 52);
            this.titlePanel.TabIndex = 0;
            this.titlePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TitlePanel_MouseDown);
            this.titlePanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TitlePanel_MouseMove);
            this.titlePanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TitlePanel_MouseUp);
            // 
            // closeButton
            // 
            this.closeButton.BackgroundImage = NetExtender.Properties.Resources.close;
            this.closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.closeButton.Location = new System.Drawing.Point(948, 10);
            this.closeButton.Margin = new System.Windows.Forms.Padding(8, 10, 3, 3);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(39, 35);
            this.closeButton.TabIndex = 0;
            this.closeButton.TabStop = false;
            this.closeButton.Click += new System.EventHandler(this.CloseButton_Click);
            this.closeButton.MouseLeave += new System.EventHandler(this.CloseButton_MouseLeave);
            this.closeButton.MouseHover += new System.EventHandler(this.CloseButton_MouseHover);
            // 
            // titlePic
            // 
            this.titlePic.BackgroundImage = NetExtender.Properties.Resources.logoNx;
            this.titlePic.Location = new System.Drawing.Point(29, 13);
            this.titlePic.Margin = new System.Windows.Forms.Padding(29, 13, 3, 3);
            this.titlePic.Name = "titlePic";
            this.titlePic.Size = new System.Drawing.Size(38, 32);
            this.titlePic.TabIndex = 2;
            this.titlePic.TabStop = false;
            // 
            // titleLabel
            // 
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.titleLabel.ForeColor = System.Drawing.Color.White;
            this.titleLabel.Location = new System.Drawing.Point(73, 20);
            this.titleLabel.Margin = new System.Windows.Forms.Padding(3, 20, 3, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(101, 23);
            this.titleLabel.TabIndex = 3;
            this.titleLabel.Text = "NetExtender";
            // 
            // userLoginLab
            // 
            this.userLoginLab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.userLoginLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userLoginLab.ForeColor = System.Drawing.Color.FromArgb(255, 121, 26);
            this.userLoginLab.Image = NetExtender.Properties.Resources.avatar;
            this.userLoginLab.Location = new System.Drawing.Point(864, 10);
            this.userLoginLab.Margin = new System.Windows.Forms.Padding(3, 10, 0, 0);
            this.userLoginLab.Name = "userLoginLab";
            this.userLoginLab.Size = new System.Drawing.Size(36, 36);
            this.userLoginLab.TabIndex = 4;
            this.userLoginLab.Text = "AD";
            this.userLoginLab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.userLoginLab.Click += new System.EventHandler(this.userLoginLab_Click);
            // 
            // minButton
            // 
            this.minButton.BackgroundImage = NetExtender.Properties.Resources.minimize;
            this.minButton.Location = new System.Drawing.Point(906, 8);
            this.minButton.Margin = new System.Windows.Forms.Padding(6, 8, 3, 3);
            this.minButton.Name = "minButton";
            this.minButton.Size = new System.Drawing.Size(31, 37);
            this.minButton.TabIndex = 1;
            this.minButton.TabStop = false;
            this.minButton.Click += new System.EventHandler(this.MinButton_Click);
            this.minButton.MouseLeave += new System.EventHandler(this.MinButton_MouseLeave);
            this.minButton.MouseHover += new System.EventHandler(this.MinButton_MouseHover);
            // 
            // showStatus
            // 
            this.showStatus.BackColor = System.Drawing.Color.Transparent;
            this.showStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.showStatus.Image = NetExtender.Properties.Resources.normal;
            this.showStatus.Location = new System.Drawing.Point(-1, -1);
            this.showStatus.Name = "showStatus";
            this.showStatus.Size = new System.Drawing.Size(346, 380);
            this.showStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.showStatus.TabIndex = 3;
            this.showStatus.TabStop = false;
            this.showStatus.Paint += new System.Windows.Forms.PaintEventHandler(this.showStatus_Paint);
            this.showStatus.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ShowStatus_MouseClick);
            // 
            // notifyMenu
            // 
            this.notifyMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showMenu,
            this.toolStripSeparator1,
            this.connectionProfile,
            this.statusToolStripMenuItem,
            this.connectPreProfile,
            this.connectStripMenuItem,
            this.toolStripSeparator2,
            this.hideMenu});
            this.notifyMenu.Name = "NotifyMenu";
            this.notifyMenu.Size = new System.Drawing.Size(215, 148);
            this.notifyMenu.Opened += new System.EventHandler(this.notifyMenu_Opened);
            // 
            // showMenu
            // 
            this.showMenu.AutoSize = false;
            this.showMenu.ForeColor = System.Drawing.Color.White;
            this.showMenu.Name = "showMenu";
            this.showMenu.Size = new System.Drawing.Size(224, 22);
            this.showMenu.Text = "Hide Window";
            this.showMenu.Click += new System.EventHandler(this.showMenu_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.AutoSize = false;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(211, 6);
            // 
            // connectionProfile
            // 
            this.connectionProfile.AutoSize = false;
            this.connectionProfile.ForeColor = System.Drawing.Color.White;
            this.connectionProfile.Name = "connectionProfile";
            this.connectionProfile.Size = new System.Drawing.Size(224, 22);
            // 
            // statusToolStripMenuItem
            // 
            this.statusToolStripMenuItem.AutoSize = false;
            this.statusToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.statusToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.statusToolStripMenuItem.Name = "statusToolStripMenuItem";
            this.statusToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.statusToolStripMenuItem.Text = "Status:";
            // 
            // connectPreProfile
            // 
            this.connectPreProfile.AutoSize = false;
            this.connectPreProfile.ForeColor = System.Drawing.Color.White;
            this.connectPreProfile.Name = "connectPreProfile";
            this.connectPreProfile.Size = new System.Drawing.Size(224, 22);
            this.connectPreProfile.Click += new System.EventHandler(this.connectPrefore_Click);
            // 
            // connectStripMenuItem
            // 
            this.connectStripMenuItem.AutoSize = false;
            this.connectStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.connectStripMenuItem.Name = "connectStripMenuItem";
            this.connectStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.connectStripMenuItem.Text = "Connect To:";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.AutoSize = false;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(211, 6);
            // 
            // hideMenu
            // 
            this.hideMenu.AutoSize = false;
            this.hideMenu.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.hideMenu.ForeColor = System.Drawing.Color.White;
            this.hideMenu.Name = "hideMenu";
            this.hideMenu.Size = new System.Drawing.Size(224, 22);
            this.hideMenu.Text = "Exit Pritavio NetExtender";
            this.hideMenu.Click += new System.EventHandler(this.ExitMenu_Click);
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.notifyMenu;
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "NetExtender";
            this.notifyIcon.Visible = true;
            this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NENotifyIcon_MouseDoubleClick);
            // 
            // moreLab
            // 
            this.moreLab.BackColor = System.Drawing.Color.FromArgb(20, 20, 20);
            this.moreLab.ForeColor = System.Drawing.Color.FromArgb(162, 162, 162);
            this.moreLab.Location = new System.Drawing.Point(0, 174);
            this.moreLab.Margin = new System.Windows.Forms.Padding(0);
            this.moreLab.Name = "moreLab";
            this.moreLab.Size = new System.Drawing.Size(110, 18);
            this.moreLab.TabIndex = 4;
            this.moreLab.Text = "MORE";
            // 
            // statusLabel
            // 
            this.statusLabel.BackColor = System.Drawing.Color.FromArgb(20, 20, 20);
            this.statusLabel.ForeColor = System.Drawing.Color.FromArgb(162, 162, 162);
            this.statusLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.statusLabel.Location = new System.Drawing.Point(0, 0);
            this.statusLabel.Margin = new System.Windows.Forms.Padding(0);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(110, 36);
            this.statusLabel.TabIndex = 0;
            this.statusLabel.Text = "STATUS";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.panel1.Controls.Add(this.controlPanelConnection);
            this.panel1.Controls.Add(this.statusLabel);
            this.panel1.Controls.Add(this.moreLab);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.controlPanelAbout);
            this.panel1.Controls.Add(this.controlPanelProperties);
            this.panel1.Controls.Add(this.controlPanelLogs);
            this.panel1.Controls.Add(this.controlPanelDns);
            this.panel1.Controls.Add(this.controlPanelRoutes);
            this.panel1.Controls.Add(this.controlPanelStatus);
            this.panel1.Location = new System.Drawing.Point(0, 56);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(110, 562);
            this.panel1.TabIndex = 12;
            // 
            // controlPanelConnection
            // 
            this.controlPanelConnection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.controlPanelConnection.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.controlPanelConnection.BackColor = System.Drawing.Color.Transparent;
            this.controlPanelConnection.Location = new System.Drawing.Point(0, 36);
            this.controlPanelConnection.Margin = new System.Windows.Forms.Padding(0);
            this.controlPanelConnection.MaximumSize = new System.Drawing.Size(111, 69);
            this.controlPanelConnection.MinimumSize = new System.Drawing.Size(111, 69);
            this.controlPanelConnection.Name = "controlPanelConnection";
            this.controlPanelConnection.Size = new System.Drawing.Size(111, 69);
            this.controlPanelConnection.TabIndex = 19;
            this.controlPanelConnection.TabStop = false;
            this.controlPanelConnection.UserControlType = ControlEventArgs.ControlType.connection;
            this.controlPanelConnection.UserSelect = false;
            this.controlPanelConnection.ccClickEvent += new NetExtender.NEBasicControl.NEClientControlPanel.ccClickedDel(this.controlPanel_ccClickEvent);
            this.controlPanelConnection.ccHoverEvent += new NetExtender.NEBasicControl.NEClientControlPanel.ccHoverDel(this.controlPanel_ccHoverEvent);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = NetExtender.Properties.Resources.sonicLogo;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox1.Location = new System.Drawing.Point(-1, 541);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(111, 21);
            this.pictureBox1.TabIndex = 18;
            this.pictureBox1.TabStop = false;
            // 
            // controlPanelAbout
            // 
            this.controlPanelAbout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.controlPanelAbout.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.controlPanelAbout.BackColor = System.Drawing.Color.Transparent;
            this.controlPanelAbout.Location = new System.Drawing.Point(0, 468);
            this.controlPanelAbout.Margin = new System.Windows.Forms.Padding(0);
            this.controlPanelAbout.MaximumSize = new System.Drawing.Size(111, 69);
            this.controlPanelAbout.MinimumSize = new System.Drawing.Size(111, 69);
            this.controlPanelAbout.Name = "controlPanelAbout";
            this.controlPanelAbout.Size = new System.Drawing.Size(111, 69);
            this.controlPanelAbout.TabIndex = 17;
            this.controlPanelAbout.TabStop = false;
            this.controlPanelAbout.UserControlType = ControlEventArgs.ControlType.about;
            this.controlPanelAbout.UserSelect = false;
            this.controlPanelAbout.ccClickEvent += new NetExtender.NEBasicControl.NEClientControlPanel.ccClickedDel(this.controlPanel_ccClickEvent);
            this.controlPanelAbout.ccHoverEvent += new NetExtender.NEBasicControl.NEClientControlPanel.ccHoverDel(this.controlPanel_ccHoverEvent);
            // 
            // controlPanelProperties
            // 
            this.controlPanelProperties.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.controlPanelProperties.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.controlPanelProperties.BackColor = System.Drawing.Color.Transparent;
            this.controlPanelProperties.Location = new System.Drawing.Point(0, 330);
            this.controlPanelProperties.Margin = new System.Windows.Forms.Padding(0);
            this.controlPanelProperties.MaximumSize = new System.Drawing.Size(111, 69);
            this.controlPanelProperties.MinimumSize = new System.Drawing.Size(111, 69);
            this.controlPanelProperties.Name = "controlPanelProperties";
            this.controlPanelProperties.Size = new System.Drawing.Size(111, 69);
            this.controlPanelProperties.TabIndex = 16;
            this.controlPanelProperties.TabStop = false;
            this.controlPanelProperties.UserControlType = ControlEventArgs.ControlType.properties;
            this.controlPanelProperties.UserSelect = false;
            this.controlPanelProperties.ccClickEvent += new NetExtender.NEBasicControl.NEClientControlPanel.ccClickedDel(this.controlPanel_ccClickEvent);
            this.controlPanelProperties.ccHoverEvent += new NetExtender.NEBasicControl.NEClientControlPanel.ccHoverDel(this.controlPanel_ccHoverEvent);
            // 
            // controlPanelLogs
            // 
            this.controlPanelLogs.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.controlPanelLogs.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.controlPanelLogs.BackColor = System.Drawing.Color.Transparent;
            this.controlPanelLogs.Location = new System.Drawing.Point(0, 399);
            this.controlPanelLogs.Margin = new System.Windows.Forms.Padding(0);
            this.controlPanelLogs.MaximumSize = new System.Drawing.Size(111, 69);
            this.controlPanelLogs.MinimumSize = new System.Drawing.Size(111, 69);
            this.controlPanelLogs.Name = "controlPanelLogs";
            this.controlPanelLogs.Size = new System.Drawing.Size(111, 69);
            this.controlPanelLogs.TabIndex = 15;
            this.controlPanelLogs.TabStop = false;
            this.controlPanelLogs.UserControlType = ControlEventArgs.ControlType.logs;
            this.controlPanelLogs.UserSelect = false;
            this.controlPanelLogs.ccClickEvent += new NetExtender.NEBasicControl.NEClientControlPanel.ccClickedDel(this.controlPanel_ccClickEvent);
            this.controlPanelLogs.ccHoverEvent += new NetExtender.NEBasicControl.NEClientControlPanel.ccHoverDel(this.controlPanel_ccHoverEvent);
            // 
            // controlPanelDns
            // 
            this.controlPanelDns.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.controlPanelDns.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.controlPanelDns.BackColor = System.Drawing.Color.Transparent;
            this.controlPanelDns.Location = new System.Drawing.Point(0, 261);
            this.controlPanelDns.Margin = new System.Windows.Forms.Padding(0);
            this.controlPanelDns.MaximumSize = new System.Drawing.Size(111, 69);
            this.controlPanelDns.MinimumSize = new System.Drawing.Size(111, 69);
            this.controlPanelDns.Name = "controlPanelDns";
            this.controlPanelDns.Size = new System.Drawing.Size(111, 69);
            this.controlPanelDns.TabIndex = 14;
            this.controlPanelDns.TabStop = false;
            this.controlPanelDns.UserControlType = ControlEventArgs.ControlType.dns;
            this.controlPanelDns.UserSelect = false;
            this.controlPanelDns.ccClickEvent += new NetExtender.NEBasicControl.NEClientControlPanel.ccClickedDel(this.controlPanel_ccClickEvent);
            this.controlPanelDns.ccHoverEvent += new NetExtender.NEBasicControl.NEClientControlPanel.ccHoverDel(this.controlPanel_ccHoverEvent);
            // 
            // controlPanelRoutes
            // 
            this.controlPanelRoutes.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.controlPanelRoutes.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.controlPanelRoutes.BackColor = System.Drawing.Color.Transparent;
            this.controlPanelRoutes.Location = new System.Drawing.Point(-1, 192);
            this.controlPanelRoutes.Margin = new System.Windows.Forms.Padding(0);
            this.controlPanelRoutes.MaximumSize = new System.Drawing.Size(111, 69);
            this.controlPanelRoutes.MinimumSize = new System.Drawing.Size(111, 69);
            this.controlPanelRoutes.Name = "controlPanelRoutes";
            this.controlPanelRoutes.Size = new System.Drawing.Size(111, 69);
            this.controlPanelRoutes.TabIndex = 13;
            this.controlPanelRoutes.TabStop = false;
            this.controlPanelRoutes.UserControlType = ControlEventArgs.ControlType.routes;
            this.controlPanelRoutes.UserSelect = false;
            this.controlPanelRoutes.ccClickEvent += new NetExtender.NEBasicControl.NEClientControlPanel.ccClickedDel(this.controlPanel_ccClickEvent);
            this.controlPanelRoutes.ccHoverEvent += new NetExtender.NEBasicControl.NEClientControlPanel.ccHoverDel(this.controlPanel_ccHoverEvent);
            // 
            // controlPanelStatus
            // 
            this.controlPanelStatus.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.controlPanelStatus.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.controlPanelStatus.BackColor = System.Drawing.Color.Transparent;
            this.controlPanelStatus.Location = new System.Drawing.Point(0, 105);
            this.controlPanelStatus.Margin = new System.Windows.Forms.Padding(0);
            this.controlPanelStatus.MaximumSize = new System.Drawing.Size(111, 69);
            this.controlPanelStatus.MinimumSize = new System.Drawing.Size(111, 69);
            this.controlPanelStatus.Name = "controlPanelStatus";
            this.controlPanelStatus.Size = new System.Drawing.Size(111, 69);
            this.controlPanelStatus.TabIndex = 12;
            this.controlPanelStatus.TabStop = false;
            this.controlPanelStatus.UserControlType = ControlEventArgs.ControlType.status;
            this.controlPanelStatus.UserSelect = false;
            this.controlPanelStatus.ccClickEvent += new NetExtender.NEBasicControl.NEClientControlPanel.ccClickedDel(this.controlPanel_ccClickEvent);
            this.controlPanelStatus.ccHoverEvent += new NetExtender.NEBasicControl.NEClientControlPanel.ccHoverDel(this.controlPanel_ccHoverEvent);
            // 
            // selectBall
            // 
            this.selectBall.BackColor = System.Drawing.Color.Transparent;
            this.selectBall.Location = new System.Drawing.Point(102, 113);
            this.selectBall.Name = "selectBall";
            this.selectBall.Size = new System.Drawing.Size(16, 16);
            this.selectBall.TabIndex = 17;
            this.selectBall.Paint += new System.Windows.Forms.PaintEventHandler(this.selectBall_Paint);
            // 
            // pendingPictureBox
            // 
            this.pendingPictureBox.BackColor = System.Drawing.Color.FromArgb(72, 74, 85);
            this.pendingPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pendingPictureBox.Image = NetExtender.Properties.Resources.pending;
            this.pendingPictureBox.Location = new System.Drawing.Point(0, 52);
            this.pendingPictureBox.Name = "pendingPictureBox";
            this.pendingPictureBox.Size = new System.Drawing.Size(1000, 4);
            this.pendingPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pendingPictureBox.TabIndex = 21;
            this.pendingPictureBox.TabStop = false;
            // 
            // showStatusPanel
            // 
            this.showStatusPanel.BackColor = System.Drawing.Color.Transparent;
            this.showStatusPanel.Controls.Add(this.showStatus);
            this.showStatusPanel.Location = new System.Drawing.Point(627, 113);
            this.showStatusPanel.Name = "showStatusPanel";
            this.showStatusPanel.Size = new System.Drawing.Size(342, 376);
            this.showStatusPanel.TabIndex = 22;
            // 
            // neChangePasswordTip
            // 
            this.neChangePasswordTip.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.neChangePasswordTip.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.neChangePasswordTip.BackColor = System.Drawing.Color.FromArgb(37, 37, 37);
            this.neChangePasswordTip.Location = new System.Drawing.Point(184, 85);
            this.neChangePasswordTip.Margin = new System.Windows.Forms.Padding(0);
            this.neChangePasswordTip.Name = "neChangePasswordTip";
            this.neChangePasswordTip.Size = new System.Drawing.Size(600, 27);
            this.neChangePasswordTip.TabIndex = 20;
            this.neChangePasswordTip.TabStop = false;
            this.neChangePasswordTip.UserClose = false;
            this.neChangePasswordTip.changePasswordCallBackEvent += new NetExtender.NEChangePasswordTip.CallChangePasswordClickedDel(this.neChangePasswordTip_changePasswordCallBackEvent);
            // 
            // neTopPanel
            // 
            this.neTopPanel.BackColor = System.Drawing.Color.Transparent;
            this.neTopPanel.Location = new System.Drawing.Point(759, 63);
            this.neTopPanel.Margin = new System.Windows.Forms.Padding(4);
            this.neTopPanel.Name = "neTopPanel";
            this.neTopPanel.Size = new System.Drawing.Size(105, 60);
            this.neTopPanel.TabIndex = 18;
            this.neTopPanel.TabStop = false;
            this.neTopPanel.UserName = "";
            this.neTopPanel.UpdateStatus += new NetExtender.NETopPanel.ccUpdateStatus(this.neTopPanel_UpdateStatus);
            // 
            // neLogin
            // 
            this.neLogin.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.neLogin.BackColor = System.Drawing.Color.Transparent;
            this.neLogin.Location = new System.Drawing.Point(110, 56);
            this.neLogin.MaximumSize = new System.Drawing.Size(866, 562);
            this.neLogin.MinimumSize = new System.Drawing.Size(866, 562);
            this.neLogin.Name = "neLogin";
            this.neLogin.Size = new System.Drawing.Size(866, 562);
            this.neLogin.TabIndex = 4;
            this.neLogin.TabStop = false;
            this.neLogin.UserUpdateStatusPic += new NetExtender.NELogin.ccUpdateStatus(this.neLogin_UserUpdateStatusPic);
            this.neLogin.UserUpdateChangePasswordTip += new NetExtender.NELogin.ccUpdateChangePasswordTipsStatus(this.neLogin_UserUpdateChangePasswordTip);
            this.neLogin.Load += new System.EventHandler(this.neLogin_Load);
            // 
            // neRoutes
            // 
            this.neRoutes.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.neRoutes.BackColor = System.Drawing.Color.Transparent;
            this.neRoutes.Location = new System.Drawing.Point(110, 56);
            this.neRoutes.MaximumSize = new System.Drawing.Size(888, 562);
            this.neRoutes.MinimumSize = new System.Drawing.Size(888, 562);
            this.neRoutes.Name = "neRoutes";
            this.neRoutes.Size = new System.Drawing.Size(888, 562);
            this.neRoutes.TabIndex = 15;
            this.neRoutes.TabStop = false;
            // 
            // neDns
            // 
            this.neDns.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.neDns.BackColor = System.Drawing.Color.Transparent;
            this.neDns.Location = new System.Drawing.Point(110, 56);
            this.neDns.MaximumSize = new System.Drawing.Size(888, 562);
            this.neDns.MinimumSize = new System.Drawing.Size(888, 562);
            this.neDns.Name = "neDns";
            this.neDns.Size = new System.Drawing.Size(888, 562);
            this.neDns.TabIndex = 14;
            this.neDns.TabStop = false;
            // 
            // neLogs
            // 
            this.neLogs.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.neLogs.BackColor = System.Drawing.Color.Transparent;
            this.neLogs.Location = new System.Drawing.Point(110, 56);
            this.neLogs.Margin = new System.Windows.Forms.Padding(4);
            this.neLogs.MaximumSize = new System.Drawing.Size(867, 562);
            this.neLogs.MinimumSize = new System.Drawing.Size(867, 562);
            this.neLogs.Name = "neLogs";
            this.neLogs.Size = new System.Drawing.Size(867, 562);
            this.neLogs.TabIndex = 9;
            this.neLogs.TabStop = false;
            // 
            // neAbout
            // 
            this.neAbout.BackColor = System.Drawing.Color.Transparent;
            this.neAbout.Location = new System.Drawing.Point(110, 56);
            this.neAbout.Margin = new System.Windows.Forms.Padding(4);
            this.neAbout.MaximumSize = new System.Drawing.Size(866, 562);
            this.neAbout.MinimumSize = new System.Drawing.Size(866, 562);
            this.neAbout.Name = "neAbout";
            this.neAbout.Size = new System.Drawing.Size(866, 562);
            this.neAbout.TabIndex = 7;
            this.neAbout.TabStop = false;
            // 
            // neStatus
            // 
            this.neStatus.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.neStatus.BackColor = System.Drawing.Color.Transparent;
            this.neStatus.Location = new System.Drawing.Point(110, 56);
            this.neStatus.MaximumSize = new System.Drawing.Size(888, 562);
            this.neStatus.MinimumSize = new System.Drawing.Size(888, 562);
            this.neStatus.Name = "neStatus";
            this.neStatus.Size = new System.Drawing.Size(888, 562);
            this.neStatus.TabIndex = 13;
            this.neStatus.TabStop = false;
            this.neStatus.UpdateStatus += new NetExtender.NEStatus.ccUpdateStatus(this.neStatus_UpdateStatus);
            // 
            // neProperties
            // 
            this.neProperties.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.neProperties.BackColor = System.Drawing.Color.Transparent;
            this.neProperties.Location = new System.Drawing.Point(110, 56);
            this.neProperties.MaximumSize = new System.Drawing.Size(888, 562);
            this.neProperties.MinimumSize = new System.Drawing.Size(888, 562);
            this.neProperties.Name = "neProperties";
            this.neProperties.Size = new System.Drawing.Size(888, 562);
            this.neProperties.TabIndex = 19;
            this.neProperties.TabStop = false;
            this.neProperties.ccPropertiesChangeEvent += new NetExtender.NEProperties.ccPropertiesChangeDel(this.neProperties_ccPropertiesChangeEvent);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1000, 618);
            this.Controls.Add(this.neTopPanel);
            this.Controls.Add(this.neChangePasswordTip);
            this.Controls.Add(this.showStatusPanel);
            this.Controls.Add(this.pendingPictureBox);
            this.Controls.Add(this.selectBall);
            this.Controls.Add(this.neLogin);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.titlePanel);
            this.Controls.Add(this.neRoutes);
            this.Controls.Add(this.neDns);
            this.Controls.Add(this.neLogs);
            this.Controls.Add(this.neAbout);
            this.Controls.Add(this.neStatus);
            this.Controls.Add(this.neProperties);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1000, 618);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1000, 618);
            this.Name = "MainForm";
            this.Opacity = 0D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Move += new System.EventHandler(this.MainForm_Move);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.titlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.closeButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.titlePic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showStatus)).EndInit();
            this.notifyMenu.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pendingPictureBox)).EndInit();
            this.showStatusPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
