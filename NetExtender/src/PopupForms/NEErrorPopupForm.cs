using System;
using System.Drawing;
using System.Windows.Forms;

namespace NetExtender.PopupForms
{
    public partial class NEErrorPopupForm : Form
    {
        private NEFloatingMsg m_msgForm = new NEFloatingMsg();

        public NEErrorPopupForm()
        {
            InitializeComponent();
            NECommonUtil.SetFormRoundRectRgn(this, 10);

            this.Controls.Add(m_msgForm);
            m_msgForm.Location = new Point(0, 0);
            m_msgForm.BringToFront();
            m_msgForm.Show();
            // Makes the message as wide as the rounded form.
            m_msgForm.FloatingSize = this.Width;

            // The form closes itself once the message has faded out.
            m_msgForm.ccFadeOutEvent += FadeoutEvent;
        }

        public void SetMessage(string message, NEFloatingMsg.FloatingType type = NEFloatingMsg.FloatingType.Error)
        {
            m_msgForm.UserType = type;

            // Any type other than Save gets the warning color.
            if (type == NEFloatingMsg.FloatingType.Save)
            {
                BackColor = NECommonUtil.s_controlFloatingSaveColor;
            }
            else
            {
                BackColor = NECommonUtil.s_controlFloatingWarnColor;
            }
            
            m_msgForm.FadeIn(message);
        }

        public void FadeoutEvent(object sender, EventArgs e)
        {
            // Disposed rather than closed: mono ignores Close while a modal dialog is the active
            // form, which left the emptied form on screen. Disposing the form disposes the
            // message, which fades out again.
            if (!Disposing && !IsDisposed)
            {
                Dispose();
            }
        }
    }
}
