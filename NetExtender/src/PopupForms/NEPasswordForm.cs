/*
 * Runs a VPN login dialog that collects a username, password and domain for one profile. The
 * caller may first pass a known domain list with SetCurrentDomains, then calls SetCurrentProfile,
 * which either applies that list at once or disables the form and sends a detect-profile request.
 * Replies come back through callbacks registered with the MessageHandler singleton. Each callback
 * stores what it parsed and posts UI work with BeginInvoke: updating the domain list, asking about
 * a server certificate, asking for proxy credentials, or closing with Cancel. The chosen domain's
 * type switches the form between a short domain-only layout and the normal layout. Resize and
 * Paint both read the shared state that records this.
 */
using NetExtender.Properties;

namespace NetExtender.PopupForms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Security.Principal;
    using System.Windows.Forms;
    using System.Linq;

    /// <summary>
    /// Holds a PictureBox together with three bitmaps, one per state named select, hover and
    /// normal; every field is public and is set by the caller.
    /// </summary>
    internal class PictureBoxArgs
    {
        public PictureBox pic;
        public Bitmap select;
        public Bitmap hover;
        public Bitmap normal;

        public PictureBoxArgs()
        {

        }
    }

    public class NEPasswordForm : NEBasicPopupForm
    {
        /// <summary>
        /// Turns the JSON in callback data into the typed structs used below; a result equal to the
        /// struct's default is treated as nothing parsed.
        /// </summary>
        private static ParseVpnMessage m_vpnResponseParser = new ParseVpnMessage();
        /// <summary>
        /// Shared message hub: the callbacks are registered on it in the constructor and removed
        /// from it in FormClosing, and detect and certificate requests are built and sent through
        /// it.
        /// </summary>
        MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
        /// <summary>
        /// Set only when the constructor receives true, and read by FormEnable.
        /// </summary>
        private bool m_alwaysOnMode;

        private IContainer components;
        private Label StaticMessage;
        private Label userNameLabel;
        private Label passwordLabel;
        private Label picLabel;
        private NEClientTextbox domainTextbox;
        private Label domainLabel;
        private NEClientCombobox domainCombobox;

        /// <summary>
        /// The server's domain list. It is replaced, not merged, by SetCurrentDomains or by a
        /// detect-profile reply. A null or empty list selects the free-text domain input.
        /// </summary>
        List<ParseVpnMessage.vpnDomains> m_currentDomains = new List<ParseVpnMessage.vpnDomains>();
        /// <summary>
        /// Filled from the last server-certificate message and shown by PopupCertificateForm; its
        /// serverCert value is copied into the profile when the user accepts it.
        /// </summary>
        ParseVpnMessage.vpnServerCertificate m_currentCertificate = new ParseVpnMessage.vpnServerCertificate();
        /// <summary>
        /// Supplies the hostname and serverCert for every detect-profile request and the domain
        /// that UpdateDomains tries to keep.
        /// </summary>
        ParseVpnMessage.vpnFullProfiles m_currentProfile = new ParseVpnMessage.vpnFullProfiles();
        /// <summary>
        /// Stays empty until an error callback stores that message's defaultMessage.
        /// </summary>
        string m_error = "";

        /// <summary>
        /// Static, so it is shared by all instances. It only holds what this form registered, so
        /// FormClosing can unregister exactly those handlers.
        /// </summary>
        private static Dictionary<MessageCallBackData.MessageResponseType,
                Func<MessageCallBackData.MessageData, int>
            > m_msgCB = new Dictionary<MessageCallBackData.MessageResponseType, Func<MessageCallBackData.MessageData, int>>();

        /// <summary>
        /// Maps each bordered input to whether it has focus. Paint draws one border per entry and
        /// uses the select colour when the value is true.
        /// </summary>
        Dictionary<NEClientTextbox, bool> TextBoxFocusEx = new Dictionary<NEClientTextbox, bool>();

        /// <summary>
        /// Both credential boxes are created here rather than in InitializeComponent, and the
        /// constructor adds them to Controls.
        /// </summary>
        NEClientTextbox userNameTextbox = new NEClientTextbox();
        NEClientTextbox passwordTextbox = new NEClientTextbox();

        /// <summary>
        /// Stays true unless SetCurrentDomains runs, and decides whether SetCurrentProfile asks the
        /// server for domains.
        /// </summary>
        bool m_needDetectProfile = true;

        //  0: Only domain, short mode
        //  1: Normal
        int m_formMode = 1;

        /// <summary>
        /// Builds the controls, registers the message callbacks and wires up the event handlers.
        /// Nothing is sent to the server until SetCurrentProfile is called.
        /// </summary>
        public NEPasswordForm(bool alwaysOnMode)
        {
            this.InitializeComponent();

            //Font
            this.StaticMessage.Font = NECommonUtil.m_nunitoRegular14;
            this.userNameLabel.Font = NECommonUtil.m_nunitoRegular14;
            this.passwordLabel.Font = NECommonUtil.m_nunitoRegular14;
            this.domainLabel.Font = NECommonUtil.m_nunitoRegular14;
            
            this.titleText = Localization.Connect;
            this.OKButtonText = Localization.Loading;

            // 460x300 is the normal-mode size. Setting it raises Resize whenever the size changes,
            // and because m_formMode is 1 here, the full layout is applied.
            this.Size = new Size(460, 300);

            // OK stays inert, showing Loading, until UpdateDomains turns it back on and sets the
            // text to Connect.
            OKButtonEvent = false;

            // These tab indexes come before domainTextbox (3) and domainCombobox (4), so Tab moves
            // from username to password to domain.
            userNameTextbox.TabIndex = 1;
            passwordTextbox.TabIndex = 2;
            passwordTextbox.UserPassword = true;
            this.Controls.Add(userNameTextbox);
            this.Controls.Add(passwordTextbox);

            userNameTextbox.BackColor = Color.FromArgb(42, 42, 42);
            passwordTextbox.BackColor = Color.FromArgb(42, 42, 42);

            this.TextBoxFocusEx.Add(userNameTextbox, false);
            this.TextBoxFocusEx.Add(passwordTextbox, false);
            // Must follow InitializeComponent, which creates domainTextbox. This entry also marks
            // focus for domainCombobox, since both sit at the same location.
            this.TextBoxFocusEx.Add(domainTextbox, false);

            // Enter marks that box as focused, Leave clears every focus flag, and the key-up
            // handlers move focus on or submit.
            userNameTextbox.Enter += userNameTextBoxEx_Enter;
            userNameTextbox.Leave += userNameTextBoxEx_Leave;
            userNameTextbox.ccKeyUpEvent += userNameTextBox_KeyUp;
            passwordTextbox.Enter += passwordTextBoxEx_Enter;
            passwordTextbox.Leave += passwordTextBoxEx_Leave;
            passwordTextbox.ccKeyUpEvent += passwordTextBox_KeyUp;

            // Only one domain input is visible at a time. The free-text box stays hidden until
            // UpdateDomains finds an empty or null list.
            domainTextbox.Hide();

            // Calling this while another instance is still registered throws, because m_msgCB is
            // static and Add rejects a key that is already present.
            this.InitMessageCallBack();
            // Runs after the credential boxes are added, so they also get the handler that closes
            // the domain list.
            this.InitMouseDownEvent();

            //Language
            this.StaticMessage.Text = Localization.InputInfo;
            this.userNameLabel.Text = Localization.Username;
            this.passwordLabel.Text = Localization.Password;
            this.domainLabel.Text = Localization.Domain;

            if (alwaysOnMode)
            {
                this.m_alwaysOnMode = alwaysOnMode;
                // FormEnable skips domainTextbox in this mode, so it stays disabled even after
                // re-enabling.
                domainTextbox.Enabled = false;

            }
        }

        /// <summary>
        /// Registers the same three delegates with the message handler and with m_msgCB. Keeping
        /// the same delegate instances is what lets FormClosing remove exactly these.
        /// </summary>
        private void InitMessageCallBack()
        {
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.profile_detect_type, DetectProfileCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type, ServerCertificateCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.error_vpn_response_type, ErrorCallBack);
            

            m_msgCB.Add(MessageCallBackData.MessageResponseType.profile_detect_type, DetectProfileCallBack);
            m_msgCB.Add(MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type, ServerCertificateCallBack);
            m_msgCB.Add(MessageCallBackData.MessageResponseType.error_vpn_response_type, ErrorCallBack);
        }

        /// <summary>
        /// Clicking any direct child that is in Controls at this point closes the combobox's open
        /// list. NEClientTextbox reports its clicks through ccMouseDownEvent, so that event is used
        /// instead of MouseDown.
        /// </summary>
        private void InitMouseDownEvent()
        {
            foreach (Control ctl in this.Controls)
            {
                if (ctl is NEClientTextbox)
                {
                    ((NEClientTextbox)ctl).ccMouseDownEvent += Commmon_MouseDown;
                }
                else
                {
                    ctl.MouseDown += Commmon_MouseDown;
                }
            }
        }
       

        /// <summary>
        /// Reads and writes the username box's UserText directly.
        /// </summary>
        public string Username
        {
            get { return userNameTextbox.UserText; }
            set { userNameTextbox.UserText = value; }
        }

        public string Password
        {
            get { return passwordTextbox.UserText; }
            set { passwordTextbox.UserText = value; }
        }

        /// <summary>
        /// Read-only. It returns whichever domain input matches the current list state, so the
        /// result can be empty if the user never typed or picked one.
        /// </summary>
        public string Domain
        {
            get
            {
                // A non-empty server list means the combobox is the visible input. Otherwise the
                // free-text domain box is used.
                if (m_currentDomains != null && m_currentDomains.Count > 0)
                {
                    return domainCombobox.UserText;
                }
                else
                {
                    return domainTextbox.UserText;
                }
            }
        }

        /// <summary>
        /// Write-only. Passing true marks the field as fixed, and Tab and SelectNextControl then
        /// skip it.
        /// </summary>
        public bool UsernameFixed
        {
            set
            {
                // A fixed field is also taken out of the tab order.
                this.userNameTextbox.TabStop = !value;
                this.userNameTextbox.UserFixed = value;
            }
        }

        public bool PasswordFixed
        {
            set
            {
                this.passwordTextbox.TabStop = !value;
                this.passwordTextbox.UserFixed = value;
            }
        }

        /// <summary>
        /// Holds an empty string until an error callback runs. After the dialog closes with Cancel,
        /// the caller can read the server's error text here.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return m_error;
            }
        }

        /// <summary>
        /// The list is stored as given, by reference. A null or empty list later produces the
        /// free-text domain layout.
        /// </summary>
        internal void SetCurrentDomains(List<ParseVpnMessage.vpnDomains> domains)
        {
            this.m_currentDomains = domains;
            // Call this before SetCurrentProfile, which reads the flag: the list given here is
            // then used as it is and no detect-profile request is sent.
            this.m_needDetectProfile = false;
        }

        /// <summary>
        /// Shows the profile's domain and then fills the domain list, either by asking the server
        /// or from a list already set. An empty domain or a choose-during-login value leaves the
        /// combobox blank. Any other value is written to both domain inputs, so whichever one ends
        /// up visible already shows it.
        /// </summary>
        internal void SetCurrentProfile(ParseVpnMessage.vpnFullProfiles profile)
        {
            this.m_currentProfile = profile;

            if (String.IsNullOrEmpty(profile.domain))
            {
                this.domainCombobox.UserText = "";
            }
            else if (profile.domain == NetExtenderUtil.CHOOSE_DURING_LOGIN || profile.domain == NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG)
            {
                this.domainCombobox.UserText = "";
            }
            else
            {
                this.domainCombobox.UserText = profile.domain;
                this.domainTextbox.UserText = profile.domain;
            }

            string os_user = WindowsIdentity.GetCurrent().Name;

            // While detection is pending the fields stay disabled and OK stays inert with the
            // Loading text. UpdateDomains re-enables them once DetectProfileCallBack delivers
            // domains.
            if (m_needDetectProfile)
            {
                this.FormEnable(false);
                m_vpnMsgHandler.GenerateDetectProfileMsg(
                os_user,
                m_currentProfile.hostname,
                m_currentProfile.serverCert).
                SendVpnMessage(3000);
            }
            else
            {
                this.UpdateDomains();
            }
        }

        /// <summary>
        /// Turns the inputs and their labels on or off together and sets ShowPending to the
        /// opposite. Passing false therefore means busy and passing true means ready. The base form
        /// gets the same flag through BasicFormEnable.
        /// </summary>
        private void FormEnable(bool enable)
        {
            this.userNameLabel.Enabled = enable;
            this.userNameTextbox.Enabled = enable;
            this.passwordLabel.Enabled = enable;
            this.passwordTextbox.Enabled = enable;
            this.domainLabel.Enabled = enable;
            this.domainCombobox.Enabled = enable;
            if (!this.m_alwaysOnMode)
                this.domainTextbox.Enabled = enable;
            this.ShowPending = !enable;
            this.BasicFormEnable(enable);
        }

        /// <summary>
        /// Handles a detect-profile reply. It always returns 1, even when the parsed data is
        /// dropped.
        /// </summary>
        private int DetectProfileCallBack(MessageCallBackData.MessageData cbData)
        {
            var msgData = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnDetectProfile>(cbData);

            // A parse result equal to default counts as nothing parsed, and the message is
            // dropped.
            if (!EqualityComparer<ParseVpnMessage.vpnDetectProfile>.Default.Equals(msgData, default(ParseVpnMessage.vpnDetectProfile)))
            {
                // The domain list is stored here, and the UI work is posted with BeginInvoke so it
                // runs on the form's thread.
                SetCurrentProfiles(msgData.domains);
                this.BeginInvoke(new MethodInvoker(this.UpdateDomains));
            }

            return 1;
        }

        /// <summary>
        /// Stores the certificate from the message and posts the prompt that asks the user to
        /// accept or reject it.
        /// </summary>
        private int ServerCertificateCallBack(MessageCallBackData.MessageData cbData)
        {
            var msgData = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnServerCertificate>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnServerCertificate>.Default.Equals(msgData, default(ParseVpnMessage.vpnServerCertificate)))
            {
                SetCurrentServerCertificate(msgData);
                this.BeginInvoke(new MethodInvoker(this.PopupCertificateForm));
            }

            return 1;
        }

        /// <summary>
        /// Picks a parser by the failed message's type: profile errors for detection and proxy, and
        /// generic errors for certificate checks. In every case it returns 1.
        /// </summary>
        private int ErrorCallBack(MessageCallBackData.MessageData cbData)
        {
            // Only errors for detect-profile, proxy-authenticate and server-certificate messages
            // are handled. Other error types are ignored here.
            if (cbData.m_type == MessageCallBackData.MessageType.detectProfile || cbData.m_type == MessageCallBackData.MessageType.proxyAuthenticate)
            {

                var msgData = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnProfileErrorData>(cbData);
                if (!EqualityComparer<ParseVpnMessage.vpnProfileErrorData>.Default.Equals(msgData, default(ParseVpnMessage.vpnProfileErrorData)))
                {
                    this.SetCurrentError(msgData.defaultMessage);
                    // A "verifyProxy" error asks for proxy credentials instead of closing. Any
                    // other error closes the dialog with Cancel, leaving the text in ErrorMessage.
                    if (msgData.error == "verifyProxy")
                    {
                        this.BeginInvoke(new MethodInvoker(this.HandleProxy));
                    }
                    else
                    {
                        this.BeginInvoke(new MethodInvoker(this.HandleErrorMessage));
                    }
                }
            }
            else if (cbData.m_type == MessageCallBackData.MessageType.verifyServerCertificate)
            {
                var errorMsgData = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnErrorData>(cbData);
                if (!EqualityComparer<ParseVpnMessage.vpnErrorData>.Default.Equals(errorMsgData, default(ParseVpnMessage.vpnErrorData)))
                {
                    this.SetCurrentError(errorMsgData.defaultMessage);
                    this.BeginInvoke(new MethodInvoker(this.HandleErrorMessage));
                }
            }

            return 1;
        }

        /// <summary>
        /// Runs on the form's thread after domains are known. It re-enables the inputs, turns on
        /// OK, and fills the combobox from m_currentDomains before choosing a layout. For example,
        /// with the list [A, B] and a profile domain C, A is selected. If CheckDomainType accepts
        /// A's type, the form shrinks to 460x180 in mode 0.
        /// </summary>
        private void UpdateDomains()
        {
            this.FormEnable(true);
            this.OKButtonText = Localization.Connect;
            OKButtonEvent = true;

            if (this.m_currentDomains != null && this.m_currentDomains.Count > 0)
            {
                bool isProfileDomainEqualsList = false;

                foreach (var item in this.m_currentDomains)
                {
                    // AddList is called once per entry, in list order, so the combobox shows the
                    // server's order.
                    domainCombobox.AddList(item.domainName);
                    if (this.m_currentProfile.domain == item.domainName)
                    {
                        isProfileDomainEqualsList = true;
                    }
                }

                domainCombobox.Show();

                // The profile's domain is kept only if the server lists it. Otherwise the first
                // entry is used. With duplicate names, the first match decides the mode.
                if (isProfileDomainEqualsList)
                {
                    domainCombobox.UserText = this.m_currentProfile.domain;
                }
                else
                {
                    domainCombobox.UserText = this.m_currentDomains[0].domainName;
                }

                
                // Finds the first entry whose name matches the chosen text and lets its type pick
                // the layout. Each guard on m_formMode makes a switch run only when the mode
                // actually changes.
                foreach (var item in this.m_currentDomains)
                {
                    if (item.domainName == domainCombobox.UserText)
                    {
                        if (NECommonUtil.CheckDomainType(item.domainType) && this.m_formMode != 0)
                        {
                            // m_formMode is set before Size changes, because the Resize that Size
                            // raises reads it to choose the layout. The mode guard also keeps the
                            // Add calls below from meeting keys that are already present, which
                            // would throw.
                            this.m_formMode = 0;
                            userNameLabel.Hide();
                            userNameTextbox.Hide();
                            passwordLabel.Hide();
                            passwordTextbox.Hide();
                            StaticMessage.Hide();
                            // Paint draws a border for every entry in TextBoxFocusEx, so the
                            // credential boxes leave it while they are hidden and return when they
                            // are shown.
                            TextBoxFocusEx.Remove(userNameTextbox);
                            TextBoxFocusEx.Remove(passwordTextbox);
                            this.Size = new Size(460, 180);
                            Refresh();

                        }
                        else if (!NECommonUtil.CheckDomainType(item.domainType) && this.m_formMode != 1)
                        {
                            this.m_formMode = 1;
                            userNameLabel.Show();
                            userNameTextbox.Show();
                            passwordLabel.Show();
                            passwordTextbox.Show();
                            StaticMessage.Show();
                            TextBoxFocusEx.Add(userNameTextbox, false);
                            TextBoxFocusEx.Add(passwordTextbox, false);
                            this.Size = new Size(460, 300);
                            Refresh();
                        }

                        break;
                    }
                }
            }
            else
            {
                // An empty or null list falls back to free text in domainTextbox.
                this.domainCombobox.Hide();
                this.domainTextbox.Show();
            }

            // A final repaint so the borders match the current entries of TextBoxFocusEx.
            Refresh();

        }

        /// <summary>
        /// Replaces the domain list without touching m_needDetectProfile, unlike SetCurrentDomains.
        /// DetectProfileCallBack uses it from the message thread.
        /// </summary>
        internal void SetCurrentProfiles(List<ParseVpnMessage.vpnDomains> domains)
        {
            this.m_currentDomains = domains;
        }

        /// <summary>
        /// Stores the certificate by assignment; PopupCertificateForm reads this field once it runs
        /// on the form's thread.
        /// </summary>
        internal void SetCurrentServerCertificate(ParseVpnMessage.vpnServerCertificate cert)
        {
            this.m_currentCertificate = cert;
        }

        /// <summary>
        /// The stored text is what ErrorMessage returns once the dialog closes.
        /// </summary>
        internal void SetCurrentError(string err)
        {
            this.m_error = err;
        }
        

        /// <summary>
        /// Runs on the form's thread when the server asks for proxy credentials. It shows the proxy
        /// dialog modally over this form.
        /// </summary>
        private void HandleProxy()
        {
            NEProxyPasswordForm f = new NEProxyPasswordForm();
            
            // Centres the child on this form. For example, a form at X = 100 with Width 460 and a
            // child Width of 300 gives 100 + 230 - 150 = 180.
            f.Location = new Point(
                Location.X + Width / 2 - f.Width / 2,
                Location.Y + Height / 2 - f.Height / 2);

            // Moves this form 5000 pixels off screen while the child dialog is open. The OK branch
            // moves it back.
            this.Location = new Point(this.Location.X, this.Location.Y - 5000);
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                string os_user = WindowsIdentity.GetCurrent().Name;
                m_vpnMsgHandler.GenerateDetectProfileMsg(
                os_user,
                m_currentProfile.hostname,
                m_currentProfile.serverCert).
                SendVpnMessage(3000);

                // After new proxy credentials, detection is sent again. Its reply then goes
                // through DetectProfileCallBack or ErrorCallBack as usual.
                this.Location = new Point(this.Location.X, this.Location.Y + 5000);
            }
            else
            {
                // If the user cancels the proxy prompt, a clearProxyAuthenticate message is sent
                // and the dialog closes with Cancel. The proxy error text saved by ErrorCallBack
                // stays available in ErrorMessage.
                m_vpnMsgHandler.
                GenerateCommonMsg(MessageCallBackData.MessageType.clearProxyAuthenticate).
                SendVpnMessage(3000);
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// Re-enables the form before closing with Cancel, leaving the server's message in
        /// ErrorMessage for the caller.
        /// </summary>
        private void HandleErrorMessage()
        {
            this.FormEnable(true);
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Centres the certificate dialog and moves this form off screen in the same way as
        /// HandleProxy, then hands the dialog the stored certificate.
        /// </summary>
        private void PopupCertificateForm()
        {
            NEServerCertificateForm f = new NEServerCertificateForm();

            f.Location = new Point(
                Location.X + Width / 2 - f.Width / 2,
                Location.Y + Height / 2 - f.Height / 2);

            this.Location = new Point(this.Location.X, this.Location.Y - 5000);

            f.SetServerCertificate(this.m_currentCertificate);
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                string os_user = WindowsIdentity.GetCurrent().Name;

                // The accepted certificate is copied into the profile, so the repeated detect
                // request carries it.
                m_currentProfile.serverCert = m_currentCertificate.serverCert;
                m_vpnMsgHandler.GenerateDetectProfileMsg(
                os_user,
                m_currentProfile.hostname,
                m_currentProfile.serverCert).
                SendVpnMessage(3000);

                this.Location = new Point(this.Location.X, this.Location.Y + 5000);
            }
            else
            {
                // When the user rejects the certificate, a certificate-accept message is sent with
                // false for the profile's current serverCert.
                m_vpnMsgHandler.GenerateServerCertAcceptMsg(m_currentProfile.serverCert, false)
                    .SendVpnMessage(3000);
            }
            
        }

        /// <summary>
        /// Draws a rounded border with radius 2 around every input listed in TextBoxFocusEx. Boxes
        /// removed from it in short mode get no border.
        /// </summary>
        private void NEPasswordForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            Pen pen = new Pen(new SolidBrush(NECommonUtil.s_controlNormalBorderColor), 1);
            Pen Penselect = new Pen(new SolidBrush(NECommonUtil.s_controlSelectBorderColor), 1);

            Rectangle r = Rectangle.Empty;

            foreach (var item in TextBoxFocusEx)
            {
                r.Location = item.Key.Location;
                r.Size = item.Key.Size;
                // Grows the box by one pixel on every side for the border. For example, 190x23 at
                // (203,219) becomes 192x25 at (202,218).
                r.X -= 1;
                r.Y -= 1;
                r.Height += 2;
                r.Width += 2;
                using (GraphicsPath path = NECommonUtil.GetRoundedRectangle(r, 2, true, true, true, true))
                {
                    if (item.Value == false && pen != null)
                    {
                        g.DrawPath(pen, path);
                    }
                    else if (item.Value == true && Penselect != null)
                    {
                        g.DrawPath(Penselect, path);
                    }
                }
            }
        }

        /// <summary>
        /// Clears every flag, so after any Leave no border keeps the highlight until the next Enter
        /// sets one.
        /// </summary>
        private void ResetFocus()
        {
            // Keys are copied first because setting a value while enumerating the dictionary's own
            // Keys throws InvalidOperationException on .NET Framework.
            foreach (var item in new List<NEClientTextbox>(TextBoxFocusEx.Keys))
            {
                TextBoxFocusEx[item] = false;
            }
        }

        /// <summary>
        /// Refresh triggers Paint, which redraws this box's border in the select colour.
        /// </summary>
        private void userNameTextBoxEx_Enter(object sender, EventArgs e)
        {
            TextBoxFocusEx[userNameTextbox] = true;
            Refresh();
        }

        private void passwordTextBoxEx_Enter(object sender, EventArgs e)
        {
            TextBoxFocusEx[passwordTextbox] = true;
            Refresh();
        }

        private void passwordTextBoxEx_Leave(object sender, EventArgs e)
        {
            ResetFocus();
            Refresh();
        }

        private void userNameTextBoxEx_Leave(object sender, EventArgs e)
        {
            ResetFocus();
            Refresh();
        }

        /// <summary>
        /// Return or Control moves forward to the next tab stop, wrapping around and searching
        /// nested controls, so fixed fields with TabStop false are skipped.
        /// </summary>
        private void userNameTextBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Control)
            {
                this.SelectNextControl(
                this.ActiveControl, true, true, true, true);
            }
        }

        private void passwordTextBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {

            // When the domain textbox is hidden (combobox shown) or disabled, Return on the
            // password field submits. Otherwise it moves to the next field.
            if ((e.KeyCode == Keys.Return || e.KeyCode == Keys.Control) &&
                (!domainTextbox.Visible || !domainTextbox.Enabled))
            {
                OKButton_ccBtnEvent(sender, new EventArgs());
            }
            else if((e.KeyCode == Keys.Return || e.KeyCode == Keys.Control))
            {
                this.SelectNextControl(
            this.ActiveControl, true, true, true, true);
            }

        }

        /// <summary>
        /// Runs on every close, including the Cancel paths started from the callbacks.
        /// </summary>
        private void NEPasswordForm_FormClosing(object sender, FormClosingEventArgs e)
        {

            // Unregistering on close matters because the callbacks post work with BeginInvoke,
            // which throws once the form's handle is gone. Clearing the static table lets the next
            // instance Add the same keys again; Add throws on a key that is already present.
            foreach (var item in m_msgCB)
            {
                m_vpnMsgHandler.RemoveMessageCallBack(item.Key, item.Value);
            }
            m_msgCB.Clear();

            MainForm.HideTransparentBox(true);
        }

        /// <summary>
        /// Wired to every child control by InitMouseDownEvent, so a click anywhere on the form
        /// closes the domain list.
        /// </summary>
        private void Commmon_MouseDown(object sender, MouseEventArgs e)
        {
            this.domainCombobox.AutoHide();
        }

        /// <summary>
        /// Handles clicks on the form's own background, which InitMouseDownEvent does not cover.
        /// </summary>
        private void NEPasswordForm_MouseDown(object sender, MouseEventArgs e)
        {
            this.domainCombobox.AutoHide();
        }

        /// <summary>
        /// Only Return submits from the free-text domain box; Control does not, unlike in the
        /// credential boxes.
        /// </summary>
        private void domainTextbox_ccKeyUpEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            { 
                OKButton_ccBtnEvent(sender, new EventArgs());
            }
        }

        /// <summary>
        /// When a username is already filled in, focus moves from the active control to the next
        /// tab stop, so the cursor does not wait on the prefilled field.
        /// </summary>
        private void NEPasswordForm_Shown(object sender, EventArgs e)
        {
            //Fix bug accidental return after select return key from homepage
            if (this.userNameTextbox.UserText != "")
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
        }

        /// <summary>
        /// Runs when the user picks a domain. If no entry matches the picked name, the layout stays
        /// as it is.
        /// </summary>
        private void domainCombobox_ccSelectChangedEvent(object sender, EventArgs e)
        {
            foreach (var item in this.m_currentDomains)
            {
                if (item.domainName == this.domainCombobox.UserText)
                {
                    // Same mode switch as in UpdateDomains. Both copies must stay in step.
                    if (NECommonUtil.CheckDomainType(item.domainType) && this.m_formMode != 0)
                    {
                        this.m_formMode = 0;
                        this.userNameLabel.Hide();
                        this.userNameTextbox.Hide();
                        this.passwordLabel.Hide();
                        this.passwordTextbox.Hide();
                        StaticMessage.Hide();
                        this.TextBoxFocusEx.Remove(this.userNameTextbox);
                        this.TextBoxFocusEx.Remove(this.passwordTextbox);
                        this.Size = new Size(460, 180);
                        Refresh();
                    }

                    else if (!NECommonUtil.CheckDomainType(item.domainType) && this.m_formMode != 1)
                    {
                        this.m_formMode = 1;
                        this.userNameLabel.Show();
                        this.userNameTextbox.Show();
                        this.passwordLabel.Show();
                        this.passwordTextbox.Show();
                        StaticMessage.Show();
                        this.TextBoxFocusEx.Add(this.userNameTextbox, false);
                        this.TextBoxFocusEx.Add(this.passwordTextbox, false);
                        this.Size = new Size(460, 300);
                        Refresh();
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Places the rows from the right edge according to m_formMode. In normal mode with Width
        /// 460 and a 190-wide box, the boxes sit at X = 460 - 36 - 190 = 234. If StaticMessage is
        /// 17 high, the username row is at Y = 53 + 17 + 43 = 113. With a 23-high box, the password
        /// row is at 113 + 23 + 18 = 154 and the domain row at 154 + 23 + 18 = 195.
        /// </summary>
        private void NEPasswordForm_Resize(object sender, EventArgs e)
        {
            picLabel.Location = new Point(29, 63);
            // Lays out right-aligned rows. For example, Width 460 and a message 317 wide give X =
            // 460 - 49 - 317 = 94. Each label sits left of its box by its width plus
            // s_controlGrap, 2 pixels lower.
            Point start = new Point(this.Width - 49 - StaticMessage.Width, 53);
            if (this.m_formMode == 1)
            {
                StaticMessage.Location = start;
                start.Y += StaticMessage.Height + 43;
                start.X = this.Width - 36 - userNameTextbox.Width;
                this.userNameTextbox.Location = start;
                start.X = start.X - userNameLabel.Width - NECommonUtil.s_controlGrap;
                start.Y += 2;
                this.userNameLabel.Location = start;
                start.Y -= 2;
                start.X = userNameTextbox.Location.X;
                start.Y += userNameTextbox.Height + 18;
                this.passwordTextbox.Location = start;
                start.X = start.X - this.passwordLabel.Width - NECommonUtil.s_controlGrap;
                start.Y += 2;
                this.passwordLabel.Location = start;
                start.Y -= 2;
                start.X = passwordTextbox.Location.X;
                start.Y += passwordTextbox.Height + 18;
            }
            else
            {
                // Short mode: the domain row takes the place of the message, 20 pixels below its
                // top.
                start.Y += 20;
                // The hidden username box's width still decides the domain box's X, so the domain
                // input lines up with where the credential boxes would be.
                start.X = this.Width - 36 - userNameTextbox.Width;
            }
            

            this.domainTextbox.Location = start;
            // Both domain inputs share one position; only one of them is visible.
            this.domainCombobox.Location = start;
            start.X = start.X - this.domainLabel.Width - NECommonUtil.s_controlGrap;
            start.Y += 2;
            this.domainLabel.Location = start;
        }

        private void domainCombobox_Enter(object sender, EventArgs e)
        {
            // Keyed on domainTextbox because both domain inputs share its rectangle in
            // TextBoxFocusEx.
            TextBoxFocusEx[domainTextbox] = true;
            Refresh();
        }

        /// <summary>
        /// Closes the open list and clears all focus flags, which removes the highlight from the
        /// shared domain border.
        /// </summary>
        private void domainCombobox_Leave(object sender, EventArgs e)
        {
            this.domainCombobox.AutoHide();
            ResetFocus();
            Refresh();
        }

        /// <summary>
        /// Disposes the components container when there is one, then lets the base form dispose the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the labels, the domain inputs and the logo label, and wires the form's own
        /// events. The positions, fonts and texts set here are later replaced by Resize and by the
        /// constructor. Calling SetChildIndex with 0 for each control in turn leaves domainCombobox
        /// at the front of the z-order, above the domainTextbox that shares its spot.
        /// </summary>
        private void InitializeComponent()
        {
            this.StaticMessage = new Label();
            this.userNameLabel = new Label();
            this.passwordLabel = new Label();
            this.picLabel = new Label();
            this.domainTextbox = new NEClientTextbox();
            this.domainLabel = new Label();
            this.domainCombobox = new NEClientCombobox();
            this.SuspendLayout();

            this.StaticMessage.AutoSize = true;
            this.StaticMessage.BackColor = Color.Transparent;
            this.StaticMessage.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            this.StaticMessage.ForeColor = Color.White;
            this.StaticMessage.Location = new Point(122, 68);
            this.StaticMessage.Name = "StaticMessage";
            this.StaticMessage.Size = new Size(317, 17);
            this.StaticMessage.TabIndex = 0;
            this.StaticMessage.Text = "Please input your username and paasowrd";

            this.userNameLabel.BackColor = Color.Transparent;
            this.userNameLabel.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            this.userNameLabel.ForeColor = Color.White;
            this.userNameLabel.Location = new Point(102, 123);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new Size(75, 19);
            this.userNameLabel.TabIndex = 0;
            this.userNameLabel.Text = "UserName";
            this.userNameLabel.TextAlign = ContentAlignment.MiddleRight;

            this.passwordLabel.BackColor = Color.Transparent;
            this.passwordLabel.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            this.passwordLabel.ForeColor = Color.White;
            this.passwordLabel.Location = new Point(102, 175);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new Size(73, 19);
            this.passwordLabel.TabIndex = 0;
            this.passwordLabel.Text = "Password";
            this.passwordLabel.TextAlign = ContentAlignment.MiddleRight;

            this.picLabel.AutoSize = true;
            this.picLabel.BackColor = Color.Transparent;
            this.picLabel.Image = Resources.connectLogo;
            this.picLabel.Location = new Point(31, 106);
            this.picLabel.MaximumSize = new Size(100, 100);
            this.picLabel.MinimumSize = new Size(100, 100);
            this.picLabel.Name = "picLabel";
            this.picLabel.Size = new Size(100, 100);
            this.picLabel.TabIndex = 12;

            this.domainTextbox.BackColor = Color.FromArgb(42, 42, 42);
            this.domainTextbox.Location = new Point(203, 219);
            this.domainTextbox.Name = "domainTextbox";
            this.domainTextbox.Size = new Size(190, 23);
            this.domainTextbox.TabIndex = 3;
            this.domainTextbox.UserText = "";
            this.domainTextbox.ccKeyUpEvent += domainTextbox_ccKeyUpEvent;

            this.domainLabel.BackColor = Color.Transparent;
            this.domainLabel.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            this.domainLabel.ForeColor = Color.White;
            this.domainLabel.Location = new Point(117, 230);
            this.domainLabel.Name = "domainLabel";
            this.domainLabel.Size = new Size(60, 19);
            this.domainLabel.TabIndex = 23;
            this.domainLabel.Text = "Domain";
            this.domainLabel.TextAlign = ContentAlignment.MiddleRight;

            this.domainCombobox.BackColor = Color.Transparent;
            this.domainCombobox.Location = new Point(203, 230);
            this.domainCombobox.MaxListNumber = 3;
            this.domainCombobox.Name = "domainCombobox";
            this.domainCombobox.Size = new Size(190, 24);
            this.domainCombobox.TabIndex = 4;
            this.domainCombobox.UserText = "";
            this.domainCombobox.ccSelectChangedEvent += domainCombobox_ccSelectChangedEvent;
            this.domainCombobox.Enter += domainCombobox_Enter;
            this.domainCombobox.Leave += domainCombobox_Leave;

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.BackColor = Color.FromArgb(53, 53, 53);
            this.ClientSize = new Size(463, 348);
            this.Controls.Add(this.domainCombobox);
            this.Controls.Add(this.domainLabel);
            this.Controls.Add(this.domainTextbox);
            this.Controls.Add(this.picLabel);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.userNameLabel);
            this.Controls.Add(this.StaticMessage);
            this.Name = "NEPasswordForm";
            this.FormClosing += NEPasswordForm_FormClosing;
            this.Shown += NEPasswordForm_Shown;
            this.Paint += NEPasswordForm_Paint;
            this.MouseDown += NEPasswordForm_MouseDown;
            this.Resize += NEPasswordForm_Resize;
            this.Controls.SetChildIndex(this.StaticMessage, 0);
            this.Controls.SetChildIndex(this.userNameLabel, 0);
            this.Controls.SetChildIndex(this.passwordLabel, 0);
            this.Controls.SetChildIndex(this.picLabel, 0);
            this.Controls.SetChildIndex(this.domainTextbox, 0);
            this.Controls.SetChildIndex(this.domainLabel, 0);
            this.Controls.SetChildIndex(this.domainCombobox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
