using System;
using System.Drawing;
using System.Windows.Forms;
using NetExtender.PopupForms;
using NetExtender.Properties;

namespace NetExtender
{
    /// <summary>
    /// The bar under the title that tells how many days are left before the password expires. Its
    /// link opens the change-password form and reports the new password once the form is sent;
    /// the close mark hides the bar until MainForm shows it again.
    /// </summary>
    public class NEChangePasswordTip : UserControl
    {
        private Label tipLabel;
        private Label changeLabel;
        private PictureBox closePictureBox;

        public delegate void CallChangePasswordClickedDel(object sender, StringEventArgs e);
        public event CallChangePasswordClickedDel changePasswordCallBackEvent;

        /// <summary>
        /// True once the user closed the tip (or MainForm dismissed it); MainForm only shows the
        /// tip again while this is false.
        /// </summary>
        public bool UserClose { get; set; }

        public NEChangePasswordTip()
        {
            InitializeComponent();
        }

        public void SetExpireDay(int days)
        {
            tipLabel.Text = string.Format(Localization.PasswordExpireTip, days);
            changeLabel.Left = tipLabel.Right + NECommonUtil.s_controlGrap;
        }

        private void changeLabel_Click(object sender, EventArgs e)
        {
            MainForm.ShowTransparentBox("", false);
            NEChangePasswordForm cpForm = new NEChangePasswordForm();
            cpForm.StartPosition = FormStartPosition.CenterParent;
            MainForm.setPanding_Status(true, cpForm);
            if (cpForm.ShowDialog(this) == DialogResult.OK && changePasswordCallBackEvent != null)
            {
                changePasswordCallBackEvent(this, new StringEventArgs(cpForm.UserNewPassword));
            }
            MainForm.setPanding_Status(false, null);
        }

        private void closePictureBox_Click(object sender, EventArgs e)
        {
            UserClose = true;
            Hide();
        }

        private void InitializeComponent()
        {
            tipLabel = new Label { AutoSize = true, Font = NECommonUtil.m_nunitoRegular13, ForeColor = NECommonUtil.s_controlNamePanelForeColor, Location = new Point(10, 4) };
            changeLabel = new Label { AutoSize = true, Cursor = Cursors.Hand, Font = NECommonUtil.m_nunitoRegular13, ForeColor = NECommonUtil.s_controlNormalFullColor, Location = new Point(300, 4), Name = "changeLabel", Text = Localization.ChangePasswordNow };
            changeLabel.Click += changeLabel_Click;
            closePictureBox = new PictureBox { Cursor = Cursors.Hand, Image = Resources.close, Location = new Point(574, 5), Size = new Size(16, 16), SizeMode = PictureBoxSizeMode.Zoom };
            closePictureBox.Click += closePictureBox_Click;
            Controls.Add(tipLabel);
            Controls.Add(changeLabel);
            Controls.Add(closePictureBox);
            BackColor = NECommonUtil.s_controlPanelNormalColor;
            Name = "NEChangePasswordTip";
            Size = new Size(600, 27);
        }
    }
}
