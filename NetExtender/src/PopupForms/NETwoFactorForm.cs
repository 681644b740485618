/*
 * Runs a two-factor prompt whose layout and reply depend on the PIN mode string in the vpnNeedTFA
 * passed to SetCurrentTfa. That call grows the message area to fit the text, hides the inputs the
 * mode does not use, clears the confirm flag and resizes the form. The resize runs the Resize
 * handler, which lays out the rows that remain. The OK callback checks input by the same mode,
 * sends the reply with GenerateTfaCodeMsg through the shared MessageHandler, and closes. Each
 * textbox has a focus flag that drives the border highlight in Paint, and a textbox removed from
 * that map gets no border at all.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using NetExtender.Properties;

namespace NetExtender.PopupForms
{
    public partial class NETwoFactorForm : NEBasicPopupForm
    {
        /// <summary>
        /// Paint outlines only the boxes still in this map, so SetCurrentTfa removes each box it
        /// hides.
        /// </summary>
        private Dictionary<NEClientTextbox, bool> m_textBoxFocusEx = new Dictionary<NEClientTextbox, bool>();
        private MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
        private ParseVpnMessage.vpnNeedTFA m_tfa = new ParseVpnMessage.vpnNeedTFA();
        /// <summary>
        /// True while both the PIN and confirm rows are shown. When true, Resize uses the
        /// right-aligned two-row layout; when false, it uses a single left-aligned row.
        /// </summary>
        private bool confirm = true;

        public NETwoFactorForm()
        {
            InitializeComponent();

            InformationLabel.Font = NECommonUtil.m_nunitoRegular14;
            pinLabel.Font = NECommonUtil.m_nunitoRegular14;
            confirmPinLabel.Font = NECommonUtil.m_nunitoRegular14;

            InformationTextBox.Font = NECommonUtil.m_nunitoRegular14;
            InformationTextBox.BackColor = NECommonUtil.s_formPopupBackColor;
            // Stays hidden unless a sysPIN message contains "satisfied". In that case this
            // read-only multiline box replaces the label.
            InformationTextBox.Hide();

            titleText = NetExtender.Properties.Localization.TwoFactorTitle;
            OKButtonText = NetExtender.Properties.Localization.Save;
            this.Size = new Size(400, 270);

            OKButtonAutoClose = false;

            // The PIN box starts highlighted and the confirm box does not.
            m_textBoxFocusEx.Add(pinTextbox, true);
            m_textBoxFocusEx.Add(confirmPinTextbox, false);

            pinLabel.Text = NetExtender.Properties.Localization.PIN;
            confirmPinLabel.Text = NetExtender.Properties.Localization.ConfirmPIN;
        }

        internal void SetCurrentTfa(ParseVpnMessage.vpnNeedTFA tfa)
        {
            m_tfa = tfa;
            InformationLabel.Text = m_tfa.defaultMessage;
            InformationTextBox.Text = m_tfa.defaultMessage;

            // Measures the message word-wrapped to the label's width. Any extra height goes to
            // both the label and the textbox and is added to the form height below. For example, a
            // measured height of 90 against the designer's 66 gives plusHeight 24, so a sysPIN
            // form becomes 400x244.
            Size stringSize = TextRenderer.MeasureText(m_tfa.defaultMessage, NECommonUtil.m_nunitoRegular14, InformationLabel.Size, TextFormatFlags.WordBreak);
            int plusHeight = 0;

            if (stringSize.Height > InformationLabel.Height)
            {
                plusHeight = stringSize.Height - InformationLabel.Height;
                InformationLabel.Height = stringSize.Height;
                InformationTextBox.Height = stringSize.Height;
            }

            // sysPIN hides both input rows and only asks for confirmation, which the callback
            // answers with "y".
            if (m_tfa.PIN == "sysPIN")
            {
                pinLabel.Hide();
                pinTextbox.Hide();
                m_textBoxFocusEx.Remove(pinTextbox);
                confirmPinLabel.Hide();
                confirmPinTextbox.Hide();
                // Cleared before Size is set because the size change runs Resize, which reads this
                // flag to choose the layout.
                confirm = false;
                m_textBoxFocusEx.Remove(confirmPinTextbox);

                if (m_tfa.defaultMessage.Contains("satisfied"))
                {
                    InformationTextBox.Show();
                    InformationLabel.Hide();
                }

                this.Size = new Size(400, 220 + plusHeight);
                OKButtonText = NetExtender.Properties.Localization.Yes;
                this.Refresh();
            }
            else if (m_tfa.PIN == "nextCode" || m_tfa.PIN == "chanllenge")
            {
                // These two modes keep only the PIN entry row.
                confirmPinLabel.Hide();
                confirmPinTextbox.Hide();
                confirm = false;
                m_textBoxFocusEx.Remove(confirmPinTextbox);
                this.Size = new Size(400, 240 + plusHeight);
                this.Refresh();
            }
            else
            {
                // Any other mode, newPIN included, keeps both rows at full height.
                this.Size = new Size(400, 270 + plusHeight);
                this.Refresh();
            }
        }

        private void pinTextbox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[pinTextbox] = true;
            this.Refresh();

        }

        private void pinTextbox_Leave(object sender, EventArgs e)
        {
            // Clears every flag, not only this box's.
            ResetFocus();
            this.Refresh();
        }

        private void confirmPinTextbox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[confirmPinTextbox] = true;
            this.Refresh();
        }

        private void confirmPinTextbox_Leave(object sender, EventArgs e)
        {
            ResetFocus();
            this.Refresh();
        }

        private void ResetFocus()
        {
            // Copies the keys first so the loop does not enumerate the key collection it writes
            // through.
            foreach (var key in new List<NEClientTextbox>(m_textBoxFocusEx.Keys))
            {
                m_textBoxFocusEx[key] = false;
            }
        }

        private void NETwoFactorForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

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

        private void NETwoFactorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whether the result is OK or Cancel.
            MainForm.HideTransparentBox();
        }

        private void NETwoFactorForm_callBackEvent(object sender, EventArgs e)
        {
            // newPIN requires a non-empty PIN that matches the confirm box. Either failure shows
            // an error popup offset 20,66 from the main form and leaves this form open.
            if (m_tfa.PIN == "newPIN")
            {
                if ((string.IsNullOrEmpty(pinTextbox.UserText)))
                {
                    NEErrorPopupForm errorPopup = new NEErrorPopupForm();
                    Point popupPt = MainForm.GetMainFormPosition();
                    popupPt.X += 20;
                    popupPt.Y += 66;
                    errorPopup.Location = popupPt;

                    errorPopup.SetMessage(NetExtender.Properties.Localization.PINNull, NEFloatingMsg.FloatingType.Error);
                    errorPopup.Show();
                }
                else if (pinTextbox.UserText != confirmPinTextbox.UserText)
                {
                    NEErrorPopupForm errorPopup = new NEErrorPopupForm();
                    Point popupPt = MainForm.GetMainFormPosition();
                    popupPt.X += 20;
                    popupPt.Y += 66;
                    errorPopup.Location = popupPt;

                    errorPopup.SetMessage(NetExtender.Properties.Localization.PINDifferent, NEFloatingMsg.FloatingType.Error);
                    errorPopup.Show();
                }
                else
                {
                    // The reply message is built and sent before the form closes with OK.
                    m_vpnMsgHandler.GenerateTfaCodeMsg(pinTextbox.UserText).SendVpnMessage(3000);
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }
            }
            else if (m_tfa.PIN == "sysPIN")
            {
                m_vpnMsgHandler.GenerateTfaCodeMsg("y").SendVpnMessage(3000);
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else if (m_tfa.PIN == "nextCode" || m_tfa.PIN == "chanllenge")
            {
                // These modes send the PIN text as typed, with no empty or match check.
                m_vpnMsgHandler.GenerateTfaCodeMsg(pinTextbox.UserText).SendVpnMessage(3000);
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else
            {
                // Any unrecognised mode closes with Cancel and sends nothing.
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
            }
        }

        private void NETwoFactorForm_Resize(object sender, EventArgs e)
        {
            // Update Location
            Point location = new Point(35, 48);
            // The label and the read-only textbox share this position, and only one of them is
            // visible.
            this.InformationLabel.Location = location;
            InformationTextBox.Location = location;

            if(confirm)
            {
                // The two-row layout right-aligns each box 52 px from the form's right edge, with
                // its label to the left. For example, a 400-wide form and a 190-wide box give X =
                // 158. With a label height of 66, the PIN row sits at Y = 134 and the confirm row
                // at 134 + 22 + 20 = 176.
                location.Y += this.InformationLabel.Height + 20;
                location.X = this.Width - 52 - pinTextbox.Width;
                this.pinTextbox.Location = location;
                location.X -= this.pinLabel.Width + NECommonUtil.s_controlGrap;
                this.pinLabel.Location = location;

                location.Y += this.confirmPinTextbox.Height + 20;
                location.X = this.Width - 52 - confirmPinTextbox.Width;
                this.confirmPinTextbox.Location = location;
                location.X -= this.confirmPinLabel.Width + NECommonUtil.s_controlGrap;
                this.confirmPinLabel.Location = location;
            }
            else
            {
                // Single row: the label starts at X 0 and the box follows at the label's width
                // plus s_controlGrap.
                location.Y += this.InformationLabel.Height + 20;
                location.X = 0;
                this.pinLabel.Location = location;
                location.X += this.pinLabel.Width + NECommonUtil.s_controlGrap;
                this.pinTextbox.Location = location;
            }
        }

        private void pinTextbox_ccKeyUpEvent(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // On Return, the PIN box moves focus forward while the confirm box is visible and
            // submits otherwise.
            if (e.KeyCode == Keys.Control || e.KeyCode == Keys.Return)
            {
                if(confirmPinTextbox.Visible)
                    this.SelectNextControl(this.ActiveControl, true, true, true, true);
                else
                    OKButton_ccBtnEvent(sender, new EventArgs());
            }
        }

        private void confirmPinTextbox_ccKeyUpEvent(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Control || e.KeyCode == Keys.Return)
            {
                // Return in the confirm box always submits through the base form's
                // OKButton_ccBtnEvent.
                OKButton_ccBtnEvent(sender, new EventArgs());
            }
        }
    }
}
