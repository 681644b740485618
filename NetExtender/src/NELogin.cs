/*
 * Runs the connection panel of the VPN client: a profile picker, a Connect/Cancel/Disconnect
 * button and a status label, all driven by responses that arrive through the shared
 * MessageHandler. InitMessageCallBack registers one handler per response type. Most handlers parse
 * the JSON payload with ParseVpnMessage and queue the UI work onto the control's thread with
 * BeginInvoke. That UI work moves m_currentStatus through connecting, connected and disconnected,
 * raises UserUpdateStatusPic for the host, and opens modal prompts (password, OTP, certificates,
 * proxy, SAML web view) whose answers go back to the service as new messages. Open prompts are
 * tracked in the static m_authenticateForms list so status changes can close or cancel them. The
 * profile list is shared under the static m_profileMutex, and stored credentials and configured
 * batch scripts are handled around connect and disconnect.
 */
using Microsoft.Toolkit.Uwp.Notifications;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

namespace NetExtender
{
    public partial class NELogin : UserControl
    {
        /// <summary>
        /// Signature of UserUpdateStatusPic, which the connected, connecting, disconnecting,
        /// disconnected and error handlers raise with `this` as sender and a StatusEventArgs
        /// describing the new state.
        /// </summary>
        public delegate void ccUpdateStatus(object sender, StatusEventArgs e);
        /// <summary>
        /// Signature of UserUpdateChangePasswordTip. The code here always raises it with a fresh
        /// object as sender and CheckEventArgs(true), on disconnect, on error and after a password
        /// change while connected.
        /// </summary>
        public delegate void ccUpdateChangePasswordTipsStatus(object sender, CheckEventArgs e);
        public event ccUpdateStatus UserUpdateStatusPic;
        public event ccUpdateChangePasswordTipsStatus UserUpdateChangePasswordTip;
        /// <summary>
        /// Cap on the rows the dropdown shows at once. UpdateProfiles sizes the list to at most
        /// this many 34-pixel rows, and the custom scroll strip only appears when there are more
        /// profiles than this.
        /// </summary>
        public const int MAX_LISTPROFILE_NUM = 5;

        /// <summary>
        /// Shared handler for sending requests and receiving responses. Every callback registered
        /// on it in InitMessageCallBack is removed and re-added by name in some dialogs, so those
        /// method identities must stay stable.
        /// </summary>
        private MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
        /// <summary>
        /// One parser instance shared by all NELogin instances. It turns a callback's payload into
        /// the typed message classes.
        /// </summary>
        private static ParseVpnMessage m_vpnResponseParser = new ParseVpnMessage();
        /// <summary>
        /// Last connected message. Its result decides how credentials are cached in
        /// UpdateConnectedStatus and UpdateChangePasswordSuccessStatus, and its isAlwaysOn string
        /// selects the credential id. It is reset in ClearRecordedData.
        /// </summary>
        private ParseVpnMessage.vpnConnected m_connected = new ParseVpnMessage.vpnConnected();

        /// <summary>
        /// prepare is only set by ConnectButton_ccBtnEvent between the click and the connect
        /// request, so repeated clicks in that window do nothing. retry is treated like
        /// disconnected by the connect button, and a selection change while in retry resets the
        /// panel to disconnected.
        /// </summary>
        private enum LoginStatus { connected, connecting, disconnected, disconnecting, retry, prepare }

        /// <summary>
        /// Working copy of the profile being connected, edited or re-authenticated. Username and
        /// password are filled in from the credential store or from prompts, and the password is
        /// blanked again after connect, error or a password change.
        /// </summary>
        private ParseVpnMessage.vpnFullProfiles m_currentProfile = new ParseVpnMessage.vpnFullProfiles();
        /// <summary>
        /// Previous OTP prompt. When the service reports an invalid password, UpdateOtpStatus
        /// restores the prompt text and appBound flag from it. ClearRecordedData resets it.
        /// </summary>
        private ParseVpnMessage.vpnNeedOTP last_otp = new ParseVpnMessage.vpnNeedOTP();

        /// <summary>
        /// Name shown in ConnectionTextLabel, and also the name ConnectButton_ccBtnEvent looks up
        /// to pick the profile to connect. When nothing matches it holds the add-connection
        /// placeholder text.
        /// </summary>
        private string m_connectionLableString = NetExtenderUtil.DEFAULT_ADD_CONNECTION;

        /// <summary>
        /// Protocol reported by the last connected message. It is forwarded to the host through
        /// UserUpdateStatusPic when the UI switches to connected.
        /// </summary>
        private string m_currentVpnProto = "";

        /// <summary>
        /// True while the profile dropdown is open. Paint handlers use it for highlight colours,
        /// and status changes close the dropdown when it is set.
        /// </summary>
        private bool m_isDropedDown = false;
        private bool m_isMouseEnter = false;
        private bool m_isEditMouseEnter = false;
        /// <summary>
        /// False until the first UpdateProfiles completes. On that first pass the label follows the
        /// server's default and an always-on profile may connect on its own; later passes take the
        /// other branch.
        /// </summary>
        private bool m_setDefault = false;

        /// <summary>
        /// Static flag saying the current connection was started or resumed by a user click, a
        /// reconnect or a named connect. RunScriptOrNot reads it to decide whether scripts run. The
        /// disconnected and error paths clear it.
        /// </summary>
        private static bool m_connectRunScript = false;

        /// <summary>
        /// Helper that runs the domain logon script. UpdateScript recreates it on each run, and
        /// ClearRecordedData disposes it.
        /// </summary>
        private NEDomainAuthenticate m_domainscript = null;

        private LoginStatus m_currentStatus = LoginStatus.disconnected;

        /// <summary>
        /// Static list of modal prompts currently shown. Each prompt method adds its form before
        /// ShowDialog and removes it afterwards, so CloseAuthenticateForms and
        /// CancelAuthenticateForms can reach whatever prompt the user is looking at.
        /// </summary>
        private static List<NEBasicPopupForm> m_authenticateForms = new List<NEBasicPopupForm>();

        /// <summary>
        /// True while the scroll thumb is being dragged. scrollButton_Paint draws it white in that
        /// state.
        /// </summary>
        private bool m_isScrollButtonClicked = false;
        /// <summary>
        /// Pixels the thumb moves per list row, computed in checkProfileScroll as 160 divided by
        /// the item count.
        /// </summary>
        private int m_basicMoveY = 0;
        /// <summary>
        /// Screen Y of the cursor when a thumb drag began. Drag distance is measured from it.
        /// </summary>
        private int m_mouseY = 0;
        /// <summary>
        /// Thumb position at drag start. Only its Y is used, as the base the drag distance is added
        /// to.
        /// </summary>
        private Point m_scrollPosition;
        /// <summary>
        /// ProfileList.TopIndex at drag start. Whole rows of drag distance are added to or taken
        /// from it.
        /// </summary>
        private int m_scrollFirstPlayRow = 0;
        /// <summary>
        /// Thumb height in pixels, computed in checkProfileScroll with a floor of 5.
        /// </summary>
        private int m_scorllTotalHeight = 0;
        /// <summary>
        /// Y of the thumb's top edge inside scrollButton, read by scrollButton_Paint and by the
        /// mouse hit tests.
        /// </summary>
        private int m_scrollCurrentHeight = 0;
        /// <summary>
        /// Set while Up/Down keys move the selection. Handlers that close the dropdown skip that
        /// step while it is set, so arrow navigation keeps the list open.
        /// </summary>
        private bool m_bUporDown = false;

        /// <summary>
        /// Profiles as last reported by the service. SetCurrentProfiles replaces the whole list
        /// rather than editing it, and it is guarded by m_profileMutex.
        /// </summary>
        private List<ParseVpnMessage.vpnProfiles> m_currentProfiles = new List<ParseVpnMessage.vpnProfiles>();

        /// <summary>
        /// Guards reads and replacement of m_currentProfiles. GetCurrentProfiles returns the list
        /// object itself, not a copy, so iteration by callers happens after the mutex is released.
        /// </summary>
        public static Mutex m_profileMutex = new Mutex();

        /// <summary>
        /// Together with m_profileName, asks the next UpdateProfiles to show that name in the label
        /// instead of the server default. UpdateProfiles clears the flag once it has been consumed.
        /// </summary>
        private bool m_needSetProfileName = false;
        /// <summary>
        /// True after UpdateProfiles has handled a profile list. The disconnected and error paths
        /// reset it, and EnableConnectButtons only restores the Connect button while it is false.
        /// </summary>
        private bool m_listProfileDone = false;
        /// <summary>
        /// When true, the connection reuses a session. UpdateConnectedStatus then skips credential
        /// caching, and PopupProxyForm does not resend its request. Most connect paths and
        /// ClearRecordedData reset it to false.
        /// </summary>
        private bool m_connectWithSession = false;

        private string m_profileName = "";

        /// <summary>
        /// Item count seen by the last checkProfileScroll call. DisplayProfiles recomputes the
        /// scroll strip only when the count has changed.
        /// </summary>
        private int m_lastProfileNum = 0;

        /// <summary>
        /// True when the single profile is always-on. It is passed to the password and edit forms.
        /// </summary>
        private bool m_alwaysonMode = false;
        /// <summary>
        /// True while an add or edit connection dialog is open. HiddenProfiles then does not send a
        /// set-default request for the selected row.
        /// </summary>
        private bool m_pendingStatus = false;

        /// <summary>
        /// Row under the mouse, or -1 for none. ProfileList_DrawItem paints that row in the hover
        /// colour.
        /// </summary>
        private int m_profileListIndex = -1;
        /// <summary>
        /// Cleared while the password form is open and restored right after it closes.
        /// ErrorCallBack reads it for server-certificate verify errors.
        /// </summary>
        private bool m_handleVerify = true;

        /// <summary>
        /// Sets fonts and initial visibility, registers all response callbacks, and rounds the
        /// corners of the picker controls. The dropdown parts start hidden until DropButton_Click
        /// shows them.
        /// </summary>
        public NELogin()
        {
            InitializeComponent();
            ConnectTitleLabel.Font = NECommonUtil.m_nunitoBold32;
            ConnectLabel.Font = NECommonUtil.m_nunitoBold14;
            StatusLabel.Font = NECommonUtil.m_nunitoBold14;
            ConnectionTextLabel.Font = NECommonUtil.m_nunitoRegular14;
            CurrentStatusLabel.Font = NECommonUtil.m_nunitoRegular14;
            ConnectButton.buttonFont = NECommonUtil.m_nunitoRegular16;
            AddConnection.Font = NECommonUtil.m_nunitoRegular14;
            ProfileList.Font = NECommonUtil.m_nunitoRegular14;

            // Mnemonic handling is off so an ampersand in a profile name is shown literally rather
            // than as an access-key underline.
            ConnectionTextLabel.UseMnemonic = false;
            ConnectButton.buttonFocusEnable = false;

            // The list and edit button are repainted often on hover, so they get double buffering
            // through reflection (see SetDoubleBuffered).
            SetDoubleBuffered(ProfileList);
            SetDoubleBuffered(editButton);

            AddConnection.Visible = false;
            AddButton.Visible = false;
            ProfileList.Visible = false;
            SplitePanel.Visible = false;
            ProfilesBackLabel.Visible = false;
            profilePanel.Visible = false;

            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // Runs once per instance. MessageHandler is a singleton, so each additional NELogin
            // would add its own set of callbacks.
            InitMessageCallBack();

            NECommonUtil.SetControlRoundRectRgn(SelectProfileBackLabel, 2);
            NECommonUtil.SetControlRoundRectRgn(ConnectionTextLabel, 2);
            NECommonUtil.SetControlRoundRectRgn(editButton, 2);

            // The scroll strip gets the same wheel handler as the list, so scrolling works
            // whichever of the two has focus.
            ProfileList.MouseWheel += new MouseEventHandler(ProfileList_MouseWheel);
            scrollButton.MouseWheel += new MouseEventHandler(ProfileList_MouseWheel);
            ConnectButton.buttonColor = NECommonUtil.s_formTopBackColor;

            ConnectLabel.Text = Properties.Localization.Connection;
            ConnectTitleLabel.Text = Properties.Localization.ConnectionTitle;
            StatusLabel.Text = Properties.Localization.Status;
            AddConnection.Text = NetExtenderUtil.DEFAULT_ADD_CONNECTION;
        }

        /// <summary>
        /// Maps every response type this panel reacts to onto a handler. Several error kinds share
        /// ErrorCallBack, which tells them apart by m_responseType, and SAML login and SAML logout
        /// share SamlCallBack.
        /// </summary>
        private void InitMessageCallBack()
        {
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.profile_list_type, ListProfileCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.error_vpn_response_type, ErrorCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.error_epc_response_type, ErrorCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.error_geo_bot_remediation_type, ErrorCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.error_vpn_auth_logout_type, ErrorCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.error_change_password_response_type, ErrorCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.status_authenticate_success_type, AuthenticateSuccessCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.status_connecting_type, ConnectingCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.status_reconnecting_type, ReconnectingCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.connected_vpn_response_type, ConnectedCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.disconnected_vpn_response_type, DisconnectedWithUTMCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.status_disconnected_type, DisconnectedCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.need_otp_vpn_response_type, NeedOtpCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.need_tfa_vpn_response_type, NeedTfaCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.need_tfa_info_response_type, NeedTfaInfoCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.status_canceled_type, CanceledCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.client_cert_vpn_response_type, ClientCertificateCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.client_need_more_data, ClientNeedMoreDataCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.client_cert_pin_vpn_response_type, ClientCertificatePINCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.need_pda_reg_vpn_response_type, PdaRegisterCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.need_pda_vpn_response_type, PdaCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.need_saml_vpn_response_type, SamlCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.saml_logout_vpn_response_type, SamlCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.need_duo_vpn_response_type, DUOCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.need_epc_vpn_response_type, EpcCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.change_pass_vpn_response_type, ChangePasswordCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.change_pass_succ_vpn_response_type, ChangePasswordSuccessCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type, ServerCertificateCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.verify_proxy_vpn_response_type, ProxyVerifyCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.need_upgrade_type, UpgradeCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.query_script_type, ScriptCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.aov_unlock_response_type, AovUnlockCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.connect_again_response_type, ConnectAgainCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.clear_aov_user_password_response_type, ClearAOVUserPasswordCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.display_scratch_code_type, DisplayScratchCodeCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.display_downloading_type, DisplayDwonloadingCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.profile_set_default_type, SetDefaultCallBack);


        }

        /// <summary>
        /// Lets outside code put the panel into the disconnecting state without sending a
        /// disconnect request itself.
        /// </summary>
        public void RegisterDisconnect()
        {
            UpdateDisconnectingStatus();
        }

        /// <summary>
        /// Used with a status query result: remembers the connected profile's name and user so the
        /// next UpdateProfiles labels the picker with it.
        /// </summary>
        internal void SetNeedInitProfile(ParseVpnMessage.vpnQueryStatus status)
        {
            m_profileName = status.profileName;
            m_currentProfile.userName = status.profileUser;
            m_needSetProfileName = true;
        }

        /// <summary>
        /// Name-only form. Passing "" (as the disconnected and error paths do) sets the flag with
        /// an empty name, which makes UpdateProfiles fall back to the server's default.
        /// </summary>
        public void SetNeedInitProfile(string profileName)
        {
            m_profileName = profileName;
            m_needSetProfileName = true;
        }

        /// <summary>
        /// Reports whether a profile list has been applied since the last disconnect or error.
        /// </summary>
        public bool QueryListProfileIsDown()
        {
            return m_listProfileDone;
        }

        /// <summary>
        /// Lets other code set the static script flag that RunScriptOrNot reads.
        /// </summary>
        public static void SetConnectScript(bool connectscript)
        {
            m_connectRunScript = connectscript;
        }

        /// <summary>
        /// Appends a profile under the mutex after clearing isDefault on every existing entry, so a
        /// new profile marked as default stays the only default in the list.
        /// </summary>
        internal void AddProfile(ParseVpnMessage.vpnProfiles profile)
        {
            m_profileMutex.WaitOne();

            foreach (ParseVpnMessage.vpnProfiles t in m_currentProfiles)
            {
                t.isDefault = 0;
            }

            m_currentProfiles.Add(profile);		// add the fromNE profile to list
            m_profileMutex.ReleaseMutex();
        }

        /// <summary>
        /// Linear search by exact name under the mutex. It returns the first match, or null when
        /// none matches, and releases the mutex on both paths.
        /// </summary>
        internal ParseVpnMessage.vpnProfiles QueryProfile(string name)
        {
            m_profileMutex.WaitOne();

            foreach (ParseVpnMessage.vpnProfiles p in m_currentProfiles)
            {
                if (p.name == name)
                {
                    m_profileMutex.ReleaseMutex();
                    return p;
                }
            }

            m_profileMutex.ReleaseMutex();
            return null;
        }

        /// <summary>
        /// Replaces the working profile. Unless the profile was added on the client side, it also
        /// asks the service to make the profile's id the default for the current Windows account.
        /// </summary>
        internal void SetCurrentProfile(ParseVpnMessage.vpnFullProfiles profile, bool isClientAdd)
        {
            m_currentProfile = profile;

            //if is added from client, we do not change server's status
            if (!isClientAdd)
            {
                // Name of the Windows account running the client, used as the owner in profile
                // requests.
                string user = WindowsIdentity.GetCurrent().Name;
                m_vpnMsgHandler.GenerateSetDefaultProfileMsg(user, m_currentProfile.id).SendVpnMessage(3000);
            }
        }

        /// <summary>
        /// Stores a newly chosen password so a later credential write uses it.
        /// </summary>
        internal void SetCurrentProfileNewPassword(string newPass)
        {
            m_currentProfile.password = newPass;
        }

        /// <summary>
        /// Returns the working profile object itself, so changes by the caller show up here too.
        /// </summary>
        internal ParseVpnMessage.vpnFullProfiles GetCurrentProfile()
        {
            return m_currentProfile;
        }

        /// <summary>
        /// Sets whether the next connection reuses a session. This changes the caching step in
        /// UpdateConnectedStatus and the resend step in PopupProxyForm.
        /// </summary>
        public void SetConnectWithSession(bool connectWithSession)
        {
            m_connectWithSession = connectWithSession;
        }

        /// <summary>
        /// Swaps in a new profile list under the mutex. If the current profile's entry now has a
        /// different auth type that CheckDomainType accepts, that profile's stored credential is
        /// deleted, because those auth types never read stored credentials.
        /// </summary>
        internal void SetCurrentProfiles(List<ParseVpnMessage.vpnProfiles> profiles)
        {
            m_profileMutex.WaitOne();
            m_currentProfiles = profiles;

            #region Remove the saved credentials of the current profile when its auth type changes to SAML
            foreach (ParseVpnMessage.vpnProfiles p in m_currentProfiles)
            {
                if (m_currentProfile.id == p.id && m_currentProfile.authType != p.authType && NECommonUtil.CheckDomainType(p.authType))
                {
                    NECommonUtil.RemoveCredential(p.id);
                }
            }
            #endregion

            m_profileMutex.ReleaseMutex();
        }

        /// <summary>
        /// Called from ConnectedCallBack before UpdateConnectedStatus is queued, so the caching
        /// step sees the matching message.
        /// </summary>
        internal void SetCurrentConnectedMessage(ParseVpnMessage.vpnConnected message)
        {
            m_connected = message;
        }

        internal void SetCurrentVpnProto(string vpn)
        {
            m_currentVpnProto = vpn;
        }

        /// <summary>
        /// Reads the list reference under the mutex and returns it uncopied.
        /// </summary>
        internal List<ParseVpnMessage.vpnProfiles> GetCurrentProfiles()
        {
            m_profileMutex.WaitOne();
            List<ParseVpnMessage.vpnProfiles> profiles = m_currentProfiles;
            m_profileMutex.ReleaseMutex();

            return profiles;
        }

        /// <summary>
        /// Returns the localized text of the status label rather than m_currentStatus.
        /// </summary>
        internal string GetCurrentStatus()
        {
            return this.CurrentStatusLabel.Text;
        }

        /// <summary>
        /// Connects to a named profile from outside the picker, for example the tray menu. It
        /// updates the label, closes the dropdown and any prompts, and pauses the main form's
        /// status handling. When disconnected, it marks the profile as default locally, loads its
        /// stored credential and sends a connect request.
        /// </summary>
        internal void ConnectSelectProfile(string profileName)
        {
            m_connectionLableString = profileName;
            ConnectionTextLabel.Refresh();

            // Closes an open dropdown unless arrow-key navigation is in progress.
            if (m_isDropedDown == true && m_bUporDown == false) { DropButton_Click(new object(), new EventArgs()); }
            MainForm.SetHandleQueryStatus(false);

            m_connectWithSession = false;

            // Closes prompts left over from an earlier attempt with an OK result, so their callers
            // do not take their cancel branches.
            CloseAuthenticateForms(false);

            if (m_currentStatus == LoginStatus.disconnected)
            {
                // A user-initiated connect, so scripts run once the service reports scripts after
                // connecting.
                m_connectRunScript = true;

                foreach (ParseVpnMessage.vpnProfiles p in GetCurrentProfiles())
                {
                    // Moves the default flag to the chosen profile only in the local list. No
                    // set-default request is sent from here.
                    if (p.isDefault == 1)
                    {
                        p.isDefault = 0;
                    }

                    if (p.name == profileName)
                    {
                        p.isDefault = 1;

                        NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, string.Format("Connect is clicked, start connect with connection {0}", profileName));
                        // Works on a full copy built from the list entry, so credentials added
                        // below do not end up in the shared list.
                        m_currentProfile = new ParseVpnMessage.vpnFullProfiles(p);

                        string userName = "";
                        string password = "";
                        string domain = m_currentProfile.domain;

                        // For auth types CheckDomainType accepts, no stored credential is read,
                        // and the connect request goes out with empty username and password.
                        if (NECommonUtil.CheckDomainType(m_currentProfile.authType) == false)
                        {
                            NECommonUtil.GetCredential(p.id, ref userName, ref password);
                        }

                        m_currentProfile.userName = userName;
                        m_currentProfile.password = password;

                        // Same request and status switch as ConnectButton_ccBtnEvent. Unlike that
                        // method, the loop does not stop at the first match.
                        m_vpnMsgHandler.GenerateConnectMsg(m_currentProfile, 0).SendVpnMessage(3000);
                        UpdateAuthenticatingStatus();
                    }
                }
            }
        }

        /// <summary>
        /// Switches the UI before sending, so the button is already in its disconnecting state when
        /// the service answers.
        /// </summary>
        internal void DisconnectFromTrayMenu()
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, "Disconnect from tray menu");
            UpdateDisconnectingStatus();
            m_vpnMsgHandler.GenerateDisconnectMsg().SendVpnMessage(3000);
        }

        /// <summary>
        /// Closes every prompt with a Cancel result. Prompts whose callers react to Cancel send
        /// their own cancel request, and then one more cancel request is sent here.
        /// </summary>
        internal void CancelFromTrayMenu()
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, "Cancel from tray menu");
            CancelAuthenticateForms();
            UpdateCancellingStatus();
            m_vpnMsgHandler.GenerateCancelMsg().SendVpnMessage(3000);
        }

        /// <summary>
        /// Opens the add-connection dialog from the tray menu. While the dialog is open, the main
        /// form's status handling is paused and server-certificate responses are not handled here,
        /// so no certificate prompt opens over the dialog. Both are restored afterwards.
        /// </summary>
        internal void AddProfileFromTrayMenu()
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, "Start to add connection");
            MainForm.SetHandleQueryStatus(false);

            m_vpnMsgHandler.RemoveMessageCallBack(MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type, ServerCertificateCallBack);
            MainForm.ShowTransparentBox("", false);

            NetExtender.PopupForms.NEAddConnectionForm addConnectionForm = new NetExtender.PopupForms.NEAddConnectionForm();
            MainForm.setPanding_Status(true, addConnectionForm);
            m_pendingStatus = true;
            addConnectionForm.StartPosition = FormStartPosition.CenterParent;

            // Modal: the rest of the method runs only after the dialog closes. On OK the new
            // profile is selected in the list if it is already there.
            if (addConnectionForm.ShowDialog(this) == DialogResult.OK)
            {
                UpdateProfileList(addConnectionForm.UserAddedProfile);
            }

            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type, ServerCertificateCallBack);

            MainForm.SetHandleQueryStatus(true);
            MainForm.setPanding_Status(false, null);
            m_pendingStatus = false;
        }

        internal string GetConnectLabelName()
        {
            return m_connectionLableString;
        }

        /// <summary>
        /// With exactly one profile, that profile is returned whatever its flag. Otherwise the
        /// first profile flagged as default is returned, and null when none is flagged or the list
        /// is empty.
        /// </summary>
        internal ParseVpnMessage.vpnProfiles GetDefaultProfile()
        {
            var profiles = GetCurrentProfiles();

            if (profiles.Count == 1)
            {
                return profiles[0];
            }

            foreach (var p in profiles)
            {
                if (p.isDefault == 1)
                {
                    return p;
                }
            }

            return null;
        }

        /// <summary>
        /// Refills the ListBox from the current profiles and returns their count.
        /// defaultProfileName ends as the last profile flagged default. Left as empty or as the
        /// placeholder, it falls back to the first profile, or to the placeholder when there are
        /// none. Example: A(isDefault 0) and B(1) give "B" and return 2, and an empty list gives
        /// the placeholder and 0.
        /// </summary>
        public int PrepareProfileList(ref string defaultProfileName)
        {
            ProfileList.Items.Clear();
            var profiles = GetCurrentProfiles();

            foreach (var p in profiles)
            {
                ProfileList.Items.Add(p.name);

                if (p.isDefault == 1)
                {
                    defaultProfileName = p.name;
                }
            }

            // Scrolls back to the top after the refill. The thumb position in DisplayProfiles is
            // derived from TopIndex.
            ProfileList.TopIndex = 0;

            if (string.IsNullOrEmpty(defaultProfileName) || defaultProfileName == NetExtenderUtil.DEFAULT_ADD_CONNECTION)
            {
                if (profiles.Count >= 1)
                {
                    defaultProfileName = profiles[0].name;
                }
                else
                {
                    defaultProfileName = NetExtenderUtil.DEFAULT_ADD_CONNECTION;
                }
            }

            return profiles.Count();
        }

        /// <summary>
        /// Shows the dropdown parts, recalculates the scroll strip if the item count has changed,
        /// positions the thumb from TopIndex, and gives the list keyboard focus.
        /// </summary>
        public void DisplayProfiles()
        {
            m_isDropedDown = true;

            AddConnection.Visible = true;
            AddButton.Visible = true;
            ProfileList.Visible = true;
            SplitePanel.Visible = true;
            ProfilesBackLabel.Visible = true;
            profilePanel.Visible = true;

            if (m_lastProfileNum != ProfileList.Items.Count)
            {
                checkProfileScroll();
            }

            // Only the Y of this point is used. The thumb sits 5 pixels below the list top plus
            // one m_basicMoveY step per hidden row; with TopIndex 2 and a step of 20 it is at list
            // top + 45.
            Point location = new Point(scrollButton.Location.X, ProfileList.Location.Y + 5);

            location.Y += ProfileList.TopIndex * m_basicMoveY;
            m_scrollCurrentHeight = location.Y;

            scrollButton.Refresh();

            ConnectionTextLabel.Invalidate();
            SelectProfileBackLabel.Invalidate();

            this.ActiveControl = ProfileList;
        }

        /// <summary>
        /// Hides the dropdown. When the panel is disconnected, no add/edit dialog is open, and a
        /// row is selected that is neither default nor always-on, it also asks the service to make
        /// that row the default. Closing the list this way is what commits a new choice on the
        /// server.
        /// </summary>
        public void HiddenProfiles()
        {
            m_isDropedDown = false;
            AddConnection.Visible = false;
            AddButton.Visible = false;
            ProfileList.Visible = false;
            SplitePanel.Visible = false;
            ProfilesBackLabel.Visible = false;
            profilePanel.Visible = false;
            this.ActiveControl = null;

            ConnectionTextLabel.Invalidate();
            SelectProfileBackLabel.Invalidate();

            // Returns early when no row is selected, when a connection is active or changing, or
            // when a dialog is pending, so set-default is only sent for a plain choice made while
            // idle.
            if (ProfileList.SelectedIndex < 0)
            {
                return;
            }

            if (m_currentStatus != LoginStatus.disconnected)
            {
                return;
            }

            if (m_pendingStatus) return;

            string connName = ProfileList.Items[ProfileList.SelectedIndex].ToString();

            foreach (var p in GetCurrentProfiles())
            {
                if (p.name == connName)
                {
                    // Any nonzero isAlwaysOn or isDefault stops the search without a request,
                    // which avoids re-sending the current default.
                    if (p.isAlwaysOn != 0 || p.isDefault != 0) break;

                    NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, string.Format("Set default connection {0}", p.name));
                    string user = WindowsIdentity.GetCurrent().Name;
                    this.m_vpnMsgHandler.GenerateSetDefaultProfileMsg(user, p.id).SendVpnMessage(3000);
                    break;
                }
            }
        }
        #region User Event
        /// <summary>
        /// Draws the left divider as a horizontal gradient from dark grey to white.
        /// </summary>
        private void SpliteLeftPanel_Paint(object sender, PaintEventArgs e)
        {
            var brush = new System.Drawing.Drawing2D.LinearGradientBrush(SpliteLeftPanel.ClientRectangle, Color.FromArgb(80, 80, 80), Color.White, LinearGradientMode.Horizontal);

            e.Graphics.FillRectangle(brush, SpliteLeftPanel.ClientRectangle);
        }
        /// <summary>
        /// Mirror image of the left divider, from white to dark grey.
        /// </summary>
        private void SpliteRightPanel_Paint(object sender, PaintEventArgs e)
        {
            var brush = new System.Drawing.Drawing2D.LinearGradientBrush(SpliteRightPanel.ClientRectangle, Color.White, Color.FromArgb(80, 80, 80), LinearGradientMode.Horizontal);

            e.Graphics.FillRectangle(brush, SpliteRightPanel.ClientRectangle);
        }
        #endregion
        #region IPC Event
        /// <summary>
        /// Applies a profile list from the service. SetCurrentProfiles runs on the calling thread
        /// under the mutex, and only the control refresh is queued to the UI thread. A parse result
        /// equal to the type's default (null for a class) is ignored. It always returns 1, like the
        /// other callbacks.
        /// </summary>
        private int ListProfileCallBack(MessageCallBackData.MessageData cbData)
        {

            ParseVpnMessage.vpnListProfiles profiles = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnListProfiles>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnListProfiles>.Default.Equals(profiles, default))
            {
                SetCurrentProfiles(profiles.profiles);
                this.BeginInvoke(new MethodInvoker(UpdateProfiles));
            }

            return 1;
        }

        /// <summary>
        /// Routes error responses by the request that failed (m_type) and by the kind of error
        /// (m_responseType).
        /// </summary>
        private int ErrorCallBack(MessageCallBackData.MessageData cbData)
        {
            // && binds tighter than ||. The first branch runs when the failed request is none of
            // the eight profile-management types, or when it is a server-certificate verify while
            // m_handleVerify is true.
            if (cbData.m_type != MessageCallBackData.MessageType.listProfiles &&
               cbData.m_type != MessageCallBackData.MessageType.setDefaultProfile &&
               cbData.m_type != MessageCallBackData.MessageType.newProfile &&
               cbData.m_type != MessageCallBackData.MessageType.addProfile &&
               cbData.m_type != MessageCallBackData.MessageType.detectProfile &&
               cbData.m_type != MessageCallBackData.MessageType.deleteProfile &&
               cbData.m_type != MessageCallBackData.MessageType.saveProfile &&
               cbData.m_type != MessageCallBackData.MessageType.proxyAuthenticate ||
               (cbData.m_type == MessageCallBackData.MessageType.verifyServerCertificate && m_handleVerify))
            {
                ParseVpnMessage.vpnErrorData data = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnErrorData>(cbData);
                if (!EqualityComparer<ParseVpnMessage.vpnErrorData>.Default.Equals(data, default))
                {
                    // EPC and geo/bot remediation errors go to UpdateErrorStatus with
                    // showCustomMessage true, so their url can be opened.
                    if (cbData.m_responseType == MessageCallBackData.MessageResponseType.error_epc_response_type
                        || cbData.m_responseType == MessageCallBackData.MessageResponseType.error_geo_bot_remediation_type)
                    {
                        this.BeginInvoke(new Action<ParseVpnMessage.vpnErrorData, bool>(UpdateErrorStatus), data, true);
                    }
                    else if (cbData.m_responseType == MessageCallBackData.MessageResponseType.error_vpn_auth_logout_type)
                    {
                        // An auth-logout error starts the delayed logout flow on a worker thread.
                        this.BeginInvoke(new Action<ParseVpnMessage.vpnErrorData, bool>(UpdateAuthLogoutStatus), data, true);
                    }
                    else if (cbData.m_responseType == MessageCallBackData.MessageResponseType.error_change_password_response_type)
                    {
                        // A failed password change only shows its message. The connection state is
                        // not touched.
                        this.BeginInvoke(new Action<string>(UpdateErrorMessage), data.defaultMessage);
                    }
                    else
                    {
                        // Any other error resets the panel to disconnected and shows the message.
                        this.BeginInvoke(new Action<ParseVpnMessage.vpnErrorData, bool>(UpdateErrorStatus), data, false);
                    }
                }
            }
            else
            {
                // Failures of profile-management requests reach the UI only for listProfiles and
                // setDefaultProfile. Failures of add, new, detect, delete, save and proxy requests
                // are left to other code.
                if (cbData.m_type == MessageCallBackData.MessageType.listProfiles ||
               cbData.m_type == MessageCallBackData.MessageType.setDefaultProfile)
                {
                    if (cbData.m_responseType == MessageCallBackData.MessageResponseType.error_epc_response_type
                    || cbData.m_responseType == MessageCallBackData.MessageResponseType.error_vpn_response_type
                    || cbData.m_responseType == MessageCallBackData.MessageResponseType.error_geo_bot_remediation_type)
                    {
                        ParseVpnMessage.vpnErrorData data = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnErrorData>(cbData);
                        if (!EqualityComparer<ParseVpnMessage.vpnErrorData>.Default.Equals(data, default))
                        {
                            // The url is opened only when one was sent. Otherwise this behaves
                            // like a plain error.
                            this.BeginInvoke(new Action<ParseVpnMessage.vpnErrorData, bool>(UpdateErrorStatus), data, !string.IsNullOrEmpty(data.url));
                        }
                    }
                    else if (cbData.m_responseType == MessageCallBackData.MessageResponseType.error_vpn_auth_logout_type)
                    {
                        ParseVpnMessage.vpnErrorData data = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnErrorData>(cbData);
                        if (!EqualityComparer<ParseVpnMessage.vpnErrorData>.Default.Equals(data, default))
                        {
                            this.BeginInvoke(new Action<ParseVpnMessage.vpnErrorData, bool>(UpdateAuthLogoutStatus), data, !string.IsNullOrEmpty(data.url));
                        }
                    }
                    else
                    {
                        // Other errors for list and set-default requests are parsed as
                        // vpnProfileErrorData. It is passed on where vpnErrorData is expected, so
                        // it must be assignable to that type.
                        ParseVpnMessage.vpnProfileErrorData data = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnProfileErrorData>(cbData);
                        if (!EqualityComparer<ParseVpnMessage.vpnProfileErrorData>.Default.Equals(data, default))
                        {
                            // The "verifyProxy" code asks for proxy credentials. bDetect true
                            // makes PopupProxyForm resend a detect-profile request instead of a
                            // connect.
                            if (data.error == "verifyProxy")
                            {
                                this.BeginInvoke(new Action<string, bool>(PopupProxyForm), data.defaultMessage, true);
                            }
                            else
                            {
                                this.BeginInvoke(new Action<ParseVpnMessage.vpnErrorData, bool>(UpdateErrorStatus), data, false);
                            }
                        }
                    }
                }
            }
            return 1;
        }

        /// <summary>
        /// Acknowledges the response and changes nothing. The UI stays in its authenticating state
        /// until a later connected or error response.
        /// </summary>
        private int AuthenticateSuccessCallBack(MessageCallBackData.MessageData cbData)
        {
            return 1;
        }

        /// <summary>
        /// Switches to connecting; the false argument leaves the script flag unchanged.
        /// </summary>
        private int ConnectingCallBack(MessageCallBackData.MessageData cbData)
        {
            this.BeginInvoke(new Action<bool>(UpdateConnectingStatus), false);
            return 1;
        }

        /// <summary>
        /// Reconnect variant: UpdateConnectingStatus sets m_connectRunScript, so scripts run again
        /// once the link is back.
        /// </summary>
        private int ReconnectingCallBack(MessageCallBackData.MessageData cbData)
        {
            this.BeginInvoke(new Action<bool>(UpdateConnectingStatus), true);
            return 1;
        }

        /// <summary>
        /// A confirmed cancel resets to disconnected and closes any open prompts.
        /// </summary>
        private int CanceledCallBack(MessageCallBackData.MessageData cbData)
        {
            this.BeginInvoke(new Action<bool, bool>(UpdateDisconnectedStatus), false, true);
            return 1;
        }

        /// <summary>
        /// Client certificate selection request; the prompt opens on the UI thread.
        /// </summary>
        private int ClientCertificateCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnClientCertificates certificate = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnClientCertificates>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnClientCertificates>.Default.Equals(certificate, default))
            {
                this.BeginInvoke(new Action<ParseVpnMessage.vpnClientCertificates>(UpdateClientCertificateStatus), certificate);
            }

            return 1;
        }

        /// <summary>
        /// The service needs credentials, and possibly a domain choice, before it can go on.
        /// </summary>
        private int ClientNeedMoreDataCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnNeedMoreDataMessage data = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnNeedMoreDataMessage>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnNeedMoreDataMessage>.Default.Equals(data, default))
            {
                this.BeginInvoke(new Action<ParseVpnMessage.vpnNeedMoreDataMessage>(NeedMoreData), data);
            }

            return 1;
        }

        /// <summary>
        /// Asks for the PIN of a client certificate. The reply is matched to the certificate by its
        /// hash.
        /// </summary>
        private int ClientCertificatePINCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnClientCertificatesPIN certificate = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnClientCertificatesPIN>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnClientCertificatesPIN>.Default.Equals(certificate, default))
            {
                this.BeginInvoke(new Action<ParseVpnMessage.vpnClientCertificatesPIN>(UpdateClientCertificatePINStatus), certificate);
            }
            return 1;

        }

        /// <summary>
        /// Device registration request. Only the message text is passed on to the prompt.
        /// </summary>
        private int PdaRegisterCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnNeedPdaRegister pda = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnNeedPdaRegister>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnNeedPdaRegister>.Default.Equals(pda, default))
            {
                this.BeginInvoke(new Action<string>(UpdatePdaRegisterStatus), pda.defaultMessage);
            }
            return 1;
        }

        /// <summary>
        /// The service is running a device check; only the status text changes.
        /// </summary>
        private int PdaCallBack(MessageCallBackData.MessageData cbData)
        {
            this.BeginInvoke(new Action<string>(UpdateCommonStatus), Properties.Localization.Authenticating);
            return 1;
        }

        /// <summary>
        /// An endpoint check is running; only the status text changes.
        /// </summary>
        private int EpcCallBack(MessageCallBackData.MessageData cbData)
        {
            this.BeginInvoke(new Action<string>(UpdateCommonStatus), Properties.Localization.Authenticating);
            return 1;
        }

        /// <summary>
        /// Unlike the other parsing callbacks, this one has no default check before defaultMessage
        /// is read.
        /// </summary>
        private int ChangePasswordCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnChangePasswordMessage data = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnChangePasswordMessage>(cbData);
            this.BeginInvoke(new Action<string>(UpdateChangePasswordStatus), data.defaultMessage);
            return 1;
        }

        private int ChangePasswordSuccessCallBack(MessageCallBackData.MessageData cbData)
        {
            // Passes the raw status string. UpdateChangePasswordSuccessStatus compares it with
            // "CONNECTED" to choose its path.
            this.BeginInvoke(new Action<string>(UpdateChangePasswordSuccessStatus), cbData.m_status);
            return 1;
        }

        /// <summary>
        /// Removed and re-added around the add, edit and password dialogs, so certificate prompts
        /// do not open over them.
        /// </summary>
        private int ServerCertificateCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnServerCertificate certificate = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnServerCertificate>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnServerCertificate>.Default.Equals(certificate, default))
            {
                this.BeginInvoke(new Action<ParseVpnMessage.vpnServerCertificate>(PopupCertificateForm), certificate);
            }
            return 1;
        }

        /// <summary>
        /// bDetect false makes PopupProxyForm resend the connect request after the user enters
        /// proxy credentials.
        /// </summary>
        private int ProxyVerifyCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnProxyVerifyMessage proxy = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnProxyVerifyMessage>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnProxyVerifyMessage>.Default.Equals(proxy, default))
            {
                this.BeginInvoke(new Action<string, bool>(PopupProxyForm), proxy.defaultMessage, false);
            }
            return 1;
        }

        /// <summary>
        /// Runs on the calling thread without BeginInvoke. It starts the upgrade program at the
        /// path given by the service, except in pre-logon mode where no UI process is started. A
        /// start failure is only logged.
        /// </summary>
        private int UpgradeCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnUpgrade info = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnUpgrade>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnUpgrade>.Default.Equals(info, default))
            {
                if (!NetExtenderUtil.GetNetLogonStatus())
                {
                    try
                    {
                        System.Diagnostics.Process.Start(info.path);
                    }
                    catch (Exception e)
                    {
                        NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEUnknown, string.Format("Failed to start upgrade ui, error is {0}", e.ToString()));
                    }
                }
            }
            return 1;
        }

        /// <summary>
        /// The service's answer to the script query sent by UpdateConnectedStatus. UpdateScript
        /// decides whether anything runs.
        /// </summary>
        private int ScriptCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnScript scripts = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnScript>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnScript>.Default.Equals(scripts, default))
            {
                this.BeginInvoke(new Action<ParseVpnMessage.vpnScript>(UpdateScript), scripts);
            }

            return 1;
        }

        /// <summary>
        /// Result of an always-on unlock request. UpdateAovUnlock reacts only to "success" and
        /// "failed".
        /// </summary>
        private int AovUnlockCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnAovUnlockResult aov = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnAovUnlockResult>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnAovUnlockResult>.Default.Equals(aov, default))
            {
                this.BeginInvoke(new Action<ParseVpnMessage.vpnAovUnlockResult>(UpdateAovUnlock), aov);
            }

            return 1;
        }

        /// <summary>
        /// The service asks the client to connect again. ConnectAgain checks the always-on
        /// conditions first.
        /// </summary>
        private int ConnectAgainCallBack(MessageCallBackData.MessageData cbData)
        {
            this.BeginInvoke(new MethodInvoker(ConnectAgain));
            return 1;
        }

        /// <summary>
        /// Queues deletion of the stored always-on credential.
        /// </summary>
        private int ClearAOVUserPasswordCallBack(MessageCallBackData.MessageData cbData)
        {
            this.BeginInvoke(new MethodInvoker(ClearAOVUserPassword));
            return 1;
        }

        /// <summary>
        /// Carries a scratch code to show the user.
        /// </summary>
        private int DisplayScratchCodeCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnScratchCodeMessage data = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnScratchCodeMessage>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnScratchCodeMessage>.Default.Equals(data, default))
            {
                this.BeginInvoke(new Action<string>(UpdateScratchCode), data.PIN);
            }
            return 1;
        }

        /// <summary>
        /// Reports that an upgrade is downloading; only the status label changes.
        /// </summary>
        private int DisplayDwonloadingCallBack(MessageCallBackData.MessageData cbData)
        {
            this.BeginInvoke(new MethodInvoker(UpdateDownloading));
            return 1;
        }

        /// <summary>
        /// Same handling as ListProfileCallBack: the new list, with its new default flags, replaces
        /// the old one and the picker is rebuilt.
        /// </summary>
        private int SetDefaultCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnSetDefaultProfiles vpnProfiles = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnSetDefaultProfiles>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnSetDefaultProfiles>.Default.Equals(vpnProfiles, default))
            {
                SetCurrentProfiles(vpnProfiles.profiles);
                this.BeginInvoke(new MethodInvoker(UpdateProfiles));
            }
            return 1;
        }

        /// <summary>
        /// Handles both SAML login and SAML logout responses. The "SAML" label passed on has no
        /// "Logout" in it, so UpdateUrl treats both as a login page.
        /// </summary>
        private int SamlCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnCommonSAML saml = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnCommonSAML>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnCommonSAML>.Default.Equals(saml, default))
            {
                URLInfo info = new URLInfo(saml);
                this.BeginInvoke(new Action<URLInfo, string>(UpdateUrl), info, "SAML");
            }
            return 1;
        }

        /// <summary>
        /// DUO prompts are shown through the same URL handling, with the "DUO" header label.
        /// </summary>
        private int DUOCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnNeedDUO duo = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnNeedDUO>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnNeedDUO>.Default.Equals(duo, default))
            {
                URLInfo info = new URLInfo(duo);
                this.BeginInvoke(new Action<URLInfo, string>(UpdateUrl), info, "DUO");
            }
            return 1;
        }

        /// <summary>
        /// Disconnect reported with closeAuthForms false, so prompts that are open stay open.
        /// </summary>
        private int DisconnectedWithUTMCallBack(MessageCallBackData.MessageData cbData)
        {
            this.BeginInvoke(new Action<bool, bool>(UpdateDisconnectedStatus), false, false);
            return 1;
        }

        /// <summary>
        /// Status-type disconnect: resets the UI and closes all prompts.
        /// </summary>
        private int DisconnectedCallBack(MessageCallBackData.MessageData cbData)
        {
            this.BeginInvoke(new Action<bool, bool>(UpdateDisconnectedStatus), false, true);
            return 1;
        }

        /// <summary>
        /// OTP prompt. UpdateOtpStatus unregisters this callback while its form is open.
        /// </summary>
        private int NeedOtpCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnNeedOTP otp = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnNeedOTP>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnNeedOTP>.Default.Equals(otp, default))
            {
                this.BeginInvoke(new Action<ParseVpnMessage.vpnNeedOTP>(UpdateOtpStatus), otp);
            }
            return 1;
        }

        /// <summary>
        /// Two-factor prompt: only a cancel is sent back from here.
        /// </summary>
        private int NeedTfaCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnNeedTFA tfa = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnNeedTFA>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnNeedTFA>.Default.Equals(tfa, default))
            {
                this.BeginInvoke(new Action<ParseVpnMessage.vpnNeedTFA>(UpdateTfaStatus), tfa);
            }
            return 1;
        }

        /// <summary>
        /// Two-factor prompt that asks for a passcode, which is then sent as the password.
        /// </summary>
        private int NeedTfaInfoCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnNeedTFAInfo tfainfo = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnNeedTFAInfo>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnNeedTFAInfo>.Default.Equals(tfainfo, default))
            {
                this.BeginInvoke(new Action<ParseVpnMessage.vpnNeedTFAInfo>(UpdateTfaInfoStatus), tfainfo);
            }
            return 1;
        }

        /// <summary>
        /// Stores the message and protocol on the calling thread before queuing
        /// UpdateConnectedStatus, which reads m_connected to decide credential caching.
        /// </summary>
        private int ConnectedCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnConnected data = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnConnected>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnConnected>.Default.Equals(data, default))
            {
                SetCurrentConnectedMessage(data);
                SetCurrentVpnProto(data.vpnProto);
                this.BeginInvoke(new MethodInvoker(UpdateConnectedStatus));
            }
            return 1;
        }

        /// <summary>
        /// Opens a URL for an error such as a geo/bot captcha and reports whether to reconnect. It
        /// returns true only when the embedded web view closes with a result other than Cancel and
        /// info.reconnect is set. Pre-logon mode shows just the message; the default-browser
        /// setting hands the URL off and returns false. Any exception shows an open-failed message,
        /// is logged, and gives false.
        /// </summary>
        private bool UpdateUrlReturn(URLInfo info, string message = "")
        {


            try
            {

                if (NetExtenderUtil.GetNetLogonStatus())
                {
                    MainForm.ShowMessageForm(message, NEFloatingMsg.FloatingType.Error);
                    return false;
                }

                // With the default-browser setting, control never comes back to this code after
                // the page opens, so no reconnect can be requested.
                if (NetExtender.Settings.Properties.Instance.GetProperties().useDefaultBrowserForSAML)
                {
                    if (!string.IsNullOrEmpty(message))
                    {
                        MainForm.ShowMessageForm(message, NEFloatingMsg.FloatingType.Error);
                    }

                    // Passing the quoted URL to explorer.exe opens it with whatever program is
                    // registered for it.
                    System.Diagnostics.Process.Start("explorer.exe", "\"" + info.url + "\"");
                    return false;
                }

                MainForm.ShowTransparentBox("", false);
                NetExtender.PopupForms.NEWebViewForm webForm = new PopupForms.NEWebViewForm();
                // A web view opened while another prompt is up is placed on that prompt's position
                // and SetHideBackend(false) is called on it. Otherwise it is centred on its
                // parent.
                lock (m_authenticateForms)
                {
                    if (m_authenticateForms.Count > 0)
                    {
                        webForm.Location = m_authenticateForms[0].Location;
                        webForm.SetHideBackend(false);
                    }
                    else
                    {
                        webForm.StartPosition = FormStartPosition.CenterParent;
                    }
                }
                webForm.SetUrl(info);
                webForm.SetHeader(true, message);

                // The form removes itself from the tracked list when it closes, whichever way that
                // happens.
                webForm.Closed += (sender, e) =>
                {
                    lock (m_authenticateForms)
                    {
                        m_authenticateForms.Remove(webForm);
                    }
                };

                lock (m_authenticateForms)
                {
                    m_authenticateForms.Add(webForm);
                }
                MainForm.closeTrayMenu();

                MainForm.setPanding_Status(true, webForm);
                // Only a close that is not a Cancel, for a URL flagged reconnect, lets
                // UpdateErrorStatus press Connect again.
                if (webForm.ShowDialog() != DialogResult.Cancel)
                {
                    if (info.reconnect == true)
                    {
                        MainForm.setPanding_Status(false, null);
                        return true;
                    }
                }


                MainForm.setPanding_Status(false, null);
                return false;
            }
            catch (Exception e)
            {
                // In case we did not manage to open up the url
                MainForm.ShowMessageForm(Properties.Localization.OpenUrlFailed, NEFloatingMsg.FloatingType.Error);

                string err = string.Format("Can not open path {0}, and error is {1}", info.url, e.ToString());
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogin, err);
            }
            return false;

        }

        /// <summary>
        /// Shows a SAML, DUO or logout page, either in the default browser or in an embedded web
        /// view, depending on the useDefaultBrowserForSAML setting. For logout messages the panel
        /// is reset to the error/disconnected state afterwards. Cancelling the web view during a
        /// connect sends a cancel request. Exceptions show an open-failed message and are logged.
        /// </summary>
        private void UpdateUrl(URLInfo info, string message = "")
        {

            try
            {
                // In pre-logon mode no browser or web view is opened; only the message is shown.
                if (NetExtenderUtil.GetNetLogonStatus())
                {
                    MainForm.ShowMessageForm(message, NEFloatingMsg.FloatingType.Error);
                }
                else
                {
                    bool bErr = false;
                    if (NetExtender.Settings.Properties.Instance.GetProperties().useDefaultBrowserForSAML)
                    {
                        // In the browser case the text shown is info.defaultMessage, not the
                        // message label.
                        if (!string.IsNullOrEmpty(info.defaultMessage))
                        {
                            MainForm.ShowMessageForm(info.defaultMessage, NEFloatingMsg.FloatingType.Error);
                        }
                        MainForm.HidePendingBar();
                        System.Diagnostics.Process.Start("explorer.exe", "\"" + info.url + "\"");
                        // For logout the panel resets right away, because the external browser
                        // gives no close event to wait for.
                        if (message.Contains("Logout"))
                        {
                            UpdateErrorStatus(info.defaultMessage);
                        }
                    }
                    else
                    {
                        MainForm.ShowTransparentBox("", false);
                        NetExtender.PopupForms.NEWebViewForm webForm = new PopupForms.NEWebViewForm();
                        lock (m_authenticateForms)
                        {
                            if (m_authenticateForms.Count > 0)
                            {
                                webForm.Location = m_authenticateForms[0].Location;
                                webForm.SetHideBackend(false);
                            }
                            else
                            {
                                webForm.StartPosition = FormStartPosition.CenterParent;
                            }
                        }

                        webForm.SetUrl(info);
                        // Logout pages get the "SAML" header and set bErr, so the panel resets
                        // after the web view closes.
                        if (message.Contains("Logout"))
                        {
                            webForm.SetHeader(false, "SAML");
                            bErr = true;
                        }
                        else
                        {
                            webForm.SetHeader(false, message);
                        }

                        webForm.Closed += (sender, e) =>
                        {
                            lock (m_authenticateForms)
                            {
                                m_authenticateForms.Remove(webForm);
                            }
                        };

                        lock (m_authenticateForms)
                        {
                            m_authenticateForms.Add(webForm);
                        }
                        MainForm.HidePendingBar();
                        MainForm.closeTrayMenu();
                        MainForm.setPanding_Status(true, webForm);
                        // Closing with Cancel while still connecting tells the service to stop. In
                        // other states the close only dismisses the page.
                        if (webForm.ShowDialog() == DialogResult.Cancel)
                        {
                            if (m_currentStatus == LoginStatus.connecting)
                            {
                                m_vpnMsgHandler.GenerateCancelMsg().SendVpnMessage(3000);
                            }
                        }
                        MainForm.setPanding_Status(false, null);
                        if (bErr == true)
                        {
                            UpdateErrorStatus("");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // In case we did not manage to open up the url
                MainForm.ShowMessageForm(Properties.Localization.OpenUrlFailed, NEFloatingMsg.FloatingType.Error);

                string err = string.Format("Can not open path {0}, and error is {1}", info.url, e.ToString());
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogin, err);
            }

        }

        private void UpdateDownloading()
        {
            UpdateCommonStatus(Properties.Localization.UpgradeDownloading);
        }

        /// <summary>
        /// Shows a scratch code in a floating message. The localized template (a pre-logon variant
        /// in that mode) holds the token |REPLACE|, which is swapped for the code wrapped in pipes;
        /// "123456" becomes "|123456|".
        /// </summary>
        private void UpdateScratchCode(string PIN)
        {
            string formatString = "";
            if (NetExtenderUtil.GetNetLogonStatus())
            {
                formatString = NetExtender.Properties.Localization.ScratchCodePreLogon;
            }
            else
            {
                formatString = NetExtender.Properties.Localization.ScratchCode;
            }
            PIN = "|" + PIN + "|";
            formatString = formatString.Replace("|REPLACE|", PIN);
            MainForm.ShowMessageForm(formatString, NEFloatingMsg.FloatingType.Display);
        }

        /// <summary>
        /// Scripts never run in pre-logon mode. Otherwise they run when this panel's static flag or
        /// the main form's flag is set.
        /// </summary>
        private bool RunScriptOrNot()
        {
            if (NetExtenderUtil.GetNetLogonStatus())
            {
                return false;
            }
            else
            {
                if (m_connectRunScript || MainForm.GetRunScrpit())
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Runs the scripts that apply after connecting: local scripts sent by the service, remote
        /// scripts inside the remote script folder, the domain logon script, and the user's
        /// connected script. All of these are skipped unless RunScriptOrNot allows them.
        /// </summary>
        private void UpdateScript(ParseVpnMessage.vpnScript script)
        {
            if (RunScriptOrNot() == false) return;
            // Clears the main form's request so a later script response does not run them again
            // for the same reason.
            MainForm.SetRunScrpit(false);

            NetExtender.Settings.PropertyArgs property = NetExtender.Settings.Properties.Instance.GetProperties();

            foreach (ParseVpnMessage.vpnLocalScriptFiles element in script.localScriptsFiles)
            {
                // Local scripts run visibly, in their own directory and with their own arguments.
                this.RunBatchFile(element.localScriptPath, element.localScriptDir, false, element.localScriptArgs);
            }

            foreach (ParseVpnMessage.vpnRemoteScriptFiles element in script.remoteScriptsFiles)
            {
                // The file name is appended to the base string as is. Names with relative parts
                // such as "..\" are caught by the containment check below.
                var path = NECommonUtil.REMOTE_SCRIPT_PATH_STR + element.remoteScriptsFile;
                if (!IsPathUnderBase(NECommonUtil.REMOTE_SCRIPT_PATH_STR, path))
                {
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogin, string.Format("Skip remote script outside script folder, name:{0}", element.remoteScriptsFile));
                    continue;
                }
                this.RunBatchFile(path, "", false, element.remoteScriptsArgs);
            }

            // The helper is rebuilt for each run, so only one logon-script runner exists at a
            // time.
            if (property.domainScript)
            {
                if (m_domainscript != null)
                {
                    m_domainscript.Dispose();
                    m_domainscript = null;
                }

                m_domainscript = new NEDomainAuthenticate();
                m_domainscript.SetServerAndLogonScript(script.authServer, script.logonScript);
                m_domainscript.DelayCloseWorkerThread();
                m_domainscript.ExecuteLogonScript(property.hideDomainScript);
            }

            if (property.connectedScript)
            {
                // When only the file at the old location exists, it is moved to the current path
                // first. A failed move is logged and the file is then created fresh below.
                if (NECommonUtil.CheckFileExist(NECommonUtil.CONNECTED_SCRIPT_PATH_STR) == false &&
                    NECommonUtil.CheckFileExist(NECommonUtil.CONNECTED_SCRIPT_PATH_STR_OLD) == true)
                {
                    try
                    {
                        System.IO.File.Move(NECommonUtil.CONNECTED_SCRIPT_PATH_STR_OLD, NECommonUtil.CONNECTED_SCRIPT_PATH_STR);
                    }
                    catch (Exception e)
                    {
                        NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEUnknown, string.Format("Failed to move connect script file, error:{0}", e.ToString()));
                        //just ignore
                    }
                }

                // A missing connected script is created and given a file access rule before
                // running. A failure to set the rule is logged and the script still runs. A
                // failure to create it shows an error and nothing runs.
                if (NECommonUtil.CheckFileExist(NECommonUtil.CONNECTED_SCRIPT_PATH_STR) == false)
                {
                    if (NECommonUtil.CreateBatchFile(NECommonUtil.CONNECTED_SCRIPT_PATH_STR) == true)
                    {
                        if (NECommonUtil.SetFileAccessRule(NECommonUtil.CONNECTED_SCRIPT_PATH_STR) == false)
                        {
                            NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEUnknown, "Run connect script as admin, and grant full control to users failed");
                        }
                        RunBatchFile(NECommonUtil.CONNECTED_SCRIPT_PATH_STR, "", property.hideConnectedScript);
                    }
                    else
                    {
                        MainForm.ShowMessageForm(NetExtender.Properties.Localization.CreateBatchFailed, NEFloatingMsg.FloatingType.Error);
                    }
                }
                else
                {
                    RunBatchFile(NECommonUtil.CONNECTED_SCRIPT_PATH_STR, "", property.hideConnectedScript);
                }
            }
        }

        /// <summary>
        /// Resolves both paths with GetFullPath, which collapses ".." parts, and checks that the
        /// file lies strictly inside the base. A separator is appended to an existing base
        /// directory, so "C:\S" does not match "C:\SX\a.bat", and the base itself is rejected by
        /// the length test. The comparison ignores case. Example: base "C:\S" and "C:\S..\..\x.bat"
        /// resolve outside and fail. An empty base means the current directory. Any exception gives
        /// false.
        /// </summary>
        private static bool IsPathUnderBase(string baseDir, string path)
        {
            try
            {
                string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
                string fullPath = Path.GetFullPath(path);
                // When the base is not an existing directory no separator is added, so the check
                // is a plain prefix test on the resolved text.
                if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()) && Directory.Exists(fullBase))
                {
                    fullBase += Path.DirectorySeparatorChar;
                }
                return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase) && fullPath.Length > fullBase.Length;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// "success" opens the unlock form, and any result other than OK puts the connected UI back
        /// and resumes status handling. "failed" shows the message and does the same. Any other
        /// result changes nothing.
        /// </summary>
        private void UpdateAovUnlock(ParseVpnMessage.vpnAovUnlockResult aov)
        {
            if (aov.result == "success")
            {
                MainForm.ShowTransparentBox("", false);

                NetExtender.PopupForms.NEAovUnlockForm form = new NetExtender.PopupForms.NEAovUnlockForm();
                m_authenticateForms.Add(form);
                form.SetCurrentMessage(aov);
                form.StartPosition = FormStartPosition.CenterParent;

                MainForm.closeTrayMenu();
                MainForm.setPanding_Status(true, form);
                if (form.ShowDialog(this) != DialogResult.OK)
                {
                    UpdateConnectedStatusUI();
                    MainForm.SetHandleQueryStatus(true);
                }
                MainForm.setPanding_Status(false, null);
                m_authenticateForms.Remove(form);
            }
            else if (aov.result == "failed")
            {
                //show error messages.
                MainForm.ShowMessageForm(aov.message, NEFloatingMsg.FloatingType.Error);
                UpdateConnectedStatusUI();
                MainForm.SetHandleQueryStatus(true);
            }
        }

        /// <summary>
        /// Brings the main window up and presses Connect only when there is exactly one profile, it
        /// has isAlwaysOn 1, and the main form reports "IDLE". The count is tested first, so
        /// FirstOrDefault's null for an empty list is never dereferenced.
        /// </summary>
        private void ConnectAgain()
        {
            MainForm.ShowMainForm();
            var profiles = GetCurrentProfiles();
            var profile = profiles.FirstOrDefault();
            if (profiles.Count() == 1 && profile.isAlwaysOn == 1 && MainForm.GetCurrentStatus() == "IDLE")
            {
                SetAlwaysOnStatus(true);
                ConnectButton_ccBtnEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Uses the same fixed id under which UpdateConnectedStatus stores always-on credentials.
        /// </summary>
        private void ClearAOVUserPassword()
        {
            NECommonUtil.RemoveCredential("AlwaysOnConnectionId");
        }

        /// <summary>
        /// Asks for a new password. On OK the new password is kept in the working profile so the
        /// success handler can store it. Any other result hides the overlay and cancels the
        /// attempt.
        /// </summary>
        private void UpdateChangePasswordStatus(string defaultMessage)
        {
            MainForm.ShowTransparentBox("", false);
            NetExtender.PopupForms.NEChangePasswordForm cpForm = new PopupForms.NEChangePasswordForm();
            m_authenticateForms.Add(cpForm);
            cpForm.SetCurrentProfile(m_currentProfile);
            cpForm.SetDefaultMessage(defaultMessage);
            cpForm.StartPosition = FormStartPosition.CenterParent;

            MainForm.closeTrayMenu();
            MainForm.setPanding_Status(true, cpForm);
            if (cpForm.ShowDialog(this) == DialogResult.OK)
            {
                m_currentProfile.password = cpForm.UserNewPassword;
            }
            else
            {
                MainForm.HideTransparentBox(false);
                m_vpnMsgHandler.GenerateCancelMsg().SendVpnMessage(3000);
            }
            MainForm.setPanding_Status(false, null);
            m_authenticateForms.Remove(cpForm);
        }

        /// <summary>
        /// If not connected, the new credentials are always stored, a success message is shown, and
        /// the panel resets to disconnected. If connected, they are stored only when the connection
        /// allows caching both username and password, and the tip event is raised. Either way the
        /// password is blanked afterwards.
        /// </summary>
        private void UpdateChangePasswordSuccessStatus(string status)
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, "Change password succeed");
            if (status != "CONNECTED")
            {
                NECommonUtil.WriteCredential(m_currentProfile.id, m_currentProfile.userName, m_currentProfile.password);
                MainForm.ShowMessageForm(Properties.Localization.ChangePasswordSucceed, NEFloatingMsg.FloatingType.Save);
                m_currentProfile.password = "";
                this.UpdateDisconnectedStatus(false, true);
            }
            else
            {
                if (m_connected.result == "cacheUsernamePassword")
                {
                    NECommonUtil.WriteCredential(m_currentProfile.id, m_currentProfile.userName, m_currentProfile.password);
                }
                MainForm.ShowMessageForm(Properties.Localization.ChangePasswordSucceed, NEFloatingMsg.FloatingType.Save);
                m_currentProfile.password = "";
                if (UserUpdateChangePasswordTip != null)
                {
                    UserUpdateChangePasswordTip(new object(), new CheckEventArgs(true));
                }
            }
        }

        /// <summary>
        /// Sets only the status text; button and m_currentStatus are left as they are.
        /// </summary>
        public void UpdateCommonStatus(string statusMessage)
        {
            this.CurrentStatusLabel.Text = statusMessage;
        }

        /// <summary>
        /// Forgets the connected message, the previous OTP prompt and the session flag, and
        /// disposes the domain-script helper. It runs on disconnect and on error so nothing carries
        /// over to the next attempt.
        /// </summary>
        public void ClearRecordedData()
        {
            m_connected = new ParseVpnMessage.vpnConnected();
            last_otp = new ParseVpnMessage.vpnNeedOTP();
            if (m_domainscript != null)
            {
                m_domainscript.Dispose();
                m_domainscript = null;
            }

            m_connectWithSession = false;
        }

        /// <summary>
        /// Shows the connected state: red Disconnect button, picker and edit button disabled, host
        /// notified with user name and protocol. Also used to return from the unlock form without
        /// redoing the post-connect work.
        /// </summary>
        public void UpdateConnectedStatusUI()
        {
            if (m_isDropedDown == true && m_bUporDown == false) { DropButton_Click(new object(), new EventArgs()); }

            CurrentStatusLabel.Text = NetExtender.Properties.Localization.Connected;
            ConnectButton.buttonType = NEClientButton.ButtonType.redFull;
            ConnectButton.buttonText = NetExtender.Properties.Localization.Disconnect;

            ConnectButton.buttonEvent = true;
            // Set before updateEditButtonStatus, so the edit button is disabled whatever argument
            // is passed.
            m_currentStatus = LoginStatus.connected;

            ConnectionTextLabel.Enabled = false;
            DropButton.Enabled = false;
            updateEditButtonStatus(false);

            if (UserUpdateStatusPic != null)
            {
                UserUpdateStatusPic(this, new StatusEventArgs(StatusEventArgs.ConnectType.Connected, m_currentProfile.userName, this.m_currentVpnProto));
            }
        }

        /// <summary>
        /// Applies a successful connect. It updates the UI, caches or removes the credentials as
        /// the service asks, blanks the password, and asks for scripts, connection info and a fresh
        /// profile list.
        /// </summary>
        public void UpdateConnectedStatus()
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, "Switch to connected status");
            UpdateConnectedStatusUI();

            #region Cache the credentials or remove them, as m_connected.result asks
            // Nothing is cached for session reuse or when no password was entered. Always-on
            // connections use a fixed id instead of the profile id. "cacheUsername" keeps the user
            // name with an empty password, "cacheNone" deletes the entry, and any other result
            // leaves the store unchanged.
            if ((!m_connectWithSession) && (!string.IsNullOrEmpty(m_currentProfile.password)))
            {
                string id = m_currentProfile.id;
                if (m_connected.isAlwaysOn == "true")
                {
                    id = "AlwaysOnConnectionId";
                }
                switch (m_connected.result)
                {
                    case "cacheUsernamePassword":
                        NECommonUtil.WriteCredential(id, m_currentProfile.userName, m_currentProfile.password);
                        break;
                    case "cacheUsername":
                        NECommonUtil.WriteCredential(id, m_currentProfile.userName, "");
                        break;
                    case "cacheNone":
                        NECommonUtil.RemoveCredential(id);
                        break;
                    default:
                        break;
                }
            }
            #endregion

            m_currentProfile.password = "";
            // The script response arrives in ScriptCallBack and then UpdateScript.
            this.m_vpnMsgHandler.GenerateQueryScriptMsg().SendVpnMessage(3000);
            this.m_vpnMsgHandler.GenerateQueryConnectionInfoMsg().SendVpnMessage(3000);
            string user = WindowsIdentity.GetCurrent().Name;
            this.m_vpnMsgHandler.GenerateListProfileMsg(user).SendVpnMessage(3000);
            // The profile list requested above will keep m_profileName in the label rather than
            // the server default.
            m_needSetProfileName = true;
            MainForm.SetHandleQueryStatus(true);
            m_connectWithSession = false;
            this.Refresh();
        }

        /// <summary>
        /// Puts the panel into the disconnected state. It returns at once if already disconnected,
        /// so repeated disconnect messages run the disconnect script only once. closeAuthForms
        /// false leaves open prompts in place.
        /// </summary>
        public void UpdateDisconnectedStatus(bool connectWithSession = false, bool closeAuthForms = true)
        {
            if (m_currentStatus == LoginStatus.disconnected)
            {
                return;
            }

            if (closeAuthForms)
            {
                CloseAuthenticateForms(false);
            }

            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, "Switch to disconnected status");
            var profiles = GetCurrentProfiles();

            #region Get select
            // Keeps the label on the profile that was in use if it is still listed. Otherwise the
            // label falls back to the placeholder.
            bool found = false;
            foreach (var p in ProfileList.Items)
            {
                if (m_connectionLableString == p.ToString())
                {
                    ProfileList.SelectedItem = p;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                m_connectionLableString = NetExtenderUtil.DEFAULT_ADD_CONNECTION;
            }

            ClearRecordedData();

            if (UserUpdateStatusPic != null)
            {
                UserUpdateStatusPic(this, new StatusEventArgs(StatusEventArgs.ConnectType.Normal));
            }

            if (UserUpdateChangePasswordTip != null)
            {
                UserUpdateChangePasswordTip(new object(), new CheckEventArgs(true));
            }
            #endregion
            MainForm.SetHandleQueryStatus(true);
            #region get list profile
            string user = WindowsIdentity.GetCurrent().Name;
            // m_currentStatus still holds the previous state here, so the list request and the
            // label reset run before the switch at the end of this method.
            if (m_currentStatus != LoginStatus.disconnected)
            {
                this.m_vpnMsgHandler.GenerateListProfileMsg(user).SendVpnMessage(3000);
                SetNeedInitProfile("");
            }
            #endregion
            // Cleared so that the next UpdateProfiles restores the Connect button through
            // EnableConnectButtons.
            m_listProfileDone = false;

            updateEditButtonStatus(true);
            m_currentStatus = LoginStatus.disconnected;

            NetExtender.Settings.PropertyArgs property = NetExtender.Settings.Properties.Instance.GetProperties();

            // The disconnect script follows the same rules as the connected script in
            // UpdateScript: not in pre-logon mode, only when RunScriptOrNot allows it and the
            // setting is on, with migration from the old path and creation when missing.
            if (NetExtenderUtil.GetNetLogonStatus() == false && RunScriptOrNot() && property.disconnectedScript)
            {
                if (NECommonUtil.CheckFileExist(NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR) == false &&
                    NECommonUtil.CheckFileExist(NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR_OLD) == true)
                {
                    try
                    {
                        System.IO.File.Move(NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR_OLD, NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR);
                    }
                    catch (Exception e)
                    {
                        NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEUnknown, string.Format("Failed to move connect script file, error:{0}", e.ToString()));
                        //just ignore
                    }
                }

                if (NECommonUtil.CheckFileExist(NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR) == false)
                {
                    if (NECommonUtil.CreateBatchFile(NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR) == true)
                    {
                        if (NECommonUtil.SetFileAccessRule(NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR) == false)
                        {
                            NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEUnknown, "Run disconnect script as admin, and grant full control to users failed");
                        }
                        this.RunBatchFile(NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR, "", property.hideDisconnectedScript);
                    }
                    else
                    {
                        MainForm.ShowMessageForm(NetExtender.Properties.Localization.CreateBatchFailed, NEFloatingMsg.FloatingType.Error);
                    }
                }
                else
                {
                    this.RunBatchFile(NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR, "", property.hideDisconnectedScript);
                }
            }

            // Consumed by this disconnect. The next session must set it again.
            m_connectRunScript = false;

            this.Refresh();
        }

        /// <summary>
        /// Shows connecting or reconnecting and makes the button a Cancel button. Open prompts are
        /// closed except SAML/DUO web views, which may still be in use during the connect.
        /// </summary>
        public void UpdateConnectingStatus(bool bReconnect = false)
        {
            CloseAuthenticateForms(true);

            if (bReconnect == true)
            {
                m_connectRunScript = true;
                CurrentStatusLabel.Text = NetExtender.Properties.Localization.Reconnecting;
                NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, "Switch to reconnecting status");
            }
            else
            {
                CurrentStatusLabel.Text = NetExtender.Properties.Localization.Connecting;
                NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, "Switch to connecting status");
            }

            if (m_isDropedDown == true && m_bUporDown == false) { DropButton_Click(new object(), new EventArgs()); }

            ConnectButton.buttonType = NEClientButton.ButtonType.normalEmpty;
            ConnectButton.buttonText = NetExtender.Properties.Localization.Cancel;
            ConnectButton.buttonEvent = true;
            m_currentStatus = LoginStatus.connecting;

            ConnectionTextLabel.Enabled = false;
            DropButton.Enabled = false;
            updateEditButtonStatus(false);

            if (UserUpdateStatusPic != null)
            {
                UserUpdateStatusPic(this, new StatusEventArgs(StatusEventArgs.ConnectType.Connecting, m_currentProfile.userName));
            }

            this.Refresh();
        }

        /// <summary>
        /// Same look and state as connecting, with the Authenticating label. Unlike
        /// UpdateConnectingStatus it leaves prompts open and the script flag alone.
        /// </summary>
        public void UpdateAuthenticatingStatus()
        {
            if (m_isDropedDown == true && m_bUporDown == false) { DropButton_Click(new object(), new EventArgs()); }
            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, "Switch to authenticating status");

            CurrentStatusLabel.Text = NetExtender.Properties.Localization.Authenticating;

            ConnectButton.buttonType = NEClientButton.ButtonType.normalEmpty;
            ConnectButton.buttonText = NetExtender.Properties.Localization.Cancel;
            
            ConnectButton.buttonEvent = true;
            m_currentStatus = LoginStatus.connecting;

            ConnectionTextLabel.Enabled = false;
            DropButton.Enabled = false;
            updateEditButtonStatus(false);

            if (UserUpdateStatusPic != null)
            {
                UserUpdateStatusPic(this, new StatusEventArgs(StatusEventArgs.ConnectType.Connecting, m_currentProfile.userName));
            }

            this.Refresh();
        }

        /// <summary>
        /// Changes only the UI and leaves m_currentStatus as it is. The canceled or disconnected
        /// response finishes the switch to disconnected.
        /// </summary>
        public void UpdateCancellingStatus()
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, "Switch to cancel status");
            CurrentStatusLabel.Text = NetExtender.Properties.Localization.TryingToCancel;

            ConnectButton.buttonType = NEClientButton.ButtonType.normalEmpty;
            ConnectButton.buttonText = NetExtender.Properties.Localization.Cancelling;
            ConnectButton.buttonEvent = false;
            ConnectionTextLabel.Enabled = false;
            DropButton.Enabled = false;
            updateEditButtonStatus(false);

            this.Refresh();
        }

        /// <summary>
        /// Shows disconnecting, disables the picker and edit button, and notifies the host. The
        /// disconnected response later runs UpdateDisconnectedStatus.
        /// </summary>
        public void UpdateDisconnectingStatus()
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, "Switch to disconnecting status");
            CurrentStatusLabel.Text = NetExtender.Properties.Localization.Disconnecting;

            ConnectButton.buttonType = NEClientButton.ButtonType.normalEmpty;
            ConnectButton.buttonText = NetExtender.Properties.Localization.Disconnecting;

            ConnectButton.buttonEvent = false;
            m_currentStatus = LoginStatus.disconnecting;

            ConnectionTextLabel.Enabled = false;
            DropButton.Enabled = false;
            updateEditButtonStatus(false);

            if (UserUpdateStatusPic != null)
            {
                UserUpdateStatusPic(this, new StatusEventArgs(StatusEventArgs.ConnectType.Disconnecting));
            }

            if (UserUpdateChangePasswordTip != null)
            {
                UserUpdateChangePasswordTip(new object(), new CheckEventArgs(true));
            }

            this.Refresh();
        }

        /// <summary>
        /// An empty or null message shows nothing.
        /// </summary>
        public void UpdateErrorMessage(string defaultMessage)
        {
            if (!string.IsNullOrEmpty(defaultMessage))
            {
                MainForm.ShowMessageForm(defaultMessage, NEFloatingMsg.FloatingType.Error);
            }
        }

        /// <summary>
        /// Runs on the worker thread started by UpdateAuthLogoutStatus, so the waits do not block
        /// the UI. It shows the pending bar, waits 4 seconds when there is a message to read and 2
        /// seconds otherwise, then queues the logout page, but only when the error carried a url.
        /// </summary>
        public void AuthenticateLogout(Object obj)
        {
            ParseVpnMessage.vpnErrorData data = (ParseVpnMessage.vpnErrorData)obj;

            this.BeginInvoke(new MethodInvoker(MainForm.ShowPendingBar));

            //we need to show the user an error message before sending the user to the logout screen.
            if (!string.IsNullOrEmpty(data.defaultMessage))
            {
                Thread.Sleep(4000);
            }
            else
            {
                Thread.Sleep(2000);
            }

            URLInfo info = new URLInfo(data);

            if (!string.IsNullOrEmpty(data.url))
            {
                // The "SAML Logout" label makes UpdateUrl take its logout path.
                this.BeginInvoke(new Action<URLInfo, string>(UpdateUrl), info, "SAML Logout");
            }
        }

        /// <summary>
        /// Hands the logout sequence to a new thread so AuthenticateLogout can sleep without
        /// freezing the panel.
        /// </summary>
        private void UpdateAuthLogoutStatus(ParseVpnMessage.vpnErrorData data, bool showCustomMessage = false)
        {
            Thread logoutThread;
            logoutThread = new Thread(new ParameterizedThreadStart(AuthenticateLogout));
            logoutThread.Start(data);
        }

        /// <summary>
        /// Wraps a bare message so callers without an error object get the standard error reset.
        /// </summary>
        private void UpdateErrorStatus(string defaultmessage)
        {
            ParseVpnMessage.vpnErrorData data = new ParseVpnMessage.vpnErrorData();
            data.defaultMessage = defaultmessage;
            UpdateErrorStatus(data);
        }

        /// <summary>
        /// Resets the panel after a failed attempt. It closes all prompts, forgets the password and
        /// recorded data, notifies the host, shows the message or opens the error's URL, and
        /// requests a new profile list. If the user completes a geo/bot captcha page, Connect is
        /// pressed again at the end.
        /// </summary>
        private void UpdateErrorStatus(ParseVpnMessage.vpnErrorData data, bool showCustomMessage = false)
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogin, string.Format("switch to error status,eror:{0}", data.defaultMessage));
            bool bDisplaySAML = false;

            CloseAuthenticateForms(false);
            m_currentProfile.password = "";
            ClearRecordedData();

            if (UserUpdateStatusPic != null)
            {
                UserUpdateStatusPic(this, new StatusEventArgs(StatusEventArgs.ConnectType.ConnectError));
            }

            if (UserUpdateChangePasswordTip != null)
            {
                UserUpdateChangePasswordTip(new object(), new CheckEventArgs(true));
            }

            if (showCustomMessage == true)
            {
                URLInfo info = new URLInfo(data);
                // A url containing "geoBotCaptcha" is flagged for reconnect, so completing that
                // page makes UpdateUrlReturn return true.
                if (string.IsNullOrEmpty(data.url) == false && data.url.Contains("geoBotCaptcha"))
                {
                    info.reconnect = true;
                }
                if (!string.IsNullOrEmpty(data.url))
                {
                    bDisplaySAML = UpdateUrlReturn(info, data.defaultMessage);
                }
            }
            else if (!string.IsNullOrEmpty(data.defaultMessage))
            {
                // When a prompt is still tracked, the message goes into the most recent one
                // instead of a floating message.
                if (AuthenticateFormCount() > 0)
                {
                    this.AuthenticateFormShowMessage(data.defaultMessage);
                }
                else
                {
                    MainForm.ShowMessageForm(data.defaultMessage, NEFloatingMsg.FloatingType.Error);
                }
            }

            m_connectRunScript = false;
            MainForm.SetHandleQueryStatus(true);


            #region get list profile
            string user = WindowsIdentity.GetCurrent().Name;
            if (m_currentStatus != LoginStatus.disconnected)
            {
                this.m_vpnMsgHandler.GenerateListProfileMsg(user).SendVpnMessage(3000);
                SetNeedInitProfile("");
            }
            #endregion

            m_listProfileDone = false;

            updateEditButtonStatus(true);
            m_currentStatus = LoginStatus.disconnected;

            this.Refresh();

            // The reconnect happens only after m_currentStatus is back to disconnected, so
            // ConnectButton_ccBtnEvent takes its connect branch.
            if (bDisplaySAML)
            {

                ConnectButton_ccBtnEvent(this, new EventArgs());

            }
        }

        /// <summary>
        /// Shows the message on the most recently added prompt, on that form's thread, and then
        /// empties the whole list. Prompts that are still open are no longer reached by later close
        /// or cancel calls.
        /// </summary>
        internal void AuthenticateFormShowMessage(string message)
        {
            lock (m_authenticateForms)
            {
                if (m_authenticateForms.Count > 0)
                {
                    m_authenticateForms[m_authenticateForms.Count - 1].Invoke(new Action(() =>
                        {
                            m_authenticateForms[m_authenticateForms.Count - 1].ShowErrorMessage(message);
                        }));
                }
                m_authenticateForms.Clear();
            }
        }

        /// <summary>
        /// Read without taking the lock that other list operations use.
        /// </summary>
        internal int AuthenticateFormCount()
        {
            return m_authenticateForms.Count;
        }

        /// <summary>
        /// Closes tracked prompts on their own threads with an OK result, so each waiting
        /// ShowDialog returns OK and its cancel branch is not taken. Forms marked NotClose, forms
        /// without a handle, and web views when withoutSaml is true are skipped. Forms are not
        /// removed here; each caller removes its own after ShowDialog returns.
        /// </summary>
        internal void CloseAuthenticateForms(bool withoutSaml = false)
        {
            lock (m_authenticateForms)
            {
                if (m_authenticateForms.Count > 0)
                {
                    foreach (var form in m_authenticateForms)
                    {
                        if (withoutSaml == true && form is PopupForms.NEWebViewForm) { continue; }

                        if (form != null && form.IsHandleCreated && !form.NotClose)
                        {
                            form.DialogResult = DialogResult.OK;
                            form.Invoke(new Action(() =>
                            {
                                form.Close();
                            }));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes every tracked prompt that has a handle with a Cancel result, including NotClose
        /// forms, so each caller runs its cancel branch. Afterwards the list is emptied.
        /// </summary>
        public void CancelAuthenticateForms()
        {
            lock (m_authenticateForms)
            {
                if (m_authenticateForms.Count > 0)
                {
                    foreach (var form in m_authenticateForms)
                    {
                        if (form != null && form.IsHandleCreated)
                        {
                            form.DialogResult = DialogResult.Cancel;
                            form.Invoke(new Action(() =>
                            {
                                form.Close();
                            }));
                        }
                    }
                }

                m_authenticateForms.Clear();
            }
        }

        /// <summary>
        /// Asks for a certificate PIN. Cancel cancels the attempt; any other result sends the
        /// entered passcode together with the certificate's hash.
        /// </summary>
        private void UpdateClientCertificatePINStatus(ParseVpnMessage.vpnClientCertificatesPIN certificate)
        {
            MainForm.ShowTransparentBox("", false);

            NetExtender.PopupForms.NEPINInfoForm pinForm = new PopupForms.NEPINInfoForm();
            pinForm.SetCurrentCertificatePIN(certificate);
            pinForm.StartPosition = FormStartPosition.CenterParent;
            m_authenticateForms.Add(pinForm);

            MainForm.closeTrayMenu();
            MainForm.setPanding_Status(true, pinForm);
            if (pinForm.ShowDialog(this) == DialogResult.Cancel)
            {
                m_vpnMsgHandler.GenerateCancelMsg().SendVpnMessage(3000);
            }
            else
            {
                string passcode = pinForm.GetPasscode();

                m_vpnMsgHandler.GenerateClientCertificatePINMsg(certificate.hash, passcode).SendVpnMessage(3000);
            }
            MainForm.setPanding_Status(false, null);
            m_authenticateForms.Remove(pinForm);
        }

        /// <summary>
        /// Shows the client certificate choice. Only Cancel sends a request from here; any other
        /// result sends nothing from this method.
        /// </summary>
        private void UpdateClientCertificateStatus(ParseVpnMessage.vpnClientCertificates certificate)
        {
            MainForm.ShowTransparentBox("", false);

            NetExtender.PopupForms.NEClientCertificateForm certForm = new PopupForms.NEClientCertificateForm();
            m_authenticateForms.Add(certForm);

            certForm.SetClientCertificate(certificate);
            certForm.StartPosition = FormStartPosition.CenterParent;

            MainForm.closeTrayMenu();
            MainForm.setPanding_Status(true, certForm);
            if (certForm.ShowDialog(this) == DialogResult.Cancel)
            {
                m_vpnMsgHandler.GenerateCancelMsg().SendVpnMessage(3000);
            }
            MainForm.setPanding_Status(false, null);
            m_authenticateForms.Remove(certForm);
        }

        /// <summary>
        /// Asks for credentials when the service needs more data. Stored credentials pre-fill the
        /// form except for auth types CheckDomainType accepts. On OK the chosen domain and its auth
        /// type are copied into the profile and the connect request is resent; a cancel resets the
        /// panel to disconnected.
        /// </summary>
        private void NeedMoreData(ParseVpnMessage.vpnNeedMoreDataMessage data)
        {
            string userName = "";
            string password = "";
            string domain = m_currentProfile.domain;

            NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NELogin, string.Format("Try to get credential with ID:{0}", m_currentProfile.id));
            if (NECommonUtil.CheckDomainType(m_currentProfile.authType) == false)
            {
                NECommonUtil.GetCredential(m_currentProfile.id, ref userName, ref password);
            }

            if (ShowPasswordForm(ref userName, ref password, ref domain, data.domains))
            {
                m_currentProfile.domain = domain;

                // If several entries share the chosen name, the last one decides the auth type.
                // With no match, the old auth type stays.
                foreach (var item in data.domains)
                {
                    if (item.domainName == domain)
                    {
                        m_currentProfile.authType = item.domainType;
                    }
                }
            }
            else
            {
                this.UpdateDisconnectedStatus(false, true);
                return;
            }

            m_currentProfile.userName = userName;
            m_currentProfile.password = password;
            // Resent with 1 as the second argument, where the first connect from the connect
            // button uses 0.
            m_vpnMsgHandler.GenerateConnectMsg(m_currentProfile, 1).SendVpnMessage(3000);
            this.UpdateAuthenticatingStatus();
        }

        /// <summary>
        /// Shows the registration terms with Accept/Decline buttons. The answer is always sent:
        /// "accept" for OK, and "reject" for any other way the form closes.
        /// </summary>
        private void UpdatePdaRegisterStatus(string defaultMessage)
        {
            MainForm.ShowTransparentBox("", false);

            NetExtender.PopupForms.NEErrorForm errForm = new PopupForms.NEErrorForm();
            m_authenticateForms.Add(errForm);

            errForm.SetErrMessage(defaultMessage);
            errForm.UserNeedClose = true;
            errForm.StartPosition = FormStartPosition.CenterParent;

            errForm.UserOKButtonText = NetExtender.Properties.Localization.Accept;
            errForm.UserCancelButtonText = NetExtender.Properties.Localization.Decline;

            MainForm.closeTrayMenu();
            MainForm.setPanding_Status(true, errForm);
            string action = "";
            if (errForm.ShowDialog(this) == DialogResult.OK)
            {
                action = "accept";
            }
            else
            {
                action = "reject";
            }
            MainForm.setPanding_Status(false, null);

            m_authenticateForms.Remove(errForm);
            m_vpnMsgHandler.GeneratePdaRegisterMsg(action).SendVpnMessage(3000);
        }

        /// <summary>
        /// Asks for a two-factor passcode. On any result other than Cancel the passcode becomes the
        /// profile's password and the connect request is sent again.
        /// </summary>
        private void UpdateTfaInfoStatus(ParseVpnMessage.vpnNeedTFAInfo tfainfo)
        {
            MainForm.ShowTransparentBox("", false);

            NetExtender.PopupForms.NEPINInfoForm form = new PopupForms.NEPINInfoForm();
            m_authenticateForms.Add(form);
            form.SetCurrentTfa(tfainfo);
            form.StartPosition = FormStartPosition.CenterParent;

            MainForm.closeTrayMenu();
            MainForm.setPanding_Status(true, form);
            if (form.ShowDialog(this) == DialogResult.Cancel)
            {
                m_vpnMsgHandler.GenerateCancelMsg().SendVpnMessage(3000);
            }
            else
            {
                m_currentProfile.password = form.GetPasscode();
                m_vpnMsgHandler.GenerateConnectMsg(m_currentProfile, 0).SendVpnMessage(3000);
            }
            MainForm.setPanding_Status(false, null);
            m_authenticateForms.Remove(form);
        }

        /// <summary>
        /// The two-factor form sends nothing from here except a cancel.
        /// </summary>
        private void UpdateTfaStatus(ParseVpnMessage.vpnNeedTFA tfa)
        {
            MainForm.ShowTransparentBox("", false);

            NetExtender.PopupForms.NETwoFactorForm tfaForm = new PopupForms.NETwoFactorForm();
            tfaForm.SetCurrentTfa(tfa);
            tfaForm.StartPosition = FormStartPosition.CenterParent;
            m_authenticateForms.Add(tfaForm);

            MainForm.closeTrayMenu();
            MainForm.setPanding_Status(true, tfaForm);
            if (tfaForm.ShowDialog(this) == DialogResult.Cancel)
            {
                m_vpnMsgHandler.GenerateCancelMsg().SendVpnMessage(3000);
            }
            MainForm.setPanding_Status(false, null);
            m_authenticateForms.Remove(tfaForm);
        }

        /// <summary>
        /// Shows the OTP prompt. The OTP callback is unregistered while the form is open so a
        /// second OTP response cannot stack another form, and it is registered again afterwards.
        /// </summary>
        private void UpdateOtpStatus(ParseVpnMessage.vpnNeedOTP otp)
        {
            m_vpnMsgHandler.RemoveMessageCallBack(MessageCallBackData.MessageResponseType.need_otp_vpn_response_type, NeedOtpCallBack);
            MainForm.ShowTransparentBox("", false);

            NetExtender.PopupForms.NEOneTimePasscodeForm otpForm = new PopupForms.NEOneTimePasscodeForm();
            // With defaultType "none" and a valid password, the server text is shown as an error
            // when the form opens and is removed from the prompt body.
            if (otp.defaultType == "none" && otp.invalidPassword != 1)
            {
                otpForm.ShowErrorMessageWhenOpen = otp.defaultMessage;
                otp.defaultMessage = "";
            }
            // After an invalid code, the new text becomes the error, and the prompt text and
            // appBound flag come from the previous prompt when that one had text.
            if (otp.invalidPassword == 1)
            {
                otpForm.ShowErrorMessageWhenOpen = otp.defaultMessage;
                if (last_otp.defaultMessage != null && last_otp.defaultMessage.Length > 0)
                {
                    otp.defaultMessage = last_otp.defaultMessage;
                    otp.appBound = last_otp.appBound;
                }
                otpForm.SetCurrentOtpWithCacheMessage(otp);
            }
            else
            {
                otpForm.SetCurrentOtp(otp);
            }

            otpForm.StartPosition = FormStartPosition.CenterParent;
            // Saved after the changes above, so a later invalid-code response restores the text
            // actually shown.
            last_otp = otp;
            m_authenticateForms.Add(otpForm);

            MainForm.closeTrayMenu();
            MainForm.setPanding_Status(true, otpForm);


            if (otpForm.ShowDialog(this) == DialogResult.Cancel)
            {
                m_vpnMsgHandler.GenerateCancelMsg().SendVpnMessage(3000);
                if (!string.IsNullOrEmpty(otpForm.ErrorMessage))
                {
                    MainForm.ShowMessageForm(otpForm.ErrorMessage, NEFloatingMsg.FloatingType.Error);
                }
            }
            MainForm.setPanding_Status(false, null);
            m_authenticateForms.Remove(otpForm);
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.need_otp_vpn_response_type, NeedOtpCallBack);
        }

        /// <summary>
        /// Starts a batch file through cmd.exe and does not wait for it. Nothing runs in pre-logon
        /// mode. A start failure shows an error and is logged.
        /// </summary>
        private void RunBatchFile(string name, string directory, bool bHide, string args = "")
        {
            if (NetExtenderUtil.GetNetLogonStatus()) return;
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            proc.StartInfo.FileName = "cmd.exe";
            // The outer quotes make cmd keep the quotes around the script path, so paths with
            // spaces work. Example: name "C:\a b\x.bat" with args "-v" gives /C ""C:\a b\x.bat"
            // -v".
            proc.StartInfo.Arguments = "/C \"\"" + name + "\" " + args + "\"";

            if (bHide == true)
            {
                proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            }
            if (string.IsNullOrEmpty(directory) == false)
            {
                proc.StartInfo.WorkingDirectory = directory;
            }

            try
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NELogin, string.Format("run script, name:{0},directory:{1},hide:{2},args:{3}", name, directory, bHide.ToString(), args));
                proc.Start();
            }
            catch (Exception e)
            {
                // In case we did not manage to execute some of the scripts
                MainForm.ShowMessageForm(NetExtender.Properties.Localization.StartBatchFailed, NEFloatingMsg.FloatingType.Error);

                string err = string.Format("Can not open file {0}, directory {1}, and error is {2}", name, directory, e.ToString());
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogin, err);
            }
        }

        /// <summary>
        /// Asks for proxy credentials. On OK, unless a session is being reused, it repeats the
        /// request that hit the proxy: a detect-profile request when bDetect is true, a connect
        /// otherwise. Any other result clears the proxy credentials, hides the overlay and cancels.
        /// </summary>
        private void PopupProxyForm(string errorMsg, bool bDetect)
        {
            MainForm.ShowTransparentBox("", false);

            NetExtender.PopupForms.NEProxyPasswordForm proxyForm = new PopupForms.NEProxyPasswordForm();
            proxyForm.StartPosition = FormStartPosition.CenterParent;
            proxyForm.UserNeedClose = true;
            proxyForm.SetErrorMessage(errorMsg);
            m_authenticateForms.Add(proxyForm);

            MainForm.closeTrayMenu();
            MainForm.setPanding_Status(true, proxyForm);
            if (proxyForm.ShowDialog(this) == DialogResult.OK)
            {
                if (!m_connectWithSession)
                {
                    if (bDetect)
                    {
                        this.m_vpnMsgHandler.GenerateDetectProfileMsg(m_currentProfile.owner, m_currentProfile.hostname, m_currentProfile.serverCert).SendVpnMessage(3000);
                    }
                    else
                    {
                        m_vpnMsgHandler.GenerateConnectMsg(m_currentProfile, 0).SendVpnMessage(3000);
                    }
                }
            }
            else
            {
                m_vpnMsgHandler.GenerateCommonMsg(MessageCallBackData.MessageType.clearProxyAuthenticate).SendVpnMessage(3000);
                MainForm.HideTransparentBox(false);
                m_vpnMsgHandler.GenerateCancelMsg().SendVpnMessage(3000);
            }

            MainForm.setPanding_Status(false, null);
            m_authenticateForms.Remove(proxyForm);
        }

        /// <summary>
        /// Shows the server certificate. Accepting stores it in the working profile and confirms
        /// it; any other result sends a rejection.
        /// </summary>
        private void PopupCertificateForm(ParseVpnMessage.vpnServerCertificate serverCertificate)
        {
            MainForm.ShowTransparentBox("", false);

            NetExtender.PopupForms.NEServerCertificateForm certForm = new PopupForms.NEServerCertificateForm();
            m_authenticateForms.Add(certForm);

            certForm.SetServerCertificate(serverCertificate);
            certForm.StartPosition = FormStartPosition.CenterParent;
            certForm.UserNeedClose = true;

            MainForm.closeTrayMenu();
            MainForm.setPanding_Status(true, certForm);
            if (certForm.ShowDialog(this) == DialogResult.OK)
            {
                m_currentProfile.serverCert = serverCertificate.serverCert;
                m_vpnMsgHandler.GenerateServerCertAcceptMsg(serverCertificate.serverCert, true).SendVpnMessage(3000);
            }
            else
            {
                m_vpnMsgHandler.GenerateServerCertAcceptMsg(serverCertificate.serverCert, false).SendVpnMessage(3000);
            }
            MainForm.setPanding_Status(false, null);
            m_authenticateForms.Remove(certForm);
        }

        /// <summary>
        /// Rebuilds the picker from the current profile list, sizes it, picks the label and
        /// selection, restores the Connect button after a disconnect, and chooses always-on mode.
        /// </summary>
        public void UpdateProfiles()
        {
            // The overlay is hidden only when no prompt is open, so a list refresh during
            // authentication does not remove it.
            lock (m_authenticateForms)
            {
                if (m_authenticateForms.Count == 0) { MainForm.HideTransparentBox(false); }
            }

            #region get select
            string defaultProfileName = NetExtenderUtil.DEFAULT_ADD_CONNECTION;
            var profileCnt = PrepareProfileList(ref defaultProfileName);//get select name from server
            // Rows are 34 pixels, capped at MAX_LISTPROFILE_NUM. Three profiles give a 102-pixel
            // list and a 150-pixel backing label; eight are capped to five, giving 170 and 218.
            profileCnt = Math.Min(profileCnt, MAX_LISTPROFILE_NUM);
            ProfileList.Size = new Size(238, 34 * profileCnt);
            ProfilesBackLabel.Size = new Size(233, 48 + 34 * profileCnt);
            profilePanel.Size = new Size(222, 34 * profileCnt);
            this.Refresh();

            // First pass: the label takes a pending m_profileName, or else the server's default,
            // and the matching row is selected.
            if (m_setDefault == false)
            {
                if (m_needSetProfileName == true && !string.IsNullOrEmpty(m_profileName))
                {
                    m_connectionLableString = m_profileName;
                    m_needSetProfileName = false;
                }
                else
                {
                    m_connectionLableString = defaultProfileName;
                }
                foreach (var p in ProfileList.Items)
                {
                    if (m_connectionLableString == p.ToString())
                    {
                        ProfileList.SelectedItem = p;
                        break;
                    }
                }

            }
            else
            {

                if (m_needSetProfileName == true)
                {
                    // Later passes keep a pending m_profileName unless the server default is
                    // "AlwaysOnConnection". The selection then follows defaultProfileName, which
                    // can differ from the label.
                    if (!string.IsNullOrEmpty(m_profileName) && defaultProfileName != "AlwaysOnConnection")
                    {
                        m_connectionLableString = m_profileName;
                    }
                    else
                    {
                        m_connectionLableString = defaultProfileName;
                    }
                    m_needSetProfileName = false;
                }

                UpdateProfileList(defaultProfileName);
            }

            updateEditButtonStatus(true);
            EnableConnectButtons();
            #endregion
            m_listProfileDone = true;

            var profiles = GetCurrentProfiles();

            // profileCnt is the capped count, so 1 means exactly one profile; it is checked before
            // First() is called. Values 1 and 3 of isAlwaysOn both turn on always-on mode. Only 1
            // on the first pass with the main form "IDLE" also presses Connect.
            if (profileCnt == 1 && (profiles.First().isAlwaysOn == 1 || profiles.First().isAlwaysOn == 3)
                && m_setDefault == false && MainForm.GetCurrentStatus() == "IDLE")
            {
                SetAlwaysOnStatus(true);

                if (profiles.First().isAlwaysOn == 1) // AOV after backgroup service restart.
                {
                    // sleep 1 sec to make sure connect is begin after backgroup service.
                    Thread.Sleep(1000);
                    ConnectButton_ccBtnEvent(this, new EventArgs());
                }
            }
            else if (profileCnt == 1 && (profiles.First().isAlwaysOn == 1 || profiles.First().isAlwaysOn == 3))
            {
                SetAlwaysOnStatus(true);
            }
            else
            {
                SetAlwaysOnStatus(false);
            }

            // After the first pass, later lists take the second branch above and never
            // auto-connect from here.
            if (m_setDefault == false) { m_setDefault = true; }
        }

        /// <summary>
        /// Stores the always-on mode flag, which is passed to the password and edit forms.
        /// </summary>
        private void SetAlwaysOnStatus(bool startup)
        {
            m_alwaysonMode = startup;
        }

        /// <summary>
        /// Selects a row and reports whether a name matched. An empty argument means the current
        /// label. If the label is also empty, the default-flagged profile is selected, or the first
        /// row when none is flagged. That first-row fallback and any name not in the list both
        /// return false.
        /// </summary>
        private bool UpdateProfileList(string text = "")
        {
            var selectLabel = text;

            if (string.IsNullOrEmpty(selectLabel))
            {
                selectLabel = this.m_connectionLableString;
            }

            if (ProfileList.Items.Count > 0)
            {
                if (selectLabel == "")
                {
                    string defaultName = "";
                    bool hasDefault = false;

                    foreach (var p in GetCurrentProfiles())
                    {
                        if (p.isDefault == 1)
                        {
                            defaultName = p.name;
                            hasDefault = true;
                        }
                    }
                    if (hasDefault)
                    {
                        foreach (var p in ProfileList.Items)
                        {
                            if (defaultName == p.ToString())
                            {
                                ProfileList.SelectedItem = p;
                                return true;
                            }
                        }
                    }
                    else
                    {
                        ProfileList.SelectedItem = ProfileList.Items[0];
                    }
                }
                else
                {
                    foreach (var p in ProfileList.Items)
                    {
                        if (selectLabel == p.ToString())
                        {
                            ProfileList.SelectedItem = p;
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Moves one row per wheel event whatever the delta. Scrolling down stops when the last
        /// page is full, so with 8 items TopIndex tops out at 3. The thumb is then placed from
        /// TopIndex and clamped inside the list.
        /// </summary>
        private void ProfileList_MouseWheel(Object sender, MouseEventArgs e)
        {
            if (e.Delta > 0 && ProfileList.TopIndex > 0)
            {
                ProfileList.TopIndex -= 1;
            }
            else if (e.Delta < 0 && ProfileList.TopIndex + MAX_LISTPROFILE_NUM < ProfileList.Items.Count)
            {
                ProfileList.TopIndex += 1;
            }

            Point location = new Point(scrollButton.Location.X, ProfileList.Location.Y + 5);

            location.Y += ProfileList.TopIndex * m_basicMoveY;

            if (location.Y > ProfileList.Location.Y + ProfileList.Height - 5 - m_scorllTotalHeight)
            {
                location.Y = ProfileList.Location.Y + ProfileList.Height - 10 - m_scorllTotalHeight;
            }
            if (location.Y < ProfileList.Location.Y + 5)
            {
                location.Y = ProfileList.Location.Y + 5;
            }

            m_scrollCurrentHeight = location.Y;
            scrollButton.Refresh();
            // Marks the wheel event as handled so the ListBox does not scroll again on its own.
            if (e is HandledMouseEventArgs handled) { handled.Handled = true; }
        }

        /// <summary>
        /// The button acts on m_currentStatus. From disconnected or retry it connects to the
        /// profile named in the label. While connecting it cancels. In any other state except
        /// prepare it disconnects. UpdateProfiles, ConnectAgain and UpdateErrorStatus also call it
        /// to connect from code.
        /// </summary>
        private void ConnectButton_ccBtnEvent(object sender, EventArgs e)
        {
            // Status handling stays paused until a connected, disconnected or error handler turns
            // it back on, or until the no-match case below does.
            MainForm.SetHandleQueryStatus(false);
            m_connectWithSession = false;
            if (m_currentStatus == LoginStatus.disconnected ||
                    m_currentStatus == LoginStatus.retry)
            {
                m_connectRunScript = true;
                // prepare blocks further clicks until a connect request is sent or the state goes
                // back to disconnected.
                m_currentStatus = LoginStatus.prepare;

                if (m_isDropedDown == true && m_bUporDown == false) { DropButton_Click(sender, e); }

                string name = "";
                var profiles = GetCurrentProfiles();

                if (profiles.Count > 0)
                {
                    name = this.m_connectionLableString;
                }
                else
                {
                    m_currentStatus = LoginStatus.disconnected;
                    name = "";
                }

                foreach (var p in profiles)
                {
                    if (p.name == name)
                    {
                        NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, string.Format("Connect is clicked, start connect with connection {0}", name));
                        m_currentProfile = new ParseVpnMessage.vpnFullProfiles(p);

                        string userName = "";
                        string password = "";

                        string domain = m_currentProfile.domain;

                        // For auth types CheckDomainType accepts, no stored credential is read.
                        if (NECommonUtil.CheckDomainType(m_currentProfile.authType) == false)
                        {
                            NECommonUtil.GetCredential(p.id, ref userName, ref password);
                        }

                        m_currentProfile.userName = userName;
                        m_currentProfile.password = password;

                        this.m_vpnMsgHandler.GenerateConnectMsg(m_currentProfile, 0).SendVpnMessage(3000);
                        this.UpdateAuthenticatingStatus();
                        break;
                    }
                }
                // No listed profile has the shown name (none, or the add-connection text after a
                // disconnect): back to disconnected, with the status poll handled again.
                if (m_currentStatus != LoginStatus.connecting)
                {
                    m_currentStatus = LoginStatus.disconnected;
                    MainForm.SetHandleQueryStatus(true);
                }
            }
            else if (m_currentStatus == LoginStatus.connecting)
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, "Cancel is clicked");
                this.UpdateCancellingStatus();
                this.m_vpnMsgHandler.GenerateCancelMsg().SendVpnMessage(3000);
            }
            else if (m_currentStatus != LoginStatus.prepare)
            {
                m_connectRunScript = true;
                NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, "Disconnect is clicked");
                this.UpdateDisconnectingStatus();
                this.m_vpnMsgHandler.GenerateDisconnectMsg().SendVpnMessage(3000);
            }
        }

        /// <summary>
        /// Shows the password form, with domain choices when given and pre-filled values when
        /// non-empty. Server-certificate prompts are not handled while it is open, and are restored
        /// right after it closes. OK copies user, password and domain out and returns true. Any
        /// other result resumes status handling, shows the form's error if any, and returns false.
        /// </summary>
        private bool ShowPasswordForm(ref string userName, ref string password, ref string domain, List<ParseVpnMessage.vpnDomains> domains = null)
        {
            m_vpnMsgHandler.RemoveMessageCallBack(MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type, ServerCertificateCallBack);
            m_handleVerify = false;
            MainForm.ShowTransparentBox("", true);

            NetExtender.PopupForms.NEPasswordForm ptForm = new PopupForms.NEPasswordForm(m_alwaysonMode);
            m_authenticateForms.Add(ptForm);
            if (domains != null)
            {
                ptForm.SetCurrentDomains(domains);
            }

            ptForm.SetCurrentProfile(m_currentProfile);
            if (!string.IsNullOrEmpty(userName)) ptForm.Username = userName;
            if (!string.IsNullOrEmpty(password)) ptForm.Password = password;

            ptForm.StartPosition = FormStartPosition.CenterParent;

            MainForm.setPanding_Status(true, ptForm);

            MainForm.closeTrayMenu();
            DialogResult rs = ptForm.ShowDialog(this);
            m_handleVerify = true;
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type, ServerCertificateCallBack);
            if (rs == DialogResult.OK)
            {
                userName = ptForm.Username;
                password = ptForm.Password;
                domain = ptForm.Domain;

                m_authenticateForms.Remove(ptForm);
                MainForm.setPanding_Status(false, null);
                return true;
            }
            else
            {
                MainForm.SetHandleQueryStatus(true);
                if (!string.IsNullOrEmpty(ptForm.ErrorMessage))
                {
                    MainForm.ShowMessageForm(ptForm.ErrorMessage, NEFloatingMsg.FloatingType.Error);
                }
                m_authenticateForms.Remove(ptForm);
                MainForm.setPanding_Status(false, null);
            }
            return false;
        }

        /// <summary>
        /// Toggles the dropdown. Closing goes through HiddenProfiles, which may send a set-default
        /// request for the selected row.
        /// </summary>
        private void DropButton_Click(object sender, EventArgs e)
        {
            if (m_isDropedDown == true)
            {
                this.DropButton.BackgroundImage = Properties.Resources.iconArrowDown;
                HiddenProfiles();
            }
            else
            {
                this.DropButton.BackgroundImage = Properties.Resources.iconArrowUp;
                scrollButton.Refresh();
                DisplayProfiles();
            }
        }

        /// <summary>
        /// A click on the panel background closes the dropdown, with the same set-default rule as
        /// DropButton_Click.
        /// </summary>
        private void NELogin_MouseClick(object sender, MouseEventArgs e)
        {
            if (DropButton.Enabled)
            {
                DropButton.BackgroundImage = Properties.Resources.iconArrowDown;
            }
            else
            {
                DropButton.BackgroundImage = Properties.Resources.iconArrowDownDisable;
            }

            HiddenProfiles();
        }

        /// <summary>
        /// Owner-draws a row. When the scroll strip is shown, the highlight is narrowed so it does
        /// not cover the strip. Selected rows use the normal fill colour and the hovered row the
        /// hover colour.
        /// </summary>
        private void ProfileList_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(e.BackColor), e.Bounds);
            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;

            Rectangle ProfileBounds = new Rectangle(e.Bounds.Location, e.Bounds.Size);
            if (ProfileList.Items.Count > MAX_LISTPROFILE_NUM)
            {
                ProfileBounds.Width = scrollButton.Location.X - ProfileList.Location.X;
            }

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                Brush backgroundBrush = new SolidBrush(NECommonUtil.s_controlNormalFullColor);
                // Clearing the Selected flag makes DrawBackground use the given colour rather than
                // the system highlight.
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index,
                        e.State ^ DrawItemState.Selected, e.ForeColor,
                        Color.FromArgb(53, 54, 61)); //Choose the color
                e.DrawBackground();
                e.Graphics.FillRectangle(backgroundBrush, ProfileBounds);
            }
            else if (e.Index == m_profileListIndex)
            {
                Brush backgroundBrush = new SolidBrush(NECommonUtil.s_controlPanelHoverColor);
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index,
              e.State ^ DrawItemState.Selected, e.ForeColor,
              Color.FromArgb(53, 54, 61));
                e.DrawBackground();
                e.Graphics.FillRectangle(backgroundBrush, ProfileBounds);
            }

            if (e.Index >= 0)
            {
                // The text starts 3 pixels in and is 10 pixels narrower than the highlight. Long
                // names end with an ellipsis, and NoPrefix draws ampersands literally.
                ProfileBounds.X = 3;
                ProfileBounds.Width -= 10;
                var flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter;
                TextRenderer.DrawText(e.Graphics, ((ListBox)sender).Items[e.Index].ToString(), e.Font, ProfileBounds, e.ForeColor, flags);
            }
        }

        /// <summary>
        /// Tracks the hovered row and repaints only when it changes. Points outside any row are
        /// ignored.
        /// </summary>
        private void ProfileList_MouseHover(object sender, EventArgs e)
        {
            Point point = ProfileList.PointToClient(Cursor.Position);

            int index = ProfileList.IndexFromPoint(point);

            if (index < 0)
            {
                return;
            }

            if (m_profileListIndex != index)
            {
                m_profileListIndex = index;
                ProfileList.Invalidate();
            }
        }

        /// <summary>
        /// Updates the hovered row and repaints on every move that is over a row.
        /// </summary>
        private void ProfileList_MouseMove(object sender, MouseEventArgs e)
        {
            Point point = ProfileList.PointToClient(Cursor.Position);
            int index = ProfileList.IndexFromPoint(point);
            if (index < 0) return;
            m_profileListIndex = index;
            ProfileList.Invalidate();
        }

        /// <summary>
        /// No row is hovered once the mouse leaves, so the hover fill disappears.
        /// </summary>
        private void ProfileList_MouseLeave(object sender, EventArgs e)
        {
            m_profileListIndex = -1;
            ProfileList.Invalidate();
        }

        /// <summary>
        /// Clicking the label toggles the dropdown just like the arrow button.
        /// </summary>
        private void ConnectionTextLabel_Click(object sender, EventArgs e)
        {
            DropButton_Click(sender, e);
        }

        /// <summary>
        /// Applies a row choice: copies the profile into m_currentProfile, updates the label,
        /// closes the dropdown unless arrow keys are moving the selection, and leaves the retry
        /// state. The thumb position is recomputed from TopIndex without clamping.
        /// </summary>
        private void ProfileList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ProfileList.SelectedIndex < 0) return;

            string selectText = ProfileList.Items[ProfileList.SelectedIndex].ToString();
            foreach (var p in GetCurrentProfiles())
            {
                if (p.name == selectText)
                {
                    m_currentProfile = new ParseVpnMessage.vpnFullProfiles(p);
                    break;
                }
            }

            m_connectionLableString = selectText;
            ConnectionTextLabel.Refresh();

            if (m_isDropedDown == true && m_bUporDown == false) { DropButton_Click(sender, e); }
            m_bUporDown = false;

            if (m_currentStatus == LoginStatus.retry)
            {
                this.UpdateDisconnectedStatus(false, true);
            }

            Point location = new Point(scrollButton.Location.X, ProfileList.Location.Y + 5);

            location.Y += ProfileList.TopIndex * m_basicMoveY;

            m_scrollCurrentHeight = location.Y;
        }

        /// <summary>
        /// Opens the add-connection dialog. Certificate prompts and status handling are paused as
        /// in AddProfileFromTrayMenu. m_pendingStatus is set before the dropdown closes, so closing
        /// it here sends no set-default request.
        /// </summary>
        private void AddProfile_Click(object sender, EventArgs e)
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, "Start to add connection");
            MainForm.SetHandleQueryStatus(false);

            m_vpnMsgHandler.RemoveMessageCallBack(MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type, ServerCertificateCallBack);

            m_pendingStatus = true;

            if (m_isDropedDown == true) { DropButton_Click(sender, e); }
            MainForm.ShowTransparentBox("", false);

            NetExtender.PopupForms.NEAddConnectionForm addConnectionForm = new NetExtender.PopupForms.NEAddConnectionForm();
            MainForm.setPanding_Status(true, addConnectionForm);
            addConnectionForm.StartPosition = FormStartPosition.CenterParent;

            if (addConnectionForm.ShowDialog(this) == DialogResult.OK)
            {
                UpdateProfileList(addConnectionForm.UserAddedProfile);
            }


            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type, ServerCertificateCallBack);
            MainForm.SetHandleQueryStatus(true);

            MainForm.setPanding_Status(false, null);

            m_pendingStatus = false;
        }

        /// <summary>
        /// The edit button is off when the list is empty or any connection is active; otherwise it
        /// follows the argument. It reads m_currentStatus as it is at call time, so callers that
        /// switch to disconnected afterwards rely on the later call in UpdateProfiles to enable it.
        /// </summary>
        private void updateEditButtonStatus(bool status)
        {
            if ((ProfileList.Items.Count == 0) ||
                (ProfileList.Items.Count > 0 && m_currentStatus != LoginStatus.disconnected))
            {
                editButton.Enabled = false;
            }
            else
            {
                editButton.Enabled = status;
            }
        }

        /// <summary>
        /// Restores the Connect button and enables the picker, but only for the first profile list
        /// after a disconnect or error, while m_listProfileDone is still false. UpdateProfiles sets
        /// the flag right after calling this.
        /// </summary>
        private void EnableConnectButtons()
        {
            if (m_listProfileDone == false && m_currentStatus == LoginStatus.disconnected)
            {
                CurrentStatusLabel.Text = NetExtender.Properties.Localization.Disconnected;
                ConnectButton.buttonType = NEClientButton.ButtonType.normalFull;
                ConnectButton.buttonText = NetExtender.Properties.Localization.Connect;
                ConnectButton.buttonEvent = true;
                ConnectionTextLabel.Enabled = true;
                DropButton.Enabled = true;
            }
        }
        /// <summary>
        /// Opens the editor for the selected profile, loading its stored credential whatever its
        /// auth type. If nothing is selected and no row matches the label, nothing happens.
        /// </summary>
        private void editButton_Click(object sender, EventArgs e)
        {
            if ((ProfileList.SelectedIndex == -1) && !UpdateProfileList(""))
            {
                return;
            }
            NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NELogin, "Start to edit connection");
            MainForm.SetHandleQueryStatus(false);

            m_vpnMsgHandler.RemoveMessageCallBack(MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type, ServerCertificateCallBack);

            MainForm.ShowTransparentBox("", false);

            NetExtender.PopupForms.NEEditConnectionForm editConnectionForm = new NetExtender.PopupForms.NEEditConnectionForm(m_alwaysonMode);
            MainForm.setPanding_Status(true, editConnectionForm);
            m_pendingStatus = true;
            editConnectionForm.StartPosition = FormStartPosition.CenterParent;

            string SelectName = ProfileList.Items[ProfileList.SelectedIndex].ToString();

            var profiles = GetCurrentProfiles();

            foreach (var p in profiles)
            {
                if (p.name == SelectName)
                {
                    ParseVpnMessage.vpnFullProfiles connprofile = new ParseVpnMessage.vpnFullProfiles(p);
                    string userName = "";
                    string password = "";

                    NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NELogin, string.Format("Try to get credential with ID:{0}", p.id));
                    NECommonUtil.GetCredential(p.id, ref userName, ref password);

                    connprofile.userName = userName;
                    connprofile.password = password;

                    editConnectionForm.SetCurrentProfile(connprofile);
                    break;
                }
            }


            DialogResult rs = editConnectionForm.ShowDialog(this);
            if (rs == DialogResult.OK)
            {
                string UpdateName = editConnectionForm.UserEditedProfile;
                // The editor returns the placeholder when it has no name to select, for example
                // after a delete. The label then moves to the default-flagged profile or, failing
                // that, the first one; with no profiles it stays the placeholder.
                if (UpdateName == NetExtenderUtil.DEFAULT_ADD_CONNECTION)
                {
                    profiles = GetCurrentProfiles();
                    if (profiles.Count > 0)
                    {
                        foreach (var p in profiles)
                        {
                            if (p.isDefault == 1)
                            {
                                UpdateName = p.name;
                            }
                        }
                        if (UpdateName == NetExtenderUtil.DEFAULT_ADD_CONNECTION)
                        {
                            UpdateName = profiles[0].name;
                        }
                    }
                }
                m_connectionLableString = UpdateName;
                UpdateProfileList(UpdateName);
            }
            else if (rs == DialogResult.Cancel)
            {
                // Cancelling the editor clears any proxy credentials entered while it was open.
                m_vpnMsgHandler.GenerateCommonMsg(MessageCallBackData.MessageType.clearProxyAuthenticate).SendVpnMessage(3000);
            }

            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.verify_cert_vpn_response_type, ServerCertificateCallBack);

            MainForm.SetHandleQueryStatus(true);
            this.Refresh();

            MainForm.setPanding_Status(false, null);
            m_pendingStatus = false;
        }
        #region scroll
        /// <summary>
        /// Shows the scroll strip only when there are more profiles than rows. The strip is 160
        /// pixels; the step per row is 160/count and the thumb is 160 - step*(count-5), at least 5.
        /// Example: 8 profiles give step 20 and thumb 100; 7 give step 22 and thumb 116.
        /// </summary>
        private void checkProfileScroll()
        {
            m_lastProfileNum = ProfileList.Items.Count;
            if (ProfileList.Items.Count > MAX_LISTPROFILE_NUM)
            {
                int scrollBarHeight = 160;
                m_basicMoveY = scrollBarHeight / ProfileList.Items.Count;
                int scrollHeight = scrollBarHeight * MAX_LISTPROFILE_NUM / ProfileList.Items.Count;
                scrollHeight = scrollHeight + (scrollBarHeight - scrollHeight) - (m_basicMoveY * (ProfileList.Items.Count - MAX_LISTPROFILE_NUM));
                if (scrollHeight < 5)
                {
                    scrollHeight = 5;
                }

                scrollButton.Size = new Size(scrollButton.Width, scrollBarHeight + 10);
                scrollButton.Location = new Point(scrollButton.Location.X, ProfileList.Location.Y);

                m_scorllTotalHeight = scrollHeight;
                // Unlike the other thumb updates, this value has no 5-pixel offset from the list
                // top.
                m_scrollCurrentHeight = ProfileList.TopIndex * m_basicMoveY;
                scrollButton.Show();
            }
            else
            {
                scrollButton.Hide();
            }
        }

        /// <summary>
        /// UpdateProfiles resizes the panel whenever the list changes, so the strip is recalculated
        /// at that point.
        /// </summary>
        private void profilePanel_Resize(object sender, EventArgs e)
        {
            checkProfileScroll();
        }

        /// <summary>
        /// Draws the thumb as a 4-pixel-wide rounded bar, centred in the strip, at
        /// m_scrollCurrentHeight and m_scorllTotalHeight tall, white while dragging.
        /// </summary>
        private void scrollButton_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            Brush brush = null;

            if (m_isScrollButtonClicked == true)
            {
                brush = new SolidBrush(Color.White);
            }
            else
            {
                brush = new SolidBrush(NECommonUtil.s_controlScollButtonColor);
            }

            using (GraphicsPath path = NECommonUtil.GetRoundedRectangle(new Rectangle((scrollButton.Width - 4) / 2, m_scrollCurrentHeight, 4, m_scorllTotalHeight), 2, true, true, true, true))
            {
                e.Graphics.FillPath(brush, path);
            }
        }

        /// <summary>
        /// Starts a drag only when the press is on the thumb or within 5 pixels of it, recording
        /// the cursor Y, thumb Y and first visible row. Focus moves to the strip so wheel events
        /// reach its handler.
        /// </summary>
        private void scrollButton_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox btn = sender as PictureBox;
            if (e.Button == MouseButtons.Left)
            {
                if (e.Location.Y >= m_scrollCurrentHeight - 5 && e.Location.Y <= m_scrollCurrentHeight + m_scorllTotalHeight + 5)
                {
                    m_mouseY = Cursor.Position.Y;
                    m_scrollPosition = new Point(scrollButton.Location.X, m_scrollCurrentHeight);
                    m_scrollFirstPlayRow = ProfileList.TopIndex;
                    m_isScrollButtonClicked = true;
                    scrollButton.Refresh();

                    btn.Focus();
                }
            }
        }

        /// <summary>
        /// Ends a drag. A release outside the thumb pages by two rows: up stops at row 0, and down
        /// jumps to the last full page near the end. Example with 8 items: TopIndex 0 becomes 2;
        /// from 2, since 7 is not less than 7, it becomes 3.
        /// </summary>
        private void scrollButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_isScrollButtonClicked = false;
                scrollButton.Refresh();

                if (e.Location.Y < m_scrollCurrentHeight - 5 || e.Location.Y > m_scrollCurrentHeight + m_scorllTotalHeight + 5)
                {
                    if (e.Location.Y <= m_scrollCurrentHeight - 5)
                    {
                        if (ProfileList.TopIndex > 1)
                        {
                            ProfileList.TopIndex -= 2;
                        }
                        else
                        {
                            ProfileList.TopIndex = 0;
                        }
                    }
                    else
                    {
                        if (ProfileList.TopIndex + MAX_LISTPROFILE_NUM < ProfileList.Items.Count - 1)
                        {
                            ProfileList.TopIndex += 2;
                        }
                        else
                        {
                            ProfileList.TopIndex = ProfileList.Items.Count - MAX_LISTPROFILE_NUM;
                        }
                    }

                    Point location = new Point(scrollButton.Location.X, ProfileList.Location.Y + 5);

                    location.Y += ProfileList.TopIndex * m_basicMoveY;

                    m_scrollCurrentHeight = location.Y;

                    scrollButton.Refresh();
                }
            }
        }

        /// <summary>
        /// While dragging, the thumb follows the cursor within the list bounds. TopIndex moves by
        /// whole steps of drag distance from the starting row and is clamped between 0 and the last
        /// full page. Example: step 20, start row 1, 45 pixels down gives row 3.
        /// </summary>
        private void scrollButton_MouseMove(object sender, MouseEventArgs e)
        {
            ((PictureBox)sender).Focus();
            if (m_isScrollButtonClicked == true)
            {
                int dis = Cursor.Position.Y - m_mouseY;
                Point location = new Point(scrollButton.Location.X, m_scrollPosition.Y + dis);

                if (location.Y > ProfileList.Location.Y + ProfileList.Height - 5 - m_scorllTotalHeight)
                {
                    location.Y = ProfileList.Location.Y + ProfileList.Height - 5 - m_scorllTotalHeight;
                }
                if (location.Y < ProfileList.Location.Y + 5)
                {
                    location.Y = ProfileList.Location.Y + 5;
                }

                m_scrollCurrentHeight = location.Y;
                scrollButton.Refresh();

                if (dis > 0)
                {
                    int multiIndex = dis / m_basicMoveY;

                    if ((m_scrollFirstPlayRow + multiIndex + MAX_LISTPROFILE_NUM) >= ProfileList.Items.Count)
                    {
                        ProfileList.TopIndex = ProfileList.Items.Count - MAX_LISTPROFILE_NUM;
                    }
                    else
                    {
                        ProfileList.TopIndex = m_scrollFirstPlayRow + multiIndex;
                    }
                }
                else if (dis < 0)
                {
                    int multiIndex = Math.Abs(dis) / m_basicMoveY;

                    if (m_scrollFirstPlayRow - multiIndex < 0)
                    {
                        ProfileList.TopIndex = 0;
                    }
                    else
                    {
                        ProfileList.TopIndex = m_scrollFirstPlayRow - multiIndex;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// A mouse press anywhere it is wired closes an open dropdown, with the same set-default
        /// rule as HiddenProfiles.
        /// </summary>
        private void Common_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_isDropedDown)
            {
                if (DropButton.Enabled)
                {
                    DropButton.BackgroundImage = Properties.Resources.iconArrowDown;
                }
                else
                {
                    DropButton.BackgroundImage = Properties.Resources.iconArrowDownDisable;
                }
                HiddenProfiles();
            }
        }

        /// <summary>
        /// Paints the label: highlighted background when open or hovered. The text is white, grey
        /// when there are no profiles, and orange-brown when the picker is disabled. It is
        /// vertically centred with an ellipsis and keeps 30 pixels clear on the right.
        /// </summary>
        private void ConnectionTextLabel_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            if (m_isDropedDown)
            {
                ConnectionTextLabel.BackColor = NECommonUtil.s_controlTransparentFullColor;
                DropButton.BackColor = NECommonUtil.s_controlTransparentFullColor;
            }
            else if (m_isMouseEnter)
            {
                ConnectionTextLabel.BackColor = NECommonUtil.s_controlTransparentFullColor;
                DropButton.BackColor = NECommonUtil.s_controlTransparentFullColor;
            }
            else
            {
                ConnectionTextLabel.BackColor = NECommonUtil.s_controlPanelNormalColor;
                DropButton.BackColor = NECommonUtil.s_controlPanelNormalColor;
            }

            Color textColor = ConnectionTextLabel.Enabled ? (ProfileList.Items.Count == 0 ? Color.FromArgb(199, 199, 199) : Color.White) : Color.FromArgb(160, 79, 36);
            Size size = TextRenderer.MeasureText(m_connectionLableString, ConnectionTextLabel.Font);
            Rectangle rectangle = new Rectangle(5, (ConnectionTextLabel.Height - size.Height) / 2, ConnectionTextLabel.Width - 10, size.Height);
            TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter;
            rectangle.Width -= 20;
            TextRenderer.DrawText(e.Graphics, m_connectionLableString, ConnectionTextLabel.Font, rectangle, textColor, flags);
        }

        /// <summary>
        /// Draws the picker border: 1 pixel in the highlight colour when open or hovered, otherwise
        /// 2 pixels in the normal colour, inset by 1 pixel so the stroke is not cut off.
        /// </summary>
        private void SelectProfileBackLabel_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            Pen pen;
            if (m_isDropedDown == true)
            {
                pen = new Pen(NECommonUtil.s_controlNormalFullColor, 1);
            }
            else if (m_isMouseEnter)
            {
                pen = new Pen(NECommonUtil.s_controlNormalFullColor, 1);
            }
            else
            {
                pen = new Pen(NECommonUtil.s_controlProfileBackColor, 2);
            }

            Rectangle rectangle = new Rectangle(Point.Empty, SelectProfileBackLabel.Size);
            rectangle.X += 1;
            rectangle.Y += 1;
            rectangle.Width -= 2;
            rectangle.Height -= 2;

            using (GraphicsPath path = NECommonUtil.GetRoundedRectangle(rectangle, 2, true, true, true, true))
            {
                e.Graphics.DrawPath(pen, path);
            }
        }

        /// <summary>
        /// Same border rules as the picker for the edit button, plus a centred 16x16 settings icon,
        /// greyed when disabled.
        /// </summary>
        private void editButton_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            Pen pen;

            if (m_isEditMouseEnter)
            {
                pen = new Pen(NECommonUtil.s_controlNormalFullColor, 1);
                editButton.BackColor = NECommonUtil.s_controlTransparentFullColor;
            }
            else
            {
                pen = new Pen(NECommonUtil.s_controlProfileBackColor, 2);
                editButton.BackColor = NECommonUtil.s_controlPanelNormalColor;
            }

            Rectangle rectangle = new Rectangle(Point.Empty, editButton.Size);
            rectangle.X += 1;
            rectangle.Y += 1;
            rectangle.Width -= 2;
            rectangle.Height -= 2;

            using (GraphicsPath path = NECommonUtil.GetRoundedRectangle(rectangle, 2, true, true, true, true))
            {
                e.Graphics.DrawPath(pen, path);
            }

            rectangle = new Rectangle(0, 0, 16, 16);
            rectangle.X = (editButton.Width - rectangle.Width) / 2;
            rectangle.Y = (editButton.Height - rectangle.Height) / 2;

            if (editButton.Enabled == true)
            {
                e.Graphics.DrawImage(Properties.Resources.setting, rectangle);
            }
            else
            {
                e.Graphics.DrawImage(Properties.Resources.setting_disable, rectangle);
            }
        }

        /// <summary>
        /// Keeps the arrow image in step with the enabled state.
        /// </summary>
        private void DropButton_EnabledChanged(object sender, EventArgs e)
        {
            if (DropButton.Enabled == true)
            {
                DropButton.BackgroundImage = Properties.Resources.iconArrowDown;
            }
            else
            {
                DropButton.BackgroundImage = Properties.Resources.iconArrowDownDisable;
            }
        }

        /// <summary>
        /// DoubleBuffered is a protected property on Control, so it is set through reflection.
        /// Remote desktop sessions keep normal painting.
        /// </summary>
        public static void SetDoubleBuffered(System.Windows.Forms.Control c)
        {
            //Taxes: Remote Desktop Connection and painting
            if (System.Windows.Forms.SystemInformation.TerminalServerSession)
                return;

            System.Reflection.PropertyInfo aProp = typeof(System.Windows.Forms.Control).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            aProp.SetValue(c, true, null);
        }

        /// <summary>
        /// The composited window style paints the control and all its children off-screen together,
        /// reducing flicker when the dropdown parts are shown or hidden.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;   // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }

        /// <summary>
        /// Hover highlights both the label and its border.
        /// </summary>
        private void ConnectionTextLabel_MouseEnter(object sender, EventArgs e)
        {
            m_isMouseEnter = true;
            ConnectionTextLabel.Invalidate();
            SelectProfileBackLabel.Invalidate();
        }

        private void ConnectionTextLabel_MouseLeave(object sender, EventArgs e)
        {
            m_isMouseEnter = false;
            ConnectionTextLabel.Invalidate();
            SelectProfileBackLabel.Invalidate();
        }

        /// <summary>
        /// Hover switches the edit button to its highlighted border and background.
        /// </summary>
        private void editButton_MouseEnter(object sender, EventArgs e)
        {
            m_isEditMouseEnter = true;
            editButton.Invalidate();
        }

        private void editButton_MouseLeave(object sender, EventArgs e)
        {
            m_isEditMouseEnter = false;
            editButton.Invalidate();
        }

        /// <summary>
        /// The packet capture bar is never shown in pre-logon mode, even when asked.
        /// </summary>
        public void ShowPacketCaptureBar(bool show)
        {
            if (show)
            {
                if (!NetExtenderUtil.GetNetLogonStatus())
                {
                    this.neCaptureBar.Show();
                }
                else
                {
                    this.neCaptureBar.Hide();
                }
            }
            else
            {
                this.neCaptureBar.Hide();
            }
        }

        /// <summary>
        /// Up and Down set m_bUporDown so the selection change they cause keeps the dropdown open.
        /// Any other key clears it and runs the selection handler directly, which applies the row
        /// and closes the list.
        /// </summary>
        private void ProfileList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                m_bUporDown = true;
                scrollButton.Invalidate();
            }
            else
            {
                m_bUporDown = false;

                ProfileList_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// Hiding the panel closes the dropdown. Showing it while disconnected asks the service for
        /// a fresh profile list.
        /// </summary>
        private void NELogin_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == false && m_isDropedDown == true && m_bUporDown == false) { DropButton_Click(sender, e); }

            //when main window pop up, refresh profile
            if (this.Visible == true && m_currentStatus == LoginStatus.disconnected)
            {
                string user = WindowsIdentity.GetCurrent().Name;
                this.m_vpnMsgHandler.GenerateListProfileMsg(user).SendVpnMessage(3000);
            }
        }
    }
}
