/*
 * A popup that asks for a passcode to unlock, sends it as a VPN message and then closes or shows
 * an error depending on the verify reply. The constructor registers aovUnlockVerifyCallBack both
 * with the shared MessageHandler and in the static m_msgCB table. The OK button or the Return key
 * disables the form and sends the passcode. The reply comes back through the callback, which hands
 * it to UpdateUnlockVerify on the UI thread. On closing, every callback recorded in m_msgCB is
 * unregistered and the table is cleared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using NetExtender;

namespace NetExtender.PopupForms
{
    public class NEAovUnlockForm : NEBasicPopupForm
    {
        /// <summary>
        /// True while the passcode textbox has focus; the Paint handler reads it to pick the
        /// highlighted or normal border pen.
        /// </summary>
        private bool m_passcodeSelect = false;
        private MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
        private static ParseVpnMessage m_vpnResponseParser = new ParseVpnMessage();
        /// <summary>
        /// Records the callbacks this form registered so FormClosing can remove them. It is static
        /// and filled with Add, so the same response type can be added again only after a closing
        /// has cleared it.
        /// </summary>
        private static Dictionary<MessageCallBackData.MessageResponseType, Func<MessageCallBackData.MessageData, int>> m_msgCB = new Dictionary<MessageCallBackData.MessageResponseType, Func<MessageCallBackData.MessageData, int>>();

        private System.ComponentModel.IContainer components = null;
        private PictureBox picBox;
        private Label tipLabel;
        private NEClientTextbox passcodeTextbox;
        private Label passcodeLabel;

        /// <summary>
        /// constructor
        /// </summary>
        public NEAovUnlockForm()
        {           
            InitializeComponent();
            // Runs after InitializeComponent, so this outer size replaces the designer's 500x270
            // client size.
            this.Size = new Size(500, 240);
            tipLabel.Font = NECommonUtil.m_nunitoRegular14;
            passcodeLabel.Font = NECommonUtil.m_nunitoRegular14;

            this.titleText = NetExtender.Properties.Localization.UnlockAov;
            this.OKButtonText = NetExtender.Properties.Localization.Continue;
            // The form is closed from UpdateUnlockVerify once the verify reply arrives, not by the
            // OK click itself.
            OKButtonAutoClose = false;
            passcodeLabel.Text = NetExtender.Properties.Localization.Passcode;

            // The callback is registered here, before any passcode can be sent, so no reply is
            // missed.
            InitMessageCallBack();
            this.callBackEvent += new NEBasicPopupForm.CallBackBtnClickedDel(callback_ccBtnEvent);
        }

        /// <summary>
        /// Shows the prompt text carried by the unlock result; callers set it after constructing
        /// the form.
        /// </summary>
        internal void SetCurrentMessage(ParseVpnMessage.vpnAovUnlockResult aov)
        {
            tipLabel.Text = aov.message;
        }

        private void InitMessageCallBack()
        {
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.aov_unlock_verify_response_type, this.aovUnlockVerifyCallBack);
            m_msgCB.Add(MessageCallBackData.MessageResponseType.aov_unlock_verify_response_type, this.aovUnlockVerifyCallBack);
        }

        /// <summary>
        /// May run off the UI thread, so it only parses the payload and queues UpdateUnlockVerify
        /// with BeginInvoke. If parsing yields null, nothing is queued and the controls stay
        /// disabled. It returns 1 in both cases.
        /// </summary>
        private int aovUnlockVerifyCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnAovUnlockVerifyResult aovVerify = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnAovUnlockVerifyResult>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnAovUnlockVerifyResult>.Default.Equals(aovVerify, null))
            {
                this.BeginInvoke(new Action<ParseVpnMessage.vpnAovUnlockVerifyResult>(this.UpdateUnlockVerify), aovVerify);
            }
            return 1;
        }

        /// <summary>
        /// Re-enables the controls first. "success" closes with OK. "timeout" and "error" close
        /// with Cancel, then show the message as a floating error. Any other result clears the
        /// passcode and shows an error popup 20,66 from the main form's corner, leaving the dialog
        /// open for another try.
        /// </summary>
        private void UpdateUnlockVerify(ParseVpnMessage.vpnAovUnlockVerifyResult aov)
        {
            FormEnable(true);

            if (aov.result == "success")
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else if (aov.result == "timeout")
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                MainForm.ShowMessageForm(aov.message, NEFloatingMsg.FloatingType.Error);
            }
            else if (aov.result == "error")
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                MainForm.ShowMessageForm(aov.message, NEFloatingMsg.FloatingType.Error);
            }
            else
            {
                passcodeTextbox.UserText = "";

                NEErrorPopupForm popErrorMsg = new NEErrorPopupForm();
                Point mainFormPosition = MainForm.GetMainFormPosition();
                mainFormPosition.X += 20;
                mainFormPosition.Y += 66;
                popErrorMsg.Location = mainFormPosition;
                popErrorMsg.SetMessage(aov.message, NEFloatingMsg.FloatingType.Error);
                popErrorMsg.Show();
            }
        }

        /// <summary>
        /// Disables or enables the textbox and base-class controls together, and shows the pending
        /// indicator while they are disabled.
        /// </summary>
        private void FormEnable(bool enable)
        {
            passcodeTextbox.Enabled = enable;
            this.ShowPending = !enable;
            this.BasicFormEnable(enable);
        }

        /// <summary>
        /// Draws a rounded 1px border over the textbox's bounds in form coordinates, choosing the
        /// colour from m_passcodeSelect; nothing is drawn while the textbox is hidden.
        /// </summary>
        private void NEAovUnlockForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics; //Create graphics
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            Pen normalBorderPen = new Pen(new SolidBrush(NECommonUtil.s_controlNormalBorderColor), 1f);            
            Pen selectBorderPen = new Pen(new SolidBrush(NECommonUtil.s_controlSelectBorderColor), 1f);

            Rectangle borderRect = Rectangle.Empty;
                                    
            borderRect.Location = passcodeTextbox.Location;
            borderRect.Size = passcodeTextbox.Size;
            using (GraphicsPath BorderPath = NECommonUtil.GetRoundedRectangle(borderRect, 2, true, true, true, true))
            {
                if (passcodeTextbox.Visible)
                {
                    if ((m_passcodeSelect == false) && (normalBorderPen != null))
                    {   
                        g.DrawPath(normalBorderPen, BorderPath);
                    }
                    else if ((m_passcodeSelect == true) && (selectBorderPen != null))
                    {   
                        g.DrawPath(selectBorderPen, BorderPath);
                    }
                }
            }
        }

        private void passcodeTextbox_Enter(object sender, EventArgs e)
        {
            m_passcodeSelect = true;

            // Refresh repaints at once so the border colour follows the focus change.
            this.Refresh();
        }

        private void passcodeTextbox_Leave(object sender, EventArgs e)
        {
            m_passcodeSelect = false;

            this.Refresh();
        }

        /// <summary>
        /// Raised through callBackEvent when OK is pressed. The form stays disabled until the
        /// verify reply re-enables it. The passcode text is sent as entered, empty included.
        /// </summary>
        public virtual void callback_ccBtnEvent(object sender, EventArgs e)
        {   
            FormEnable(false);
            this.m_vpnMsgHandler.GenerateAovUnlockCodeMsg(this.passcodeTextbox.UserText).SendVpnMessage(3000);
        }

        /// <summary>
        /// Clearing the static table lets the next instance of this form register its callback
        /// again.
        /// </summary>
        private void NEAovUnlockForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            foreach (KeyValuePair<MessageCallBackData.MessageResponseType, Func<MessageCallBackData.MessageData, int>> kvp in m_msgCB)
            {
                this.m_vpnMsgHandler.RemoveMessageCallBack(kvp.Key, kvp.Value);
            }

            m_msgCB.Clear();

            MainForm.HideTransparentBox(false);
        }
        /// <summary>
        /// Hands Return to the base class OK handler, the same handler a button click goes through.
        /// </summary>
        private void passcodeTextbox_ccKeyUpEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.OKButton_ccBtnEvent(sender, new EventArgs());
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
        /// Each SetChildIndex(…, 0) moves that control to the front, so the passcode textbox, set
        /// last, ends on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.picBox = new System.Windows.Forms.PictureBox();
            this.tipLabel = new System.Windows.Forms.Label();
            this.passcodeTextbox = new NEClientTextbox();
            this.passcodeLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).BeginInit();
            this.SuspendLayout();
            // 
            // picBox
            // 
            this.picBox.BackColor = System.Drawing.Color.Transparent;
            this.picBox.BackgroundImage = NetExtender.Properties.Resources.passcodeLogo;
            this.picBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picBox.Location = new System.Drawing.Point(29, 61);
            this.picBox.Name = "picBox";
            this.picBox.Size = new System.Drawing.Size(105, 105);
            this.picBox.TabIndex = 19;
            this.picBox.TabStop = false;
            // 
            // tipLabel
            // 
            this.tipLabel.BackColor = System.Drawing.Color.Transparent;
            this.tipLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.tipLabel.ForeColor = System.Drawing.Color.White;
            this.tipLabel.Location = new System.Drawing.Point(155, 61);
            this.tipLabel.Name = "tipLabel";
            this.tipLabel.Size = new System.Drawing.Size(324, 71);
            this.tipLabel.TabIndex = 20;
            this.tipLabel.Text = "MessageLabel";
            // 
            // passcodeTextbox
            // 
            this.passcodeTextbox.BackColor = System.Drawing.Color.Transparent;
            this.passcodeTextbox.Location = new System.Drawing.Point(228, 146);
            this.passcodeTextbox.Name = "passcodeTextbox";
            this.passcodeTextbox.Size = new System.Drawing.Size(190, 22);
            this.passcodeTextbox.TabIndex = 1;
            this.passcodeTextbox.UserText = "";
            this.passcodeTextbox.ccKeyUpEvent += new NEClientTextbox.ccKeyUpDel(this.passcodeTextbox_ccKeyUpEvent);
            this.passcodeTextbox.Enter += new System.EventHandler(this.passcodeTextbox_Enter);
            this.passcodeTextbox.Leave += new System.EventHandler(this.passcodeTextbox_Leave);
            // 
            // passcodeLabel
            // 
            this.passcodeLabel.BackColor = System.Drawing.Color.Transparent;
            this.passcodeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.passcodeLabel.ForeColor = System.Drawing.Color.White;
            this.passcodeLabel.Location = new System.Drawing.Point(142, 149);
            this.passcodeLabel.Name = "passcodeLabel";
            this.passcodeLabel.Size = new System.Drawing.Size(80, 19);
            this.passcodeLabel.TabIndex = 22;
            this.passcodeLabel.Text = "Passcode";
            this.passcodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // NEAovUnlockForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 270);
            this.Controls.Add(this.passcodeTextbox);
            this.Controls.Add(this.passcodeLabel);
            this.Controls.Add(this.tipLabel);
            this.Controls.Add(this.picBox);
            this.Name = "NEAovUnlockForm";
            this.Text = "NEAovUnlockForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NEAovUnlockForm_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.NEAovUnlockForm_Paint);
            this.Controls.SetChildIndex(this.picBox, 0);
            this.Controls.SetChildIndex(this.tipLabel, 0);
            this.Controls.SetChildIndex(this.passcodeLabel, 0);
            this.Controls.SetChildIndex(this.passcodeTextbox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
