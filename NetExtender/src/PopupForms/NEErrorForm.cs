/*
 * Shows an alert popup with a word-wrapped message. SetErrMessage grows the form when the wrapped
 * text outgrows the label, and the Resize handler then refits the label to the form minus fixed
 * margins. Closing hides the main form's transparent box only if UserNeedClose was set true.
 */
using NetExtender.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NetExtender.PopupForms
{
    public partial class NEErrorForm : NEBasicPopupForm
    {
        #region variables
        private bool m_needClose;
        private string m_errorMessage = "";
        #endregion

        public NEErrorForm()
        {
            InitializeComponent();

            MessageLabel.Font = NECommonUtil.m_nunitoRegular14;
            MessageLabel.UseMnemonic = false;

            titleText = Localization.Alert;
            OKButtonText = Localization.OK;

            // Setting Size fires Resize, which sizes the label to Width-70 by Height-115, here 330
            // by 85.
            this.Size = new Size(400, 200);
        }

        public void SetErrMessage(string err)
        {
            m_errorMessage = err;

            // measure string
            Size MessageSize =  TextRenderer.MeasureText(m_errorMessage, MessageLabel.Font, new System.Drawing.Size(MessageLabel.Width, 0), TextFormatFlags.WordBreak);

            // Height 0 leaves the measurement unbounded vertically; the form only ever grows here.
            if( MessageSize.Height > MessageLabel.Height)
            {
                // 115 equals the margin Resize subtracts, so text measuring 120 yields form height
                // 235 and label height 120.
                this.Size = new Size(400, MessageSize.Height + 115);
            }

            MessageLabel.Text = m_errorMessage;
        }
        #region property
        public string UserOKButtonText
        {
            set
            {
                OKButtonText = value;
            }
        }

        public string UserCancelButtonText
        {
            set
            {
                CancelButtonText = value;
            }
        }

        public bool UserNeedClose
        {
            set
            {
                m_needClose = value;
            }
        }
        #endregion 

        private void NEErrorForm_Resize(object sender, EventArgs e)
        {
            MessageLabel.Location = new Point(35, 45);
            MessageLabel.Size = new Size(this.Width-70, this.Height-115);
        }

        private void NEErrorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_needClose)
            {
                MainForm.HideTransparentBox(true);
            }
        }
    }
}
