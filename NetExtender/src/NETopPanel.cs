/*
 * Shows a small rounded box with the current user's name and a logout label. Setting UserName
 * measures the name, resizes the control between fixed bounds and repaints it. The Paint handler
 * draws the box, a 10-pixel top strip with a pointer triangle near the right edge, and the name
 * text in the name label's font. Clicking logout sends a disconnect message, raises UpdateStatus
 * and hides the panel, while the hover and leave handlers swap the logout label's colors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NetExtender
{
    public class NETopPanel : UserControl
    {
        private readonly MessageHandler m_vpnMsgHandler = MessageHandler.Instance;

        public delegate void ccUpdateStatus();
        /// <summary>
        /// Raised after a logout click has sent the disconnect message and before the panel hides
        /// itself.
        /// </summary>
        public event ccUpdateStatus UpdateStatus;

        private string m_currentUsername = "";
        /// <summary>
        /// Width last computed by CalculateWidth and exposed through UserWith; stays zero until
        /// UserName is first set.
        /// </summary>
        private int m_with = 0;

        private const int CONTROL_MIN_WITH = 100;

        private const int CONTROL_MAX_WITH = 500;

        private IContainer components;
        private Label userNameLabel;
        private Label logoutLabel;

        public NETopPanel()
        {
            this.InitializeComponent();

            this.logoutLabel.Font = NECommonUtil.m_nunitoRegular13;
            this.userNameLabel.Font = NECommonUtil.m_nunitoRegular13;

            this.userNameLabel.UseMnemonic = false; // Hotkeys
            this.logoutLabel.Text = Properties.Localization.Logout;
            this.logoutLabel.ForeColor = NECommonUtil.s_controlNamePanelForeColor;
            this.userNameLabel.ForeColor = NECommonUtil.s_controlNamePanelForeColor;
        }

        public string UserName 
        {
            get { return m_currentUsername; }            
            set {
                m_currentUsername = value;
                // The control is resized before Refresh, so the repaint draws the box and pointer
                // at the new width.
                CalculateWidth();                
                this.Refresh();
            }
        }

        public int UserWith
        {
            get { return this.m_with; }
        }
      
        private void CalculateWidth()
        {            
            var userNameWith = TextRenderer.MeasureText(this.m_currentUsername, this.userNameLabel.Font);
            // The result is the measured width, raised to at least 100, plus 5. A 60-pixel name
            // gives 105, and a 600-pixel name gives 605, which the next line clamps to 500.
            this.m_with = Math.Max(NETopPanel.CONTROL_MIN_WITH, userNameWith.Width) + 5;
            if (this.m_with > NETopPanel.CONTROL_MAX_WITH) { this.m_with = NETopPanel.CONTROL_MAX_WITH; };
            this.Size = new Size(this.m_with, this.Height);            
            // The logout label spans the full panel width, so its hover background covers the
            // whole row.
            this.logoutLabel.Size = new Size(this.m_with, this.logoutLabel.Height);
        }

        private void NETopPanel_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            Brush backgroundColorBoxBrush = new SolidBrush(NECommonUtil.s_controlGridHeaderColor);
            Brush topPanelNormalBrush = new SolidBrush(NECommonUtil.s_formTopPanelBackColor);
            Rectangle rect = new Rectangle(Point.Empty, this.Size);
            // The box starts 10 pixels down, which leaves the top strip free for the pointer.
            rect.Y += 10;
            rect.Height -= 10;            
            using (var path = NECommonUtil.GetRoundedRectangle(rect, 4, true, true, true, true))
            {                
                e.Graphics.FillPath(backgroundColorBoxBrush, path);                
            }
            rect = new Rectangle(Point.Empty, this.Size);
            rect.Height = 10;
            // The strip is filled in the top panel color, then the triangle (W-30,10) to (W-20,0)
            // to (W-10,10) is filled in the box color so the pointer joins the box.
            e.Graphics.FillRectangle(topPanelNormalBrush, rect);
            using (GraphicsPath CartoonBubblePath = new GraphicsPath())
            {
                CartoonBubblePath.StartFigure();
                CartoonBubblePath.AddLine(this.Width-30, 10, this.Width - 20, 0);
                CartoonBubblePath.AddLine(this.Width - 20, 0, this.Width - 10, 10);
                CartoonBubblePath.CloseFigure();
                e.Graphics.FillPath(backgroundColorBoxBrush, CartoonBubblePath);
            }
            // rect is still the 10-pixel strip, now moved to (5,15). NoClipping lets the
            // vertically centred name draw past that short height.
            rect.Y += 15;
            rect.X += 5;
            TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoClipping;
            TextRenderer.DrawText(e.Graphics, this.m_currentUsername, this.userNameLabel.Font, rect, Color.White, flags);
        }

        private void logoutLabel_Click(object sender, EventArgs e)
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, "Disconnect is clicked in panel");
            this.m_vpnMsgHandler.GenerateDisconnectMsg().SendVpnMessage(3000);

            // A null check is needed because the event has no subscriber until a handler is
            // attached.
            if (this.UpdateStatus != null) { this.UpdateStatus(); };
            this.Hide();
        }

        private void logoutLabel_MouseHover(object sender, EventArgs e)
        {
            this.logoutLabel.BackColor = NECommonUtil.s_controlPanelHoverColor;
            this.logoutLabel.ForeColor = NECommonUtil.s_controlNormalFullColor;
            this.logoutLabel.Refresh();
        }

        private void logoutLabel_MouseLeave(object sender, EventArgs e)
        {
            this.logoutLabel.BackColor = NECommonUtil.s_controlGridHeaderColor;
            this.logoutLabel.ForeColor = NECommonUtil.s_controlNamePanelForeColor;
            this.logoutLabel.Refresh();            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.userNameLabel = new Label();
            this.logoutLabel = new Label();
            this.SuspendLayout();
            // 
            // userNameLabel
            // 
            this.userNameLabel.AutoSize = true;
            this.userNameLabel.Font = new Font("Nunito", 10F);
            this.userNameLabel.ForeColor = Color.FromArgb(204, 204, 204);
            this.userNameLabel.Location = new Point(3, 12);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new Size(0, 19);
            this.userNameLabel.TabIndex = 0;
            // 
            // logoutLabel
            // 
            this.logoutLabel.Font = new Font("Nunito", 10F);
            this.logoutLabel.ForeColor = Color.FromArgb(204, 204, 204);
            this.logoutLabel.Location = new Point(3, 28);
            this.logoutLabel.Name = "logoutLabel";
            this.logoutLabel.Size = new Size(80, 18);
            this.logoutLabel.TabIndex = 1;
            this.logoutLabel.Text = "Logout";
            this.logoutLabel.Click += new EventHandler(this.logoutLabel_Click);
            this.logoutLabel.MouseLeave += new EventHandler(this.logoutLabel_MouseLeave);
            this.logoutLabel.MouseHover += new EventHandler(this.logoutLabel_MouseHover);
            // 
            // NETopPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.logoutLabel);
            this.Controls.Add(this.userNameLabel);
            this.DoubleBuffered = true;
            this.Name = "NETopPanel";
            this.Size = new Size(180, 60);
            this.Paint += new PaintEventHandler(this.NETopPanel_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
