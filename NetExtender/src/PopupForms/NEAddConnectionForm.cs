/*
 * Runs the add-connection dialog as a series of requests and replies exchanged with the VPN
 * message handler. Next sends a new-profile request built from the name and server. The reply's
 * domain list and profile expand the form into one of two layouts, with or without username and
 * password, and Save then sends an add-profile request. The add-profile reply stores the
 * credentials and requests the profile list, and the list reply closes the dialog with OK. Reply
 * callbacks only store parsed data in fields and queue UI work with BeginInvoke. m_formMode and
 * m_textBoxFocusEx together track which rows are shown and must change in step.
 */
using NetExtender.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;



namespace NetExtender.PopupForms
{
    /// <summary>
    /// Which reply comes back depends on the server: a certificate to accept, an error to resolve,
    /// or a domain list that expands the form.
    /// </summary>
    public class NEAddConnectionForm : NEBasicPopupForm
    {
        /// <summary>
        /// Vertical gap between rows in NEAddProfileForm_Resize; it also serves as the X offset of
        /// the floating error popup.
        /// </summary>
        const int HEIGHT_GAP = 20;

        /// <summary>
        /// 0 is the compact name/server layout, 1 the expanded layout without username and
        /// password, 2 the expanded layout with them; UpdateDomains only expands from 0, and
        /// editing the server text returns to 0.
        /// </summary>
        private int m_formMode = 0;

        private IContainer components = null;

        private NEClientTextbox nameTextbox;
        private System.Windows.Forms.Label nameLabel;
        private NEClientTextbox serverTextbox;
        private System.Windows.Forms.Label serverLabel;
        private NEClientTextbox userNameTextbox;
        private NEClientTextbox passwordTextbox;
        private System.Windows.Forms.Label userNameLabel;
        private System.Windows.Forms.Label passwordLabel;
        private NEClientCombobox domainCombobox;
        private System.Windows.Forms.Label domainLabel;
        private NEClientButton addButton;

        /// <summary>
        /// The callbacks registered in InitMessageCallBack are added to this handler and must be
        /// removed from it again on closing.
        /// </summary>
        private MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
        /// <summary>
        /// Written by the reply callbacks and read by the BeginInvoke'd handlers, so each handler
        /// sees the data from the reply that queued it.
        /// </summary>
        private List<ParseVpnMessage.vpnDomains> m_currentDomains = new List<ParseVpnMessage.vpnDomains>();
        private ParseVpnMessage.vpnServerCertificate m_currentCertificate = new ParseVpnMessage.vpnServerCertificate();
        private ParseVpnMessage.vpnProfileErrorData m_error = new ParseVpnMessage.vpnProfileErrorData();

        /// <summary>
        /// Keys are the boxes that get a painted border, and the value marks the one drawn with the
        /// selected colour; Dictionary.Add throws on a key already present, so every Add here is
        /// matched by a Remove when the layout collapses.
        /// </summary>
        private Dictionary<NEClientTextbox, bool> m_textBoxFocusEx = new Dictionary<NEClientTextbox, bool>();
        private NEClientTextbox domainTextbox;
        private Label protocolLabel;
        private NEClientCombobox protocolCombobox;
        /// <summary>
        /// Filled from the new-profile reply and completed from the form fields before it is sent
        /// in the add-profile request; its id and owner are reused for the stored credential and
        /// the profile-list request.
        /// </summary>
        private ParseVpnMessage.vpnProfiles m_currentProfile = new ParseVpnMessage.vpnProfiles();
        /// <summary>
        /// Never shown; it shares protocolCombobox's location, so its entry in m_textBoxFocusEx
        /// draws the combobox's border and its height sets the row spacing in the resize layout.
        /// </summary>
        private NEClientTextbox protocolTextbox;
        private NEClientCheckbox visibleCheckBox;

        /// <summary>
        /// Static, so one instance is shared by every instance of this form.
        /// </summary>
        private static ParseVpnMessage m_vpnResponseParser = new ParseVpnMessage();
        /// <summary>
        /// Also static; it records what InitMessageCallBack registered so that FormClosing can
        /// unregister exactly those delegates and then empty it.
        /// </summary>
        private static Dictionary<MessageCallBackData.MessageResponseType, Func<MessageCallBackData.MessageData, int>> m_msgCB = 
            new Dictionary<MessageCallBackData.MessageResponseType, Func<MessageCallBackData.MessageData, int>>();

        /// <summary>
        /// Builds the compact layout: only the name and server rows and the Next button show until
        /// a new-profile reply arrives.
        /// </summary>
        public NEAddConnectionForm()
        {
            InitializeComponent();

            nameLabel.Font = NECommonUtil.m_nunitoRegular14;
            serverLabel.Font = NECommonUtil.m_nunitoRegular14;
            userNameLabel.Font = NECommonUtil.m_nunitoRegular14;
            passwordLabel.Font = NECommonUtil.m_nunitoRegular14;
            domainLabel.Font = NECommonUtil.m_nunitoRegular14;
            protocolLabel.Font = NECommonUtil.m_nunitoRegular14;

            addButton.buttonFont = NECommonUtil.m_nunitoRegular14;
            visibleCheckBox.userFont = NECommonUtil.m_nunitoRegular14;

            // The OK button is labelled Save but stays hidden, and with auto-close off, pressing
            // it does not close the form; closing happens only in HandlelistProfileReply.
            titleText = Localization.AddConnection;
            OKButtonText = Localization.Save;
            Size = new Size(400, 200);
            OKButtonHide = true;
            OKButtonAutoClose = false;

            addButton.buttonText = Localization.Next;

            // Right-aligns the name box 76 px from the right edge: with Width 400 and a 190 px
            // box, X is 134 and Y is 53, and the label sits its own width plus the control gap to
            // the left.
            Point posLoc = new Point(this.Width - 76 - nameTextbox.Width, 53);
            nameTextbox.Location = posLoc;
            posLoc.X = posLoc.X - nameLabel.Width - NECommonUtil.s_controlGrap;
            nameLabel.Location = posLoc;

            posLoc.X = nameTextbox.Location.X;
            // Places the server row 23 px below the name box, giving Y = 53 + 23 + 23 = 99.
            posLoc.Y = posLoc.Y + nameTextbox.Height + 23;

            serverTextbox.Location = posLoc;
            posLoc.X = posLoc.X - serverLabel.Width - NECommonUtil.s_controlGrap;
            serverLabel.Location = posLoc;

            // Username, password, protocol, domain and the visibility checkbox stay hidden until
            // UpdateDomains chooses a layout.
            userNameLabel.Hide();
            userNameTextbox.Hide();
            passwordLabel.Hide();
            passwordTextbox.Hide();
            passwordTextbox.UserPassword = true;

            protocolLabel.Hide();
            protocolCombobox.Hide();
            protocolTextbox.Hide();

            domainLabel.Hide();
            // Both domain controls start with the choose-during-login text, so an untouched domain
            // field still holds that value when the profile is saved.
            domainCombobox.DefautText = NetExtenderUtil.CHOOSE_DURING_LOGIN;
            domainCombobox.Hide();
            domainTextbox.UserText = NetExtenderUtil.CHOOSE_DURING_LOGIN;
            domainTextbox.Hide();

            visibleCheckBox.Hide();

            // Only the two visible boxes get borders at first; UpdateDomains adds the rest when it
            // expands the form.
            m_textBoxFocusEx.Add(nameTextbox, false);
            m_textBoxFocusEx.Add(serverTextbox, false);

            // The protocol entries are shown as-is, but before sending they are lowercased and
            // stripped of spaces in callback_ccBtnEvent and HandleErrorMessage.
            protocolCombobox.DefautText = Localization.Auto;
            protocolCombobox.AddList("TLS (TCP)");
            protocolCombobox.AddList("DTLS (UDP)");
            protocolCombobox.AddList("WireGuard");
            // Raises the visible list length to 4 over the designer's 3.
            protocolCombobox.MaxListNumber = 4;
            protocolCombobox.ItemHeight = 22;
            domainCombobox.MaxListNumber = 4;

            // The base form's button callback runs the save in callback_ccBtnEvent.
            this.callBackEvent += new CallBackBtnClickedDel(callback_ccBtnEvent);
            InitMessageCallBack();

            this.nameLabel.Text = Localization.Name;
            this.serverLabel.Text = Localization.Server;
            this.userNameLabel.Text = Localization.Username;
            this.passwordLabel.Text = Localization.Password;
            this.domainLabel.Text = Localization.Domain;
            this.protocolLabel.Text = Localization.Protocol;
            this.visibleCheckBox.userText = Localization.VisibleToAllUsers;



        }

        /// <summary>
        /// Closes the open list of either combobox when a click lands outside it, because the
        /// custom comboboxes do not close their own lists on an outside click.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Matches the first message code directly, or the second code when its WParam carries
            // the first, so clicks delivered through a child control are caught too.
            if (m.Msg == 0x0201 || (m.Msg == 0x0210 && (int)m.WParam == 0x0201 ))
            {
                if (!domainCombobox.ClientRectangle.Contains(domainCombobox.PointToClient(Cursor.Position)))
                {
                    domainCombobox.AutoHide();
                }
                
                if (!protocolCombobox.ClientRectangle.Contains(protocolCombobox.PointToClient(Cursor.Position)))
                {
                    protocolCombobox.AutoHide();
                }
            }
            /* forward */

            base.WndProc(ref m);
        }
        /// <summary>
        /// Registers the same five delegates with the shared handler and in m_msgCB; the two sets
        /// must stay identical, because FormClosing removes them by iterating m_msgCB.
        /// </summary>
        private void InitMessageCallBack()
        {
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.profile_new_type, this.NewProfileCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type, this.ServerCertificateCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.error_vpn_response_type, this.ErrorCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.profile_add_type, this.AddProfileCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.profile_list_type, this.ListProfileCallBack);

            m_msgCB.Add(MessageCallBackData.MessageResponseType.profile_new_type, this.NewProfileCallBack);
            m_msgCB.Add(MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type, this.ServerCertificateCallBack);
            m_msgCB.Add(MessageCallBackData.MessageResponseType.error_vpn_response_type, this.ErrorCallBack);
            m_msgCB.Add(MessageCallBackData.MessageResponseType.profile_add_type, this.AddProfileCallBack);
            m_msgCB.Add(MessageCallBackData.MessageResponseType.profile_list_type, this.ListProfileCallBack);
        }

        public string UserAddedProfile => nameTextbox.UserText;

        /// <summary>
        /// Parses the new-profile reply; if parsing yields null, nothing changes and the form stays
        /// disabled as Next left it.
        /// </summary>
        private int NewProfileCallBack(MessageCallBackData.MessageData cbData)
        {
            var dataList = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnNewProfile>(cbData);
            // Handle the data
            if (dataList != null)
            {
                SetCurrentProfiles(dataList.domains, dataList.profile);
                // BeginInvoke queues UpdateDomains on the form's thread and returns at once,
                // whatever thread the handler calls this from.
                this.BeginInvoke(new MethodInvoker(this.UpdateDomains));
            }

            return 1;
        }

        /// <summary>
        /// Stores the server certificate from the reply and queues the accept dialog; an unparsable
        /// reply is dropped.
        /// </summary>
        private int ServerCertificateCallBack(MessageCallBackData.MessageData cbData)
        {
            var dataList = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnServerCertificate>(cbData);
            if (dataList != null)
            {
                SetCurrentServerCertificate(dataList);
                this.BeginInvoke(new MethodInvoker(this.PopupCertificateForm));
            }

            return 1;
        }

        /// <summary>
        /// Handles only errors answering a new-profile or add-profile request; errors of any other
        /// request type pass through untouched.
        /// </summary>
        private int ErrorCallBack(MessageCallBackData.MessageData cbData)
        {
            if (cbData.m_type == MessageCallBackData.MessageType.newProfile || cbData.m_type == MessageCallBackData.MessageType.addProfile)
            {
                var dataList = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnProfileErrorData>(cbData);
                if (dataList != null)
                {
                    SetCurrentError(dataList);
                    this.BeginInvoke(new MethodInvoker(this.HandleErrorMessage));
                }
            }

            return 1;
        }

        /// <summary>
        /// The reply content is not read; its arrival alone triggers storing credentials and
        /// refreshing the list.
        /// </summary>
        private int AddProfileCallBack(MessageCallBackData.MessageData cbData)
        {
            this.BeginInvoke(new MethodInvoker(this.HandleAddProfileReply));

            return 1;
        }

        /// <summary>
        /// Arrival of the profile list is the last step, so the queued handler closes the form.
        /// </summary>
        private int ListProfileCallBack(MessageCallBackData.MessageData cbData)
        {
            this.BeginInvoke(new MethodInvoker(this.HandlelistProfileReply));

            return 1;
        }

        internal void SetCurrentError(ParseVpnMessage.vpnProfileErrorData err)
        {
            this.m_error = err;

            return;
        }

        internal void SetCurrentServerCertificate(ParseVpnMessage.vpnServerCertificate cert)
        {
            this.m_currentCertificate = cert;

            return;
        }

        /// <summary>
        /// Replaces both fields by reference; the list may be null, and every reader checks for
        /// null before use.
        /// </summary>
        internal void SetCurrentProfiles(List<ParseVpnMessage.vpnDomains> domains, ParseVpnMessage.vpnProfiles profile)
        {
            m_currentDomains = domains;
            m_currentProfile = profile;
        }

        /// <summary>
        /// Saves the username and password under the profile id from the new-profile reply, then
        /// asks for that owner's profile list, whose reply closes the form.
        /// </summary>
        private void HandleAddProfileReply()
        {
            NECommonUtil.WriteCredential(this.m_currentProfile.id, this.userNameTextbox.UserText, this.passwordTextbox.UserText);
            this.m_vpnMsgHandler.GenerateListProfileMsg(this.m_currentProfile.owner).SendVpnMessage(3000);

			return;
        }

        /// <summary>
        /// Setting DialogResult before Close lets a caller of ShowDialog see OK and read
        /// UserAddedProfile.
        /// </summary>
        private void HandlelistProfileReply()
        {
            DialogResult = DialogResult.OK;
            Close();

            return;
        }

        /// <summary>
        /// Re-enables the form first so the user can act on the error, then branches on the error
        /// code sent by the handler.
        /// </summary>
        private void HandleErrorMessage()
        {
            FormEnable(true);

            // An unreachable server can still be saved: on OK, the profile is built from the name,
            // server and protocol alone and sent as an add-profile request.
            if (m_error.error == "serverUnreachable")
            {
                NEErrorForm form = new NEErrorForm();

                MainForm.setPanding_Status(true, form);

                // Centres the error dialog over this form before this form moves away.
                form.Location = new Point((this.Location.X + this.Width / 2) - (form.Width / 2), (this.Location.Y + this.Height / 2) - (form.Height / 2));
                Point pnt = Location;
                // Moves this form 5000 px upward while the modal dialog is open, so only the
                // dialog shows; the same offset is added back afterwards.
                Location = new Point(pnt.X, pnt.Y - 5000);
                form.SetErrMessage(Localization.ServerUnreachable);
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    m_currentProfile.name = nameTextbox.UserText;
                    m_currentProfile.hostname = serverTextbox.UserText;
                    // With no domain list, the domain is left to be chosen at login and the auth
                    // type is empty.
                    m_currentProfile.domain = NetExtenderUtil.CHOOSE_DURING_LOGIN;
                    m_currentProfile.authType = "";
                    if (protocolCombobox.UserText == Localization.Auto)
                    {
                        m_currentProfile.vpnProto = "auto";
                    }
                    else
                    {
                        // For example, "DTLS (UDP)" becomes "dtls(udp)" and "WireGuard" becomes
                        // "wireguard".
                        m_currentProfile.vpnProto = protocolCombobox.UserText.ToLower().Replace(" ", "");
                    }

                    if (string.IsNullOrEmpty(m_currentProfile.owner))
                    {
                        m_currentProfile.owner = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                    }

                    if (string.IsNullOrEmpty(m_currentProfile.clientCert))
                    {
                        m_currentProfile.clientCert = NetExtenderUtil.CHOOSE_DURING_LOGIN;
                    }

                    if (visibleCheckBox.userChecked)
                    {
                        m_currentProfile.isGlobal = 1;
                    }
                    else
                    {
                        m_currentProfile.isGlobal = 0;
                    }
                    m_vpnMsgHandler.GenerateAddProfileMsg(m_currentProfile).SendVpnMessage(3000);
                    // Disables the form again while the add-profile request is pending; if the
                    // dialog was cancelled, the form stays enabled.
                    FormEnable(false);
                }
                // Restores the position shifted above, on both the OK and the cancel path.
                pnt = Location;
                Location = new Point(pnt.X, pnt.Y + 5000);
                MainForm.setPanding_Status(true, this);
            }
            else if (m_error.error == "verifyProxy")
            {
                // A proxy asks for credentials: OK repeats the new-profile request with the stored
                // certificate; cancel clears proxy authentication and expands the form with an
                // empty domain list.
                NEProxyPasswordForm form = new NEProxyPasswordForm();

                MainForm.setPanding_Status(true, form);

                form.Location = new Point((this.Location.X + this.Width / 2) - (form.Width / 2), (this.Location.Y + this.Height / 2) - (form.Height / 2));
                Point pnt = Location;
                Location = new Point(pnt.X, pnt.Y - 5000);
                form.SetErrorMessage(m_error.defaultMessage);
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    string formOwner = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

                    m_vpnMsgHandler.GenerateNewProfileMsg(formOwner, nameTextbox.UserText, serverTextbox.UserText, m_currentCertificate.serverCert).SendVpnMessage(3000);
                    pnt = Location;
                    Location = new Point(pnt.X, pnt.Y + 5000);
                    FormEnable(false);
                }
                else
                {
                    m_vpnMsgHandler.GenerateCommonMsg(MessageCallBackData.MessageType.clearProxyAuthenticate).SendVpnMessage(3000);
                    pnt = Location;
                    Location = new Point(pnt.X, pnt.Y + 5000);
                    // With the list cleared, UpdateDomains shows the free-text domain box instead
                    // of the combobox.
                    m_currentDomains.Clear();
                    UpdateDomains();
                }
                MainForm.setPanding_Status(true, this);
            }
            else
            {
                // After repeated proxy failures the domain list is cleared before the message
                // shows; a duplicate name moves focus to the name box so it can be changed.
                if (m_error.error == "proxyAuthenticateTooMuch")
                {
                    m_currentDomains.Clear();
                    UpdateDomains();
                }
                else if (m_error.error == "profileDuplicateName")
                {
                    nameTextbox.Focus();
                }

                // Any other error, and these two, shows a non-modal floating message placed 20 px
                // right and 66 px down from the main form's position.
                NEErrorPopupForm popupForm = new NEErrorPopupForm();
                Point point = MainForm.GetMainFormPosition();

                point.X += HEIGHT_GAP;
                point.Y += 66;
                popupForm.Location = point;
                popupForm.SetMessage(m_error.defaultMessage, NEFloatingMsg.FloatingType.Error);
                popupForm.Show();
            }
        }

        /// <summary>
        /// Shows the server certificate; on OK, the new-profile request is sent again with the
        /// certificate so the server can answer with domains, and on cancel nothing more is sent.
        /// </summary>
        private void PopupCertificateForm()
        {
            FormEnable(true);
            NEServerCertificateForm certForm = new NEServerCertificateForm();

            MainForm.setPanding_Status(true, certForm);
            certForm.SetServerCertificate(m_currentCertificate);
            certForm.StartPosition = FormStartPosition.CenterParent;

            if (certForm.ShowDialog(this) == DialogResult.OK)
            {
                string formOwner = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

                m_vpnMsgHandler.GenerateNewProfileMsg(formOwner, nameTextbox.UserText, serverTextbox.UserText, m_currentCertificate.serverCert).SendVpnMessage(3000);
            }
            MainForm.setPanding_Status(true, this);


            return;
        }

        /// <summary>
        /// Expands the compact form once domains arrive; when m_formMode is already 1 or 2 it only
        /// re-enables and focuses, which also keeps the Add calls below from meeting keys already
        /// present.
        /// </summary>
        private void UpdateDomains()
        {
            FormEnable(true);
            this.Focus();

            if (m_formMode == 0)
            {
                // When the net-logon status check passes, the layout has no username or password
                // rows (mode 1); otherwise they are shown (mode 2).
                if (NetExtenderUtil.GetNetLogonStatus())
                {
                    m_formMode = 1;
                    addButton.Hide();
                    Point pnt = this.Location;
                    // Moves the form 87 px up as it grows, so it stays roughly in place on screen.
                    Location = new Point(pnt.X, pnt.Y - 87);
                    OKButtonHide = false;
                    protocolLabel.Show();
                    protocolCombobox.Show();
                    // Shows the combobox with its list closed.
                    protocolCombobox.AutoHide();

                    visibleCheckBox.Show();

                    domainLabel.Show();

                    // protocolTextbox and domainTextbox stand in for the comboboxes in the border
                    // map, because each shares its combobox's location.
                    m_textBoxFocusEx.Add(protocolTextbox, false);
                    m_textBoxFocusEx.Add(domainTextbox, false);
                    // A non-empty list fills the combobox; a null or empty one leaves the
                    // free-text domain box for the user to type in.
                    if ((m_currentDomains != null) && (m_currentDomains.Count > 0))
                    {
                        foreach (var domain in m_currentDomains)
                        {
                            this.domainCombobox.AddList(domain.domainName);
                        }
                        domainCombobox.Show();
                        domainCombobox.AutoHide();
                        domainCombobox.BringToFront();
                    }
                    else
                    {
                        domainTextbox.Show();
                    }

                    // In this layout the profile is always visible to all users and the user
                    // cannot change that.
                    visibleCheckBox.userChecked = true;
                    visibleCheckBox.userEnable = false;

                    // The new size raises Resize, which lays out the three rows below the server
                    // row.
                    Size = new Size(400, 300);

                    // Moves focus on from the current control so the user can continue straight
                    // into the new fields.
                    this.SelectNextControl(this.ActiveControl, true, true, true, true);
                    this.Refresh();
                }
                else
                {
                    // Same steps as mode 1 plus the username and password rows, which take the
                    // form to 400 px high.
                    m_formMode = 2;
                    addButton.Hide();
                    Point pnt = this.Location; 
                    Location = new Point(pnt.X, pnt.Y - 87);
                    OKButtonHide = false;
                    userNameLabel.Show();
                    userNameTextbox.Show();
                    passwordLabel.Show();
                    passwordTextbox.Show();
                    protocolLabel.Show();
                    protocolCombobox.Show();
                    protocolCombobox.AutoHide();

                    visibleCheckBox.Show();

                    domainLabel.Show();

                    m_textBoxFocusEx.Add(userNameTextbox, false);
                    m_textBoxFocusEx.Add(passwordTextbox, false);
                    m_textBoxFocusEx.Add(protocolTextbox, false);
                    m_textBoxFocusEx.Add(domainTextbox, false);
                    if ((m_currentDomains != null) && (m_currentDomains.Count > 0))
                    {
                        foreach (var domain in m_currentDomains)
                        {
                            this.domainCombobox.AddList(domain.domainName);
                        }
                        domainCombobox.Show();
                        domainCombobox.AutoHide();
                        domainCombobox.BringToFront();
                    }
                    else
                    {
                        domainTextbox.Show();
                    }

                    Size = new Size(400, 400);

                    this.SelectNextControl(this.ActiveControl, true, true, true, true);
                    this.Refresh();
                }

                // With exactly one domain, selects entry 1 so the user need not open the list;
                // this raises the selection-changed handler.
                if ((m_currentDomains != null) && (m_currentDomains.Count == 1) && (this.domainCombobox.Visible))
                {
                    this.domainCombobox.UserSelect = 1;
                }
            }
		}

        /// <summary>
        /// Keeps the Next button 21 px from the right and 25 px from the bottom after any size
        /// change.
        /// </summary>
        private void NEAddProfileForm_SizeChanged(object sender, EventArgs e)
        {
            addButton.Location = new Point(this.Width - 21 - addButton.Width, this.Height - 25 - addButton.Height);
        }

        /// <summary>
        /// Starts the flow: disables the form, drops domains from any earlier reply, and sends a
        /// new-profile request with an empty certificate, which the server answers with a
        /// certificate, an error or domains.
        /// </summary>
        public virtual void addButton_ccBtnEvent(object sender, EventArgs e)
        {
            FormEnable(false); 
            string formOwner = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            m_currentDomains.Clear();
            domainCombobox.Clear();
            m_vpnMsgHandler.GenerateNewProfileMsg(formOwner, nameTextbox.UserText, serverTextbox.UserText, "").SendVpnMessage(3000);
        }

        /// <summary>
        /// Completes m_currentProfile from the fields and sends the add-profile request; this runs
        /// from the OK button, and from Return in the password or domain box.
        /// </summary>
        public virtual void callback_ccBtnEvent(object sender, EventArgs e)
        {
            m_currentProfile.name = nameTextbox.UserText;
            m_currentProfile.hostname = serverTextbox.UserText;
            // The auth type is taken from the listed domain whose name matches the chosen text,
            // and stays empty when none matches or the domain was typed.
            if ((m_currentDomains != null) && (m_currentDomains.Count > 0))
            {
                m_currentProfile.domain = domainCombobox.UserText;
                m_currentProfile.authType = "";
                foreach (var match in m_currentDomains)
                {
                    if(match.domainName == m_currentProfile.domain)
                    {
                        m_currentProfile.authType = match.domainType;
                        break;
                    }
                }
            }
            else
            {
                m_currentProfile.domain = domainTextbox.UserText;
                m_currentProfile.authType = "";
            }

            // An empty domain falls back to the choose-during-login value.
            if(string.IsNullOrEmpty(m_currentProfile.domain))
            {
                m_currentProfile.domain = NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG;
            }

            if (protocolCombobox.UserText == Localization.Auto)
            {
                m_currentProfile.vpnProto = "auto";
            }
            else
            {
                m_currentProfile.vpnProto = protocolCombobox.UserText.ToLower().Replace(" ", "");
            }

            // The checkbox maps to isGlobal 1 when checked and 0 when not.
            if (visibleCheckBox.userChecked)
            {
                m_currentProfile.isGlobal = 1;
            }
            else
            {
                m_currentProfile.isGlobal = 0;
            }

            if (string.IsNullOrEmpty(m_currentProfile.owner))
            {
                m_currentProfile.owner = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            }

            if (string.IsNullOrEmpty(m_currentProfile.clientCert))
            {
                m_currentProfile.clientCert = NetExtenderUtil.CHOOSE_DURING_LOGIN;
            }

            // The form stays disabled until a reply: AddProfileCallBack continues on success, and
            // ErrorCallBack re-enables it on error.
            m_vpnMsgHandler.GenerateAddProfileMsg(m_currentProfile).SendVpnMessage(3000);
            FormEnable(false);
        }

        /// <summary>
        /// Enables or disables every input, and the pending indicator shows exactly while the
        /// inputs are disabled.
        /// </summary>
        private void FormEnable(bool enable)
        {
            nameLabel.Enabled = enable;
            nameTextbox.Enabled = enable;
            serverLabel.Enabled = enable;
            serverTextbox.Enabled = enable;
            userNameLabel.Enabled = enable;
            userNameTextbox.Enabled = enable;
            passwordLabel.Enabled = enable;
            passwordTextbox.Enabled = enable;
            protocolLabel.Enabled = enable;
            protocolCombobox.Enabled = enable;
            protocolTextbox.Enabled = enable;
            domainLabel.Enabled = enable;
            domainCombobox.Enabled = enable;
            domainTextbox.Enabled = enable;
            addButton.Enabled = enable;

            // When the net-logon status check passes, the checkbox is left alone so it keeps the
            // locked state UpdateDomains gave it.
            if (!NetExtenderUtil.GetNetLogonStatus())
            {
                visibleCheckBox.userEnable = enable;
            }

            this.ShowPending = !enable;

            BasicFormEnable(enable);

            return;
        }

        /// <summary>
        /// Lays out each visible row right-aligned from the top: each box goes first, its label
        /// sits to its left 2 px lower, and the next row starts the box height plus HEIGHT_GAP
        /// below.
        /// </summary>
        private void NEAddProfileForm_Resize(object sender, EventArgs e)
        {
            Point posLoc = new Point(this.Width - 76 - nameTextbox.Width, 53);
            nameTextbox.Location = posLoc;
            posLoc.X = posLoc.X - nameLabel.Width - NECommonUtil.s_controlGrap;
            posLoc.Y = posLoc.Y + 2;
            nameLabel.Location = posLoc;

            posLoc.Y = posLoc.Y - 2;
            posLoc.X = nameTextbox.Location.X;
            // With the name box at Y 53 and 23 px high, the server row lands at 53 + 23 + 20 = 96.
            posLoc.Y = posLoc.Y + nameTextbox.Height + HEIGHT_GAP;

            serverTextbox.Location = posLoc;
            posLoc.X = posLoc.X - serverLabel.Width - NECommonUtil.s_controlGrap;
            posLoc.Y = posLoc.Y + 2;
            serverLabel.Location = posLoc;

            posLoc.Y = posLoc.Y - 2;
            posLoc.X = serverTextbox.Location.X;
            posLoc.Y = posLoc.Y + serverTextbox.Height + HEIGHT_GAP;

            // The username and password rows are placed only in mode 2; in modes 0 and 1 the
            // domain row moves up directly under the server.
            if (m_formMode == 2)
            {
                userNameTextbox.Location = posLoc;
                posLoc.X = posLoc.X - userNameLabel.Width - NECommonUtil.s_controlGrap;
                posLoc.Y = posLoc.Y + 2;
                userNameLabel.Location = posLoc;

                posLoc.Y = posLoc.Y - 2;
                posLoc.X = userNameTextbox.Location.X;
                posLoc.Y = posLoc.Y + userNameTextbox.Height + HEIGHT_GAP;

                passwordTextbox.Location = posLoc;
                posLoc.X = posLoc.X - passwordLabel.Width - NECommonUtil.s_controlGrap;
                posLoc.Y = posLoc.Y + 2;
                passwordLabel.Location = posLoc;

                posLoc.Y = posLoc.Y - 2;
                posLoc.X = passwordTextbox.Location.X;
                posLoc.Y = posLoc.Y + passwordTextbox.Height + HEIGHT_GAP;
            }

            // The domain combobox and text box share one location, so whichever is shown fills the
            // same row.
            domainCombobox.Location = posLoc;
            domainTextbox.Location = posLoc;
            posLoc.X = posLoc.X - domainLabel.Width - NECommonUtil.s_controlGrap;
            posLoc.Y = posLoc.Y + 2;
            domainLabel.Location = posLoc;

            posLoc.Y = posLoc.Y - 2;
            posLoc.X = domainTextbox.Location.X;
            posLoc.Y = posLoc.Y + domainTextbox.Height + HEIGHT_GAP;

            protocolCombobox.Location = posLoc;
            protocolTextbox.Location = posLoc;
            posLoc.X = posLoc.X - protocolLabel.Width - NECommonUtil.s_controlGrap;
            posLoc.Y = posLoc.Y + 2;
            protocolLabel.Location = posLoc;

            posLoc.Y = posLoc.Y - 2;
            // The checkbox aligns with the domain box's X one row below the protocol row, which is
            // spaced by the hidden protocolTextbox's height.
            posLoc.X = domainTextbox.Location.X;
            posLoc.Y = posLoc.Y + protocolTextbox.Height + HEIGHT_GAP;

            visibleCheckBox.Location = posLoc;
        }

        /// <summary>
        /// Unregisters every callback this form added, so the shared handler stops calling into a
        /// closed form, then empties the static map for the next instance.
        /// </summary>
        private void NEAddProfileForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            foreach (var cb in m_msgCB)
            {
                m_vpnMsgHandler.RemoveMessageCallBack(cb.Key, cb.Value);
            }
            m_msgCB.Clear();

            MainForm.HideTransparentBox(false);
        }

        private void ResetFocus()
        {
            // Copies the keys first so the loop can write values without enumerating the
            // dictionary it changes.
            foreach (var item in new List<NEClientTextbox>(m_textBoxFocusEx.Keys))
            {
                m_textBoxFocusEx[item] = false;
            }
        }

        /// <summary>
        /// Draws a 1 px rounded border around each box in the map, using the select colour for the
        /// box whose flag is true.
        /// </summary>
        private void NEAddProfileForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            Pen pen = new Pen(new SolidBrush(NECommonUtil.s_controlNormalBorderColor), 1F);
            Pen selectPen = new Pen(new SolidBrush(NECommonUtil.s_controlSelectBorderColor), 1F);

            Rectangle drawBox = Rectangle.Empty;
            foreach (var item in m_textBoxFocusEx)
            {
                drawBox.Location = item.Key.Location;
                drawBox.Size = item.Key.Size;
                // Grows the box by 1 px on each side: a 190x23 box at (134, 53) gets a 192x25
                // outline at (133, 52).
                drawBox.X = drawBox.X - 1;
                drawBox.Y = drawBox.Y - 1;
                drawBox.Height = drawBox.Height + 2;
                drawBox.Width = drawBox.Width + 2;

                using (GraphicsPath outPath = NECommonUtil.GetRoundedRectangle(drawBox, 2, true, true, true, true))
                {
                    if (!item.Value)
                    {
                        if (pen != null) { g.DrawPath(pen, outPath); }
                    }
                    else
                    {
                        if (selectPen != null){ g.DrawPath(selectPen, outPath); }
                    }
                }
            }
        }

        /// <summary>
        /// Marks the box as focused and repaints; entering the name box also closes the domain
        /// list.
        /// </summary>
        private void nameTextbox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[nameTextbox] = true;
            this.domainCombobox.AutoHide();
            this.Refresh();
        }

        private void serverTextbox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[serverTextbox] = true;
            this.Refresh();
        }

        private void userNameTextbox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[userNameTextbox] = true;
            this.Refresh();
        }

        private void passwordTextbox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[passwordTextbox] = true;
            this.Refresh();
        }

        private void domainTextbox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[domainTextbox] = true;
            this.Refresh();
        }

        private void nameTextbox_Leave(object sender, EventArgs e)
        {
            ResetFocus();

            this.Refresh();
        }

        private void serverTextbox_Leave(object sender, EventArgs e)
        {
            ResetFocus();

            this.Refresh();
        }

        private void userNameTextbox_Leave(object sender, EventArgs e)
        {
            ResetFocus();

            this.Refresh();
        }

        private void passwordTextbox_Leave(object sender, EventArgs e)
        {
            ResetFocus();

            this.Refresh();
        }

        private void domainTextbox_Leave(object sender, EventArgs e)
        {
            ResetFocus();

            this.Refresh();
        }
        
        /// <summary>
        /// The combobox marks domainTextbox because that hidden box shares its location and draws
        /// its border.
        /// </summary>
        private void domainCombobox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[domainTextbox] = true;

            this.Refresh();
        }

        private void domainCombobox_Leave(object sender, EventArgs e)
        {
            domainCombobox.AutoHide();
            ResetFocus();

            this.Refresh();
        }

        private void protocolCombobox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[protocolTextbox] = true;

            this.Refresh();
        }

        private void protocolCombobox_Leave(object sender, EventArgs e)
        {
            protocolCombobox.AutoHide();
            ResetFocus();

            this.Refresh();
        }
        /// <summary>
        /// A click on the form's empty area closes both combobox lists.
        /// </summary>
        private void NEAddProfileForm_MouseDown(object sender, MouseEventArgs e)
        {
            this.domainCombobox.AutoHide();
            this.protocolCombobox.AutoHide();
        }

        /// <summary>
        /// Any edit of the server after expansion resets to the compact layout, since the domains
        /// and certificate belonged to the previous server; the user must press Next again.
        /// </summary>
        private void serverTextbox_ccTextEvent(object sender, EventArgs e)
        {
            if(m_formMode != 0)
            {
                m_formMode = 0;
                // Clears the stored certificate so a later new-profile request cannot reuse one
                // accepted for another server.
                m_currentCertificate = new ParseVpnMessage.vpnServerCertificate();
                addButton.Show();
                this.Location = new Point(Location.X, Location.Y + 80);
                this.OKButtonHide = true;

                userNameLabel.Hide();
                userNameTextbox.Hide();
                passwordLabel.Hide();
                passwordTextbox.Hide();

                protocolLabel.Hide();
                protocolCombobox.Hide();

                visibleCheckBox.Hide();

                domainLabel.Hide();
                domainCombobox.Hide();
                domainTextbox.Hide();

                // Removes the four boxes UpdateDomains added, so the next expansion can add them
                // again without a duplicate-key exception.
                m_textBoxFocusEx.Remove(userNameTextbox);
                m_textBoxFocusEx.Remove(passwordTextbox);
                m_textBoxFocusEx.Remove(protocolTextbox);
                m_textBoxFocusEx.Remove(domainTextbox);

                Size = new Size(400, 200);
                this.Refresh();
            }
        }

        /// <summary>
        /// Return moves focus to the next control, the way Tab does.
        /// </summary>
        private void common_ccKeyUpEvent(object sender, KeyEventArgs e)
        {
            if (Keys.Return == e.KeyCode)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }

        /// <summary>
        /// Return in the server box acts as Next in the compact layout and moves focus once the
        /// form is expanded.
        /// </summary>
        private void serverTextbox_ccKeyUpEvent(object sender, KeyEventArgs e)
        {
            if (Keys.Return == e.KeyCode)
            {
                if (m_formMode == 0)
                {
                    this.addButton_ccBtnEvent(sender, new EventArgs());
                }
                else
                {
                    this.SelectNextControl(this.ActiveControl, true, true, true, true);
                }
            }
        }

        /// <summary>
        /// Return in the password box saves straight away when the domain combobox is in use,
        /// because the domain text box is then hidden.
        /// </summary>
        private void passwordTextbox_ccKeyUpEvent(object sender, KeyEventArgs e)
        {
            if (Keys.Return == e.KeyCode)
            {
                if (domainTextbox.Visible == false)
                {
                    this.callback_ccBtnEvent(sender, new EventArgs());
                }
                else
                {
                    this.SelectNextControl(this.ActiveControl, true, true, true, true);
                }
            }
        }

        /// <summary>
        /// Return in the free-text domain box saves the profile.
        /// </summary>
        private void domainTextbox_ccKeyUpEvent(object sender, KeyEventArgs e)
        {
            if (Keys.Return == e.KeyCode)
            {
                this.callback_ccBtnEvent(sender, new EventArgs());
            }
        }

        /// <summary>
        /// Switches between mode 1 and mode 2 as the chosen domain changes, showing or hiding the
        /// username and password rows and their border entries.
        /// </summary>
        private void domainCombobox_ccSelectChangedEvent(object sender, EventArgs e)
        {
            // Choose-during-login with the net-logon status check failing needs credentials, so
            // the form moves to mode 2 and returns without checking the domain list.
            if ((domainCombobox.UserText == NetExtenderUtil.CHOOSE_DURING_LOGIN) || (m_currentProfile.domain == NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG))
            { 
                if (m_formMode != 2 && !NetExtenderUtil.GetNetLogonStatus())
                {
                    m_formMode = 2;
                    userNameLabel.Show();
                    userNameTextbox.Show();
                    passwordLabel.Show();
                    passwordTextbox.Show();

                    m_textBoxFocusEx.Add(userNameTextbox, false);
                    m_textBoxFocusEx.Add(passwordTextbox, false);

                    Size = new Size(400, 400);
                    this.Refresh();
                    return;
                }
            }
            // The same choice with the net-logon status check passing drops the credential rows
            // and returns to mode 1.
            if ((domainCombobox.UserText == NetExtenderUtil.CHOOSE_DURING_LOGIN) || (m_currentProfile.domain == NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG))
            {
                if (m_formMode != 1 && NetExtenderUtil.GetNetLogonStatus())
                {
                    m_formMode = 1;
                    userNameLabel.Hide();
                    userNameTextbox.Hide();
                    passwordLabel.Hide();
                    passwordTextbox.Hide();

                    m_textBoxFocusEx.Remove(userNameTextbox);
                    m_textBoxFocusEx.Remove(passwordTextbox);

                    Size = new Size(400, 300);
                    this.Refresh();
                }
            }

            // For a listed domain, the result depends on whether its type passes CheckDomainType
            // and on the net-logon status.
            foreach (var match in m_currentDomains)
            {
                if (match.domainName == domainCombobox.UserText)
                {/* these are ok */
                    // Mode 1 is chosen when the type passes, or when it fails while the net-logon
                    // status check passes, unless the form is already in mode 1.
                    if (((NECommonUtil.CheckDomainType(match.domainType)) && (m_formMode != 1)) ||
                        (!NECommonUtil.CheckDomainType(match.domainType) && (m_formMode != 1) && NetExtenderUtil.GetNetLogonStatus()))
                    {
                        m_formMode = 1;
                        userNameLabel.Hide();
                        userNameTextbox.Hide();
                        passwordLabel.Hide();
                        passwordTextbox.Hide();

                        m_textBoxFocusEx.Remove(userNameTextbox);
                        m_textBoxFocusEx.Remove(passwordTextbox);

                        Size = new Size(400, 300);
                        this.Refresh();

                        break;
                    }

                    /* these need also login/pass */
                    if (NECommonUtil.CheckDomainType(match.domainType) || (m_formMode == 2) || NetExtenderUtil.GetNetLogonStatus())
                    {
                        // No change is needed when the type passes, the form is already in mode 2,
                        // or the net-logon status check passes; only a failing type with no net
                        // logon reaches the step below.
                        break;
                    }

                    {
                        // Shows the credential rows; the form was in mode 1 here, so these Add
                        // calls meet keys that are not yet present.
                        m_formMode = 2;
                        userNameLabel.Show();
                        userNameTextbox.Show();
                        passwordLabel.Show();
                        passwordTextbox.Show();

                        m_textBoxFocusEx.Add(userNameTextbox, false);
                        m_textBoxFocusEx.Add(passwordTextbox, false);

                        Size = new Size(400, 400);
                        this.Refresh();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container when there is one, then lets the base form
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls with their designer positions, which the constructor and
        /// NEAddProfileForm_Resize later overwrite. It wires each box's Enter, Leave and key
        /// handlers and the form's closing, size, paint and mouse events. It then adds the controls
        /// and brings them to the front in the listed order, ending with the domain combobox
        /// topmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameTextbox = new NEClientTextbox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.serverTextbox = new NEClientTextbox();
            this.serverLabel = new System.Windows.Forms.Label();
            this.userNameTextbox = new NEClientTextbox();
            this.passwordTextbox = new NEClientTextbox();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.domainCombobox = new NEClientCombobox();
            this.domainLabel = new System.Windows.Forms.Label();
            this.addButton = new NEClientButton();
            this.domainTextbox = new NEClientTextbox();
            this.protocolLabel = new System.Windows.Forms.Label();
            this.protocolCombobox = new NEClientCombobox();
            this.protocolTextbox = new NEClientTextbox();
            this.visibleCheckBox = new NEClientCheckbox();
            this.SuspendLayout();
            // 
            // nameTextbox
            // 
            this.nameTextbox.BackColor = System.Drawing.Color.FromArgb(42, 42, 42);
            this.nameTextbox.Location = new System.Drawing.Point(160, 70);
            this.nameTextbox.Name = "nameTextbox";
            this.nameTextbox.Size = new System.Drawing.Size(190, 23);
            this.nameTextbox.TabIndex = 1;
            this.nameTextbox.UserText = "";
            this.nameTextbox.ccKeyUpEvent += new NEClientTextbox.ccKeyUpDel(this.common_ccKeyUpEvent);
            this.nameTextbox.Enter += new System.EventHandler(this.nameTextbox_Enter);
            this.nameTextbox.Leave += new System.EventHandler(this.nameTextbox_Leave);
            // 
            // nameLabel
            // 
            this.nameLabel.BackColor = System.Drawing.Color.Transparent;
            this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.nameLabel.ForeColor = System.Drawing.Color.White;
            this.nameLabel.Location = new System.Drawing.Point(85, 70);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(69, 19);
            this.nameLabel.TabIndex = 13;
            this.nameLabel.Text = "Name";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // serverTextbox
            // 
            this.serverTextbox.BackColor = System.Drawing.Color.FromArgb(42, 42, 42);
            this.serverTextbox.Location = new System.Drawing.Point(160, 115);
            this.serverTextbox.Name = "serverTextbox";
            this.serverTextbox.Size = new System.Drawing.Size(190, 23);
            this.serverTextbox.TabIndex = 2;
            this.serverTextbox.UserText = "";
            this.serverTextbox.ccTextEvent += new NEClientTextbox.ccTextChangedDel(this.serverTextbox_ccTextEvent);
            this.serverTextbox.ccKeyUpEvent += new NEClientTextbox.ccKeyUpDel(this.serverTextbox_ccKeyUpEvent);
            this.serverTextbox.Enter += new System.EventHandler(this.serverTextbox_Enter);
            this.serverTextbox.Leave += new System.EventHandler(this.serverTextbox_Leave);
            // 
            // serverLabel
            // 
            this.serverLabel.BackColor = System.Drawing.Color.Transparent;
            this.serverLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.serverLabel.ForeColor = System.Drawing.Color.White;
            this.serverLabel.Location = new System.Drawing.Point(75, 119);
            this.serverLabel.Name = "serverLabel";
            this.serverLabel.Size = new System.Drawing.Size(69, 19);
            this.serverLabel.TabIndex = 15;
            this.serverLabel.Text = "Server";
            this.serverLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // userNameTextbox
            // 
            this.userNameTextbox.BackColor = System.Drawing.Color.FromArgb(42, 42, 42);
            this.userNameTextbox.Location = new System.Drawing.Point(160, 160);
            this.userNameTextbox.Name = "userNameTextbox";
            this.userNameTextbox.Size = new System.Drawing.Size(190, 23);
            this.userNameTextbox.TabIndex = 3;
            this.userNameTextbox.UserText = "";
            this.userNameTextbox.ccKeyUpEvent += new NEClientTextbox.ccKeyUpDel(this.common_ccKeyUpEvent);
            this.userNameTextbox.Enter += new System.EventHandler(this.userNameTextbox_Enter);
            this.userNameTextbox.Leave += new System.EventHandler(this.userNameTextbox_Leave);
            // 
            // passwordTextbox
            // 
            this.passwordTextbox.BackColor = System.Drawing.Color.FromArgb(42, 42, 42);
            this.passwordTextbox.Location = new System.Drawing.Point(160, 197);
            this.passwordTextbox.Name = "passwordTextbox";
            this.passwordTextbox.Size = new System.Drawing.Size(190, 23);
            this.passwordTextbox.TabIndex = 4;
            this.passwordTextbox.UserText = "";
            this.passwordTextbox.ccKeyUpEvent += new NEClientTextbox.ccKeyUpDel(this.passwordTextbox_ccKeyUpEvent);
            this.passwordTextbox.Enter += new System.EventHandler(this.passwordTextbox_Enter);
            this.passwordTextbox.Leave += new System.EventHandler(this.passwordTextbox_Leave);
            // 
            // userNameLabel
            // 
            this.userNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.userNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.userNameLabel.ForeColor = System.Drawing.Color.White;
            this.userNameLabel.Location = new System.Drawing.Point(85, 160);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new System.Drawing.Size(73, 19);
            this.userNameLabel.TabIndex = 19;
            this.userNameLabel.Text = "Username";
            this.userNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // passwordLabel
            // 
            this.passwordLabel.BackColor = System.Drawing.Color.Transparent;
            this.passwordLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.passwordLabel.ForeColor = System.Drawing.Color.White;
            this.passwordLabel.Location = new System.Drawing.Point(81, 200);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(73, 19);
            this.passwordLabel.TabIndex = 20;
            this.passwordLabel.Text = "Password";
            this.passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // domainCombobox
            // 
            this.domainCombobox.BackColor = System.Drawing.Color.Transparent;
            this.domainCombobox.Location = new System.Drawing.Point(160, 246);
            this.domainCombobox.MaxListNumber = 3;
            this.domainCombobox.Name = "domainCombobox";
            this.domainCombobox.Size = new System.Drawing.Size(190, 24);
            this.domainCombobox.TabIndex = 6;
            this.domainCombobox.UserSelect = -1;
            this.domainCombobox.UserText = "";
            this.domainCombobox.ccSelectChangedEvent += new NEClientCombobox.ccSelectChangedDel(this.domainCombobox_ccSelectChangedEvent);
            this.domainCombobox.Enter += new System.EventHandler(this.domainCombobox_Enter);
            this.domainCombobox.Leave += new System.EventHandler(this.domainCombobox_Leave);
            // 
            // domainLabel
            // 
            this.domainLabel.BackColor = System.Drawing.Color.Transparent;
            this.domainLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.domainLabel.ForeColor = System.Drawing.Color.White;
            this.domainLabel.Location = new System.Drawing.Point(77, 246);
            this.domainLabel.Name = "domainLabel";
            this.domainLabel.Size = new System.Drawing.Size(60, 19);
            this.domainLabel.TabIndex = 22;
            this.domainLabel.Text = "Domain";
            this.domainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // addButton
            // 
            this.addButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.addButton.BackColor = System.Drawing.Color.Transparent;
            this.addButton.buttonColor = System.Drawing.Color.FromArgb(74, 75, 84);
            this.addButton.buttonEvent = true;
            this.addButton.buttonFocusEnable = true;
            this.addButton.buttonText = "Default Button";
            this.addButton.buttonType = NEClientButton.ButtonType.normalFull;
            this.addButton.ForeColor = System.Drawing.Color.Transparent;
            this.addButton.Location = new System.Drawing.Point(350, 296);
            this.addButton.Margin = new System.Windows.Forms.Padding(0);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(92, 27);
            this.addButton.TabIndex = 22;
            this.addButton.ccMouseUpEvent += new NEClientButton.ccBtnMouseUpDel(this.addButton_ccBtnEvent);
            // 
            // domainTextbox
            // 
            this.domainTextbox.BackColor = System.Drawing.Color.FromArgb(42, 42, 42);
            this.domainTextbox.Location = new System.Drawing.Point(163, 239);
            this.domainTextbox.Name = "domainTextbox";
            this.domainTextbox.Size = new System.Drawing.Size(190, 23);
            this.domainTextbox.TabIndex = 5;
            this.domainTextbox.UserText = "";
            this.domainTextbox.ccKeyUpEvent += new NEClientTextbox.ccKeyUpDel(this.domainTextbox_ccKeyUpEvent);
            this.domainTextbox.Enter += new System.EventHandler(this.domainTextbox_Enter);
            this.domainTextbox.Leave += new System.EventHandler(this.domainTextbox_Leave);
            // 
            // protocolLabel
            // 
            this.protocolLabel.BackColor = System.Drawing.Color.Transparent;
            this.protocolLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.protocolLabel.ForeColor = System.Drawing.Color.White;
            this.protocolLabel.Location = new System.Drawing.Point(81, 282);
            this.protocolLabel.Name = "protocolLabel";
            this.protocolLabel.Size = new System.Drawing.Size(80, 19);
            this.protocolLabel.TabIndex = 23;
            this.protocolLabel.Text = "Protocol";
            this.protocolLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // protocolCombobox
            // 
            this.protocolCombobox.BackColor = System.Drawing.Color.Transparent;
            this.protocolCombobox.Location = new System.Drawing.Point(160, 285);
            this.protocolCombobox.MaxListNumber = 3;
            this.protocolCombobox.Name = "protocolCombobox";
            this.protocolCombobox.Size = new System.Drawing.Size(190, 24);
            this.protocolCombobox.TabIndex = 8;
            this.protocolCombobox.UserSelect = -1;
            this.protocolCombobox.UserText = "";
            this.protocolCombobox.Enter += new System.EventHandler(this.protocolCombobox_Enter);
            this.protocolCombobox.Leave += new System.EventHandler(this.protocolCombobox_Leave);
            // 
            // protocolTextbox
            // 
            this.protocolTextbox.BackColor = System.Drawing.Color.FromArgb(42, 42, 42);
            this.protocolTextbox.Location = new System.Drawing.Point(160, 275);
            this.protocolTextbox.Name = "protocolTextbox";
            this.protocolTextbox.Size = new System.Drawing.Size(190, 23);
            this.protocolTextbox.TabIndex = 7;
            this.protocolTextbox.UserText = "";
            // 
            // visibleCheckBox
            // 
            this.visibleCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.visibleCheckBox.Location = new System.Drawing.Point(84, 323);
            this.visibleCheckBox.Name = "visibleCheckBox";
            this.visibleCheckBox.Size = new System.Drawing.Size(245, 22);
            this.visibleCheckBox.TabIndex = 24;
            this.visibleCheckBox.userChecked = false;
            this.visibleCheckBox.userEnable = true;
            // 
            // NEAddConnectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(463, 400);
            this.Controls.Add(this.domainCombobox);
            this.Controls.Add(this.protocolCombobox);
            this.Controls.Add(this.protocolTextbox);
            this.Controls.Add(this.domainTextbox);
            this.Controls.Add(this.protocolLabel);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.domainLabel);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.userNameLabel);
            this.Controls.Add(this.passwordTextbox);
            this.Controls.Add(this.userNameTextbox);
            this.Controls.Add(this.serverLabel);
            this.Controls.Add(this.serverTextbox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextbox);
            this.Controls.Add(this.visibleCheckBox);
            this.Name = "NEAddConnectionForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NEAddProfileForm_FormClosing);
            this.SizeChanged += new System.EventHandler(this.NEAddProfileForm_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.NEAddProfileForm_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NEAddProfileForm_MouseDown);
            this.Resize += new System.EventHandler(this.NEAddProfileForm_Resize);
            this.Controls.SetChildIndex(this.visibleCheckBox, 0);
            this.Controls.SetChildIndex(this.nameTextbox, 0);
            this.Controls.SetChildIndex(this.nameLabel, 0);
            this.Controls.SetChildIndex(this.serverTextbox, 0);
            this.Controls.SetChildIndex(this.serverLabel, 0);
            this.Controls.SetChildIndex(this.userNameTextbox, 0);
            this.Controls.SetChildIndex(this.passwordTextbox, 0);
            this.Controls.SetChildIndex(this.userNameLabel, 0);
            this.Controls.SetChildIndex(this.passwordLabel, 0);
            this.Controls.SetChildIndex(this.domainLabel, 0);
            this.Controls.SetChildIndex(this.addButton, 0);
            this.Controls.SetChildIndex(this.protocolLabel, 0);
            this.Controls.SetChildIndex(this.domainTextbox, 0);
            this.Controls.SetChildIndex(this.protocolTextbox, 0);
            this.Controls.SetChildIndex(this.protocolCombobox, 0);
            this.Controls.SetChildIndex(this.domainCombobox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
