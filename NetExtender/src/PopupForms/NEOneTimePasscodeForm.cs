/*
 * Builds the one-time-passcode step on top of NEBasicPopupForm and drives it through the shared
 * MessageHandler singleton. The constructor registers three reply callbacks and records them in
 * the static m_msgCB so that FormClosing can remove them again. A need-OTP reply goes through
 * SetCurrentOtp into m_otp, and UpdateOtp then rebuilds the method row on the UI thread, placing
 * panels from the m_location queue that ResetRadioButtonLocation fills. Clicks on a method panel,
 * on the QR code or on OK each send a request and disable the controls. OtpCallBack or
 * OtpBindCallBack re-enable them, while an otpMethod or otpBind error closes the form with Cancel.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using NetExtender;
using NetExtender.Properties;
using NetExtender.NEBasicControl;
using static NetExtender.MessageCallBackData;
using QRCoder;

namespace NetExtender.PopupForms
{
    /// <summary>
    /// Dialog for the second sign-in step. The server's need-OTP message decides which methods are
    /// offered and which one starts selected. Picking another method, refreshing the QR code or
    /// submitting a code sends a request and disables the form until a reply re-enables it, or
    /// until an error reply closes it with Cancel.
    /// </summary>
    public class NEOneTimePasscodeForm : NEBasicPopupForm
    {
        /// <summary>
        /// Static, so every instance and all three callbacks share one parser. Each callback checks
        /// the parsed result for null and does nothing further when it is null.
        /// </summary>
        private static ParseVpnMessage m_vpnResponseParser = new ParseVpnMessage();
        /// <summary>
        /// SetCurrentOtp writes this and SetCurrentOtpWithCacheMessage reads it. Because it is
        /// static, the value outlives any one form instance.
        /// </summary>
        public static string m_otpCachedMessage = String.Empty;
        /// <summary>
        /// Static, so it is shared by every instance. It mirrors the registrations made in
        /// InitMessageCallBack so FormClosing can remove the same delegates. Dictionary.Add throws
        /// on a duplicate key, so a second form must not register before the first one has closed
        /// and cleared this.
        /// </summary>
        static private Dictionary<MessageResponseType, Func<MessageData, int>> m_msgCB = new Dictionary<MessageResponseType, Func<MessageData, int>>();

        /// <summary>
        /// Standard Win32 message numbers. WndProc compares incoming messages against them to catch
        /// clicks on the method panels.
        /// </summary>
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_PARENTNOTIFY = 0x0210;

        /// <summary>
        /// The order matters: layout runs first, then fonts and texts, then hiding, and callback
        /// registration comes last among the setup steps before the icon table.
        /// </summary>
        public NEOneTimePasscodeForm()
        {
            InitializeComponent();
            // Setting Size raises Resize when it differs from the designer size. The Resize
            // handler lays out the controls and fills m_location before UpdateOtp can dequeue from
            // it.
            this.Size = new System.Drawing.Size(650, 490);
            // These runtime fonts replace the fonts set in InitializeComponent for the same
            // labels.
            tipLabel.Font = NECommonUtil.m_nunitoRegular14;
            emailLabel.Font = NECommonUtil.m_nunitoRegular14;
            appLabel.Font = NECommonUtil.m_nunitoRegular14;
            smsLabel.Font = NECommonUtil.m_nunitoRegular14;
            backupCodeLabel.Font = NECommonUtil.m_nunitoRegular14;
            MessageLabel.Font = NECommonUtil.m_nunitoRegular14;
            passcodeLabel.Font = NECommonUtil.m_nunitoRegular14;
            qrLabel.Font = NECommonUtil.m_nunitoRegular12;
            titleText = Localization.OneTimePasscode;
            OKButtonText = Localization.Continue;
            emailLabel.Text = Localization.Email;
            appLabel.Text = Localization.App;
            smsLabel.Text = Localization.SMS;
            backupCodeLabel.Text = Localization.BackupCode;
            qrLabel.Text = Localization.QrTips;
            NECommonUtil.SetControlRoundRectRgn(qrCodePictureBox, 2);
            // Every method panel and the QR controls start hidden. UpdateOtp shows only those that
            // the server's need-OTP data turns on.
            emailPanel.Hide();
            appPanel.Hide();
            smsPanel.Hide();
            backupCodePanel.Hide();
            qrCodePictureBox.Hide();
            qrLabel.Hide();
            // The base form's callBackEvent is routed to callback_ccBtnEvent, which sends the
            // typed passcode.
            this.callBackEvent += new NEBasicPopupForm.CallBackBtnClickedDel(this.callback_ccBtnEvent);
            // Each instance adds the same three keys to the static m_msgCB, so this line depends
            // on any earlier instance having already run FormClosing.
            InitMessageCallBack();
            InitPictureBoxDic();
            tipLabel.Text = Localization.PasscodeTip;
            passcodeLabel.Text = Localization.Passcode;
        }

        /// <summary>
        /// Holds the default of a fresh vpnErrorData until ErrorCallBack stores a server error;
        /// callers read it after the form closes with Cancel.
        /// </summary>
        public String ErrorMessage { get { return m_error.defaultMessage; } }

        /// <summary>
        /// Empty by default. The Shown handler opens an error popup only when the caller has set a
        /// non-empty text through ShowErrorMessageWhenOpen.
        /// </summary>
        private String showErrorWhenOpen = string.Empty;
        public String ShowErrorMessageWhenOpen { get { return showErrorWhenOpen; } set { showErrorWhenOpen = value; } }

        /// <summary>
        /// The same singleton handles outgoing requests (method, bind, code) and incoming reply
        /// callbacks.
        /// </summary>
        MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
        /// <summary>
        /// Starts true, and SetCurrentOtp and SetCurrentOtpWithCacheMessage set it back to true, so
        /// the change that follows a load does not disable the form.
        /// </summary>
        bool m_load = true;

        /// <summary>
        /// Holds a default object until the first need-OTP reply. UpdateOtp changes it in place:
        /// "appnone" becomes "app" and one message text is replaced. UpdateQRCode overwrites
        /// appBoundMessage.
        /// </summary>
        ParseVpnMessage.vpnNeedOTP m_otp = new ParseVpnMessage.vpnNeedOTP();
        /// <summary>
        /// Free panel positions, consumed front to back by UpdateOtp. Only ResetRadioButtonLocation
        /// refills it.
        /// </summary>
        Queue<Point> m_location = new Queue<Point>();

        /// <summary>
        /// One method icon and its three background images. m_picDic and the "none" reset loop in
        /// UpdateOtp switch between these images.
        /// </summary>
        class PictureBoxArgs
        {
            public PictureBox pic;
            public Image normal;
            public Image hover;
            public Image select;
        }

        /// <summary>
        /// Replaced only by SetCurrentError. ErrorMessage reads its defaultMessage.
        /// </summary>
        ParseVpnMessage.vpnErrorData m_error = new ParseVpnMessage.vpnErrorData();

        /// <summary>
        /// Called once per instance from the constructor. A second call would throw, because
        /// Dictionary.Add rejects the keys that are already present.
        /// </summary>
        private void InitPictureBoxDic()
        {
            PictureBoxArgs email = new PictureBoxArgs();
            email.pic = emailPictureBox;
            email.normal = NetExtender.Properties.Resources.emailNormal;
            email.hover = NetExtender.Properties.Resources.emailHover;
            email.select = NetExtender.Properties.Resources.emailSelected;

            PictureBoxArgs app = new PictureBoxArgs();
            app.pic = appPictureBox;
            app.normal = NetExtender.Properties.Resources.appNormal;
            app.hover = NetExtender.Properties.Resources.appHover;
            app.select = NetExtender.Properties.Resources.appSelected;

            PictureBoxArgs sms = new PictureBoxArgs();
            sms.pic = smsPictureBox;
            sms.normal = NetExtender.Properties.Resources.smsNormal;
            sms.hover = NetExtender.Properties.Resources.smsHover;
            sms.select = NetExtender.Properties.Resources.smsSelected;

            PictureBoxArgs backupcode = new PictureBoxArgs();
            backupcode.pic = backupCodePictureBox;
            backupcode.normal = NetExtender.Properties.Resources.backupNormal;
            backupcode.hover = NetExtender.Properties.Resources.backupHover;
            backupcode.select = NetExtender.Properties.Resources.backupSelected;

            // The keys must match the defaultType values sent by the server and the strings passed
            // to GenerateOtpMethodMsg. "none" and "appnone" are deliberately not keys.
            m_picDic.Add("email", email);
            m_picDic.Add("app", app);
            m_picDic.Add("sms", sms);
            m_picDic.Add("backupcode", backupcode);
        }

        /// <summary>
        /// Each AddMessageCallBack gets the same method-group delegate that is stored in m_msgCB,
        /// and FormClosing passes that stored delegate back to RemoveMessageCallBack.
        /// </summary>
        private void InitMessageCallBack()
        {
            m_vpnMsgHandler.AddMessageCallBack(MessageResponseType.need_otp_vpn_response_type, this.OtpCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageResponseType.otp_bind_vpn_response_type, this.OtpBindCallBack);
            m_vpnMsgHandler.AddMessageCallBack(MessageResponseType.error_vpn_response_type, this.ErrorCallBack);

            // Kept in step with the three registrations above; any callback added there must also
            // go here or it is never removed.
            m_msgCB.Add(MessageResponseType.need_otp_vpn_response_type, this.OtpCallBack);
            m_msgCB.Add(MessageResponseType.otp_bind_vpn_response_type, this.OtpBindCallBack);
            m_msgCB.Add(MessageResponseType.error_vpn_response_type, this.ErrorCallBack);
        }

        /// <summary>
        /// Returns 1 in every case, whether the error was acted on or ignored.
        /// </summary>
        int ErrorCallBack(MessageData cbData)
        {
            // Only errors answering an OTP method change or a bind request close this form; other
            // error types are ignored here.
            if (cbData.m_type == MessageType.otpMethod || cbData.m_type == MessageType.otpBind)
            {
                // The error body is parsed only after the type check, so unrelated errors are
                // never parsed here.
                ParseVpnMessage.vpnErrorData errData = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnErrorData>(cbData);
                if (errData != null)
                {
                    // The error is stored before the close is posted, so a caller reading
                    // ErrorMessage after the dialog returns sees this error.
                    SetCurrentError(errData);
                    // BeginInvoke runs the close on the form's UI thread, whatever thread
                    // delivered the callback.
                    this.BeginInvoke(new MethodInvoker(HandleErrorMessage));
                }
            }
            return 1;
        }

        /// <summary>
        /// Does no UI work itself. SetCurrentOtp posts UpdateOtp, which re-enables the form and
        /// redraws the method row.
        /// </summary>
        int OtpCallBack(MessageData cbData)
        {
            ParseVpnMessage.vpnNeedOTP otp = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnNeedOTP>(cbData);
            if (otp != null)
            {
                SetCurrentOtp(otp);
            }

            return 1;
        }

        /// <summary>
        /// Answers the request sent by qrCodePictureBox_Click. The new binding URL goes to
        /// UpdateQRCode on the UI thread, and that call re-enables the form.
        /// </summary>
        int OtpBindCallBack(MessageData cbData)
        {
            ParseVpnMessage.vpnOTPBind otp = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnOTPBind>(cbData);
            if (otp != null)
            {
                this.BeginInvoke(new Action<String>(UpdateQRCode), otp.appBoundMessage);
            }

            return 1;
        }

        /// <summary>
        /// Sends the textbox content exactly as typed, including an empty string. Nothing here
        /// checks its length or format, and the form is not disabled by this method.
        /// </summary>
        public virtual void callback_ccBtnEvent(Object sender, EventArgs e)
        {
            m_vpnMsgHandler.GenerateOtpCodeMsg(passcodeTextbox.UserText).SendVpnMessage(3000);
        }

        internal void SetCurrentError(ParseVpnMessage.vpnErrorData err)
        {
            m_error = err;
        }

        /// <summary>
        /// Re-enabling first clears the pending indicator. Setting DialogResult to Cancel before
        /// Close makes a modal caller receive Cancel.
        /// </summary>
        private void HandleErrorMessage()
        {
            this.FormEnable(true);
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The stored URL also feeds MessageLabel_DoubleClick and any later UpdateOtp, so the
        /// copied secret and the redrawn code follow the refreshed binding.
        /// </summary>
        private void UpdateQRCode(String url)
        {
            this.FormEnable(true);
            m_otp.appBoundMessage = url;
            // Takes the text between the two markers, e.g. "...?secret=ABC&digits=6" gives "ABC".
            string sercetCode = GetTextCode(url, "secret=", "&digits=");

            string tips = "";
            if (NetExtenderUtil.GetNetLogonStatus()) tips = Localization.AppBindTipsPreLogon;
            else tips = Localization.AppBindTips;
            // The localized text holds literal backslash-n pairs. They must become real newlines
            // before the next Replace, or "\nREPLACE\n" never matches.
            tips = tips.Replace("\\n", "\n");

            // For example, the secret ABC becomes |ABC|. When the markers are missing, GetTextCode
            // returns "" and this yields "||".
            sercetCode = "|" + sercetCode + "|";
            // The secret replaces the placeholder together with its two newlines.
            MessageLabel.Text = tips.Replace("\nREPLACE\n", sercetCode);

            QRCoder.QRCodeGenerator qrGenerator = new QRCoder.QRCodeGenerator();
            // Level Q lets a QR reader recover roughly a quarter of damaged codewords.
            QRCoder.QRCodeData qrCodeData = qrGenerator.CreateQrCode(url, QRCoder.QRCodeGenerator.ECCLevel.Q);
            QRCoder.QRCode qrCode = new QRCoder.QRCode(qrCodeData);
            // 20 pixels per module; the picture box stretches the bitmap to its 150x150 size.
            Bitmap qrCodeImage = qrCode.GetGraphic(20);
            // Only the image and message change here. Label type and the visibility of the QR
            // controls stay as UpdateOtp last set them.
            qrCodePictureBox.Image = qrCodeImage;
        }

        /// <summary>
        /// Clears the row, so a method the server no longer offers disappears before UpdateOtp
        /// shows the current set.
        /// </summary>
        private void HidePanel()
        {
            emailPanel.Hide();
            appPanel.Hide();
            smsPanel.Hide();
            backupCodePanel.Hide();
        }

        /// <summary>
        /// Set only while defaultType arrives as "appnone". It makes UpdateOtp hide the passcode
        /// entry and the OK button.
        /// </summary>
        bool appNone = false;
        /// <summary>
        /// Re-enables the form and rebuilds it from m_otp. Shown panels take slots from m_location
        /// in the order email, app, sms, backup code. The queue holds four slots, and Dequeue
        /// throws if it is empty. ResetRadioButtonLocation at the end refills it for the next call.
        /// </summary>
        private void UpdateOtp()
        {
            this.FormEnable(true);
            HidePanel();
            // Reset on every rebuild, so a later reply with a normal type brings the passcode
            // entry back.
            appNone = false;

            // A flag counts only when it equals 1. Any other value leaves that panel hidden and
            // its slot unused.
            if (m_otp.email == 1)
            {
                emailPanel.Location = m_location.Dequeue();
                emailPanel.Show();
            }
            // For example, with email 0 and app, sms and backupcode 1, app goes to (194,121), sms
            // to (299,121) and backup code to (404-10,121) = (394,121).
            if (m_otp.app == 1)
            {
                appPanel.Location = m_location.Dequeue();
                appPanel.Show();
            }
            if (m_otp.sms == 1)
            {
                smsPanel.Location = m_location.Dequeue();
                smsPanel.Show();
            }
            if (m_otp.backupcode == 1)
            {
                Point location = m_location.Dequeue();
                // The backup code panel is 118 wide, not 82, so it starts 10 pixels further left.
                location.X -= 10;
                backupCodePanel.Location = location;
                backupCodePanel.Show();
            }

            // A known key highlights that method. Any other value except "appnone", including
            // "none", highlights backup code here. For "none", every icon is set back to normal
            // further down.
            if (m_picDic.ContainsKey(m_otp.defaultType) == true)
            {
                if (m_otp.defaultType != "none")
                {
                    m_picDic[m_otp.defaultType].pic.BackgroundImage = m_picDic[m_otp.defaultType].select;
                }
            }
            else if (m_otp.defaultType == "appnone")
            {
                appNone = true;
                // "appnone" is turned into "app" so the checks below and currentSelect treat it as
                // the app method. appNone remembers it, so the passcode entry and OK button can be
                // hidden.
                m_otp.defaultType = "app";
                m_picDic[m_otp.defaultType].pic.BackgroundImage = m_picDic[m_otp.defaultType].select;
            }
            else
            {
                m_picDic["backupcode"].pic.BackgroundImage = m_picDic["backupcode"].select;
            }

            // Hover handlers and ResetRadioButtonStatus compare against this value. After the
            // "appnone" rewrite it holds "app".
            currentSelect = m_otp.defaultType;

            // Only this exact server wording is replaced; any other message is shown unchanged.
            if (m_otp.defaultMessage == "Please get the code from your bind App. And enter the code below.")
            {
                m_otp.defaultMessage = "Get a verification code from the two-factor authentication app and verify your identity.";
            }
            MessageLabel.Text = m_otp.defaultMessage;

            // An unbound app gets the QR code and secret for setup, plus the passcode entry.
            if (m_otp.defaultType == "app" && m_otp.appBound == 0)
            {
                // Same steps as UpdateQRCode, but driven by the need-OTP reply's appBoundMessage
                // instead of a bind reply.
                string sercetCode = GetTextCode(m_otp.appBoundMessage, "secret=", "&digits=");
                sercetCode = "|" + sercetCode + "|";

                string tips = "";
                if (NetExtenderUtil.GetNetLogonStatus()) tips = Localization.AppBindTipsPreLogon;
                else tips = Localization.AppBindTips;
                tips = tips.Replace("\\n", "\n");

                MessageLabel.Text = tips.Replace("\nREPLACE\n", sercetCode);
                // OTP is set only in this branch. The other branch sets normal, so the label type
                // always matches whether the QR code is visible.
                MessageLabel.labelType = NEClientLabel.LabelType.OTP;


                QRCoder.QRCodeGenerator qrGenerator = new QRCoder.QRCodeGenerator();
                QRCoder.QRCodeData qrCodeData = qrGenerator.CreateQrCode(m_otp.appBoundMessage, QRCoder.QRCodeGenerator.ECCLevel.Q);
                QRCoder.QRCode qrCode = new QRCoder.QRCode(qrCodeData);
                Bitmap qrCodeImage = qrCode.GetGraphic(20);
                qrCodePictureBox.Image = qrCodeImage;
                qrCodePictureBox.Show();
                qrLabel.Show();
                // The OK button is shown here, and the code is typed into the passcode box after
                // the app is bound.
                HideOKButtonAndMoveCancel = false;
                passcodeLabel.Show();
                passcodeTextbox.Show();
            }
            else
            {
                MessageLabel.labelType = NEClientLabel.LabelType.normal;
                qrCodePictureBox.Hide();
                qrLabel.Hide();
                HideOKButtonAndMoveCancel = false;

                // For "none", the icons return to normal and the code entry is hidden, but the OK
                // button stays visible because HideOKButtonAndMoveCancel was just set to false.
                if (m_otp.defaultType == "none")
                {
                    foreach (KeyValuePair<string, PictureBoxArgs> pair in m_picDic)
                    {
                        pair.Value.pic.BackgroundImage = pair.Value.normal;
                    }
                    passcodeTextbox.Hide();
                    passcodeLabel.Hide();
                }
                else
                {
                    // For "appnone", the OK button is hidden and Cancel moves. For other methods,
                    // the passcode entry is shown.
                    if (appNone == false)
                    {
                        passcodeLabel.Show();
                        passcodeTextbox.Show();
                    }
                    else
                    {
                        HideOKButtonAndMoveCancel = true;
                        passcodeTextbox.Hide();
                        passcodeLabel.Hide();
                    }
                }
            }

            // Refills the four slots that the panel placement above used up.
            this.ResetRadioButtonLocation();
            // Forces the Paint handler to redraw, or drop, the textbox border now that its
            // visibility may have changed.
            this.Refresh();
        }

        /// <summary>
        /// Static and pure. Both UpdateOtp and UpdateQRCode use it with "secret=" and
        /// "&amp;digits=", and MessageLabel_DoubleClick uses it for the clipboard.
        /// </summary>
        private static String GetTextCode(string strSource, string strStart, string strEnd)
        {
            // Returns "" when either marker is missing. The end marker must also occur after the
            // start marker.
            if (strSource.Contains(strStart) && strSource.Contains(strEnd))
            {
                // For example, in "x?secret=ABC&digits=6" the start marker is at index 2 and is 7
                // long, so start is 9. The end marker is at 12, giving Substring(9, 3) = "ABC".
                int start = strSource.IndexOf(strStart, 0) + strStart.Length;
                // The search begins at start, so an end marker that appears before the start
                // marker is not matched.
                int end = strSource.IndexOf(strEnd, start);
                return strSource.Substring(start, end - start);
            }
            return "";
        }

        /// <summary>
        /// Every caller passes one of the four m_picDic keys, so m_picDic[select] always finds an
        /// entry.
        /// </summary>
        private void ResetRadioButtonStatus(string select)
        {
            // Clicking the method that is already selected sends nothing. Otherwise the form stays
            // disabled until UpdateOtp or an error reply arrives.
            if (currentSelect != select)
            {
                m_vpnMsgHandler.GenerateOtpMethodMsg(select).SendVpnMessage(3000);
                // The new icon is marked as selected at once, before the server replies. A later
                // UpdateOtp may change it again.
                m_picDic[select].pic.BackgroundImage = m_picDic[select].select;
                // "none" has no entry in m_picDic, so it has no icon to reset.
                if (currentSelect != "none" && currentSelect != "appnone")
                {
                    m_picDic[currentSelect].pic.BackgroundImage = m_picDic[currentSelect].normal;
                }
                currentSelect = select;
                this.Refresh();

                // Disabling comes after the request is sent and the icons are updated.
                // FormEnable(false) also turns on the pending indicator.
                this.FormEnable(false);
            }
        }

        /// <summary>
        /// Empty until the first UpdateOtp. The panels stay hidden until then, so WndProc cannot
        /// reach ResetRadioButtonStatus while this value is empty.
        /// </summary>
        string currentSelect = "";
        /// <summary>
        /// Filled once by InitPictureBoxDic with email, app, sms and backupcode.
        /// </summary>
        Dictionary<string, PictureBoxArgs> m_picDic = new Dictionary<string, PictureBoxArgs>();

        /// <summary>
        /// Called by the Resize handler and at the end of UpdateOtp. Clearing first keeps the queue
        /// at exactly four slots, however many were used.
        /// </summary>
        private void ResetRadioButtonLocation()
        {
            m_location.Clear();
            // Four slots, 105 pixels apart and 20 below tipLabel. With tipLabel at (194,63) and 38
            // high, this gives (194,121), (299,121), (404,121) and (509,121).
            Point location = new Point(tipLabel.Location.X, tipLabel.Location.Y + tipLabel.Height + 20);
            m_location.Enqueue(location);
            location.X += 105;
            m_location.Enqueue(location);
            location.X += 105;
            m_location.Enqueue(location);
            location.X += 105;
            m_location.Enqueue(location);
        }

        /// <summary>
        /// May run on the thread that delivered the callback. The fields are set there, and the
        /// control updates are posted with BeginInvoke.
        /// </summary>
        internal void SetCurrentOtp(ParseVpnMessage.vpnNeedOTP otp)
        {
            // Makes the next radioButtons_CheckedChanged skip disabling the form.
            m_load = true;
            m_otp = otp;
            // Static, so SetCurrentOtpWithCacheMessage can reuse the last server message on a
            // later instance.
            m_otpCachedMessage = otp.defaultMessage;
            this.BeginInvoke(new MethodInvoker(this.UpdateOtp));
        }

        /// <summary>
        /// Unlike SetCurrentOtp, this leaves the cache unchanged. otp and m_otp are the same
        /// object, so the message swap below is what UpdateOtp shows.
        /// </summary>
        internal void SetCurrentOtpWithCacheMessage(ParseVpnMessage.vpnNeedOTP otp)
        {
            m_load = true;
            m_otp = otp;
            // An empty cache keeps the message that came with otp.
            if (!string.IsNullOrEmpty(m_otpCachedMessage))
            {
                otp.defaultMessage = m_otpCachedMessage;
            }
            this.BeginInvoke(new MethodInvoker(this.UpdateOtp));
        }

        /// <summary>
        /// Positions depend on picBox, tipLabel and panel sizes from the designer. Changing any of
        /// those moves the message, the passcode row and the QR code.
        /// </summary>
        private void NEOneTimePasscodeForm_Resize(object sender, EventArgs e)
        {
            // With picBox at (39,63), 105 wide, tipLabel goes to (194,63). MessageLabel goes to y
            // = 63 + 38 + 91 + 30 = 222, below the method row. passcodeLabel goes 120 + 20 lower,
            // at 362.
            Point location = new Point(picBox.Location.X + picBox.Width + 30, picBox.Location.Y);
            location.X += 20;
            tipLabel.Location = location;
            location.X = tipLabel.Location.X;
            location.Y += tipLabel.Height + emailPanel.Height + 30;
            MessageLabel.Location = location;
            location.Y += MessageLabel.Height + 20;
            passcodeLabel.Location = location;
            // s_controlGrap sets the horizontal gap between the passcode label and its textbox.
            location.X += passcodeLabel.Width + NECommonUtil.s_controlGrap;
            passcodeTextbox.Location = location;

            // The QR code sits 15 pixels left of picBox, level with MessageLabel's top, and
            // qrLabel sits 10 pixels below it.
            location.X = picBox.Location.X - 15;
            location.Y = MessageLabel.Location.Y;
            qrCodePictureBox.Location = location;
            location.X = picBox.Location.X + 10;
            location.Y = MessageLabel.Location.Y + qrCodePictureBox.Height + 10;
            qrLabel.Location = location;
            // tipLabel may have moved, so the panel slots are recomputed from its new position.
            this.ResetRadioButtonLocation();
        }

        /// <summary>
        /// The passcode textbox is a direct child of the form, so its Location is already in form
        /// coordinates and the border can be drawn straight on the form's Graphics.
        /// </summary>
        private void NEOneTimePasscodeForm_Paint(object sender, PaintEventArgs e)
        {
            //draw the passcode textbox's border
            Graphics g = e.Graphics;

            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // Two pens, one per state. m_passcodeSelect chooses between them below.
            Pen normalBorderLine = new Pen(new System.Drawing.SolidBrush(NECommonUtil.s_controlNormalBorderColor), 1);
            Pen mouseOverBorderLine = new Pen(new System.Drawing.SolidBrush(NECommonUtil.s_controlSelectBorderColor), 1);
            Rectangle textboxRectangle = Rectangle.Empty;
            textboxRectangle.Location = this.passcodeTextbox.Location;
            textboxRectangle.Size = this.passcodeTextbox.Size;
            // The border is drawn on the form around the textbox. Enter and Leave call Refresh so
            // the colour follows focus.
            using (GraphicsPath gp = NECommonUtil.GetRoundedRectangle(textboxRectangle, 2, true, true, true, true))
            {
                // Hiding the textbox also hides its border, because nothing is drawn while it is
                // invisible.
                if (this.passcodeTextbox.Visible == true)
                {
                    if (m_passcodeSelect == false && normalBorderLine != null)
                        g.DrawPath(normalBorderLine, gp);
                    else if (m_passcodeSelect == true && mouseOverBorderLine != null)
                        g.DrawPath(mouseOverBorderLine, gp);
                }
            }
        }

        /// <summary>
        /// Set by the textbox's Enter handler and cleared by its Leave handler. The Paint handler
        /// reads it to choose the border colour.
        /// </summary>
        private bool m_passcodeSelect = false;

        private void passcodeTextbox_Enter(object sender, EventArgs e)
        {
            m_passcodeSelect = true;
            this.Refresh();
        }

        private void passcodeTextbox_Leave(object sender, EventArgs e)
        {
            m_passcodeSelect = false;
            this.Refresh();
        }

        /// <summary>
        /// Runs on every close, including the Cancel posted by HandleErrorMessage.
        /// </summary>
        private void NEOneTimePasscodeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removes exactly the delegates that were registered, so the handler stops calling
            // into this closed form. Clearing lets a later instance Add the same keys again.
            foreach (var kvp in m_msgCB)
            {
                m_vpnMsgHandler.RemoveMessageCallBack(kvp.Key, kvp.Value);
            }
            m_msgCB.Clear();

            MainForm.HideTransparentBox(false);
        }

        /// <summary>
        /// m_load is cleared after every call, so only one change per load is skipped.
        /// </summary>
        private void radioButtons_CheckedChanged(object sender, EventArgs e)
        {
            // The first change after a load is ignored; later changes disable the form.
            if (m_load == false)
            {
                FormEnable(false);
            }
            m_load = false;
        }

        /// <summary>
        /// Covers every control UpdateOtp can show, including hidden ones, so a control shown later
        /// inherits the current enabled state.
        /// </summary>
        private void FormEnable(bool enable)
        {
            this.picBox.Enabled = enable;
            this.tipLabel.Enabled = enable;
            this.emailPanel.Enabled = enable;
            this.emailLabel.Enabled = enable;
            this.emailPictureBox.Enabled = enable;
            this.appPanel.Enabled = enable;
            this.appLabel.Enabled = enable;
            this.appPictureBox.Enabled = enable;
            this.smsPanel.Enabled = enable;
            this.smsLabel.Enabled = enable;
            this.smsPictureBox.Enabled = enable;
            this.backupCodePanel.Enabled = enable;
            this.backupCodeLabel.Enabled = enable;
            this.backupCodePictureBox.Enabled = enable;
            this.MessageLabel.Enabled = enable;
            this.qrCodePictureBox.Enabled = enable;
            this.qrLabel.Enabled = enable;
            this.passcodeLabel.Enabled = enable;
            this.passcodeTextbox.Enabled = enable;
            // The pending indicator shows exactly while the controls are disabled.
            this.ShowPending = !enable;
            // The base form handles its own controls, such as its buttons.
            this.BasicFormEnable(enable);
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // A click on a child control does not reach the form as WM_LBUTTONDOWN. Windows
            // reports it to the parent as WM_PARENTNOTIFY, so both messages are checked. A hidden
            // panel is never hit-tested.
            if (m.Msg == WM_LBUTTONDOWN ||
                (m.Msg == WM_PARENTNOTIFY && (int)m.WParam == WM_LBUTTONDOWN))
            {
                // Cursor.Position is in screen coordinates, and PointToClient converts it into
                // each panel's own coordinates. The checks run in a fixed order, app, email, sms,
                // backup code, and the first hit wins.
                if (appPanel.Visible == true && appPanel.ClientRectangle.Contains(appPanel.PointToClient(Cursor.Position)) == true)
                {
                    ResetRadioButtonStatus("app");
                }
                else if (emailPanel.Visible == true && emailPanel.ClientRectangle.Contains(emailPanel.PointToClient(Cursor.Position)) == true)
                {
                    ResetRadioButtonStatus("email");
                }
                else if (smsPanel.Visible == true && smsPanel.ClientRectangle.Contains(smsPanel.PointToClient(Cursor.Position)) == true)
                {
                    ResetRadioButtonStatus("sms");
                }
                else if (backupCodePanel.Visible == true && backupCodePanel.ClientRectangle.Contains(backupCodePanel.PointToClient(Cursor.Position)) == true)
                {
                    ResetRadioButtonStatus("backupcode");
                }
            }

            // The base handler runs for every message, so clicks still reach the controls after
            // the method switch.
            base.WndProc(ref m);
        }

        /// <summary>
        /// The hover handlers keep the selected image on the current method, so hovering never
        /// hides the selection.
        /// </summary>
        private void appPanel_MouseEnter(object sender, EventArgs e)
        {
            if (currentSelect == "app")
            {
                // These images are the same resources stored for app in m_picDic. A change to the
                // icon set has to be made in both places.
                appPictureBox.BackgroundImage = NetExtender.Properties.Resources.appSelected;
            }
            else
            {
                appPictureBox.BackgroundImage = NetExtender.Properties.Resources.appHover;
            }
        }

        private void appPanel_MouseLeave(object sender, EventArgs e)
        {
            if (currentSelect == "app")
            {
                appPictureBox.BackgroundImage = NetExtender.Properties.Resources.appSelected;
            }
            else
            {
                appPictureBox.BackgroundImage = NetExtender.Properties.Resources.appNormal;
            }
        }

        /// <summary>
        /// Wired to the backup code label and picture box. The backup code panel itself has no
        /// hover handlers.
        /// </summary>
        private void backupCodePictureBox_MouseEnter(object sender, EventArgs e)
        {
            if (currentSelect == "backupcode")
            {
                backupCodePictureBox.BackgroundImage = NetExtender.Properties.Resources.backupSelected;
            }
            else
            {
                backupCodePictureBox.BackgroundImage = NetExtender.Properties.Resources.backupHover;
            }
        }

        private void backupCodePictureBox_MouseLeave(object sender, EventArgs e)
        {
            if (currentSelect == "backupcode")
            {
                backupCodePictureBox.BackgroundImage = NetExtender.Properties.Resources.backupSelected;
            }
            else
            {
                backupCodePictureBox.BackgroundImage = NetExtender.Properties.Resources.backupNormal;
            }
        }

        private void smsPanel_MouseEnter(object sender, EventArgs e)
        {
            if (currentSelect == "sms")
            {
                smsPictureBox.BackgroundImage = NetExtender.Properties.Resources.smsSelected;
            }
            else
            {
                smsPictureBox.BackgroundImage = NetExtender.Properties.Resources.smsHover;
            }
        }

        private void smsPanel_MouseLeave(object sender, EventArgs e)
        {
            if (currentSelect == "sms")
            {
                smsPictureBox.BackgroundImage = NetExtender.Properties.Resources.smsSelected;
            }
            else
            {
                smsPictureBox.BackgroundImage = NetExtender.Properties.Resources.smsNormal;
            }
        }

        private void emailPanel_MouseEnter(object sender, EventArgs e)
        {
            if (currentSelect == "email")
            {
                emailPictureBox.BackgroundImage = NetExtender.Properties.Resources.emailSelected;
            }
            else
            {
                emailPictureBox.BackgroundImage = NetExtender.Properties.Resources.emailHover;
            }
        }

        private void emailPanel_MouseLeave(object sender, EventArgs e)
        {
            if (currentSelect == "email")
            {
                emailPictureBox.BackgroundImage = NetExtender.Properties.Resources.emailSelected;
            }
            else
            {
                emailPictureBox.BackgroundImage = NetExtender.Properties.Resources.emailNormal;
            }
        }

        /// <summary>
        /// Sends a bind request even while the current code is still shown.
        /// </summary>
        private void qrCodePictureBox_Click(object sender, EventArgs e)
        {
            // Asks for a new binding; OtpBindCallBack redraws the code and re-enables the form.
            m_vpnMsgHandler.GenerateOtpBindMsg().SendVpnMessage(3000);
            // If the server answers with an otpBind error instead, ErrorCallBack closes the form
            // with Cancel.
            FormEnable(false);
        }

        /// <summary>
        /// Only Return triggers a submit. Other keys are left to the textbox.
        /// </summary>
        private void passcodeTextbox_ccKeyUpEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Return submits exactly as the OK button does.
                OKButton_ccBtnEvent(sender, new EventArgs());
            }
        }

        /// <summary>
        /// Runs once, when the form is first displayed, after the constructor and any layout.
        /// </summary>
        private void NEOneTimePasscodeForm_Shown(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(showErrorWhenOpen) == false)
            {
                // The popup is shown without a modal loop, so this form stays usable behind it.
                NEErrorPopupForm popUpErrorWindow = new NEErrorPopupForm();
                Point location = MainForm.GetMainFormPosition();
                // Places the error popup 20 right and 66 down from the main form's position.
                location.X += 20;
                location.Y += 66;
                popUpErrorWindow.Location = location;
                popUpErrorWindow.SetMessage(showErrorWhenOpen, NEFloatingMsg.FloatingType.Error);
                popUpErrorWindow.Show();
            }
        }

        private void MessageLabel_DoubleClick(object sender, EventArgs e)
        {
            // The secret is copied only for an unbound app and only while GetNetLogonStatus is
            // false.
            if (m_otp.defaultType == "app" && m_otp.appBound == 0 && !NetExtenderUtil.GetNetLogonStatus())
            {
                try
                {
                    // Clipboard.SetText throws on an empty secret or a busy clipboard. Either way
                    // the failure is logged and nothing is copied.
                    Clipboard.SetText(GetTextCode(m_otp.appBoundMessage, "secret=", "&digits="));
                }
                catch (Exception excp)
                {
                    // The exception text goes to the trace log, and the user sees no message.
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEMain,
                            String.Format("Can not copy to clipboard:{0}", excp.ToString()));
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when it was created. base.Dispose runs in both
            // cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.MessageLabel = new NetExtender.NEBasicControl.NEClientLabel();
            this.passcodeLabel = new System.Windows.Forms.Label();
            this.passcodeTextbox = new NetExtender.NEClientTextbox();
            this.tipLabel = new System.Windows.Forms.Label();
            this.picBox = new System.Windows.Forms.PictureBox();
            this.emailPanel = new System.Windows.Forms.Panel();
            this.emailLabel = new System.Windows.Forms.Label();
            this.emailPictureBox = new System.Windows.Forms.PictureBox();
            this.appPanel = new System.Windows.Forms.Panel();
            this.appLabel = new System.Windows.Forms.Label();
            this.appPictureBox = new System.Windows.Forms.PictureBox();
            this.smsPanel = new System.Windows.Forms.Panel();
            this.smsLabel = new System.Windows.Forms.Label();
            this.smsPictureBox = new System.Windows.Forms.PictureBox();
            this.backupCodePanel = new System.Windows.Forms.Panel();
            this.backupCodeLabel = new System.Windows.Forms.Label();
            this.backupCodePictureBox = new System.Windows.Forms.PictureBox();
            this.qrCodePictureBox = new System.Windows.Forms.PictureBox();
            this.qrLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).BeginInit();
            this.emailPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emailPictureBox)).BeginInit();
            this.appPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.appPictureBox)).BeginInit();
            this.smsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.smsPictureBox)).BeginInit();
            this.backupCodePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.backupCodePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.qrCodePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // MessageLabel
            // 
            this.MessageLabel.BackColor = System.Drawing.Color.Transparent;
            this.MessageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MessageLabel.ForeColor = System.Drawing.Color.White;
            this.MessageLabel.labelType = NetExtender.NEBasicControl.NEClientLabel.LabelType.normal;
            this.MessageLabel.Location = new System.Drawing.Point(132, 206);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(376, 120);
            this.MessageLabel.TabIndex = 15;
            this.MessageLabel.Text = "MessageLabel";
            this.MessageLabel.DoubleClick += new System.EventHandler(this.MessageLabel_DoubleClick);
            // 
            // passcodeLabel
            // 
            this.passcodeLabel.BackColor = System.Drawing.Color.Transparent;
            this.passcodeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.passcodeLabel.ForeColor = System.Drawing.Color.White;
            this.passcodeLabel.Location = new System.Drawing.Point(135, 266);
            this.passcodeLabel.Name = "passcodeLabel";
            this.passcodeLabel.Size = new System.Drawing.Size(70, 19);
            this.passcodeLabel.TabIndex = 16;
            this.passcodeLabel.Text = "Passcode";
            this.passcodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // passcodeTextbox
            // 
            this.passcodeTextbox.BackColor = System.Drawing.Color.Transparent;
            this.passcodeTextbox.Location = new System.Drawing.Point(243, 269);
            this.passcodeTextbox.Name = "passcodeTextbox";
            this.passcodeTextbox.Size = new System.Drawing.Size(190, 22);
            this.passcodeTextbox.TabIndex = 5;
            this.passcodeTextbox.UserText = "";
            this.passcodeTextbox.ccKeyUpEvent += new NetExtender.NEClientTextbox.ccKeyUpDel(this.passcodeTextbox_ccKeyUpEvent);
            this.passcodeTextbox.Enter += new System.EventHandler(this.passcodeTextbox_Enter);
            this.passcodeTextbox.Leave += new System.EventHandler(this.passcodeTextbox_Leave);
            // 
            // tipLabel
            // 
            this.tipLabel.BackColor = System.Drawing.Color.Transparent;
            this.tipLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tipLabel.ForeColor = System.Drawing.Color.White;
            this.tipLabel.Location = new System.Drawing.Point(142, 63);
            this.tipLabel.Name = "tipLabel";
            this.tipLabel.Size = new System.Drawing.Size(400, 38);
            this.tipLabel.TabIndex = 17;
            this.tipLabel.Text = " Please choose one of the following ways to complete  authentication";
            // 
            // picBox
            // 
            this.picBox.BackColor = System.Drawing.Color.Transparent;
            this.picBox.BackgroundImage = global::NetExtender.Properties.Resources.passcodeLogo;
            this.picBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picBox.Location = new System.Drawing.Point(39, 63);
            this.picBox.Name = "picBox";
            this.picBox.Size = new System.Drawing.Size(105, 105);
            this.picBox.TabIndex = 18;
            this.picBox.TabStop = false;
            // 
            // emailPanel
            // 
            this.emailPanel.BackColor = System.Drawing.Color.Transparent;
            this.emailPanel.Controls.Add(this.emailLabel);
            this.emailPanel.Controls.Add(this.emailPictureBox);
            this.emailPanel.Location = new System.Drawing.Point(139, 109);
            this.emailPanel.Name = "emailPanel";
            this.emailPanel.Size = new System.Drawing.Size(82, 91);
            this.emailPanel.TabIndex = 19;
            this.emailPanel.MouseEnter += new System.EventHandler(this.emailPanel_MouseEnter);
            this.emailPanel.MouseLeave += new System.EventHandler(this.emailPanel_MouseLeave);
            // 
            // emailLabel
            // 
            this.emailLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.emailLabel.ForeColor = System.Drawing.Color.White;
            this.emailLabel.Location = new System.Drawing.Point(1, 67);
            this.emailLabel.Name = "emailLabel";
            this.emailLabel.Size = new System.Drawing.Size(80, 23);
            this.emailLabel.TabIndex = 1;
            this.emailLabel.Text = "EMAIL";
            this.emailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.emailLabel.MouseEnter += new System.EventHandler(this.emailPanel_MouseEnter);
            this.emailLabel.MouseLeave += new System.EventHandler(this.emailPanel_MouseLeave);
            // 
            // emailPictureBox
            // 
            this.emailPictureBox.BackgroundImage = global::NetExtender.Properties.Resources.emailNormal;
            this.emailPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.emailPictureBox.ImageLocation = "";
            this.emailPictureBox.Location = new System.Drawing.Point(11, 1);
            this.emailPictureBox.Name = "emailPictureBox";
            this.emailPictureBox.Size = new System.Drawing.Size(60, 60);
            this.emailPictureBox.TabIndex = 0;
            this.emailPictureBox.TabStop = false;
            this.emailPictureBox.MouseEnter += new System.EventHandler(this.emailPanel_MouseEnter);
            this.emailPictureBox.MouseLeave += new System.EventHandler(this.emailPanel_MouseLeave);
            // 
            // appPanel
            // 
            this.appPanel.BackColor = System.Drawing.Color.Transparent;
            this.appPanel.Controls.Add(this.appLabel);
            this.appPanel.Controls.Add(this.appPictureBox);
            this.appPanel.Location = new System.Drawing.Point(221, 108);
            this.appPanel.Name = "appPanel";
            this.appPanel.Size = new System.Drawing.Size(82, 91);
            this.appPanel.TabIndex = 20;
            this.appPanel.MouseEnter += new System.EventHandler(this.appPanel_MouseEnter);
            this.appPanel.MouseLeave += new System.EventHandler(this.appPanel_MouseLeave);
            // 
            // appLabel
            // 
            this.appLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.appLabel.ForeColor = System.Drawing.Color.White;
            this.appLabel.Location = new System.Drawing.Point(1, 67);
            this.appLabel.Name = "appLabel";
            this.appLabel.Size = new System.Drawing.Size(80, 23);
            this.appLabel.TabIndex = 2;
            this.appLabel.Text = "APP";
            this.appLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.appLabel.MouseEnter += new System.EventHandler(this.appPanel_MouseEnter);
            this.appLabel.MouseLeave += new System.EventHandler(this.appPanel_MouseLeave);
            // 
            // appPictureBox
            // 
            this.appPictureBox.BackgroundImage = global::NetExtender.Properties.Resources.appNormal;
            this.appPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.appPictureBox.ImageLocation = "";
            this.appPictureBox.Location = new System.Drawing.Point(11, 1);
            this.appPictureBox.Name = "appPictureBox";
            this.appPictureBox.Size = new System.Drawing.Size(60, 60);
            this.appPictureBox.TabIndex = 0;
            this.appPictureBox.TabStop = false;
            this.appPictureBox.MouseEnter += new System.EventHandler(this.appPanel_MouseEnter);
            this.appPictureBox.MouseLeave += new System.EventHandler(this.appPanel_MouseLeave);
            // 
            // smsPanel
            // 
            this.smsPanel.BackColor = System.Drawing.Color.Transparent;
            this.smsPanel.Controls.Add(this.smsLabel);
            this.smsPanel.Controls.Add(this.smsPictureBox);
            this.smsPanel.Location = new System.Drawing.Point(296, 107);
            this.smsPanel.Name = "smsPanel";
            this.smsPanel.Size = new System.Drawing.Size(82, 91);
            this.smsPanel.TabIndex = 20;
            this.smsPanel.MouseEnter += new System.EventHandler(this.smsPanel_MouseEnter);
            this.smsPanel.MouseLeave += new System.EventHandler(this.smsPanel_MouseLeave);
            // 
            // smsLabel
            // 
            this.smsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.smsLabel.ForeColor = System.Drawing.Color.White;
            this.smsLabel.Location = new System.Drawing.Point(1, 67);
            this.smsLabel.Name = "smsLabel";
            this.smsLabel.Size = new System.Drawing.Size(80, 23);
            this.smsLabel.TabIndex = 3;
            this.smsLabel.Text = "SMS";
            this.smsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // smsPictureBox
            // 
            this.smsPictureBox.BackgroundImage = global::NetExtender.Properties.Resources.smsNormal;
            this.smsPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.smsPictureBox.ImageLocation = "";
            this.smsPictureBox.Location = new System.Drawing.Point(11, 1);
            this.smsPictureBox.Name = "smsPictureBox";
            this.smsPictureBox.Size = new System.Drawing.Size(60, 60);
            this.smsPictureBox.TabIndex = 0;
            this.smsPictureBox.TabStop = false;
            this.smsPictureBox.MouseEnter += new System.EventHandler(this.smsPanel_MouseEnter);
            this.smsPictureBox.MouseLeave += new System.EventHandler(this.smsPanel_MouseLeave);
            // 
            // backupCodePanel
            // 
            this.backupCodePanel.BackColor = System.Drawing.Color.Transparent;
            this.backupCodePanel.Controls.Add(this.backupCodeLabel);
            this.backupCodePanel.Controls.Add(this.backupCodePictureBox);
            this.backupCodePanel.Location = new System.Drawing.Point(373, 107);
            this.backupCodePanel.Name = "backupCodePanel";
            this.backupCodePanel.Size = new System.Drawing.Size(118, 91);
            this.backupCodePanel.TabIndex = 20;
            // 
            // backupCodeLabel
            // 
            this.backupCodeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.backupCodeLabel.ForeColor = System.Drawing.Color.White;
            this.backupCodeLabel.Location = new System.Drawing.Point(1, 67);
            this.backupCodeLabel.Name = "backupCodeLabel";
            this.backupCodeLabel.Size = new System.Drawing.Size(114, 23);
            this.backupCodeLabel.TabIndex = 4;
            this.backupCodeLabel.Text = "BACKUP CODE";
            this.backupCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.backupCodeLabel.MouseEnter += new System.EventHandler(this.backupCodePictureBox_MouseEnter);
            this.backupCodeLabel.MouseLeave += new System.EventHandler(this.backupCodePictureBox_MouseLeave);
            // 
            // backupCodePictureBox
            // 
            this.backupCodePictureBox.BackgroundImage = global::NetExtender.Properties.Resources.backupNormal;
            this.backupCodePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.backupCodePictureBox.ImageLocation = "";
            this.backupCodePictureBox.Location = new System.Drawing.Point(29, 1);
            this.backupCodePictureBox.Name = "backupCodePictureBox";
            this.backupCodePictureBox.Size = new System.Drawing.Size(60, 60);
            this.backupCodePictureBox.TabIndex = 0;
            this.backupCodePictureBox.TabStop = false;
            this.backupCodePictureBox.MouseEnter += new System.EventHandler(this.backupCodePictureBox_MouseEnter);
            this.backupCodePictureBox.MouseLeave += new System.EventHandler(this.backupCodePictureBox_MouseLeave);
            // 
            // qrCodePictureBox
            // 
            this.qrCodePictureBox.BackColor = System.Drawing.Color.Transparent;
            this.qrCodePictureBox.Location = new System.Drawing.Point(15, 239);
            this.qrCodePictureBox.Name = "qrCodePictureBox";
            this.qrCodePictureBox.Size = new System.Drawing.Size(150, 150);
            this.qrCodePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.qrCodePictureBox.TabIndex = 21;
            this.qrCodePictureBox.TabStop = false;
            this.qrCodePictureBox.Click += new System.EventHandler(this.qrCodePictureBox_Click);
            // 
            // qrLabel
            // 
            this.qrLabel.BackColor = System.Drawing.Color.Transparent;
            this.qrLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.qrLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(184)))), ((int)(((byte)(184)))));
            this.qrLabel.Location = new System.Drawing.Point(27, 392);
            this.qrLabel.Name = "qrLabel";
            this.qrLabel.Size = new System.Drawing.Size(107, 55);
            this.qrLabel.TabIndex = 22;
            this.qrLabel.Text = " Click the QR code to refresh";
            this.qrLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // NEOneTimePasscodeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(610, 461);
            this.Controls.Add(this.qrLabel);
            this.Controls.Add(this.qrCodePictureBox);
            this.Controls.Add(this.backupCodePanel);
            this.Controls.Add(this.smsPanel);
            this.Controls.Add(this.appPanel);
            this.Controls.Add(this.emailPanel);
            this.Controls.Add(this.picBox);
            this.Controls.Add(this.tipLabel);
            this.Controls.Add(this.passcodeTextbox);
            this.Controls.Add(this.passcodeLabel);
            this.Controls.Add(this.MessageLabel);
            this.Name = "NEOneTimePasscodeForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NEOneTimePasscodeForm_FormClosing);
            this.Shown += new System.EventHandler(this.NEOneTimePasscodeForm_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.NEOneTimePasscodeForm_Paint);
            this.Resize += new System.EventHandler(this.NEOneTimePasscodeForm_Resize);
            this.Controls.SetChildIndex(this.MessageLabel, 0);
            this.Controls.SetChildIndex(this.passcodeLabel, 0);
            this.Controls.SetChildIndex(this.passcodeTextbox, 0);
            this.Controls.SetChildIndex(this.tipLabel, 0);
            this.Controls.SetChildIndex(this.picBox, 0);
            this.Controls.SetChildIndex(this.emailPanel, 0);
            this.Controls.SetChildIndex(this.appPanel, 0);
            this.Controls.SetChildIndex(this.smsPanel, 0);
            this.Controls.SetChildIndex(this.backupCodePanel, 0);
            this.Controls.SetChildIndex(this.qrCodePictureBox, 0);
            this.Controls.SetChildIndex(this.qrLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).EndInit();
            this.emailPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emailPictureBox)).EndInit();
            this.appPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.appPictureBox)).EndInit();
            this.smsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.smsPictureBox)).EndInit();
            this.backupCodePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.backupCodePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.qrCodePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// These designer controls are referenced by name in UpdateOtp, FormEnable, WndProc and the
        /// Resize handler. A new control that must be disabled while a request is pending also
        /// needs a line in FormEnable.
        /// </summary>
        private NetExtender.NEBasicControl.NEClientLabel MessageLabel;
        private System.Windows.Forms.Label passcodeLabel;
        private NetExtender.NEClientTextbox passcodeTextbox;
        private System.Windows.Forms.Label tipLabel;
        private System.Windows.Forms.PictureBox picBox;
        private System.Windows.Forms.Panel emailPanel;
        private System.Windows.Forms.Label emailLabel;
        private System.Windows.Forms.PictureBox emailPictureBox;
        private System.Windows.Forms.Panel appPanel;
        private System.Windows.Forms.Label appLabel;
        private System.Windows.Forms.PictureBox appPictureBox;
        private System.Windows.Forms.Panel smsPanel;
        private System.Windows.Forms.Label smsLabel;
        private System.Windows.Forms.PictureBox smsPictureBox;
        private System.Windows.Forms.Panel backupCodePanel;
        private System.Windows.Forms.Label backupCodeLabel;
        private System.Windows.Forms.PictureBox backupCodePictureBox;
        private System.Windows.Forms.PictureBox qrCodePictureBox;
        private System.Windows.Forms.Label qrLabel;
    }



}
