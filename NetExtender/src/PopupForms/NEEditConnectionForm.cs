/*
 * Edits one saved VPN connection profile through a request and reply exchange with a background
 * service. SetCurrentProfile copies the profile into the fields and sends a detect request.
 * Replies arrive through six callbacks registered by response type on the shared MessageHandler.
 * Each callback parses the payload, stores it in a field, and queues the UI work on the form's
 * thread with BeginInvoke. The form lays itself out in one of three modes held in m_formMode. Save
 * and delete both end with a profile-list request, and the list reply closes the dialog. A typical
 * order is construct, SetCurrentProfile, a detect reply, Save, a save reply, a list reply, and
 * close. FormClosing unregisters the callbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Windows.Forms;
using ClientControl = NetExtender;

namespace NetExtender.PopupForms
{
    /// <summary>
    /// Keeps two kinds of shared state between the UI thread and the callbacks: the profile data
    /// (m_profile, m_currentDomains, m_error, m_currentCertificate) and the layout state
    /// (m_formMode, actionMode, m_textBoxFocusEx). The callbacks only assign the data fields and
    /// queue a method. All control changes happen in the queued methods.
    /// </summary>
    public class NEEditConnectionForm : NEBasicPopupForm
    {
        /// <summary>
        /// Shared by every instance. ParseDataJson turns the raw callback payload into the
        /// requested type. Each callback treats a null result as a payload that did not parse and
        /// then does no UI work.
        /// </summary>
        private static ParseVpnMessage m_vpnResponseParser = new ParseVpnMessage();

        /// <summary>
        /// Records every handler registered with the message handler so FormClosing can remove the
        /// same delegates. The map is static and is cleared on close.
        /// </summary>
        private static Dictionary<MessageCallBackData.MessageResponseType, Func<MessageCallBackData.MessageData, int>> m_msgCB
            = new Dictionary<MessageCallBackData.MessageResponseType, Func<MessageCallBackData.MessageData, int>>();

        /// <summary>
        /// Vertical space between one row and the next in NESaveProfileForm_Resize. It is added
        /// after each box's own height.
        /// </summary>
        private const int HEIGHT_GAP = 18;
        /// <summary>
        /// Win32 left-button-down message id. WndProc checks it both as the message itself and as
        /// the WParam of WM_PARENTNOTIFY.
        /// </summary>
        private const int WM_LBUTTONDOWN = 0x0201;
        /// <summary>
        /// Win32 message a parent receives when something happens in a child window. WndProc uses
        /// it to see clicks that land on child controls.
        /// </summary>
        private const int WM_PARENTNOTIFY = 0x0210;

        /// <summary>
        /// True until the first server text event, which callback_ccTextEvent skips.
        /// </summary>
        private bool m_formLoad = true;
        // 0: init/server     1: server/domain    2: server/username/password/domain
        private int m_formMode = 2;

        /// <summary>
        /// Set by the Next button and cleared once a reply is handled. Decides how
        /// serverUnreachable is treated.
        /// </summary>
        private bool actionMode = false;

        /// <summary>
        /// Copied from the constructor argument, and only when that argument is true. Save,
        /// UpdateDomains and FormEnable read it to keep the domain and the locked boxes unchanged.
        /// </summary>
        bool m_alwaysOnMode = false;

        /// <summary>
        /// The singleton that sends every request and delivers every reply to the callbacks
        /// registered in InitMessageCallBack.
        /// </summary>
        MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
        /// <summary>
        /// The profile being edited. SetCurrentProfile replaces it, and after that it is changed in
        /// place. Next overwrites hostname, an accepted certificate overwrites serverCert, and
        /// UpdateDomains may rewrite domain and authType. Save and save-anyway build a copy from
        /// it, so these changes reach the service.
        /// </summary>
        ParseVpnMessage.vpnFullProfiles m_profile = new ParseVpnMessage.vpnFullProfiles();
        /// <summary>
        /// Domains offered by the server in the last detect reply. SetCurrentProfiles replaces the
        /// whole list, so it can become null when a reply carries no list, and most readers check
        /// for null before use. Next and a cancelled proxy prompt empty it.
        /// </summary>
        List<ParseVpnMessage.vpnDomains> m_currentDomains = new List<ParseVpnMessage.vpnDomains>();
        /// <summary>
        /// The server certificate from the latest verify reply. PopupCertificateForm shows it, and
        /// copies its serverCert into m_profile if accepted.
        /// </summary>
        ParseVpnMessage.vpnServerCertificate m_currentCertificate = new ParseVpnMessage.vpnServerCertificate();
        /// <summary>
        /// The latest error reply that ErrorCallBack accepted. HandleErrorMessage branches on its
        /// error string and may fill in defaultMessage when that is empty.
        /// </summary>
        ParseVpnMessage.vpnProfileErrorData m_error = new ParseVpnMessage.vpnProfileErrorData();
        /// <summary>
        /// The boxes whose rounded border Paint draws. A value of true selects the focused border
        /// color. Keys are removed when a box is hidden and added back with Add when it is shown.
        /// Add throws on a key already present, so every Add must follow a matching Remove.
        /// </summary>
        Dictionary<NEClientTextbox, bool> m_textBoxFocusEx = new Dictionary<NEClientTextbox, bool>();
        /// <summary>
        /// Returned by UserEditedProfile. It stays empty unless a save or delete reply arrives.
        /// </summary>
        string m_editProfileName = "";

        private IContainer components = null;
        /// <summary>
        /// Each combobox shares its position with a textbox of the same prefix. The domain textbox
        /// is shown in place of the combobox for free-text entry. The protocol and certificate
        /// textboxes are hidden and never shown here; they serve only as keys in m_textBoxFocusEx,
        /// so Paint can draw a border around the combobox on top of them.
        /// </summary>
        private ClientControl.NEClientTextbox domainTextbox;
        private System.Windows.Forms.Label domainLabel;
        private ClientControl.NEClientCombobox domainCombobox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.Label userNameLabel;
        private ClientControl.NEClientTextbox passwordTextbox;
        private ClientControl.NEClientTextbox userNameTextbox;
        private System.Windows.Forms.Label serverLabel;
        private ClientControl.NEClientTextbox serverTextbox;
        private System.Windows.Forms.Label nameLabel;
        private ClientControl.NEClientTextbox nameTextbox;
        private ClientControl.NEClientButton deleteButton;
        private ClientControl.NEClientButton nextButton;
        private ClientControl.NEClientTextbox protocolTextbox;
        private System.Windows.Forms.Label protocolLabel;
        private ClientControl.NEClientCombobox protocolCombobox;
        private System.Windows.Forms.Label certificateLabel;
        private ClientControl.NEClientCombobox certificateCombobox;
        private ClientControl.NEClientTextbox certificateTextbox;
        private ClientControl.NEClientCheckbox visibleCheckBox;

        /// <summary>
        /// Builds the controls and styles them. It registers the service callbacks and prepares the
        /// full mode-2 layout. It sends nothing itself; the first request goes out only when
        /// SetCurrentProfile is called.
        /// </summary>
        public NEEditConnectionForm(bool alwaysOnMode)
        {
            // Must run first. Every line below reads a control that InitializeComponent creates,
            // and InitMouseDownEvent walks the controls it adds.
            InitializeComponent();
            // These fonts replace the ones InitializeComponent set, so they have to come after it.
            nameLabel.Font = NECommonUtil.m_nunitoRegular14;
            serverLabel.Font = NECommonUtil.m_nunitoRegular14;
            userNameLabel.Font = NECommonUtil.m_nunitoRegular14;
            passwordLabel.Font = NECommonUtil.m_nunitoRegular14;
            domainLabel.Font = NECommonUtil.m_nunitoRegular14;
            protocolLabel.Font = NECommonUtil.m_nunitoRegular14;
            certificateLabel.Font = NECommonUtil.m_nunitoRegular14;
            deleteButton.buttonFont = NECommonUtil.m_nunitoRegular14;
            nextButton.buttonFont = NECommonUtil.m_nunitoRegular14;
            visibleCheckBox.userFont = NECommonUtil.m_nunitoRegular14;

            // Until the first reply arrives, the OK button reads Loading and OKButtonEvent is
            // false. UpdateDomains, PopupCertificateForm and the unreachable-server branch of
            // HandleErrorMessage later set the text to Save and OKButtonEvent to true. With
            // OKButtonAutoClose false, the form closes only from HandlelistProfileReply.
            this.titleText = Properties.Localization.EditConnection;
            this.OKButtonAutoClose = false;
            this.OKButtonText = Properties.Localization.Loading;
            this.OKButtonEvent = false;
            // 430 is the mode-2 height. Mode 1 uses 350 and mode 0 uses 200.
            this.Size = new Size(400, 430);

            // All seven boxes start tracked with a normal border, which matches mode 2, the
            // starting value of m_formMode.
            m_textBoxFocusEx.Add(this.nameTextbox, false);
            m_textBoxFocusEx.Add(this.serverTextbox, false);
            m_textBoxFocusEx.Add(this.userNameTextbox, false);
            m_textBoxFocusEx.Add(this.passwordTextbox, false);
            m_textBoxFocusEx.Add(this.protocolTextbox, false);
            m_textBoxFocusEx.Add(this.certificateTextbox, false);
            m_textBoxFocusEx.Add(this.domainTextbox, false);

            // Marks the password box with UserPassword so it is treated as a password field.
            this.passwordTextbox.UserPassword = true;
            // The domain combobox and the domain textbox both start with the localized
            // choose-during-login value. UpdateDomains later decides which of the two is visible.
            this.domainCombobox.DefautText = NetExtenderUtil.CHOOSE_DURING_LOGIN;
            this.domainTextbox.UserText = NetExtenderUtil.CHOOSE_DURING_LOGIN;
            this.domainTextbox.Hide();

            deleteButton.buttonText = Properties.Localization.Delete;
            // Style, color and size for Delete. The text comes from the localized Delete string
            // set just above.
            deleteButton.buttonType = NEClientButton.ButtonType.redEmpty;
            deleteButton.buttonColor = NECommonUtil.s_formPopupBackColor;
            deleteButton.Size = new Size(92, 27);
            // With a 27-pixel button this puts Delete at Y 378. Resize moves it again.
            this.deleteButton.Location = new System.Drawing.Point(35, 405 - this.deleteButton.Height);

            this.protocolCombobox.DefautText = Properties.Localization.Auto;
            // SetCurrentProfile selects among these three labels by exact string, and Save derives
            // vpnProto from the shown label. A change to their spelling therefore changes both the
            // loaded display and the saved value. For example, "TLS (TCP)" is saved as "tls(tcp)".
            this.protocolCombobox.AddList("TLS (TCP)");
            this.protocolCombobox.AddList("DTLS (UDP)");
            this.protocolCombobox.AddList("WireGuard");
            // Replaces the designer value of 3. The domain combobox gets the same limit below.
            this.protocolCombobox.MaxListNumber = 4;
            this.protocolTextbox.Hide();

            this.domainCombobox.MaxListNumber = 4;

            this.certificateCombobox.DefautText = NetExtenderUtil.CHOOSE_DURING_LOGIN;
            this.certificateTextbox.Hide();

            nextButton.buttonText = Properties.Localization.Next;
            // Next stays hidden until an edit of the server text collapses the form to mode 0.
            this.nextButton.Hide();
            nextButton.Size = new Size(92, 27);

            // The save path. callBackEvent is raised by the base popup form and runs
            // callback_ccBtnEvent.
            callBackEvent += callback_ccBtnEvent;
            // The callbacks stay registered with the singleton handler until FormClosing removes
            // them.
            InitMessageCallBack();
            // Hooks only the controls that exist at this point, so it must stay after
            // InitializeComponent.
            InitMouseDownEvent();

            nameLabel.Text = Properties.Localization.Name;
            serverLabel.Text = Properties.Localization.Server;
            userNameLabel.Text = Properties.Localization.Username;
            passwordLabel.Text = Properties.Localization.Password;
            domainLabel.Text = Properties.Localization.Domain;
            protocolLabel.Text = Properties.Localization.Protocol;
            certificateLabel.Text = Properties.Localization.Certificate;
            visibleCheckBox.userText = Properties.Localization.VisibleToAllUsers;

            // Always-on mode locks name, server and domain and hides Delete. FormEnable never
            // re-enables those three boxes in this mode.
            if (alwaysOnMode)
            {
                // The only assignment of m_alwaysOnMode, so a form built with false keeps it
                // false.
                m_alwaysOnMode = alwaysOnMode;
                this.nameTextbox.Enabled = false;
                this.serverTextbox.Enabled = false;
                this.domainTextbox.Enabled = false;
                visibleCheckBox.userEnable = false;
                deleteButton.Hide();
            }
        }

        /// <summary>
        /// A click anywhere outside a combobox closes that combobox's list. Clicks on child
        /// controls arrive as WM_PARENTNOTIFY with WM_LBUTTONDOWN in WParam.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Catches a left click on the form itself, or on any child through the parent
            // notification.
            if (m.Msg == WM_LBUTTONDOWN || (m.Msg == WM_PARENTNOTIFY && (int)m.WParam == WM_LBUTTONDOWN))
            {
                // Converts the screen cursor position into the combobox's own coordinates and
                // tests it against its client area. For example, a combobox whose top-left is at
                // screen (300, 400) and a click at (310, 410) gives (10, 10), which lies inside a
                // 190x24 area, so the list stays open.
                if (!domainCombobox.ClientRectangle.Contains(domainCombobox.PointToClient(Cursor.Position)))
                {
                    this.domainCombobox.AutoHide();
                }

                if (!protocolCombobox.ClientRectangle.Contains(protocolCombobox.PointToClient(Cursor.Position)))
                {
                    this.protocolCombobox.AutoHide();
                }

                if (!certificateCombobox.ClientRectangle.Contains(certificateCombobox.PointToClient(Cursor.Position)))
                {
                    this.certificateCombobox.AutoHide();
                }
            }
            // Base processing still runs for every message, including the clicks handled above.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Shows the profile's client certificate by name when the store has one with that
        /// fingerprint. If none is found, the combobox keeps its choose-during-login default.
        /// </summary>
        private void InitCertificates(string fingerPrint)
        {
            var cert = FindCertificateInStore(fingerPrint);
            if (cert != null)
            {
                this.certificateCombobox.AddList(cert.certName);
                this.certificateCombobox.UserText = cert.certName;
            }
        }

        /// <summary>
        /// Returns null for an empty fingerprint or a choose-during-login value. The store is
        /// searched with spaces stripped, but the returned hash keeps the fingerprint as given.
        /// When there are several matches, the first one supplies the names.
        /// </summary>
        internal ParseVpnMessage.vpnCertList FindCertificateInStore(string fingerPrint)
        {
            if (string.IsNullOrEmpty(fingerPrint) || fingerPrint == NetExtenderUtil.CHOOSE_DURING_LOGIN || fingerPrint == NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG)
                return null;

            // Only spaces are removed. For example, "AB CD EF" is searched as "ABCDEF".
            var searchFp = fingerPrint.Replace(" ", "");
            // SearchCertificateInStore fills this collection through the ref parameter.
            X509Certificate2Collection importStoreCerts = new X509Certificate2Collection();
            ParseVpnMessage.vpnCertList certificate = null;

            // Searches the personal (My) store. The certificate list is created only when the
            // search reports a match, so a miss returns null.
            if (NECommonUtil.SearchCertificateInStore(StoreName.My, searchFp, ref importStoreCerts))
            {
                certificate = new ParseVpnMessage.vpnCertList();
                // GetNameInfo with SimpleName returns the subject's simple name when the flag is
                // false and the issuer's simple name when it is true.
                certificate.certName = importStoreCerts[0].GetNameInfo(X509NameType.SimpleName, false);
                certificate.issuerName = importStoreCerts[0].GetNameInfo(X509NameType.SimpleName, true);
                certificate.hash = fingerPrint;
            }
            return certificate;
        }

        /// <summary>
        /// Only direct children of the form are hooked. Textboxes use their own mouse-down event.
        /// </summary>
        private void InitMouseDownEvent()
        {
            // Only the top level of this.Controls is walked. Controls nested inside a child are
            // not hooked.
            foreach (Control ctr in this.Controls)
            {
                if (ctr is NEClientTextbox)
                {
                    (ctr as NEClientTextbox).ccMouseDownEvent += new NEClientTextbox.ccMouseDownDel(Commmon_MouseDown);
                }
                else
                {
                    // Every other direct child, including labels and comboboxes, closes the open
                    // lists on mouse down.
                    ctr.MouseDown += new MouseEventHandler(Commmon_MouseDown);
                }
            }
        }

        /// <summary>
        /// Each handler is registered with the message handler and also recorded in m_msgCB for
        /// removal on close.
        /// </summary>
        private void InitMessageCallBack()
        {
            // Six response types are registered, each with a handler that parses the payload or
            // queues the matching UI step.
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.profile_detect_type, DetectProfileCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type, ServerCertificateCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.error_vpn_response_type, ErrorCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.profile_delete_type, DeleteProfileCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.profile_list_type, ListProfileCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.profile_save_type, SaveProfileCallBack);
            // m_msgCB is static and Add rejects existing keys. An earlier instance must therefore
            // have closed, which clears the map, before another instance is constructed.
            m_msgCB.Add(MessageCallBackData.MessageResponseType.profile_detect_type, DetectProfileCallBack);
            m_msgCB.Add(MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type, ServerCertificateCallBack);
            m_msgCB.Add(MessageCallBackData.MessageResponseType.error_vpn_response_type, ErrorCallBack);
            m_msgCB.Add(MessageCallBackData.MessageResponseType.profile_delete_type, DeleteProfileCallBack);
            m_msgCB.Add(MessageCallBackData.MessageResponseType.profile_list_type, ListProfileCallBack);
            m_msgCB.Add(MessageCallBackData.MessageResponseType.profile_save_type, SaveProfileCallBack);
        }

        /// <summary>
        /// Reports the typed name after a save reply and DEFAULT_ADD_CONNECTION after a delete
        /// reply. It stays empty if the form closed some other way.
        /// </summary>
        public String UserEditedProfile
        {
            get { return m_editProfileName; }
        }

        /// <summary>
        /// Asks for confirmation, then requests deletion. The delete reply removes the stored
        /// credentials and requests the profile list, and the list reply closes the form with OK.
        /// </summary>
        public virtual void deleteButton_ccBtnEvent(object sender, EventArgs e)
        {
            // NEErrorForm serves as the confirmation dialog, showing the DeleteConnection message.
            NEErrorForm neD = new NEErrorForm();
            // The MainForm pending-status calls bracket the dialog: true with the child before it
            // is shown, false on confirmation, and true with this form once the dialog ends.
            MainForm.setPanding_Status(true, neD);
            neD.SetErrMessage(Properties.Localization.DeleteConnection);
            // Centers the child on this form. With this form at (100, 200) sized 400x430 and a
            // 300x150 child, the child goes to (150, 340).
            neD.Location = new Point(Location.X + this.Width / 2 - neD.Width / 2, Location.Y + this.Height / 2 - neD.Height / 2);
            // Moves this form 5000 pixels up while the child is modal, and the matching move below
            // puts it back. The two moves must stay paired on every path, or the form stays off
            // screen.
            Location = new Point(Location.X, Location.Y - 5000);
            if (neD.ShowDialog(this) == DialogResult.OK)
            {
                var identity = WindowsIdentity.GetCurrent().Name;
                // Delete is requested by the current Windows identity and the profile id, not by
                // name.
                m_vpnMsgHandler.GenerateDeleteProfileMsg(identity, m_profile.id).SendVpnMessage(3000);
                // The form stays disabled until the delete reply leads to the list reply, or an
                // error reply re-enables it.
                FormEnable(false);
                MainForm.setPanding_Status(false, null);
            }
            Location = new Point(Location.X, Location.Y + 5000);
            MainForm.setPanding_Status(true, this);
        }

        /// <summary>
        /// Fills the form from a saved profile. Empty, localized or English choose-during-login
        /// domains are all shown as the localized value.
        /// </summary>
        internal void SetCurrentProfile(ParseVpnMessage.vpnFullProfiles profile)
        {
            // Every field below is read from the new m_profile, so this assignment must come
            // first.
            this.m_profile = profile;
            this.nameTextbox.UserText = m_profile.name;
            this.serverTextbox.UserText = m_profile.hostname;
            this.userNameTextbox.UserText = m_profile.userName;
            this.passwordTextbox.UserText = m_profile.password;
            // Maps the stored protocol id to a combobox label. For example, "wireguard" shows
            // "WireGuard", while "auto", an empty string or any unknown id shows the localized
            // Auto.
            switch (m_profile.vpnProto)
            {
                case "sslvpn":
                    this.protocolCombobox.UserText = "TLS (TCP)";
                    break;
                case "wireguard":
                    this.protocolCombobox.UserText = "WireGuard";
                    break;
                case "dtlsvpn":
                    this.protocolCombobox.UserText = "DTLS (UDP)";
                    break;
                default:
                    this.protocolCombobox.UserText = Properties.Localization.Auto;
                    break;
            }
            // Three stored forms count as no domain, so an English value, a localized value or an
            // empty value all display the same way.
            if (m_profile.domain == NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG || m_profile.domain == NetExtenderUtil.CHOOSE_DURING_LOGIN || string.IsNullOrEmpty(m_profile.domain))
            {
                this.domainCombobox.UserText = NetExtenderUtil.CHOOSE_DURING_LOGIN;
                this.domainTextbox.UserText = NetExtenderUtil.CHOOSE_DURING_LOGIN;
            }
            else
            {
                this.domainCombobox.UserText = m_profile.domain;
                this.domainTextbox.UserText = m_profile.domain;
            }
            // clientCert holds a fingerprint, and the certificate store lookup turns it into a
            // display name.
            InitCertificates(m_profile.clientCert);
            // From here on m_profile holds no credentials. Saves read username and password only
            // from the textboxes, and HandleSaveProfileReply stores them through WriteCredential.
            m_profile.userName = "";
            m_profile.password = "";
            // An empty owner means the profile is shared, so the checkbox starts checked. Saving
            // always writes the current Windows identity as owner and takes isGlobal from the
            // checkbox.
            if (m_profile.owner == "") visibleCheckBox.userChecked = true;
            // Every request names the current Windows identity as the acting user.
            var identity = WindowsIdentity.GetCurrent().Name;
            // Asks the service which domains the server offers, passing the stored server
            // certificate. The form stays disabled until a detect, certificate or error reply
            // re-enables it.
            m_vpnMsgHandler.GenerateDetectProfileMsg(identity,
                                                     m_profile.hostname,
                                                     m_profile.serverCert).SendVpnMessage(3000);
            FormEnable(false);
        }

        /// <summary>
        /// Runs on server text changes. The first event is ignored. Any later edit collapses the
        /// form to mode 0, showing only name and server with a Next button, because the domain list
        /// no longer matches the server.
        /// </summary>
        public virtual void callback_ccTextEvent(object sender, EventArgs e)
        {
            // Both conditions are needed. The first event is skipped because m_formLoad is still
            // true, and edits made while already in mode 0 do nothing because the layout is
            // already collapsed.
            if (!m_formLoad && m_formMode != 0)
            {
                m_formMode = 0;
                this.nextButton.Show();
                // UpdateDomains subtracts the same 80 pixels when it leaves mode 0.
                this.Location = new System.Drawing.Point(this.Location.X, this.Location.Y + 80);
                // Hides the OK button so only Next can move on from mode 0.
                OKButtonHide = true;
                this.userNameLabel.Hide();
                this.userNameTextbox.Hide();
                this.passwordLabel.Hide();
                this.passwordTextbox.Hide();
                this.protocolLabel.Hide();
                this.protocolCombobox.Hide();
                this.certificateLabel.Hide();
                this.certificateCombobox.Hide();
                this.domainLabel.Hide();
                this.domainCombobox.Hide();
                this.domainTextbox.Hide();
                this.visibleCheckBox.Hide();
                // Removing these keys stops Paint from drawing borders around the hidden boxes.
                this.m_textBoxFocusEx.Remove(this.userNameTextbox);
                this.m_textBoxFocusEx.Remove(this.passwordTextbox);
                this.m_textBoxFocusEx.Remove(this.domainTextbox);
                this.m_textBoxFocusEx.Remove(this.protocolTextbox);
                this.m_textBoxFocusEx.Remove(this.certificateTextbox);

                // Shrinking the height to 200 raises Resize. Resize then skips the username and
                // password rows and stacks the rest for mode 0.
                this.Size = new System.Drawing.Size(400, 200);
                this.Refresh();
            }

            // The flag is cleared after the check above, so only the very first event is skipped.
            if (m_formLoad)
            {
                m_formLoad = false;
            }
        }

        /// <summary>
        /// Save. Builds a copy of m_profile so that a failed save leaves m_profile unchanged. The
        /// form is disabled until the service answers with a save reply or an error.
        /// </summary>
        public virtual void callback_ccBtnEvent(object sender, EventArgs e)
        {
            // The identity becomes the owner below, so saving takes ownership even of a shared
            // profile.
            var identity = WindowsIdentity.GetCurrent().Name;
            // The copy keeps every field not set below, such as id and serverCert, from m_profile.
            ParseVpnMessage.vpnFullProfiles profile = new ParseVpnMessage.vpnFullProfiles(m_profile);

            // The checkbox maps to 1 when checked and 0 otherwise.
            if (this.visibleCheckBox.userChecked)
            {
                profile.isGlobal = 1;
            }
            else
            {
                profile.isGlobal = 0;
            }
            profile.owner = identity;
            profile.name = this.nameTextbox.UserText;
            profile.hostname = this.serverTextbox.UserText;
            profile.userName = this.userNameTextbox.UserText;
            profile.password = this.passwordTextbox.UserText;
            // In always-on mode the domain and auth type are not read from the form and keep the
            // values in m_profile.
            if (!m_alwaysOnMode)
            {
                // With an offered list, the auth type comes from the entry whose name equals the
                // chosen domain. If no entry matches, it stays empty.
                if (m_currentDomains != null && m_currentDomains.Count > 0)
                {
                    // With an offered list, the combobox text is taken as is, which can be the
                    // localized placeholder. A placeholder matches no entry, so authType stays
                    // empty. For example, with an entry whose domainName is "corp" and the
                    // combobox showing "corp", authType becomes that entry's domainType.
                    profile.domain = this.domainCombobox.UserText;
                    profile.authType = "";
                    foreach (ParseVpnMessage.vpnDomains domain in m_currentDomains)
                    {
                        if (domain.domainName == profile.domain)
                        {
                            profile.authType = domain.domainType;
                            break;
                        }
                    }
                }
                else
                {
                    // Without an offered list, the domain comes from the free-text box and no auth
                    // type is sent.
                    profile.domain = this.domainTextbox.UserText;
                    profile.authType = "";
                }
            }
            // An empty domain is sent as the English choose-during-login value, not the localized
            // one shown in the UI.
            if (string.IsNullOrEmpty(profile.domain))
            {
                profile.domain = NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG;
            }
            // The comparison is against the localized Auto string, so any other label is treated
            // as a protocol name.
            if (this.protocolCombobox.UserText == Properties.Localization.Auto)
            {
                profile.vpnProto = "auto";
            }
            else
            {
                // The protocol label is lower-cased and stripped of spaces. For example, "DTLS
                // (UDP)" becomes "dtls(udp)" and "WireGuard" becomes "wireguard".
                profile.vpnProto = this.protocolCombobox.UserText.ToLower().Replace(" ", "");
            }
            // The client certificate is overwritten only when the combobox shows a
            // choose-during-login value. Otherwise the profile keeps its existing clientCert.
            if (this.certificateCombobox.UserText == NetExtenderUtil.CHOOSE_DURING_LOGIN || this.certificateCombobox.UserText == NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG)
            {
                profile.clientCert = this.certificateCombobox.UserText;
            }
            // The form is disabled before the request goes out and stays locked until a save or
            // error reply arrives.
            FormEnable(false);
            m_vpnMsgHandler.GenerateSaveProfileMsg(profile).SendVpnMessage(3000);
        }

        /// <summary>
        /// BeginInvoke queues the UI work on the form's thread. Every callback returns 1 whether or
        /// not the data parsed.
        /// </summary>
        private int DetectProfileCallBack(MessageCallBackData.MessageData cbData)
        {
            // The parsed list is stored on the calling thread before UpdateDomains is queued, so
            // UpdateDomains reads the new list. The list can be null, and UpdateDomains checks for
            // that.
            var detectProfile = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnDetectProfile>(cbData);
            if (detectProfile != null)
            {
                SetCurrentProfiles(detectProfile.domains);
                this.BeginInvoke(new MethodInvoker(UpdateDomains));
            }
            return 1;
        }

        private int ServerCertificateCallBack(MessageCallBackData.MessageData cbData)
        {
            // Stored first for the same reason, so PopupCertificateForm shows this certificate.
            var certificate = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnServerCertificate>(cbData);
            if (certificate != null)
            {
                SetCurrentServerCertificate(certificate);
                this.BeginInvoke((MethodInvoker)PopupCertificateForm);
            }
            return 1;
        }

        /// <summary>
        /// Only the four profile and proxy error types are handled. Other error messages are
        /// ignored by this form.
        /// </summary>
        private int ErrorCallBack(MessageCallBackData.MessageData cbData)
        {
            // m_type names the request that failed. This is how a profile error is told apart from
            // errors meant for other forms.
            var msgType = cbData.m_type;
            if (msgType == MessageCallBackData.MessageType.saveProfile ||
                msgType == MessageCallBackData.MessageType.detectProfile ||
                msgType == MessageCallBackData.MessageType.deleteProfile ||
                msgType == MessageCallBackData.MessageType.proxyAuthenticate)
            {
                var error = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnProfileErrorData>(cbData);
                if (error != null)
                {
                    SetCurrentError(error);
                    this.BeginInvoke((MethodInvoker)this.HandleErrorMessage);
                }
            }
            return 1;
        }

        private int DeleteProfileCallBack(MessageCallBackData.MessageData cbData)
        {
            // The delete, list and save callbacks ignore their payloads; the reply's arrival alone
            // moves the flow on.
            this.BeginInvoke((MethodInvoker)this.HandleDeleteProfileReply);
            return 1;
        }

        private int ListProfileCallBack(MessageCallBackData.MessageData cbData)
        {
            this.BeginInvoke((MethodInvoker)this.HandlelistProfileReply);
            return 1;
        }

        private int SaveProfileCallBack(MessageCallBackData.MessageData cbData)
        {
            this.BeginInvoke((MethodInvoker)this.HandleSaveProfileReply);
            return 1;
        }

        /// <summary>
        /// The list reply is the last step of both save and delete, and it closes the dialog.
        /// </summary>
        private void HandlelistProfileReply()
        {
            // Setting DialogResult before Close lets the caller see OK. Close raises FormClosing,
            // which unregisters the callbacks.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Credentials are removed under the profile id. UserEditedProfile then reports
        /// DEFAULT_ADD_CONNECTION, since the edited profile no longer exists.
        /// </summary>
        private void HandleDeleteProfileReply()
        {
            // The stored username and password are removed under the same id WriteCredential uses.
            NECommonUtil.RemoveCredential(m_profile.id);
            m_editProfileName = NetExtenderUtil.DEFAULT_ADD_CONNECTION;
            var identity = WindowsIdentity.GetCurrent().Name;
            // Asks for the updated profile list. Its reply closes the form.
            m_vpnMsgHandler.GenerateListProfileMsg(identity).SendVpnMessage(3000);
        }

        /// <summary>
        /// Credentials are stored from the textboxes, not from m_profile, whose copies were cleared
        /// in SetCurrentProfile.
        /// </summary>
        private void HandleSaveProfileReply()
        {
            // Keyed by the id of the edited profile, so a save overwrites that profile's stored
            // credentials.
            NECommonUtil.WriteCredential(m_profile.id, this.userNameTextbox.UserText, this.passwordTextbox.UserText);
            // Records the name as typed, which the caller reads back through UserEditedProfile.
            m_editProfileName = this.nameTextbox.UserText;
            var identity = WindowsIdentity.GetCurrent().Name;
            // As after delete, the list reply ends the dialog.
            m_vpnMsgHandler.GenerateListProfileMsg(identity).SendVpnMessage(3000);
        }

        /// <summary>
        /// Called from the callback thread before UpdateDomains is queued. The list is stored by
        /// reference and may be null.
        /// </summary>
        internal void SetCurrentProfiles(List<ParseVpnMessage.vpnDomains> domains)
        {
            this.m_currentDomains = domains;
        }

        /// <summary>
        /// Called from the callback thread before PopupCertificateForm is queued.
        /// </summary>
        internal void SetCurrentServerCertificate(ParseVpnMessage.vpnServerCertificate cert)
        {
            this.m_currentCertificate = cert;
        }

        /// <summary>
        /// Called from the callback thread before HandleErrorMessage is queued.
        /// </summary>
        internal void SetCurrentError(ParseVpnMessage.vpnProfileErrorData err)
        {
            this.m_error = err;
        }

        /// <summary>
        /// Runs on the UI thread after ErrorCallBack stored the error. Always re-enables the form
        /// and clears actionMode at the end.
        /// </summary>
        private void HandleErrorMessage()
        {
            // Runs before any branch, so the form is usable whatever the error. Branches that send
            // a new request disable it again.
            FormEnable(true);
            if (this.m_error.error == "serverUnreachable")
            {
                // actionMode is set only by the Next button. An unreachable server after Next
                // offers to save anyway, with choose-during-login domain and empty auth type.
                if (actionMode)
                {
                    NEErrorForm neD = new NEErrorForm();
                    MainForm.setPanding_Status(true, neD);
                    neD.Location = new Point(Location.X + this.Width / 2 - neD.Width / 2, Location.Y + this.Height / 2 - neD.Height / 2);
                    Location = new Point(Location.X, Location.Y - 5000);
                    // The dialog shows the localized ServerUnreachable text rather than the
                    // service's message.
                    neD.SetErrMessage(Properties.Localization.ServerUnreachable);
                    if (neD.ShowDialog(this) == DialogResult.OK)
                    {
                        string username = WindowsIdentity.GetCurrent().Name;
                        // Built like Save, except that the domain is forced to the localized
                        // choose-during-login value and authType is empty, because no domain list
                        // could be fetched.
                        ParseVpnMessage.vpnFullProfiles profile = new ParseVpnMessage.vpnFullProfiles(m_profile);

                        if (this.visibleCheckBox.userChecked)
                        {
                            profile.isGlobal = 1;
                        }
                        else
                        {
                            profile.isGlobal = 0;
                        }
                        profile.owner = username;
                        profile.name = this.nameTextbox.UserText;
                        profile.hostname = this.serverTextbox.UserText;
                        profile.userName = this.userNameTextbox.UserText;
                        profile.password = this.passwordTextbox.UserText;
                        // Save would send an empty domain as the English value, but this path
                        // sends the localized one directly.
                        profile.domain = NetExtenderUtil.CHOOSE_DURING_LOGIN;
                        profile.authType = "";
                        if (this.protocolCombobox.UserText == Properties.Localization.Auto)
                        {
                            profile.vpnProto = "auto";
                        }
                        else
                        {
                            profile.vpnProto = this.protocolCombobox.UserText.ToLower().Replace(" ", "");
                        }
                        if (this.certificateCombobox.UserText == NetExtenderUtil.CHOOSE_DURING_LOGIN || this.certificateCombobox.UserText == NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG)
                        {
                            profile.clientCert = this.certificateCombobox.UserText;
                        }
                        FormEnable(false);
                        // Disabled again until the save or error reply.
                        m_vpnMsgHandler.GenerateSaveProfileMsg(profile).SendVpnMessage(3000);
                    }
                    // The form is moved back whether the dialog was confirmed or cancelled.
                    Location = new Point(Location.X, Location.Y + 5000);
                    MainForm.setPanding_Status(true, this);
                }
                else
                {
                    // Without Next, an unreachable server still allows Save. The domain becomes a
                    // free-text field.
                    this.OKButtonText = Properties.Localization.Save;
                    // Enables Save while the domain combobox gives way to the free-text box, since
                    // no list could be fetched.
                    OKButtonEvent = true;
                    this.domainCombobox.Hide();
                    this.domainTextbox.Show();
                    // The list is closed even though the combobox is hidden, so it does not stay
                    // open.
                    this.domainCombobox.AutoHide();
                    NEErrorPopupForm errorForm = new NEErrorPopupForm();
                    // The popup sits 20 pixels right of and 66 below the main form's position. For
                    // example, a main form at (500, 300) places it at (520, 366).
                    Point newPoint = MainForm.GetMainFormPosition();
                    newPoint.X += 20;
                    newPoint.Y += 66;
                    errorForm.Location = newPoint;
                    errorForm.SetMessage(m_error.defaultMessage, NEFloatingMsg.FloatingType.Error);
                    errorForm.Show();
                }
            }
            else if (this.m_error.error == "verifyProxy")
            {
                // A proxy asks for credentials. OK re-sends detect for the same host. Cancel tells
                // the service to clear proxy authentication and continues with no offered domains.
                NEProxyPasswordForm neD = new NEProxyPasswordForm();
                MainForm.setPanding_Status(true, neD);
                neD.Location = new Point(Location.X + this.Width / 2 - neD.Width / 2, Location.Y + this.Height / 2 - neD.Height / 2);
                Location = new Point(Location.X, Location.Y - 5000);
                // The proxy prompt shows the service's own message.
                neD.SetErrorMessage(m_error.defaultMessage);
                if (neD.ShowDialog(this) == DialogResult.OK)
                {
                    string username = WindowsIdentity.GetCurrent().Name;
                    // The retry uses the same host and stored server certificate as the first
                    // detect.
                    m_vpnMsgHandler.GenerateDetectProfileMsg(username,
                                                             m_profile.hostname,
                                                             m_profile.serverCert).SendVpnMessage(3000);
                    // Here the form is moved back before it is disabled for the retry. The cancel
                    // branch moves it back before rebuilding the layout.
                    Location = new Point(Location.X, Location.Y + 5000);
                    FormEnable(false);
                }
                else
                {
                    m_vpnMsgHandler.GenerateCommonMsg(MessageCallBackData.MessageType.clearProxyAuthenticate).SendVpnMessage(3000);
                    Location = new Point(Location.X, Location.Y + 5000);
                    // With the list emptied, UpdateDomains shows the free-text domain box and
                    // enables Save.
                    m_currentDomains.Clear();
                    UpdateDomains();
                }
                MainForm.setPanding_Status(true, this);
            }
            else
            {
                // A duplicate name puts focus on the name box so it can be edited before saving
                // again.
                if (m_error.error == "profileDuplicateName")
                {
                    // Focus is moved before the popup so the name box is ready for a new name.
                    this.nameTextbox.Focus();
                }
                if (string.IsNullOrEmpty(m_error.defaultMessage))
                {
                    // Fills in a fallback so the popup never shows an empty message.
                    m_error.defaultMessage = "Unknown Error.";
                }
                NEErrorPopupForm errorForm = new NEErrorPopupForm();
                Point newPoint = MainForm.GetMainFormPosition();
                newPoint.X += 20;
                newPoint.Y += 66;
                errorForm.Location = newPoint;
                errorForm.SetMessage(m_error.defaultMessage, NEFloatingMsg.FloatingType.Error);
                errorForm.Show();
            }
            // Cleared on every path, so only the reply right after Next sees actionMode set.
            actionMode = false;
        }

        /// <summary>
        /// Shows the server certificate the service asked to verify. Accepting stores it in
        /// m_profile and repeats detect with it. Rejecting only enables Save, leaving the domain
        /// list as it was.
        /// </summary>
        void PopupCertificateForm()
        {
            // The form is re-enabled first so it is usable if the certificate is rejected.
            FormEnable(true);
            NEServerCertificateForm neserCertForm = new NEServerCertificateForm();
            MainForm.setPanding_Status(true, neserCertForm);
            neserCertForm.Location = new Point(Location.X + this.Width / 2 - neserCertForm.Width / 2, Location.Y + this.Height / 2 - neserCertForm.Height / 2);
            Location = new Point(Location.X, Location.Y - 5000);
            neserCertForm.SetServerCertificate(this.m_currentCertificate);
            if (neserCertForm.ShowDialog(this) == DialogResult.OK)
            {
                // The accepted certificate goes into m_profile, so the following detect uses it
                // and a later Save sends it.
                m_profile.serverCert = this.m_currentCertificate.serverCert;
                string username = WindowsIdentity.GetCurrent().Name;
                // Disabled until the repeated detect brings another reply.
                FormEnable(false);
                m_vpnMsgHandler.GenerateDetectProfileMsg(username,
                                                         m_profile.hostname,
                                                         m_profile.serverCert).SendVpnMessage(3000);
            }
            else
            {
                this.OKButtonText = Properties.Localization.Save;
                OKButtonEvent = true;
            }
            // Both outcomes restore the position and hand pending status back to this form.
            Location = new Point(Location.X, Location.Y + 5000);
            MainForm.setPanding_Status(true, this);
        }

        /// <summary>
        /// Runs on the UI thread after a detect reply, or after the proxy prompt is cancelled. It
        /// first checks the saved domain against the domains the server offered. If the domain is
        /// offered, its auth type is taken from the server. If not, and not in always-on mode, the
        /// profile falls back to choose-during-login with auth type "local". It then sets the field
        /// layout for the current m_formMode.
        /// </summary>
        private void UpdateDomains()
        {
            // Re-enables the form for every caller before any layout changes.
            FormEnable(true);
            if (!m_alwaysOnMode)
            {
                if (m_currentDomains != null && this.m_currentDomains.Count > 0)
                {
                    bool hitFlag = false;
                    // The loop does not break. If two offered entries share the saved domain's
                    // name, the later entry's type is the one kept.
                    foreach (ParseVpnMessage.vpnDomains dom in m_currentDomains)
                    {
                        if (this.m_profile.domain == dom.domainName)
                        {
                            hitFlag = true;
                            if (this.m_profile.authType != dom.domainType)
                            {
                                this.m_profile.authType = dom.domainType;
                            }
                        }
                    }
                    if (!hitFlag)
                    {
                        // A saved domain the server no longer offers is replaced by the English
                        // placeholder in m_profile, with auth type "local", while the boxes show
                        // the localized placeholder.
                        this.m_profile.authType = "local";
                        this.m_profile.domain = NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG;
                        this.domainCombobox.UserText = NetExtenderUtil.CHOOSE_DURING_LOGIN;
                        this.domainTextbox.UserText = NetExtenderUtil.CHOOSE_DURING_LOGIN;
                    }
                }
            }
            else
            {
                // In always-on mode the domain itself is never replaced. Only its auth type is
                // refreshed from a matching entry.
                if (m_currentDomains != null && this.m_currentDomains.Count > 0)
                {
                    foreach (ParseVpnMessage.vpnDomains dom in m_currentDomains)
                    {
                        if (this.m_profile.domain == dom.domainName)
                        {
                            if (this.m_profile.authType != dom.domainType)
                            {
                                this.m_profile.authType = dom.domainType;
                            }
                        }
                    }
                }
            }
            actionMode = false;
            // After any detect reply or a cancelled proxy prompt, the OK button becomes Save and
            // is enabled.
            this.OKButtonText = Properties.Localization.Save;
            OKButtonEvent = true;
            // Modes 1 and 2 only adjust which credential fields show. Mode 0 comes from the Next
            // flow and restores the whole form below.
            if (m_formMode != 0)
            {
                // While NetLogon status is set, the username and password fields stay hidden.
                // Visibility to all users is forced on and locked.
                if (NetExtenderUtil.GetNetLogonStatus())
                {
                    // If the form is already in mode 1, nothing changes and the size stays as it
                    // is.
                    if (m_formMode != 1)
                    {
                        m_formMode = 1;
                        this.userNameLabel.Hide();
                        this.userNameTextbox.Hide();
                        this.passwordLabel.Hide();
                        this.passwordTextbox.Hide();
                        this.m_textBoxFocusEx.Remove(this.userNameTextbox);
                        this.m_textBoxFocusEx.Remove(this.passwordTextbox);
                        this.visibleCheckBox.userChecked = true;
                        this.visibleCheckBox.userEnable = false;
                        this.Size = new System.Drawing.Size(400, 350);
                        this.Refresh();
                    }
                }
                else if (NECommonUtil.CheckDomainType(m_profile.authType))
                {
                    // Auth types that CheckDomainType accepts do not use username and password
                    // here, so those rows are hidden and the height drops to 350.
                    m_formMode = 1;
                    this.userNameLabel.Hide();
                    this.userNameTextbox.Hide();
                    this.passwordLabel.Hide();
                    this.passwordTextbox.Hide();
                    this.m_textBoxFocusEx.Remove(this.userNameTextbox);
                    this.m_textBoxFocusEx.Remove(this.passwordTextbox);
                    this.Size = new System.Drawing.Size(400, 350);
                    this.Refresh();
                }
                else
                {
                    // Mode 2 stays as it is, and a return from mode 1 restores the rows and the
                    // 430 height.
                    if (m_formMode == 1)
                    {
                        m_formMode = 2;
                        this.userNameLabel.Show();
                        this.userNameTextbox.Show();
                        this.passwordLabel.Show();
                        this.passwordTextbox.Show();
                        // These keys were removed when the form entered mode 1, so Add does not
                        // throw.
                        this.m_textBoxFocusEx.Add(this.userNameTextbox, false);
                        this.m_textBoxFocusEx.Add(this.passwordTextbox, false);
                        this.Size = new System.Drawing.Size(400, 430);
                        this.Refresh();
                    }
                }
                if (m_currentDomains != null && this.m_currentDomains.Count > 0)
                {
                    foreach (ParseVpnMessage.vpnDomains dom in m_currentDomains)
                    {
                        // Names are appended to whatever the combobox already lists. Next is the
                        // step that clears it first.
                        domainCombobox.AddList(dom.domainName);
                    }
                    if (!m_alwaysOnMode)
                    {
                        this.domainCombobox.Show();
                        this.domainCombobox.AutoHide();
                    }
                    else
                    {
                        // In always-on mode the read-only text box shows the domain even when a
                        // list exists.
                        this.domainCombobox.Hide();
                        this.domainTextbox.Show();
                        this.domainCombobox.AutoHide();
                    }
                }
                else
                {
                    this.domainCombobox.Hide();
                    this.domainTextbox.Show();
                    this.domainCombobox.AutoHide();
                }
                // Returning here means the single-domain preselect at the end runs only on the
                // mode-0 path.
                return;
            }
            else
            {
                // Leaving mode 0 rebuilds the full form. The target is mode 1 under NetLogon
                // status and mode 2 otherwise.
                if (NetExtenderUtil.GetNetLogonStatus())
                {
                    this.m_formMode = 1;
                    this.nextButton.Hide();
                    // Undoes the 80-pixel downward move made when the form collapsed to mode 0.
                    this.Location = new System.Drawing.Point(this.Location.X, this.Location.Y - 80);
                    // Brings back the OK button that mode 0 hid.
                    OKButtonHide = false;
                    this.protocolLabel.Show();
                    this.protocolCombobox.Show();
                    this.protocolCombobox.AutoHide();
                    this.certificateLabel.Show();
                    this.certificateCombobox.Show();
                    this.certificateCombobox.AutoHide();
                    this.visibleCheckBox.Show();
                    this.domainLabel.Show();
                    // Mode 0 removed these keys, so they are added back for the reappearing
                    // fields.
                    this.m_textBoxFocusEx.Add(this.domainTextbox, false);
                    this.m_textBoxFocusEx.Add(this.protocolTextbox, false);
                    this.m_textBoxFocusEx.Add(this.certificateTextbox, false);
                    if (m_currentDomains != null && this.m_currentDomains.Count > 0)
                    {
                        foreach (ParseVpnMessage.vpnDomains dom in m_currentDomains)
                        {
                            domainCombobox.AddList(dom.domainName);
                        }
                        if (!m_alwaysOnMode)
                        {
                            this.domainCombobox.Show();
                            this.domainCombobox.AutoHide();
                            // Keeps the combobox above the domain textbox that shares its
                            // position.
                            this.domainCombobox.BringToFront();
                        }
                        else
                        {
                            this.domainCombobox.Hide();
                            this.domainTextbox.Show();
                            this.domainCombobox.AutoHide();
                        }
                    }
                    else
                    {
                        this.domainCombobox.Hide();
                        this.domainTextbox.Show();
                        this.domainCombobox.AutoHide();
                    }
                    this.visibleCheckBox.userChecked = true;
                    this.visibleCheckBox.userEnable = false;
                    // Height 350 fits the rows without username and password.
                    this.Size = new System.Drawing.Size(400, 350);

                    // Moves focus forward to the next tab stop, wrapping around, so it does not
                    // stay on a control that was just hidden or moved.
                    this.SelectNextControl(this.ActiveControl, true, true, true, true);
                    this.Refresh();
                }
                else
                {
                    this.m_formMode = 2;
                    this.nextButton.Hide();
                    // The same 80-pixel move back as in the NetLogon branch.
                    this.Location = new System.Drawing.Point(this.Location.X, this.Location.Y - 80);
                    OKButtonHide = false;
                    this.userNameLabel.Show();
                    this.userNameTextbox.Show();
                    this.passwordLabel.Show();
                    this.passwordTextbox.Show();
                    this.protocolLabel.Show();
                    this.protocolCombobox.Show();
                    this.protocolCombobox.AutoHide();
                    this.certificateLabel.Show();
                    this.certificateCombobox.Show();
                    this.certificateCombobox.AutoHide();
                    this.visibleCheckBox.Show();
                    this.domainLabel.Show();
                    // All five keys removed by the collapse to mode 0 are added back here. Name
                    // and server stayed tracked throughout.
                    this.m_textBoxFocusEx.Add(this.userNameTextbox, false);
                    this.m_textBoxFocusEx.Add(this.passwordTextbox, false);
                    this.m_textBoxFocusEx.Add(this.domainTextbox, false);
                    this.m_textBoxFocusEx.Add(this.protocolTextbox, false);
                    this.m_textBoxFocusEx.Add(this.certificateTextbox, false);
                    if (m_currentDomains != null && this.m_currentDomains.Count > 0)
                    {
                        foreach (ParseVpnMessage.vpnDomains dom in m_currentDomains)
                        {
                            domainCombobox.AddList(dom.domainName);
                        }
                        if (!m_alwaysOnMode)
                        {
                            this.domainCombobox.Show();
                            this.domainCombobox.AutoHide();
                        }
                        else
                        {
                            this.domainCombobox.Hide();
                            this.domainTextbox.Show();
                            this.domainCombobox.AutoHide();
                        }
                    }
                    else
                    {
                        this.domainCombobox.Hide();
                        this.domainTextbox.Show();
                        this.domainCombobox.AutoHide();
                    }
                    // The full mode-2 height, matching the constructor.
                    this.Size = new Size(400, 430);
                    this.Refresh();
                }
            }
            // With exactly one offered domain shown in the combobox, item 1 is selected. The
            // combobox is assumed to list the placeholder first.
            if (m_currentDomains != null && m_currentDomains.Count == 1 && domainCombobox.Visible)
            {
                // Runs only after the mode-0 branch, because the branch above returns earlier. The
                // list was cleared by Next, so the single offered domain lands at item 1.
                this.domainCombobox.UserSelect = 1;
            }
        }

        /// <summary>
        /// Lays the rows out top-down from a right-aligned anchor. With Width 400 and a 190-wide
        /// name box, X = 400 - 76 - 190 = 134 at Y 53. Each row advances by box height plus
        /// HEIGHT_GAP, so 23 + 18 = 41 puts the server box at Y 94.
        /// </summary>
        private void NESaveProfileForm_Resize(object sender, EventArgs e)
        {
            // The anchor X is 76 pixels in from the right edge, minus the box width. With this
            // layout the rows line up on the right, whatever the form width.
            System.Drawing.Point newAnchor = new System.Drawing.Point(this.Width - 76 - this.nameTextbox.Width, 53);
            this.nameTextbox.Location = newAnchor;
            // Each label sits s_controlGrap pixels to the left of its box and is measured from its
            // own width.
            newAnchor.X -= this.nameLabel.Width + NECommonUtil.s_controlGrap;
            // Labels sit 2 pixels below their box; the next line undoes the shift before
            // advancing.
            newAnchor.Y += 2;
            this.nameLabel.Location = newAnchor;
            newAnchor.Y -= 2;
            newAnchor.X = this.nameTextbox.Location.X;
            newAnchor.Y += this.nameTextbox.Height + HEIGHT_GAP;
            this.serverTextbox.Location = newAnchor;
            newAnchor.X -= this.serverLabel.Width + NECommonUtil.s_controlGrap;
            newAnchor.Y += 2;
            this.serverLabel.Location = newAnchor;
            newAnchor.Y -= 2;
            newAnchor.X = this.serverTextbox.Location.X;
            newAnchor.Y += this.serverTextbox.Height + HEIGHT_GAP;
            // Username and password rows take space only in mode 2. In modes 0 and 1 the domain
            // row moves up into their place.
            if (m_formMode == 2)
            {
                // Continuing the worked layout, the username box lands at Y 135 and the password
                // box at Y 176, which puts the domain row at Y 217. In modes 0 and 1 the domain
                // row lands at Y 135 instead.
                this.userNameTextbox.Location = newAnchor;
                newAnchor.X -= this.userNameLabel.Width + NECommonUtil.s_controlGrap;
                newAnchor.Y += 2;
                this.userNameLabel.Location = newAnchor;
                newAnchor.Y -= 2;
                newAnchor.X = this.userNameTextbox.Location.X;
                newAnchor.Y += this.userNameTextbox.Height + HEIGHT_GAP;
                this.passwordTextbox.Location = newAnchor;
                newAnchor.X -= this.passwordLabel.Width + NECommonUtil.s_controlGrap;
                newAnchor.Y += 2;
                this.passwordLabel.Location = newAnchor;
                newAnchor.Y -= 2;
                newAnchor.X = this.passwordTextbox.Location.X;
                newAnchor.Y += this.passwordTextbox.Height + HEIGHT_GAP;
            }
            // Combobox and textbox share one position, and only one of the pair is shown at a
            // time.
            this.domainCombobox.Location = newAnchor;
            this.domainTextbox.Location = newAnchor;
            newAnchor.X -= this.domainLabel.Width + NECommonUtil.s_controlGrap;
            newAnchor.Y += 2;
            this.domainLabel.Location = newAnchor;
            newAnchor.Y -= 2;
            newAnchor.X = domainTextbox.Location.X;
            // The step uses the textbox height of 23, so the protocol row follows 41 pixels lower.
            // In mode 2 that is Y 258.
            newAnchor.Y += this.domainTextbox.Height + HEIGHT_GAP;
            this.protocolCombobox.Location = newAnchor;
            this.protocolTextbox.Location = newAnchor;
            newAnchor.X -= this.protocolLabel.Width + NECommonUtil.s_controlGrap;
            newAnchor.Y += 2;
            this.protocolLabel.Location = newAnchor;
            newAnchor.Y -= 2;
            newAnchor.X = protocolTextbox.Location.X;
            newAnchor.Y += this.protocolTextbox.Height + HEIGHT_GAP;
            this.certificateCombobox.Location = newAnchor;
            this.certificateTextbox.Location = newAnchor;
            newAnchor.X -= this.certificateLabel.Width + NECommonUtil.s_controlGrap;
            newAnchor.Y += 2;
            this.certificateLabel.Location = newAnchor;
            newAnchor.Y -= 2;
            newAnchor.X = certificateTextbox.Location.X;
            // The step uses the combobox height of 24 here, so it is 42 pixels. In mode 2 the
            // checkbox lands at Y 341.
            newAnchor.Y += this.certificateCombobox.Height + HEIGHT_GAP;
            this.visibleCheckBox.Location = newAnchor;
            // Next is pinned 21 pixels from the right and 25 above the bottom edge. Delete is 35
            // from the left and 25 above the bottom.
            this.nextButton.Location = new System.Drawing.Point(this.Width - 21 - this.nextButton.Width, this.Height - 25 - this.nextButton.Height);
            this.deleteButton.Location = new System.Drawing.Point(35, this.Height - 25 - this.deleteButton.Height);

        }

        /// <summary>
        /// Unregisters every handler recorded in m_msgCB, so later service messages no longer reach
        /// this form.
        /// </summary>
        private void NESaveProfileForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Each entry removes the exact delegate that InitMessageCallBack registered under that
            // type.
            foreach (var cbItem in m_msgCB)
            {
                m_vpnMsgHandler.RemoveMessageCallBack(cbItem.Key, cbItem.Value);
            }

            // Clearing the static map lets the next instance register its own handlers without a
            // duplicate-key failure.
            m_msgCB.Clear();
            MainForm.HideTransparentBox(false);
        }

        /// <summary>
        /// Takes a copy of the keys because assigning through the indexer while enumerating the
        /// dictionary itself would invalidate the enumerator.
        /// </summary>
        private void ResetFocus()
        {
            // After the copy, every tracked border returns to the normal color. Only the box
            // entered next is marked focused again.
            List<NEClientTextbox> keyList = new List<NEClientTextbox>(m_textBoxFocusEx.Keys);
            foreach (NEClientTextbox key in keyList)
            {
                m_textBoxFocusEx[key] = false;
            }
        }

        private void nameTextbox_Enter(object sender, EventArgs e)
        {
            // The indexer setter inserts a key that is missing, unlike Add. Entering a box whose
            // key was removed would put it back, and a later Add of that key would then throw.
            m_textBoxFocusEx[this.nameTextbox] = true;
            this.Refresh();
        }

        private void serverTextbox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[this.serverTextbox] = true;
            this.Refresh();
        }

        private void userNameTextbox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[this.userNameTextbox] = true;
            this.Refresh();
        }

        private void passwordTextbox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[this.passwordTextbox] = true;
            this.Refresh();
        }

        private void domainTextbox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[this.domainTextbox] = true;
            this.Refresh();
        }

        private void nameTextbox_Leave(object sender, EventArgs e)
        {
            // The Leave handlers reset every border rather than just their own, then repaint.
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

        private void NESaveProfileForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // High-quality smoothing and pixel offset keep the rounded borders from looking
            // jagged.
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // The two border colors: normal for unfocused boxes and select for the focused one.
            Pen normalPen = new Pen(new SolidBrush(NECommonUtil.s_controlNormalBorderColor), 1f);
            Pen selectPen = new Pen(new SolidBrush(NECommonUtil.s_controlSelectBorderColor), 1f);

            Rectangle borderRec = Rectangle.Empty;

            // Each tracked box gets a rounded border one pixel outside it. A 190x23 box at (134,
            // 53) gives a rectangle at (133, 52) sized 192x25.
            foreach (var ctrFoucsItem in m_textBoxFocusEx)
            {
                borderRec.Location = ctrFoucsItem.Key.Location;
                borderRec.Size = ctrFoucsItem.Key.Size;
                borderRec.X -= 1;
                borderRec.Y -= 1;
                borderRec.Height += 2;
                borderRec.Width += 2;
                // The path is built fresh for each box and disposed at the end of its block.
                using (GraphicsPath gPath = NECommonUtil.GetRoundedRectangle(borderRec, 2, true, true,
                                                                              true, true))
                {
                    // A value of false draws the normal border; true draws the focused one.
                    if (ctrFoucsItem.Value == false)
                    {
                        if (normalPen != null)
                        {
                            g.DrawPath(normalPen, gPath);
                        }
                    }
                    else
                    {
                        if (selectPen != null)
                        {
                            g.DrawPath(selectPen, gPath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks a new server address. The offered domains and combobox items are cleared so the
        /// reply starts from an empty list.
        /// </summary>
        private void nextButton_ccBtnEvent(object sender, EventArgs e)
        {
            // Locks the form first, so it stays locked until the detect reply or an error arrives.
            FormEnable(false);
            // Only m_profile's hostname changes here. Nothing is saved until Save.
            m_profile.hostname = this.serverTextbox.UserText;

            // Turns the OK button back into a disabled Loading state until the reply arrives.
            this.OKButtonText = Properties.Localization.Loading;
            OKButtonEvent = false;
            m_currentDomains.Clear();
            // Empties the combobox items so UpdateDomains can append the new server's list from
            // scratch.
            this.domainCombobox.Clear();
            var identity = WindowsIdentity.GetCurrent().Name;
            // Set just before the request, so an unreachable reply goes down the save-anyway
            // branch of HandleErrorMessage.
            actionMode = true;
            // An empty server certificate is passed so the new server's certificate is not matched
            // against the old one.
            m_vpnMsgHandler.GenerateDetectProfileMsg(identity,
                                                     m_profile.hostname,
                                                     "").SendVpnMessage(3000);

        }

        /// <summary>
        /// Enables or disables everything except what always-on mode keeps locked. While NetLogon
        /// status is set, the visibility checkbox stays locked.
        /// </summary>
        private void FormEnable(bool enable)
        {
            // Labels are disabled along with their boxes, so they look dimmed while a request is
            // pending.
            nameLabel.Enabled = enable;
            serverLabel.Enabled = enable;
            userNameLabel.Enabled = enable;
            userNameTextbox.Enabled = enable;
            passwordLabel.Enabled = enable;
            passwordTextbox.Enabled = enable;
            protocolLabel.Enabled = enable;
            protocolCombobox.Enabled = enable;
            protocolTextbox.Enabled = enable;
            certificateCombobox.Enabled = enable;
            certificateLabel.Enabled = enable;
            certificateTextbox.Enabled = enable;
            domainLabel.Enabled = enable;
            domainCombobox.Enabled = enable;
            nextButton.Enabled = enable;
            deleteButton.Enabled = enable;
            // ShowPending is set to the opposite of enable, so it is on exactly while the form is
            // locked.
            ShowPending = !enable;
            if (!m_alwaysOnMode)
            {
                nameTextbox.Enabled = enable;
                serverTextbox.Enabled = enable;
                domainTextbox.Enabled = enable;
                // Under NetLogon status the visibility checkbox stays locked even when everything
                // else is enabled.
                if (!NetExtenderUtil.GetNetLogonStatus())
                {
                    visibleCheckBox.userEnable = enable;
                }
            }
            // The base form enables or disables its own controls to match.
            BasicFormEnable(enable);
        }

        /// <summary>
        /// The domain combobox has no entry of its own, so it lights up the border of the domain
        /// textbox at the same position.
        /// </summary>
        private void domainCombobox_Enter(object sender, EventArgs e)
        {
            m_textBoxFocusEx[this.domainTextbox] = true;
            this.Refresh();
        }

        private void domainCombobox_Leave(object sender, EventArgs e)
        {
            // Closes the open list before resetting the borders.
            domainCombobox.AutoHide();
            ResetFocus();
            this.Refresh();
        }

        private void NESaveProfileForm_MouseDown(object sender, MouseEventArgs e)
        {
            // A click on the form's own surface closes the domain and protocol lists.
            domainCombobox.AutoHide();
            protocolCombobox.AutoHide();
        }

        private void Commmon_MouseDown(object sender, MouseEventArgs e)
        {
            // Wired by InitMouseDownEvent to the direct child controls, so a click on one of them
            // does the same.
            domainCombobox.AutoHide();
            protocolCombobox.AutoHide();
        }

        private void common_ccKeyUpEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter acts like Tab: focus moves forward to the next tab stop, wrapping around
                // at the end.
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }

        /// <summary>
        /// Enter saves directly unless the domain textbox is visible, in which case focus moves on.
        /// </summary>
        private void passwordTextbox_ccKeyUpEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // When the free-text domain box is visible it still needs input, so Enter moves to
                // it instead of saving.
                if (this.domainTextbox.Visible)
                {
                    this.SelectNextControl(this.ActiveControl, true, true, true, true);
                }
                else
                {
                    // Calls the save path directly, just as the OK button would.
                    callback_ccBtnEvent(sender, new EventArgs());
                }
            }
        }

        private void domainTextbox_ccKeyUpEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter in the free-text domain box always saves.
                callback_ccBtnEvent(sender, new EventArgs());
            }
        }

        /// <summary>
        /// In mode 0, Enter on the server box acts as Next.
        /// </summary>
        private void serverTextbox_ccKeyUpEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // In mode 0 only name and server are visible, so Enter moves on with Next rather
                // than to the next field.
                if (m_formMode == 0)
                {
                    nextButton_ccBtnEvent(sender, new EventArgs());
                }
                else
                {
                    this.SelectNextControl(this.ActiveControl, true, true, true, true);
                }
            }
        }

        /// <summary>
        /// Picks the credential layout from the selected domain. Choose-during-login shows username
        /// and password (mode 2) unless NetLogon status is set, which hides them (mode 1). A listed
        /// domain whose type CheckDomainType accepts, or any domain under NetLogon status, hides
        /// them. Any other listed domain shows them.
        /// </summary>
        private void domainCombobox_ccSelectChangedEvent(object sender, EventArgs e)
        {
            // The placeholder without NetLogon status brings back the credential rows. The return
            // skips the domain-list loop.
            if ((domainCombobox.UserText == NetExtenderUtil.CHOOSE_DURING_LOGIN || domainCombobox.UserText == NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG)
                && m_formMode != 2 && !NetExtenderUtil.GetNetLogonStatus())
            {
                m_formMode = 2;
                this.userNameLabel.Show();
                this.userNameTextbox.Show();
                this.passwordLabel.Show();
                this.passwordTextbox.Show();
                // Dictionary.Add throws on a key already present. These keys are absent here
                // because every change to mode 0 or 1 removes them, and the m_formMode != 2 check
                // keeps a second Add from running.
                this.m_textBoxFocusEx.Add(this.userNameTextbox, false);
                this.m_textBoxFocusEx.Add(this.passwordTextbox, false);
                this.Size = new System.Drawing.Size(400, 430);
                this.Refresh();
                return;
            }
            // The placeholder under NetLogon status hides the credential rows. There is no return
            // here, so the loop below still runs, though it only acts on an entry whose name
            // equals the selected text.
            if ((domainCombobox.UserText == NetExtenderUtil.CHOOSE_DURING_LOGIN || domainCombobox.UserText == NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG)
                && m_formMode != 1 && NetExtenderUtil.GetNetLogonStatus())
            {
                m_formMode = 1;
                this.userNameLabel.Hide();
                this.userNameTextbox.Hide();
                this.passwordLabel.Hide();
                this.passwordTextbox.Hide();
                this.m_textBoxFocusEx.Remove(this.userNameTextbox);
                this.m_textBoxFocusEx.Remove(this.passwordTextbox);
                // Mode 1 reached through the placeholder uses height 300. Mode 1 reached through a
                // listed domain uses 350.
                this.Size = new System.Drawing.Size(400, 300);
                this.Refresh();
            }
            // Finds the offered entry whose name equals the selected text and applies the first of
            // the three cases below whose mode differs from the current one.
            foreach (ParseVpnMessage.vpnDomains dom in m_currentDomains)
            {
                if (dom.domainName == domainCombobox.UserText)
                {
                    // For example, in mode 2, picking a domain whose type CheckDomainType accepts
                    // hides username and password and sets the height to 350.
                    if (NECommonUtil.CheckDomainType(dom.domainType) && m_formMode != 1)
                    {
                        m_formMode = 1;
                        this.userNameLabel.Hide();
                        this.userNameTextbox.Hide();
                        this.passwordLabel.Hide();
                        this.passwordTextbox.Hide();
                        this.m_textBoxFocusEx.Remove(this.userNameTextbox);
                        this.m_textBoxFocusEx.Remove(this.passwordTextbox);
                        this.Size = new System.Drawing.Size(400, 350);
                        this.Refresh();
                        break;
                    }
                    else if (!NECommonUtil.CheckDomainType(dom.domainType) && NetExtenderUtil.GetNetLogonStatus() && m_formMode != 1)
                    {
                        m_formMode = 1;
                        this.userNameLabel.Hide();
                        this.userNameTextbox.Hide();
                        this.passwordLabel.Hide();
                        this.passwordTextbox.Hide();
                        this.m_textBoxFocusEx.Remove(this.userNameTextbox);
                        this.m_textBoxFocusEx.Remove(this.passwordTextbox);
                        this.Size = new System.Drawing.Size(400, 350);
                        this.Refresh();
                        break;
                    }
                    else if (!NECommonUtil.CheckDomainType(dom.domainType) && m_formMode != 2 && !NetExtenderUtil.GetNetLogonStatus())
                    {
                        m_formMode = 2;
                        this.userNameLabel.Show();
                        this.userNameTextbox.Show();
                        this.passwordLabel.Show();
                        this.passwordTextbox.Show();
                        this.m_textBoxFocusEx.Add(this.userNameTextbox, false);
                        this.m_textBoxFocusEx.Add(this.passwordTextbox, false);
                        this.Size = new System.Drawing.Size(400, 430);
                        this.Refresh();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The protocol combobox lights up the border of the protocol textbox, which shares its
        /// position.
        /// </summary>
        private void protocolCombobox_Enter(object sender, EventArgs e)
        {
            // Marking the hidden protocol textbox draws the focus border around the combobox on
            // top of it.
            m_textBoxFocusEx[this.protocolTextbox] = true;
            this.Refresh();
        }

        private void protocolCombobox_Leave(object sender, EventArgs e)
        {
            // Closes the protocol list before clearing the borders.
            this.protocolCombobox.AutoHide();
            ResetFocus();
            this.Refresh();
        }

        private void certificateCombobox_Enter(object sender, EventArgs e)
        {
            // As with protocol, the hidden certificate textbox carries the border for the
            // certificate combobox.
            m_textBoxFocusEx[this.certificateTextbox] = true;
            this.Refresh();
        }

        private void certificateCombobox_Leave(object sender, EventArgs e)
        {
            // Closes the certificate list before clearing the borders.
            this.certificateCombobox.AutoHide();
            ResetFocus();
            this.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes components only when disposing is true and components is not null. The base
            // class disposal runs either way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls with designer defaults such as the "Select During Login" texts and
        /// fixed positions. The constructor then replaces these texts with localized ones, and
        /// NESaveProfileForm_Resize replaces the positions whenever the size changes. The Resize,
        /// Paint, MouseDown and FormClosing handlers are wired here, so they are already in place
        /// when the constructor sets the size.
        /// </summary>
        private void InitializeComponent()
        {
            this.domainTextbox = new ClientControl.NEClientTextbox();
            this.domainLabel = new System.Windows.Forms.Label();
            this.domainCombobox = new ClientControl.NEClientCombobox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.passwordTextbox = new ClientControl.NEClientTextbox();
            this.userNameTextbox = new ClientControl.NEClientTextbox();
            this.serverLabel = new System.Windows.Forms.Label();
            this.serverTextbox = new ClientControl.NEClientTextbox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextbox = new ClientControl.NEClientTextbox();
            this.deleteButton = new ClientControl.NEClientButton();
            this.nextButton = new ClientControl.NEClientButton();
            this.protocolTextbox = new ClientControl.NEClientTextbox();
            this.protocolLabel = new System.Windows.Forms.Label();
            this.protocolCombobox = new ClientControl.NEClientCombobox();
            this.certificateLabel = new System.Windows.Forms.Label();
            this.certificateCombobox = new ClientControl.NEClientCombobox();
            this.certificateTextbox = new ClientControl.NEClientTextbox();
            this.visibleCheckBox = new ClientControl.NEClientCheckbox();
            this.SuspendLayout();
            // 
            // domainTextbox
            // 
            this.domainTextbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.domainTextbox.Location = new System.Drawing.Point(196, 272);
            this.domainTextbox.Name = "domainTextbox";
            this.domainTextbox.Size = new System.Drawing.Size(190, 23);
            this.domainTextbox.TabIndex = 6;
            this.domainTextbox.UserText = "";
            this.domainTextbox.ccKeyUpEvent += new ClientControl.NEClientTextbox.ccKeyUpDel(this.domainTextbox_ccKeyUpEvent);
            this.domainTextbox.Enter += new System.EventHandler(this.domainTextbox_Enter);
            this.domainTextbox.Leave += new System.EventHandler(this.domainTextbox_Leave);
            // 
            // domainLabel
            // 
            this.domainLabel.BackColor = System.Drawing.Color.Transparent;
            this.domainLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.domainLabel.ForeColor = System.Drawing.Color.White;
            this.domainLabel.Location = new System.Drawing.Point(114, 272);
            this.domainLabel.Name = "domainLabel";
            this.domainLabel.Size = new System.Drawing.Size(60, 19);
            this.domainLabel.TabIndex = 33;
            this.domainLabel.Text = "Domain";
            this.domainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // domainCombobox
            // 
            this.domainCombobox.BackColor = System.Drawing.Color.Transparent;
            this.domainCombobox.Location = new System.Drawing.Point(193, 272);
            this.domainCombobox.MaxListNumber = 3;
            this.domainCombobox.Name = "domainCombobox";
            this.domainCombobox.Size = new System.Drawing.Size(190, 24);
            this.domainCombobox.TabIndex = 7;
            this.domainCombobox.UserSelect = -1;
            this.domainCombobox.UserText = "Select During Login";
            this.domainCombobox.ccSelectChangedEvent += new ClientControl.NEClientCombobox.ccSelectChangedDel(this.domainCombobox_ccSelectChangedEvent);
            this.domainCombobox.Enter += new System.EventHandler(this.domainCombobox_Enter);
            this.domainCombobox.Leave += new System.EventHandler(this.domainCombobox_Leave);
            // 
            // passwordLabel
            // 
            this.passwordLabel.BackColor = System.Drawing.Color.Transparent;
            this.passwordLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.passwordLabel.ForeColor = System.Drawing.Color.White;
            this.passwordLabel.Location = new System.Drawing.Point(117, 198);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(73, 19);
            this.passwordLabel.TabIndex = 32;
            this.passwordLabel.Text = "Password";
            this.passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // userNameLabel
            // 
            this.userNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.userNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userNameLabel.ForeColor = System.Drawing.Color.White;
            this.userNameLabel.Location = new System.Drawing.Point(121, 158);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new System.Drawing.Size(73, 19);
            this.userNameLabel.TabIndex = 31;
            this.userNameLabel.Text = "Username";
            this.userNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // passwordTextbox
            // 
            this.passwordTextbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.passwordTextbox.Location = new System.Drawing.Point(196, 195);
            this.passwordTextbox.Name = "passwordTextbox";
            this.passwordTextbox.Size = new System.Drawing.Size(190, 23);
            this.passwordTextbox.TabIndex = 5;
            this.passwordTextbox.UserText = "";
            this.passwordTextbox.ccKeyUpEvent += new ClientControl.NEClientTextbox.ccKeyUpDel(this.passwordTextbox_ccKeyUpEvent);
            this.passwordTextbox.Enter += new System.EventHandler(this.passwordTextbox_Enter);
            this.passwordTextbox.Leave += new System.EventHandler(this.passwordTextbox_Leave);
            // 
            // userNameTextbox
            // 
            this.userNameTextbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.userNameTextbox.Location = new System.Drawing.Point(196, 158);
            this.userNameTextbox.Name = "userNameTextbox";
            this.userNameTextbox.Size = new System.Drawing.Size(190, 23);
            this.userNameTextbox.TabIndex = 4;
            this.userNameTextbox.UserText = "";
            this.userNameTextbox.ccKeyUpEvent += new ClientControl.NEClientTextbox.ccKeyUpDel(this.common_ccKeyUpEvent);
            this.userNameTextbox.Enter += new System.EventHandler(this.userNameTextbox_Enter);
            this.userNameTextbox.Leave += new System.EventHandler(this.userNameTextbox_Leave);
            // 
            // serverLabel
            // 
            this.serverLabel.BackColor = System.Drawing.Color.Transparent;
            this.serverLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.serverLabel.ForeColor = System.Drawing.Color.White;
            this.serverLabel.Location = new System.Drawing.Point(111, 117);
            this.serverLabel.Name = "serverLabel";
            this.serverLabel.Size = new System.Drawing.Size(69, 19);
            this.serverLabel.TabIndex = 30;
            this.serverLabel.Text = "Server";
            this.serverLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // serverTextbox
            // 
            this.serverTextbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.serverTextbox.Location = new System.Drawing.Point(196, 113);
            this.serverTextbox.Name = "serverTextbox";
            this.serverTextbox.Size = new System.Drawing.Size(190, 23);
            this.serverTextbox.TabIndex = 2;
            this.serverTextbox.UserText = "";
            this.serverTextbox.ccTextEvent += new ClientControl.NEClientTextbox.ccTextChangedDel(this.callback_ccTextEvent);
            this.serverTextbox.ccKeyUpEvent += new ClientControl.NEClientTextbox.ccKeyUpDel(this.serverTextbox_ccKeyUpEvent);
            this.serverTextbox.Enter += new System.EventHandler(this.serverTextbox_Enter);
            this.serverTextbox.Leave += new System.EventHandler(this.serverTextbox_Leave);
            // 
            // nameLabel
            // 
            this.nameLabel.BackColor = System.Drawing.Color.Transparent;
            this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nameLabel.ForeColor = System.Drawing.Color.White;
            this.nameLabel.Location = new System.Drawing.Point(121, 68);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(69, 19);
            this.nameLabel.TabIndex = 29;
            this.nameLabel.Text = "Name";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nameTextbox
            // 
            this.nameTextbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.nameTextbox.Location = new System.Drawing.Point(196, 68);
            this.nameTextbox.Name = "nameTextbox";
            this.nameTextbox.Size = new System.Drawing.Size(190, 23);
            this.nameTextbox.TabIndex = 1;
            this.nameTextbox.UserText = "";
            this.nameTextbox.ccKeyUpEvent += new ClientControl.NEClientTextbox.ccKeyUpDel(this.common_ccKeyUpEvent);
            this.nameTextbox.Enter += new System.EventHandler(this.nameTextbox_Enter);
            this.nameTextbox.Leave += new System.EventHandler(this.nameTextbox_Leave);
            // 
            // deleteButton
            // 
            this.deleteButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.deleteButton.BackColor = System.Drawing.Color.Transparent;
            this.deleteButton.buttonColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(75)))), ((int)(((byte)(84)))));
            this.deleteButton.buttonEvent = true;
            this.deleteButton.buttonFocusEnable = true;
            this.deleteButton.buttonText = "Default Button";
            this.deleteButton.buttonType = ClientControl.NEClientButton.ButtonType.normalFull;
            this.deleteButton.ForeColor = System.Drawing.Color.Transparent;
            this.deleteButton.Location = new System.Drawing.Point(30, 348);
            this.deleteButton.Margin = new System.Windows.Forms.Padding(0);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(92, 27);
            this.deleteButton.TabIndex = 19;
            this.deleteButton.ccMouseUpEvent += new ClientControl.NEClientButton.ccBtnMouseUpDel(this.deleteButton_ccBtnEvent);
            // 
            // nextButton
            // 
            this.nextButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.nextButton.BackColor = System.Drawing.Color.Transparent;
            this.nextButton.buttonColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(75)))), ((int)(((byte)(84)))));
            this.nextButton.buttonEvent = true;
            this.nextButton.buttonFocusEnable = true;
            this.nextButton.buttonText = "Default Button";
            this.nextButton.buttonType = ClientControl.NEClientButton.ButtonType.normalFull;
            this.nextButton.ForeColor = System.Drawing.Color.Transparent;
            this.nextButton.Location = new System.Drawing.Point(379, 326);
            this.nextButton.Margin = new System.Windows.Forms.Padding(0);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(92, 27);
            this.nextButton.TabIndex = 22;
            this.nextButton.ccMouseUpEvent += new ClientControl.NEClientButton.ccBtnMouseUpDel(this.nextButton_ccBtnEvent);
            // 
            // protocolTextbox
            // 
            this.protocolTextbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.protocolTextbox.Location = new System.Drawing.Point(196, 223);
            this.protocolTextbox.Name = "protocolTextbox";
            this.protocolTextbox.Size = new System.Drawing.Size(190, 23);
            this.protocolTextbox.TabIndex = 8;
            this.protocolTextbox.UserText = "";
            // 
            // protocolLabel
            // 
            this.protocolLabel.BackColor = System.Drawing.Color.Transparent;
            this.protocolLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.protocolLabel.ForeColor = System.Drawing.Color.White;
            this.protocolLabel.Location = new System.Drawing.Point(117, 230);
            this.protocolLabel.Name = "protocolLabel";
            this.protocolLabel.Size = new System.Drawing.Size(80, 19);
            this.protocolLabel.TabIndex = 35;
            this.protocolLabel.Text = "Protocol";
            this.protocolLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // protocolCombobox
            // 
            this.protocolCombobox.BackColor = System.Drawing.Color.Transparent;
            this.protocolCombobox.Location = new System.Drawing.Point(196, 221);
            this.protocolCombobox.MaxListNumber = 3;
            this.protocolCombobox.Name = "protocolCombobox";
            this.protocolCombobox.Size = new System.Drawing.Size(190, 24);
            this.protocolCombobox.TabIndex = 9;
            this.protocolCombobox.UserSelect = -1;
            this.protocolCombobox.UserText = "Auto";
            this.protocolCombobox.Enter += new System.EventHandler(this.protocolCombobox_Enter);
            this.protocolCombobox.Leave += new System.EventHandler(this.protocolCombobox_Leave);
            // 
            // certificateLabel
            // 
            this.certificateLabel.BackColor = System.Drawing.Color.Transparent;
            this.certificateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.certificateLabel.ForeColor = System.Drawing.Color.White;
            this.certificateLabel.Location = new System.Drawing.Point(117, 249);
            this.certificateLabel.Name = "certificateLabel";
            this.certificateLabel.Size = new System.Drawing.Size(76, 19);
            this.certificateLabel.TabIndex = 38;
            this.certificateLabel.Text = "Certificate";
            this.certificateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // certificateCombobox
            // 
            this.certificateCombobox.BackColor = System.Drawing.Color.Transparent;
            this.certificateCombobox.Location = new System.Drawing.Point(193, 249);
            this.certificateCombobox.MaxListNumber = 3;
            this.certificateCombobox.Name = "certificateCombobox";
            this.certificateCombobox.Size = new System.Drawing.Size(190, 24);
            this.certificateCombobox.TabIndex = 11;
            this.certificateCombobox.UserSelect = -1;
            this.certificateCombobox.UserText = "Select During Login";
            this.certificateCombobox.Enter += new System.EventHandler(this.certificateCombobox_Enter);
            this.certificateCombobox.Leave += new System.EventHandler(this.certificateCombobox_Leave);
            // 
            // certificateTextbox
            // 
            this.certificateTextbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.certificateTextbox.Location = new System.Drawing.Point(193, 249);
            this.certificateTextbox.Name = "certificateTextbox";
            this.certificateTextbox.Size = new System.Drawing.Size(190, 23);
            this.certificateTextbox.TabIndex = 10;
            this.certificateTextbox.UserText = "";
            // 
            // visibleCheckBox
            // 
            this.visibleCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.visibleCheckBox.Location = new System.Drawing.Point(114, 299);
            this.visibleCheckBox.Name = "visibleCheckBox";
            this.visibleCheckBox.Size = new System.Drawing.Size(245, 22);
            this.visibleCheckBox.TabIndex = 39;
            this.visibleCheckBox.userChecked = false;
            this.visibleCheckBox.userEnable = true;
            // 
            // NEEditConnectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(500, 400);
            this.Controls.Add(this.domainCombobox);
            this.Controls.Add(this.domainTextbox);
            this.Controls.Add(this.protocolCombobox);
            this.Controls.Add(this.protocolTextbox);
            this.Controls.Add(this.certificateCombobox);
            this.Controls.Add(this.certificateTextbox);
            this.Controls.Add(this.certificateLabel);
            this.Controls.Add(this.protocolLabel);
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.deleteButton);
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
            this.Name = "NEEditConnectionForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NESaveProfileForm_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.NESaveProfileForm_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NESaveProfileForm_MouseDown);
            this.Resize += new System.EventHandler(this.NESaveProfileForm_Resize);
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
            this.Controls.SetChildIndex(this.deleteButton, 0);
            this.Controls.SetChildIndex(this.nextButton, 0);
            this.Controls.SetChildIndex(this.protocolLabel, 0);
            this.Controls.SetChildIndex(this.certificateLabel, 0);
            this.Controls.SetChildIndex(this.certificateTextbox, 0);
            this.Controls.SetChildIndex(this.certificateCombobox, 0);
            this.Controls.SetChildIndex(this.protocolTextbox, 0);
            this.Controls.SetChildIndex(this.protocolCombobox, 0);
            this.Controls.SetChildIndex(this.domainTextbox, 0);
            this.Controls.SetChildIndex(this.domainCombobox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
