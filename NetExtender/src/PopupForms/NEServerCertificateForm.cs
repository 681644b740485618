/*
 * Warns that the server certificate is invalid and offers a Trust button and a View Certificate
 * button. SetServerCertificate stores the certificate record and logs its error. The view handler
 * splits the record's PEM text into certificates, treats the first as the server certificate and
 * adds the others to the current user's personal store. It shows the server certificate and then
 * removes only the issuers it added. On closing, the form deletes m_certificateFile if that path
 * is set and exists, and hides the main form's transparent box when UserNeedClose was set to true.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.IO;
using System.Collections.Generic;

using NetExtender.Properties;

namespace NetExtender.PopupForms
{
    public class NEServerCertificateForm : NEBasicPopupForm
    {
        /// <summary>
        /// Set only through the write-only UserNeedClose and read in FormClosing to decide whether
        /// the main form's transparent box is hidden.
        /// </summary>
        private bool m_needClose;
        /// <summary>
        /// Replaced by SetServerCertificate; viewButton_ccBtnEvent reads its certInfo text.
        /// </summary>
        private ParseVpnMessage.vpnServerCertificate m_certificate = new ParseVpnMessage.vpnServerCertificate();
        private String m_certificateFile = "";

        public NEServerCertificateForm()
        {
            InitializeComponent();

            InformationLabel.Font = NECommonUtil.m_nunitoRegular14;
            informationLabel2.Font = NECommonUtil.m_nunitoRegular14;
            viewButton.buttonFont = NECommonUtil.m_nunitoRegular14;
            titleText = Localization.SecurityAlert;
            OKButtonText = Localization.Trust;
            Size = new System.Drawing.Size(480, 260);

            viewButton.buttonText = Localization.ViewCertificate;
            viewButton.buttonType = NEClientButton.ButtonType.normalEmpty;
            viewButton.buttonColor = NECommonUtil.s_formPopupBackColor;
            viewButton.Size = new System.Drawing.Size(170, 27);
            // Anchors the button 21 px from the left and 25 px above the bottom; with Height 260
            // and a 27 px button, Y = 260 - 25 - 27 = 208. Size must be set above first.
            viewButton.Location = new System.Drawing.Point(21, Height - 25 - viewButton.Height);

            InformationLabel.Text = Localization.ServerCertificateTip1;
            informationLabel2.Text = Localization.ServerCertificateTip2;
        }

        #region interface area of public data and method

        public bool UserNeedClose
        {
            set { m_needClose = value; }
        }

        internal void SetServerCertificate(ParseVpnMessage.vpnServerCertificate cert)
        {
            m_certificate = cert;
            NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogin, $"Server certificate issue: {m_certificate.certError}");
        }

        #endregion
        #region form events
        public virtual void viewButton_ccBtnEvent(object sender, EventArgs e)
        {
            // The form's window handle is passed to DisplayCertificate.
            IntPtr h = Handle;

            // Splitting on the BEGIN marker removes it, which is why each piece gets it back
            // below; Trim and RemoveEmptyEntries stop leading whitespace from becoming an extra
            // piece, so two PEM blocks give exactly two entries.
            string[] certificateChain = m_certificate.certInfo.Trim().Split(new string[] { "-----BEGIN CERTIFICATE-----" }, StringSplitOptions.RemoveEmptyEntries);

            X509Certificate2 serverCert = null;
            X509Certificate2Collection issuerCerts = new X509Certificate2Collection();

            // ReadWrite is needed because issuer certificates are added and removed during this
            // call; the store is closed in finally.
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);

            try
            {
                // A block that does not parse lands in the catch below, as a failed viewer does.
                for (int i = 0; i < certificateChain.Length; i++)
                {
                    certificateChain[i] = "-----BEGIN CERTIFICATE-----" + certificateChain[i];
                    // UTF8Encoding(true) only affects GetPreamble, so GetBytes returns the PEM
                    // text bytes with no byte order mark.
                    X509Certificate2 tempCert = new X509Certificate2(new UTF8Encoding(true).GetBytes(certificateChain[i]));

                    // The first block is taken as the server certificate and all later blocks as its
                    // issuers. With no blocks, serverCert stays null.
                    if (i == 0)
                    {
                        serverCert = new X509Certificate2(new UTF8Encoding(true).GetBytes(certificateChain[i]));
                        continue;
                    }

                    issuerCerts.Add(tempCert);
                }

                // Holds only the certificates this call added, so issuers the user already had
                // stay in the store after cleanup.
                List<X509Certificate2> needRemoveCerts = new List<X509Certificate2>();

                foreach (var trustCert in issuerCerts)
                {
                    if (!store.Certificates.Contains(trustCert))
                    {
                        store.Add(trustCert);
                        needRemoveCerts.Add(trustCert);
                    }
                }

                // An empty or null return means the viewer opened; the temporary issuers are
                // removed as soon as it returns.
                string error = NECommonUtil.DisplayCertificate(serverCert, h, NetExtenderUtil.GetNetLogonStatus());
                foreach (var trustCert in needRemoveCerts)
                {
                    store.Remove(trustCert);
                }

                if (!String.IsNullOrEmpty(error))
                {
                    MainForm.ShowMessageForm(Localization.OpenFileFailed, NEFloatingMsg.FloatingType.Error);
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, String.Format("Failed to open {0} file, error is {1}", m_certificateFile, error));
                }
            }
            catch (Exception ex)
            {
                MainForm.ShowMessageForm(Localization.OpenFileFailed, NEFloatingMsg.FloatingType.Error);
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, String.Format("Failed to open {0} file, error is {1}", m_certificateFile, ex.Message));
            }
            finally
            {
                store.Close();
            }
        }

        private void NEServerCertificateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!String.IsNullOrEmpty(m_certificateFile) && File.Exists(m_certificateFile))
            {
                File.Delete(m_certificateFile);
            }
            // Don't send a disconnect, we don't actually have a connection yet!
            if (m_needClose)
            {
                MainForm.HideTransparentBox(false);
            }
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
        private System.Windows.Forms.Label InformationLabel;
        private NEClientButton viewButton;
        private System.Windows.Forms.Label ThirdPic;
        private System.Windows.Forms.Label informationLabel2; 
        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.InformationLabel = new System.Windows.Forms.Label();
            this.viewButton = new NetExtender.NEClientButton();
            this.ThirdPic = new System.Windows.Forms.Label();
            this.informationLabel2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // InformationLabel
            // 
            this.InformationLabel.BackColor = System.Drawing.Color.Transparent;
            this.InformationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.InformationLabel.ForeColor = System.Drawing.Color.White;
            this.InformationLabel.Location = new System.Drawing.Point(50, 53);
            this.InformationLabel.Name = "InformationLabel";
            this.InformationLabel.Size = new System.Drawing.Size(401, 67);
            this.InformationLabel.TabIndex = 12;
            this.InformationLabel.Text = "NetExtender detected  the server certificate is not valid.  This may happen if the" +
    " server is misconfigured or an attacker has compromised your connection.";
            // 
            // viewButton
            // 
            this.viewButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.viewButton.BackColor = System.Drawing.Color.Transparent;
            this.viewButton.buttonColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(75)))), ((int)(((byte)(84)))));
            this.viewButton.buttonEvent = true;
            this.viewButton.buttonFocusEnable = true;
            this.viewButton.buttonText = "Default Button";
            this.viewButton.buttonType = NetExtender.NEClientButton.ButtonType.normalFull;
            this.viewButton.ForeColor = System.Drawing.Color.Transparent;
            this.viewButton.Location = new System.Drawing.Point(9, 348);
            this.viewButton.Margin = new System.Windows.Forms.Padding(0);
            this.viewButton.Name = "viewButton";
            this.viewButton.Size = new System.Drawing.Size(92, 27);
            this.viewButton.TabIndex = 1;
            this.viewButton.ccMouseUpEvent += new NetExtender.NEClientButton.ccBtnMouseUpDel(this.viewButton_ccBtnEvent);
            // 
            // ThirdPic
            // 
            this.ThirdPic.BackColor = System.Drawing.Color.Transparent;
            this.ThirdPic.Image = global::NetExtender.Properties.Resources.Fail;
            this.ThirdPic.Location = new System.Drawing.Point(21, 53);
            this.ThirdPic.Name = "ThirdPic";
            this.ThirdPic.Size = new System.Drawing.Size(24, 24);
            this.ThirdPic.TabIndex = 19;
            // 
            // informationLabel2
            // 
            this.informationLabel2.BackColor = System.Drawing.Color.Transparent;
            this.informationLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.informationLabel2.ForeColor = System.Drawing.Color.White;
            this.informationLabel2.Location = new System.Drawing.Point(50, 120);
            this.informationLabel2.Name = "informationLabel2";
            this.informationLabel2.Size = new System.Drawing.Size(401, 81);
            this.informationLabel2.TabIndex = 20;
            this.informationLabel2.Text = "Click \"View Certificate\" to view the certificate. If you under-\r\nstand the risks i" +
    "nvolved, click \"Trust\" to continue the conne-\r\nction.";
            // 
            // NEServerCertificateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(463, 400);
            this.Controls.Add(this.informationLabel2);
            this.Controls.Add(this.ThirdPic);
            this.Controls.Add(this.viewButton);
            this.Controls.Add(this.InformationLabel);
            this.Name = "NEServerCertificateForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NEServerCertificateForm_FormClosing);
            this.Controls.SetChildIndex(this.InformationLabel, 0);
            this.Controls.SetChildIndex(this.viewButton, 0);
            this.Controls.SetChildIndex(this.ThirdPic, 0);
            this.Controls.SetChildIndex(this.informationLabel2, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
