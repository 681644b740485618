/*
 * A password-change dialog with three masked fields: old, new and confirmation. When OK is
 * pressed, the form checks that the old password is not empty and that the new and confirmation
 * values match. If both checks pass, it sends a change-password message and closes with OK at
 * once, without waiting for a reply; otherwise it shows an error popup and stays open. Resize
 * places each row right-aligned, and Paint draws a rounded border around each field, highlighted
 * according to m_textBoxFocusEx. An optional message set before showing appears as an error popup
 * once the form is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using NetExtender;

namespace NetExtender.PopupForms
{
    public class NEChangePasswordForm : NEBasicPopupForm
    {
        /// <summary>
        /// Maps each textbox to whether its border is drawn highlighted; Enter sets one flag and
        /// any Leave clears them all.
        /// </summary>
        private Dictionary<NEClientTextbox, bool> m_textBoxFocusEx = new Dictionary<NEClientTextbox, bool>();
        private ParseVpnMessage.vpnClientCertificates m_certificate = new ParseVpnMessage.vpnClientCertificates();
        private MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
        private ParseVpnMessage.vpnFullProfiles m_profile = new ParseVpnMessage.vpnFullProfiles();
        /// <summary>
        /// Stays empty unless SetDefaultMessage is called before the form is shown, in which case
        /// Shown displays it.
        /// </summary>
        private String m_message = "";

        private System.ComponentModel.IContainer components = null;
        private Label InformationLabel;
        private NEClientTextbox passwordTextbox;
        private NEClientTextbox confirmTextbox;
        private Label passwordLabel;
        private Label confirmLabel;
        private Label oldPasswordLabel;
        private NEClientTextbox oldPasswordTextbox;

        /// <summary>
        /// constructor
        /// </summary>
        public NEChangePasswordForm()
        {
            InitializeComponent();
            InformationLabel.Font = NECommonUtil.m_nunitoRegular14;
            oldPasswordLabel.Font = NECommonUtil.m_nunitoRegular14;
            passwordLabel.Font = NECommonUtil.m_nunitoRegular14;
            confirmLabel.Font = NECommonUtil.m_nunitoRegular14;
            
            this.titleText = NetExtender.Properties.Localization.ResetPassword;
            this.OKButtonText = NetExtender.Properties.Localization.Save;
            // Setting the size after InitializeComponent raises Resize, so the row layout in
            // NEChangePasswordForm_Resize replaces the designer positions.
            this.Size = new Size(400, 300);            

            oldPasswordTextbox.UserPassword = true;
            passwordTextbox.UserPassword = true;
            confirmTextbox.UserPassword = true;

            // The old-password field starts highlighted; the other two start plain.
            m_textBoxFocusEx.Add(oldPasswordTextbox, true);
            m_textBoxFocusEx.Add(passwordTextbox, false);
            m_textBoxFocusEx.Add(confirmTextbox, false);

            OKButtonAutoClose = false;
            InformationLabel.Text = NetExtender.Properties.Localization.ResetYourPassword;
            passwordLabel.Text = NetExtender.Properties.Localization.NewPassword;
            confirmLabel.Text = NetExtender.Properties.Localization.Confirmation;
            oldPasswordLabel.Text = NetExtender.Properties.Localization.OldPassword;
        }

        /// <summary>
        /// Read by the caller after an OK result, since the form itself only passes this text to
        /// the change-password message.
        /// </summary>
        public string UserNewPassword
        {
            get
            {
                return passwordTextbox.UserText;
            }
        }

        internal void SetCurrentProfile(ParseVpnMessage.vpnFullProfiles profile)
        {
            m_profile = profile;
        }

        internal void SetDefaultMessage(String message)
        {
            m_message = message;
        }

        /// <summary>
        /// Draws a rounded 1px border over each textbox's bounds, choosing the highlighted or
        /// normal pen from that box's flag.
        /// </summary>
        private void NEChangePasswordForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics; //Create graphics
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            Pen normalBorderPen = new Pen(new SolidBrush(NECommonUtil.s_controlNormalBorderColor), 1f);
            Pen selectBorderPen = new Pen(new SolidBrush(NECommonUtil.s_controlSelectBorderColor), 1f);

            Rectangle borderRect = Rectangle.Empty;

            foreach (KeyValuePair<NEClientTextbox, bool> kvp in m_textBoxFocusEx)
            {
                borderRect.Location = kvp.Key.Location;
                borderRect.Size = kvp.Key.Size;
                using (GraphicsPath BorderPath = NECommonUtil.GetRoundedRectangle(borderRect, 2, true, true, true, true))
                {
                    if ((kvp.Value == false) && (normalBorderPen != null))
                    {
                        g.DrawPath(normalBorderPen, BorderPath);
                    }
                    else if ((kvp.Value == true) && (selectBorderPen != null))
                    {
                        g.DrawPath(selectBorderPen, BorderPath);
                    }
                }
            }
        }

        /// <summary>
        /// Copying the keys first lets the loop assign values without enumerating the dictionary it
        /// is changing.
        /// </summary>
        private void ResetFocus()
        {
            foreach (NEClientTextbox textbox in new List<NEClientTextbox>(m_textBoxFocusEx.Keys))
            {
                m_textBoxFocusEx[textbox] = false;
            }
        }

        private void passwordTextbox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[this.passwordTextbox] = true;

            this.Refresh();
        }

        private void confirmTextbox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[this.confirmTextbox] = true;

            this.Refresh();
        }

        /// <summary>
        /// Clears every flag, including the initial highlight on the old-password field, before the
        /// next Enter sets one again.
        /// </summary>
        private void passwordTextbox_Leave(object sender, EventArgs e)
        {
            ResetFocus();
            this.Refresh();
        }

        private void confirmTextbox_Leave(object sender, EventArgs e)
        {
            ResetFocus();
            this.Refresh();
        }

        private void NEChangePasswordForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            MainForm.HideTransparentBox(false);
        }

        /// <summary>
        /// Lays out rows from the top left at 35,58, right-aligning each textbox 52px from the
        /// form's right edge, with its label just left of it plus s_controlGrap. With width 400,
        /// label height 23 and textbox 190x22, each textbox gets X = 400-52-190 = 158. The rows
        /// fall at Y = 58+23+30 = 111, then 111+22+20 = 153, then 195.
        /// </summary>
        private void NEChangePasswordForm_Resize(object sender, EventArgs e)
        {
            Point controlLocation = new Point(35, 58);
            InformationLabel.Location = controlLocation;

            controlLocation.Y += InformationLabel.Height + 30;
            controlLocation.X = this.Width - 52 - oldPasswordTextbox.Width;
            oldPasswordTextbox.Location = controlLocation;
            controlLocation.X -= oldPasswordLabel.Width + NECommonUtil.s_controlGrap;
            oldPasswordLabel.Location = controlLocation;
            
            controlLocation.Y += passwordTextbox.Height + 20;
            controlLocation.X = this.Width - 52 - passwordTextbox.Width;
            passwordTextbox.Location = controlLocation;
            controlLocation.X -= passwordLabel.Width + NECommonUtil.s_controlGrap;
            passwordLabel.Location = controlLocation;

            controlLocation.Y += passwordTextbox.Height + 20;
            controlLocation.X = this.Width - 52 - passwordTextbox.Width;
            confirmTextbox.Location = controlLocation;
            controlLocation.X -= confirmLabel.Width + NECommonUtil.s_controlGrap;
            confirmLabel.Location = controlLocation;
        }

        /// <summary>
        /// Checks run in order: an empty old password shows OldPasswordNull, then a mismatch
        /// between new and confirmation shows PasswordDifferent. Both error popups sit 20,66 from
        /// the main form's corner and leave the dialog open. Matching values, even both empty, are
        /// sent, and the form closes with OK right away.
        /// </summary>
        private void NEChangePasswordForm_callBackEvent(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(oldPasswordTextbox.UserText))
            {
                NEErrorPopupForm popErrorMsg = new NEErrorPopupForm();
                Point mainFormPosition = MainForm.GetMainFormPosition();
                mainFormPosition.X += 20;
                mainFormPosition.Y += 66;
                popErrorMsg.Location = mainFormPosition;
                popErrorMsg.SetMessage(NetExtender.Properties.Localization.OldPasswordNull, NEFloatingMsg.FloatingType.Error);
                popErrorMsg.Show();
            }
            else
            {
                if (passwordTextbox.UserText == confirmTextbox.UserText)
                {
                    this.m_vpnMsgHandler.GenerateChangePasswordMsg(oldPasswordTextbox.UserText, passwordTextbox.UserText).SendVpnMessage(3000);
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }
                else
                {
                    NEErrorPopupForm popErrorMsg = new NEErrorPopupForm();
                    Point mainFormPosition = MainForm.GetMainFormPosition();
                    mainFormPosition.X += 20;
                    mainFormPosition.Y += 66;
                    popErrorMsg.Location = mainFormPosition;
                    popErrorMsg.SetMessage(NetExtender.Properties.Localization.PasswordDifferent, NEFloatingMsg.FloatingType.Error);
                    popErrorMsg.Show();
                }
            }
        }

        private void oldPasswordTextbox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[this.oldPasswordTextbox] = true;

            this.Refresh();
        }

        private void oldPasswordTextbox_Leave(object sender, EventArgs e)
        {
            ResetFocus();
            this.Refresh();
        }

        /// <summary>
        /// Return or the Control key moves focus forward to the next tab stop, wrapping around and
        /// including nested controls.
        /// </summary>
        private void oldPasswordTextbox_KeyUp(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Control) || (e.KeyCode == Keys.Return))
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }

        private void passwordTextbox_KeyUp(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Control) || (e.KeyCode == Keys.Return))
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }

        /// <summary>
        /// Return in the last field submits through the base class OK handler, just as a click
        /// would.
        /// </summary>
        private void confirmTextbox_KeyUp(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Control) || (e.KeyCode == Keys.Return))
            {
                this.OKButton_ccBtnEvent(sender, new EventArgs());
            }
        }

        /// <summary>
        /// The popup is raised on Shown rather than in the constructor, so it appears once this
        /// dialog is visible.
        /// </summary>
        private void NEChangePasswordForm_Shown(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(m_message))
            {
                NEErrorPopupForm popErrorMsg = new NEErrorPopupForm();
                Point mainFormPosition = MainForm.GetMainFormPosition();
                mainFormPosition.X += 20;
                mainFormPosition.Y += 66;
                popErrorMsg.Location = mainFormPosition;
                popErrorMsg.SetMessage(m_message, NEFloatingMsg.FloatingType.Error);
                popErrorMsg.Show();
            }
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
        /// The positions set here are replaced by the Resize layout. Each SetChildIndex(…, 0) moves
        /// that control to the front, so oldPasswordLabel, set last, ends on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.InformationLabel = new System.Windows.Forms.Label();
            this.passwordTextbox = new NEClientTextbox();
            this.confirmTextbox = new NEClientTextbox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.confirmLabel = new System.Windows.Forms.Label();
            this.oldPasswordLabel = new System.Windows.Forms.Label();
            this.oldPasswordTextbox = new NEClientTextbox();
            this.SuspendLayout();
            // 
            // InformationLabel
            // 
            this.InformationLabel.BackColor = System.Drawing.Color.Transparent;
            this.InformationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.InformationLabel.ForeColor = System.Drawing.Color.White;
            this.InformationLabel.Location = new System.Drawing.Point(24, 67);
            this.InformationLabel.Name = "InformationLabel";
            this.InformationLabel.Size = new System.Drawing.Size(430, 23);
            this.InformationLabel.TabIndex = 14;
            this.InformationLabel.Text = "Please reset your password:";
            // 
            // passwordTextbox
            // 
            this.passwordTextbox.BackColor = System.Drawing.Color.Transparent;
            this.passwordTextbox.Location = new System.Drawing.Point(187, 157);
            this.passwordTextbox.Name = "passwordTextbox";
            this.passwordTextbox.Size = new System.Drawing.Size(190, 22);
            this.passwordTextbox.TabIndex = 2;
            this.passwordTextbox.UserText = "";
            this.passwordTextbox.ccKeyUpEvent += new NEClientTextbox.ccKeyUpDel(this.passwordTextbox_KeyUp);
            this.passwordTextbox.Enter += new System.EventHandler(this.passwordTextbox_Enter);
            this.passwordTextbox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.passwordTextbox_KeyUp);
            this.passwordTextbox.Leave += new System.EventHandler(this.passwordTextbox_Leave);
            // 
            // confirmTextbox
            // 
            this.confirmTextbox.BackColor = System.Drawing.Color.Transparent;
            this.confirmTextbox.Location = new System.Drawing.Point(187, 210);
            this.confirmTextbox.Name = "confirmTextbox";
            this.confirmTextbox.Size = new System.Drawing.Size(190, 22);
            this.confirmTextbox.TabIndex = 3;
            this.confirmTextbox.UserText = "";
            this.confirmTextbox.ccKeyUpEvent += new NEClientTextbox.ccKeyUpDel(this.confirmTextbox_KeyUp);
            this.confirmTextbox.Enter += new System.EventHandler(this.confirmTextbox_Enter);
            this.confirmTextbox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.confirmTextbox_KeyUp);
            this.confirmTextbox.Leave += new System.EventHandler(this.confirmTextbox_Leave);
            // 
            // passwordLabel
            // 
            this.passwordLabel.BackColor = System.Drawing.Color.Transparent;
            this.passwordLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.passwordLabel.ForeColor = System.Drawing.Color.White;
            this.passwordLabel.Location = new System.Drawing.Point(54, 157);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(106, 19);
            this.passwordLabel.TabIndex = 17;
            this.passwordLabel.Text = "New Password";
            this.passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // confirmLabel
            // 
            this.confirmLabel.BackColor = System.Drawing.Color.Transparent;
            this.confirmLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.confirmLabel.ForeColor = System.Drawing.Color.White;
            this.confirmLabel.Location = new System.Drawing.Point(67, 210);
            this.confirmLabel.Name = "confirmLabel";
            this.confirmLabel.Size = new System.Drawing.Size(93, 19);
            this.confirmLabel.TabIndex = 18;
            this.confirmLabel.Text = "Confirmation";
            this.confirmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // oldPasswordLabel
            // 
            this.oldPasswordLabel.BackColor = System.Drawing.Color.Transparent;
            this.oldPasswordLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.oldPasswordLabel.ForeColor = System.Drawing.Color.White;
            this.oldPasswordLabel.Location = new System.Drawing.Point(54, 112);
            this.oldPasswordLabel.Name = "oldPasswordLabel";
            this.oldPasswordLabel.Size = new System.Drawing.Size(106, 19);
            this.oldPasswordLabel.TabIndex = 20;
            this.oldPasswordLabel.Text = "Old Password";
            this.oldPasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // oldPasswordTextbox
            // 
            this.oldPasswordTextbox.BackColor = System.Drawing.Color.Transparent;
            this.oldPasswordTextbox.Location = new System.Drawing.Point(187, 112);
            this.oldPasswordTextbox.Name = "oldPasswordTextbox";
            this.oldPasswordTextbox.Size = new System.Drawing.Size(190, 22);
            this.oldPasswordTextbox.TabIndex = 1;
            this.oldPasswordTextbox.UserText = "";
            this.oldPasswordTextbox.ccKeyUpEvent += new NEClientTextbox.ccKeyUpDel(this.oldPasswordTextbox_KeyUp);
            this.oldPasswordTextbox.Enter += new System.EventHandler(this.oldPasswordTextbox_Enter);
            this.oldPasswordTextbox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.oldPasswordTextbox_KeyUp);
            this.oldPasswordTextbox.Leave += new System.EventHandler(this.oldPasswordTextbox_Leave);
            // 
            // NEChangePasswordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(500, 400);
            this.Controls.Add(this.oldPasswordLabel);
            this.Controls.Add(this.oldPasswordTextbox);
            this.Controls.Add(this.confirmLabel);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.confirmTextbox);
            this.Controls.Add(this.passwordTextbox);
            this.Controls.Add(this.InformationLabel);
            this.Name = "NEChangePasswordForm";
            this.callBackEvent += new NEBasicPopupForm.CallBackBtnClickedDel(this.NEChangePasswordForm_callBackEvent);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NEChangePasswordForm_FormClosing);
            this.Shown += new System.EventHandler(this.NEChangePasswordForm_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.NEChangePasswordForm_Paint);
            this.Resize += new System.EventHandler(this.NEChangePasswordForm_Resize);
            this.Controls.SetChildIndex(this.InformationLabel, 0);
            this.Controls.SetChildIndex(this.passwordTextbox, 0);
            this.Controls.SetChildIndex(this.confirmTextbox, 0);
            this.Controls.SetChildIndex(this.passwordLabel, 0);
            this.Controls.SetChildIndex(this.confirmLabel, 0);
            this.Controls.SetChildIndex(this.oldPasswordTextbox, 0);
            this.Controls.SetChildIndex(this.oldPasswordLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
