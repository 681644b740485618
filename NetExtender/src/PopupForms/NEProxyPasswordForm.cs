/*
 * Shows a popup that asks for proxy credentials. It rejects an empty username and otherwise sends
 * the username and password as a proxy authenticate message. The Enter and Leave handlers of the
 * two textboxes keep focus flags in TextBoxFocusEx, and Paint reads those flags to draw each box's
 * border in the normal or selected colour. Resize places the controls from the form's width. On
 * closing, the main form's transparent box is hidden only if UserNeedClose was set to true first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using NetExtender.Properties;
using NetExtender.Settings;

namespace NetExtender.PopupForms
{
    public class NEProxyPasswordForm : NEBasicPopupForm
    {
        /// <summary>
        /// Written only through the write-only UserNeedClose and read in FormClosing, so it stays
        /// false unless a caller sets it before the form closes.
        /// </summary>
        private bool m_needClose;

        private string m_msg = "";
        private MessageHandler m_vpnMsgHandler = MessageHandler.Instance;

        /// <summary>
        /// One entry per bordered textbox, true while that box has focus; Paint draws a border only
        /// for boxes listed here, so a new textbox needs an entry to get one.
        /// </summary>
        private Dictionary<NEClientTextbox, bool> TextBoxFocusEx = new Dictionary<NEClientTextbox, bool>();

        public NEProxyPasswordForm()
        {
            // Must run first: every following line touches controls that InitializeComponent
            // creates.
            InitializeComponent();
            titleText = Localization.ProxyPasswordTitle;
            StaticMessage.Font = NECommonUtil.m_nunitoRegular14;
            userNameLabel.Font = NECommonUtil.m_nunitoRegular14;
            passwordLabel.Font = NECommonUtil.m_nunitoRegular14;

            // Replaces the designer's 800x450 ClientSize; because InitializeComponent already
            // hooked Resize, this assignment also runs the layout in NEProxyPasswordForm_Resize.
            Size = new Size(400, 260);

            OKButtonAutoClose = true;
            StaticMessage.Text = Localization.ProxyInputInfo;
            userNameLabel.Text = Localization.Username;
            passwordLabel.Text = Localization.Password;
            userNameTextbox.TabIndex = 1;
            passwordTextbox.TabIndex = 2;
            passwordTextbox.UserPassword = true;
            Controls.Add(userNameTextbox);
            Controls.Add(passwordTextbox);
            userNameTextbox.BackColor = Color.FromArgb(42, 42, 42);
            passwordTextbox.BackColor = Color.FromArgb(42, 42, 42);

            // Both start unfocused, so both borders are drawn in the normal colour until a box
            // raises Enter.
            TextBoxFocusEx.Add(userNameTextbox, false);
            TextBoxFocusEx.Add(passwordTextbox, false);
        }

        #region interface area of public data and method

        public bool UserNeedClose
        {
            set { m_needClose = value; }
        }

        public void SetErrorMessage(string msg)
        {
            m_msg = msg;

            Invalidate();
        }
        #endregion

        #region form events
        private void NEProxyPasswordForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Don't send a disconnect, we don't actually have a connection yet!
            if (m_needClose)
            {
                MainForm.HideTransparentBox(false);
            }
        }

        /// <summary>
        /// Copies the keys first because changing values while enumerating TextBoxFocusEx.Keys
        /// directly can throw InvalidOperationException; every flag is cleared, not only the one
        /// for the box being left.
        /// </summary>
        private void ResetFocus()
        {
            List<NEClientTextbox> keys = new List<NEClientTextbox>(TextBoxFocusEx.Keys);
            foreach (NEClientTextbox keyEx in keys)
            {
                TextBoxFocusEx[keyEx] = false;
            }
        }

        private void userNameTextbox_ccKeyUpEvent(object sender, KeyEventArgs e)
        {
            // Return moves focus forward to the next tab stop, wrapping around, so Return in the
            // username box goes on to the password box.
            if ((e.KeyCode == Keys.Control) || (e.KeyCode == Keys.Return))
            {
                SelectNextControl(ActiveControl, true, true, true, true);
            }
        }

        private void userNameTextbox_Enter(object sender, EventArgs e)
        {
            TextBoxFocusEx[userNameTextbox] = true;
            // Refresh repaints at once, so the border drawn around this box in Paint switches to
            // the selected colour without waiting.
            Refresh();
        }

        private void userNameTextbox_Leave(object sender, EventArgs e)
        {
            ResetFocus();
            Refresh();
        }

        private void passwordTextbox_ccKeyUpEvent(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Control) || (e.KeyCode == Keys.Return))
            {
                // Return in the password box submits the form through the inherited OK button
                // handler, just like clicking OK.
                OKButton_ccBtnEvent(sender, new System.EventArgs());
            }
        }

        private void passwordTextbox_Leave(object sender, EventArgs e)
        {
            ResetFocus();
            Refresh();
        }

        private void passwordTextbox_Enter(object sender, EventArgs e)
        {
            TextBoxFocusEx[passwordTextbox] = true;
            Refresh();
        }

        private void NEProxyPasswordForm_Resize(object sender, EventArgs e)
        {
            // Right-aligns the textboxes 66 px from the form's right edge, with each label a gap
            // to its left; e.g. Width 400 and a 190 px textbox put the username box at X = 400 -
            // 66 - 190 = 144, and the message starts at that box's label X, at Y 53.
            Point tmpPoint = new Point(Width - 66 - userNameTextbox.Width - (userNameLabel.Width + NECommonUtil.s_controlGrap), 53);
            StaticMessage.Location = tmpPoint;
            // The first textbox sits 30 px below the message; e.g. a 17 px message at Y 53 puts it
            // at Y 100.
            tmpPoint.Y += StaticMessage.Height + 30;
            tmpPoint.X = Width - 66 - (userNameTextbox.Width);
            userNameTextbox.Location = tmpPoint;
            tmpPoint.X -= userNameLabel.Width + NECommonUtil.s_controlGrap;
            // Labels are lowered 2 px to line their text up with the textbox, then Y is restored
            // before the next row is placed 18 px lower.
            tmpPoint.Y += 2;
            userNameLabel.Location = tmpPoint;
            tmpPoint.Y -= 2;
            tmpPoint.X = userNameTextbox.Location.X;
            tmpPoint.Y += userNameTextbox.Height + 18;
            passwordTextbox.Location = tmpPoint;
            tmpPoint.X -= passwordLabel.Width + NECommonUtil.s_controlGrap;
            tmpPoint.Y += 2;
            passwordLabel.Location = tmpPoint;
            tmpPoint.Y -= 2;
            tmpPoint.X = passwordTextbox.Location.X;
            tmpPoint.Y += passwordTextbox.Height + 18;
        }

        private void NEProxyPasswordForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // Borders are painted on the form itself, around each textbox, rather than by the
            // textboxes.
            Pen normalPen = new Pen(new SolidBrush(NECommonUtil.s_controlNormalBorderColor), 1);
            Pen selectedPen = new Pen(new SolidBrush(NECommonUtil.s_controlSelectBorderColor), 1);

            Rectangle rect = Rectangle.Empty;
            foreach (KeyValuePair<NEClientTextbox, bool> item in TextBoxFocusEx)
            {
                rect.Location = item.Key.Location;
                rect.Size = item.Key.Size;
                // Grows the rectangle by 1 px on every side so the border sits just outside the
                // box; e.g. a 190x23 box at (144,100) gives a 192x25 path at (143,99) with 2 px
                // rounded corners.
                rect.X -= 1;
                rect.Y -= 1;

                rect.Height += 2;
                rect.Width += 2;
                using (GraphicsPath path = NECommonUtil.GetRoundedRectangle(rect, 2, true, true, true, true))
                {
                    if (!item.Value && (null != normalPen))
                    {
                        g.DrawPath(normalPen, path);
                        continue;
                    }

                    if (item.Value && (null != selectedPen))
                    {
                        g.DrawPath(selectedPen, path);
                    }
                }
            }
        }

        private void NEProxyPasswordForm_callBackEvent(object sender, System.EventArgs e)
        {
            // Only the username is required; an empty password is still sent. The error popup
            // appears 20 px right of and 66 px below the main form's position, and nothing is
            // sent.
            if (String.IsNullOrEmpty(userNameTextbox.UserText))
            {
                NEErrorPopupForm errorTip = new NEErrorPopupForm();
                Point tmpPoint = MainForm.GetMainFormPosition();
                tmpPoint.X += 20;
                tmpPoint.Y += 66;
                errorTip.Location = tmpPoint;
                errorTip.SetMessage(Localization.ProxyAuthenticateNull, NEFloatingMsg.FloatingType.Error);
                errorTip.Show();
                return;
            }

            NetExtender.Settings.PropertyArgs vpnArgs = NetExtender.Settings.Properties.Instance.GetProperties();

            // The entered credentials go into the proxyConfig of the object that GetProperties
            // returns, and that same config is handed to GenerateProxyAuthenticateMsg.
            vpnArgs.proxyConfig.username = userNameTextbox.UserText;
            vpnArgs.proxyConfig.password = passwordTextbox.UserText;
            m_vpnMsgHandler.GenerateProxyAuthenticateMsg(vpnArgs.proxyConfig).SendVpnMessage(3000);
        }
        #endregion

        #region dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.Label userNameLabel;
        private System.Windows.Forms.Label StaticMessage;
        private NEClientTextbox userNameTextbox;
        private NEClientTextbox passwordTextbox;
        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.passwordLabel = new System.Windows.Forms.Label();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.StaticMessage = new System.Windows.Forms.Label();
            this.userNameTextbox = new NetExtender.NEClientTextbox();
            this.passwordTextbox = new NetExtender.NEClientTextbox();
            this.SuspendLayout();
            // 
            // passwordLabel
            // 
            this.passwordLabel.BackColor = System.Drawing.Color.Transparent;
            this.passwordLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.passwordLabel.ForeColor = System.Drawing.Color.White;
            this.passwordLabel.Location = new System.Drawing.Point(80, 169);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(73, 19);
            this.passwordLabel.TabIndex = 13;
            this.passwordLabel.Text = "Password";
            this.passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // userNameLabel
            // 
            this.userNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.userNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.userNameLabel.ForeColor = System.Drawing.Color.White;
            this.userNameLabel.Location = new System.Drawing.Point(80, 117);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new System.Drawing.Size(75, 19);
            this.userNameLabel.TabIndex = 14;
            this.userNameLabel.Text = "UserName";
            this.userNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // StaticMessage
            // 
            this.StaticMessage.AutoSize = true;
            this.StaticMessage.BackColor = System.Drawing.Color.Transparent;
            this.StaticMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.StaticMessage.ForeColor = System.Drawing.Color.White;
            this.StaticMessage.Location = new System.Drawing.Point(67, 62);
            this.StaticMessage.Name = "StaticMessage";
            this.StaticMessage.Size = new System.Drawing.Size(317, 17);
            this.StaticMessage.TabIndex = 15;
            this.StaticMessage.Text = "Please input your username and paasowrd";
            // 
            // userNameTextbox
            // 
            this.userNameTextbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.userNameTextbox.Location = new System.Drawing.Point(183, 113);
            this.userNameTextbox.Name = "userNameTextbox";
            this.userNameTextbox.Size = new System.Drawing.Size(190, 23);
            this.userNameTextbox.TabIndex = 1;
            this.userNameTextbox.UserText = "";
            this.userNameTextbox.ccKeyUpEvent += new NetExtender.NEClientTextbox.ccKeyUpDel(this.userNameTextbox_ccKeyUpEvent);
            this.userNameTextbox.Enter += new System.EventHandler(this.userNameTextbox_Enter);
            this.userNameTextbox.Leave += new System.EventHandler(this.userNameTextbox_Leave);
            // 
            // passwordTextbox
            // 
            this.passwordTextbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.passwordTextbox.Location = new System.Drawing.Point(183, 169);
            this.passwordTextbox.Name = "passwordTextbox";
            this.passwordTextbox.Size = new System.Drawing.Size(190, 23);
            this.passwordTextbox.TabIndex = 2;
            this.passwordTextbox.UserText = "";
            this.passwordTextbox.ccKeyUpEvent += new NetExtender.NEClientTextbox.ccKeyUpDel(this.passwordTextbox_ccKeyUpEvent);
            this.passwordTextbox.Enter += new System.EventHandler(this.passwordTextbox_Enter);
            this.passwordTextbox.Leave += new System.EventHandler(this.passwordTextbox_Leave);
            // 
            // NEProxyPasswordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.passwordTextbox);
            this.Controls.Add(this.userNameTextbox);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.userNameLabel);
            this.Controls.Add(this.StaticMessage);
            this.Name = "NEProxyPasswordForm";
            this.Text = "NEProxyPasswordForm";
            this.callBackEvent += new NetExtender.NEBasicPopupForm.CallBackBtnClickedDel(this.NEProxyPasswordForm_callBackEvent);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NEProxyPasswordForm_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.NEProxyPasswordForm_Paint);
            this.Resize += new System.EventHandler(this.NEProxyPasswordForm_Resize);
            this.Controls.SetChildIndex(this.StaticMessage, 0);
            this.Controls.SetChildIndex(this.userNameLabel, 0);
            this.Controls.SetChildIndex(this.passwordLabel, 0);
            this.Controls.SetChildIndex(this.userNameTextbox, 0);
            this.Controls.SetChildIndex(this.passwordTextbox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
