/*
 * Collects a single PIN in a popup and returns it through GetPasscode. The caller fills in the
 * prompt with SetCurrentTfa or SetCurrentCertificatePIN and then shows the form. If the
 * certificate setter was given a non-empty default message, that message appears as an error popup
 * once the form is displayed. The focus handlers set a flag per textbox, and the Paint handler
 * draws each box's border from that flag. The OK callback rejects empty input; otherwise it stores
 * the text and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using NetExtender.Properties;

namespace NetExtender.PopupForms
{
    public partial class NEPINInfoForm : NEBasicPopupForm
    {
        /// <summary>
        /// Maps each custom textbox to whether Paint draws it with the selected border. Enter sets
        /// one box true and Leave clears them all.
        /// </summary>
        private Dictionary<NEClientTextbox, bool> m_textBoxFocusEx = new Dictionary<NEClientTextbox, bool>();
        private MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
        private ParseVpnMessage.vpnNeedTFAInfo m_tfa = new ParseVpnMessage.vpnNeedTFAInfo();
        private ParseVpnMessage.vpnClientCertificatesPIN m_certPIN = new ParseVpnMessage.vpnClientCertificatesPIN();
        private string errorMsg = "";
        private string passcode = "";

        public NEPINInfoForm()
        {
            InitializeComponent();

            InformationLabel.Font = NECommonUtil.m_nunitoRegular14;
            pinLabel.Font = NECommonUtil.m_nunitoRegular14;

            titleText = NetExtender.Properties.Localization.TwoFactorTitle;
            // Replaces the designer's 400x300 client size. The size change also runs the Resize
            // handler, which places the controls.
            this.Size = new Size(400, 230);

            // The callback handler closes the form itself, and only after the PIN passes its
            // check.
            OKButtonAutoClose = false;

            // The PIN box is drawn highlighted before it has ever received focus.
            m_textBoxFocusEx.Add(pinTextbox, true);

            pinLabel.Text = NetExtender.Properties.Localization.PIN;
        }

        internal void SetCurrentTfa(ParseVpnMessage.vpnNeedTFAInfo tfa)
        {
            m_tfa = tfa;
            InformationLabel.Text = m_tfa.defaultMessage;
            titleText = NetExtender.Properties.Localization.TwoFactorTitle;
            this.Refresh();
        }

        internal void SetCurrentCertificatePIN(ParseVpnMessage.vpnClientCertificatesPIN cert)
        {
            m_certPIN = cert;
            InformationLabel.Text = NetExtender.Properties.Localization.CertificatePINInfo;
            titleText = NetExtender.Properties.Localization.CertificatePINTitle;

            // Held until the Shown handler runs, so this setter must be called before the form is
            // displayed for the message to appear.
            errorMsg = cert.defaultMessage;
            this.Refresh();
        }

        /// <summary>
        /// Returns an empty string until the OK callback has accepted non-empty input.
        /// </summary>
        public string GetPasscode()
        {
            return passcode;
        }

        private void pinTextbox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[pinTextbox] = true;
            this.Refresh();
        }

        private void pinTextbox_Leave(object sender, EventArgs e)
        {
            ResetFocus();
            this.Refresh();
        }

        private void ResetFocus()
        {
            // Loops over a copy of the keys because writing entries while enumerating the
            // dictionary's own key collection can invalidate that enumerator.
            foreach (var key in new List<NEClientTextbox>(m_textBoxFocusEx.Keys))
            {
                m_textBoxFocusEx[key] = false;
            }
        }

        private void NETwoFactorInfoForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // Boxes flagged true get a border in the select colour and the others get the normal
            // colour. Each border is a rounded rectangle of radius 2 over the box's own bounds.
            Pen normalPen = new Pen(new SolidBrush(NECommonUtil.s_controlNormalBorderColor), 1);
            Pen clickPen = new Pen(new SolidBrush(NECommonUtil.s_controlSelectBorderColor), 1);

            Rectangle rect = Rectangle.Empty;
            foreach (var item in m_textBoxFocusEx)
            {
                rect.Location = item.Key.Location;
                rect.Size = item.Key.Size;

                using (GraphicsPath path = NECommonUtil.GetRoundedRectangle(rect, 2))
                {
                    if (!item.Value && normalPen != null)
                        g.DrawPath(normalPen, path);
                    else if (item.Value && clickPen != null)
                        g.DrawPath(clickPen, path);
                }
            }
        }

        private void NETwoFactorInfoForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            MainForm.HideTransparentBox();
        }

        private void NETwoFactorInfoForm_callBackEvent(object sender, EventArgs e)
        {
            // Empty input shows an error popup offset 20,66 from the main form and leaves this
            // form open for another try.
            if (string.IsNullOrEmpty(pinTextbox.UserText))
            {
                NEErrorPopupForm errorPopup = new NEErrorPopupForm();
                Point popupPt = MainForm.GetMainFormPosition();
                popupPt.X += 20;
                popupPt.Y += 66;
                errorPopup.Location = popupPt;

                errorPopup.SetMessage(NetExtender.Properties.Localization.PINNull, NEFloatingMsg.FloatingType.Error);
                errorPopup.Show();

                return;
            }
            passcode = pinTextbox.UserText;

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void NETwoFactorInfoForm_Resize(object sender, EventArgs e)
        {
            // Update Location
            Point location = new Point(35, 48);
            // Places the PIN row under the information label. With the designer height of 46, the
            // row sits at Y = 48 + 46 + 20 = 114, with the label at X 0 and the box just past the
            // label's width plus s_controlGrap.
            this.InformationLabel.Location = location;
            
            location.X = 0;
            location.Y += this.InformationLabel.Height + 20;
            this.pinLabel.Location = location;
            location.X += this.pinLabel.Width + NECommonUtil.s_controlGrap;
            this.pinTextbox.Location = location;
        }

        private void NEPINInfoForm_Shown(object sender, EventArgs e)
        {
            // Only SetCurrentCertificatePIN sets errorMsg, so the TFA path never shows this popup.
            if(!string.IsNullOrEmpty(errorMsg))
            {
                NEErrorPopupForm errorPopup = new NEErrorPopupForm();
                Point popupPt = MainForm.GetMainFormPosition();
                popupPt.X += 20;
                popupPt.Y += 66;
                errorPopup.Location = popupPt;

                errorPopup.SetMessage(errorMsg, NEFloatingMsg.FloatingType.Error);
                errorPopup.Show();
            }
        }

        private void pinTextbox_ccKeyUpEvent(object sender, KeyEventArgs e)
        {
            // Return calls the base form's OKButton_ccBtnEvent, so pressing it in the box acts as
            // OK.
            if (e.KeyCode == Keys.Return)
            {
                OKButton_ccBtnEvent(sender, new EventArgs());
            }
        }
    }
}
