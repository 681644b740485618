using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace NetExtender.NEBasicControl
{
    public class NEClientControlLabel : UserControl
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            textLabel = new Label();
            SuspendLayout();
            //
            // textLabel
            //
            textLabel.ImageAlign = ContentAlignment.MiddleLeft;
            textLabel.Location = new Point(4, 3);
            textLabel.Name = "textLabel";
            textLabel.Size = new Size(167, 35);
            textLabel.TabIndex = 0;
            textLabel.Click += NEClientControlLabel_Click;
            textLabel.MouseEnter += NEClientControlLabel_MouseEnter;
            textLabel.MouseLeave += NEClientControlLabel_MouseLeave;
            //
            // NEClientControlLabel
            //
            AutoScaleDimensions = new SizeF(9F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(textLabel);
            DoubleBuffered = true;
            Font = new Font("Microsoft Sans Serif", 12F);
            Margin = new Padding(4, 5, 4, 5);
            Name = "NEClientControlLabel";
            Size = new Size(175, 43);
            Click += NEClientControlLabel_Click;
            Paint += NEClientControlLabel_Paint;
            MouseEnter += NEClientControlLabel_MouseEnter;
            MouseLeave += NEClientControlLabel_MouseLeave;
            Resize += NEClientControlLabel_Resize;
            ResumeLayout(false);
        }

        #endregion

        #region Variable and Constant

        public delegate void ccClickedDel(object sender, LabelEventArgs e);
        public delegate void ccHoverDel(object sender, LabelEventArgs e);

        public event ccClickedDel ccClickEvent;
        public event ccHoverDel ccHoverEvent;

        private LabelEventArgs.ControlType m_type;
        private string m_text = "";
        private bool m_select = false;
        private bool m_hover = false;
        private bool m_border = false;

        #endregion

        #region Constructor

        public NEClientControlLabel()
        {
            InitializeComponent();
            NECommonUtil.SetControlRoundRectRgn(this, 8);
            BackColor = Color.Transparent;

            textLabel.BackColor = Color.Transparent;
            textLabel.Font = NECommonUtil.m_nunitoRegular16;
            textLabel.ForeColor = Color.White;
            textLabel.TextAlign = ContentAlignment.MiddleLeft;
        }

        #endregion

        #region Property

        public LabelEventArgs.ControlType UserControlType
        {
            get { return m_type; }
            set
            {
                m_type = value;
                InitControl();
                Refresh();
            }
        }

        public ContentAlignment UserTextAlign
        {
            get { return textLabel.TextAlign; }
            set
            {
                textLabel.TextAlign = value;
                InitControl();
                Refresh();
            }
        }

        public bool UserBorder
        {
            get { return m_border; }
            set
            {
                m_border = value;
                Refresh();
            }
        }

        public Font UserFont
        {
            get { return textLabel.Font; }
            set
            {
                textLabel.Font = value;
                Refresh();
            }
        }

        public bool UserSelect
        {
            set
            {
                m_select = value;
                if (m_select)
                {
                    BackColor = NECommonUtil.s_controlTransparentFullColor;
                }
                else
                {
                    BackColor = Color.Transparent;
                }
                Refresh();
            }
        }

        public bool UserHover
        {
            set
            {
                m_hover = value;
                if (!m_select)
                {
                    BackColor = Color.Transparent;
                    Refresh();
                }
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// Initialize Control Event
        /// </summary>
        public void InitControl()
        {
            switch (m_type)
            {
                case LabelEventArgs.ControlType.profiles:
                    m_text = "Connection Profiles";
                    break;
                case LabelEventArgs.ControlType.settings:
                    m_text = Properties.Localization.Settings;
                    break;
                case LabelEventArgs.ControlType.scripts:
                    m_text = Properties.Localization.ConnectionScript;
                    break;
                case LabelEventArgs.ControlType.proxy:
                    m_text = Properties.Localization.Proxy;
                    break;
                case LabelEventArgs.ControlType.log:
                    m_text = Properties.Localization.Logs;
                    break;
                case LabelEventArgs.ControlType.advanced:
                    m_text = "Advanced";
                    break;
                case LabelEventArgs.ControlType.capture:
                    m_text = Properties.Localization.PacketCapture;
                    break;
                case LabelEventArgs.ControlType.connectsettings:
                    m_text = Properties.Localization.ConnectSettings;
                    break;
                case LabelEventArgs.ControlType.diagnostics:
                    m_text = Properties.Localization.Diagnostics;
                    break;
                case LabelEventArgs.ControlType.ping:
                    m_text = Properties.Localization.Ping;
                    break;
                case LabelEventArgs.ControlType.traceroute:
                    m_text = Properties.Localization.Traceroute;
                    break;
                case LabelEventArgs.ControlType.dnslookup:
                    m_text = Properties.Localization.DNSLookup;
                    break;
                case LabelEventArgs.ControlType.iperf:
                    m_text = Properties.Localization.iPerf;
                    break;
                case LabelEventArgs.ControlType.ipconfig:
                    m_text = Properties.Localization.IPconfig;
                    break;
                case LabelEventArgs.ControlType.ipv4:
                    m_text = Properties.Localization.IPV4;
                    break;
                case LabelEventArgs.ControlType.ipv6:
                    m_text = Properties.Localization.IPV6;
                    break;
                case LabelEventArgs.ControlType.tcp:
                    m_text = Properties.Localization.TCPConnection;
                    break;
                default:
                    break;
            }

            textLabel.Text = m_text;
        }

        #endregion

        #region Event

        private void NEClientControlLabel_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            Bitmap bitmap = new Bitmap(Width, Height);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            graphics.Clear(BackColor);
            using (GraphicsPath borderPath = NECommonUtil.GetRoundedRectangle(new Rectangle(1, 1, Width - 3, Height - 3), 2, true, true, true, true))
            {
                if (m_select || m_hover)
                {

                    using (Pen borderPen = new Pen(NECommonUtil.s_controlNormalFullColor))
                        graphics.DrawPath(borderPen, borderPath);
                }
                else if (m_border)
                {
                    using (Pen borderPen = new Pen(NECommonUtil.s_controlNormalBorderColor))
                        graphics.DrawPath(borderPen, borderPath);
                }
            }

            e.Graphics.DrawImage(bitmap, new Point(0, 0));
            graphics.Dispose();
            bitmap.Dispose();
        }

        private void NEClientControlLabel_Click(object sender, EventArgs e)
        {
            if (NECommonUtil.CheckRightClick(e))
            {
                return;
            }
            UserSelect = true;
            if (ccClickEvent != null)
            {
                ccClickEvent(sender, new LabelEventArgs(m_type));
            }
        }

        private void NEClientControlLabel_MouseEnter(object sender, EventArgs e)
        {
            m_hover = true;
            if (!m_select)
            {
                BackColor = NECommonUtil.s_controlTransparentFullColor;
                Refresh();
            }
            if (ccHoverEvent != null)
            {
                ccHoverEvent(sender, new LabelEventArgs(m_type));
            }
        }

        private void NEClientControlLabel_MouseLeave(object sender, EventArgs e)
        {
            if (ClientRectangle.Contains(PointToClient(MousePosition)))
            {
                return;
            }
            m_hover = false;
            if (!m_select)
            {
                BackColor = Color.Transparent;
                Refresh();
            }
        }

        private void NEClientControlLabel_Resize(object sender, EventArgs e)
        {
            textLabel.Size = new Size(Width - 8, Height - 8);
        }

        #endregion

        private System.Windows.Forms.Label textLabel;
    }
}
