/*
 * Tests that drive the client's window the way a user does and play the VPN service in reply. Each
 * test builds a ClientWindow in a using block with zero, one or more profiles, then runs a script
 * inside client.Run. The script has a fixed shape: a UI step (client.Ui, waited, or client.Post,
 * queued unwaited); reading the request that step must produce with client.Service.Next(action);
 * sending a status and data back with Reply; answering any dialog with client.Answer; and polling
 * the page with client.Until. The Rule_ tests at the end call the message parser and request
 * builders directly, with no window. The Collection attribute puts these tests in one xUnit
 * collection, so they never run in parallel with each other.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NetExtender.PopupForms;
using NetExtender.Properties;
using Xunit;
using static NetExtender.MessageCallBackData;
using static NetExtender.ParseVpnMessage;
using static NetExtender.Tests.ClientWindow;
using static NetExtender.Tests.HostJobsTests;
using static NetExtender.Tests.PlayedService;

namespace NetExtender.Tests
{
    /// <summary>
    /// The jobs that go through the VPN service, driven in the client's window as a user does:
    /// what each page or prompt sends, and what it shows of the service's replies. The tests play
    /// the service on its pipes.
    /// </summary>
    [Collection("VpnPipe")]
    public class ServiceJobsTests
    {
        /// <summary>
        /// Looks the login page up again on each call instead of caching it, so every lambda below
        /// reads the page the window holds at that moment.
        /// </summary>
        private static NELogin Login(ClientWindow client) => client.Page<NELogin>();

        /// <summary>
        /// Reply data that carries only its kind, for replies that have no other content, such as
        /// addProfile or connectAgain.
        /// </summary>
        private static JObject Typed(string type) => new JObject { ["type"] = type };

        /// <summary>
        /// Builds reply data with one "domains" entry per name, each with id 1, type "local" and
        /// portal "p". For example, Domains("LocalDomain", "OTPDomain") gives a two-entry array.
        /// Callers copy it into a new JObject and then add "type", so each reply gets its own
        /// object.
        /// </summary>
        private static JObject Domains(params string[] names) =>
            new JObject { ["domains"] = new JArray(names.Select(n => new JObject { ["domainId"] = 1, ["domainName"] = n, ["domainType"] = "local", ["portalName"] = "p" })) };

        /// <summary>
        /// Reads the credential stored under a profile id and joins it as "user:password". Both
        /// parts start as null, and concatenating two nulls around ":" yields ":", so ":" is what
        /// the tests expect when nothing is stored under that id.
        /// </summary>
        private static string CredentialOf(string id)
        {
            string user = null, password = null;
            NECommonUtil.GetCredential(id, ref user, ref password);
            return user + ":" + password;
        }

        [Fact]
        public void PickingAnotherProfileMakesItTheDefault()
        {
            // The "Home" profile is the second in the list and is built with an extra 0 argument;
            // the test later sets isDefault on both profiles itself.
            JObject second = NewProfile("Home", "LocalDomain", "local", 0);
            using (ClientWindow client = new ClientWindow(NewProfile("Office", "LocalDomain", "local"), second))
            {
                client.Run(() =>
                {
                    // The profile list is opened first, so the ListBox the next line selects from
                    // is filled.
                    client.Ui(() => Press(Find<PictureBox>(Login(client), "DropButton")));
                    // Index 1 is "Home"; selecting it must send setDefaultProfile carrying Home's
                    // id.
                    client.Ui(() => Find<ListBox>(Login(client), "ProfileList").SelectedIndex = 1);
                    Assert.Equal((string)second["id"], (string)client.Service.Next("setDefaultProfile")["id"]);
                    // The client learns the new default only from the service's reply, so the
                    // played list flips the flags before it is sent: Home becomes 1 and Office
                    // becomes 0.
                    second["isDefault"] = 1;
                    client.Profile["isDefault"] = 0;
                    Reply("IDLE", new JObject { ["type"] = "setDefaultProfile", ["profiles"] = new JArray(client.Profile, second) });
                    // The null-conditional operator keeps the poll from throwing while no default
                    // profile is known yet.
                    client.Until(() => Login(client).GetDefaultProfile()?.name == "Home");
                    Assert.Equal("Home", client.Ui(() => Login(client).GetConnectLabelName()));
                });
            }
        }

        [Fact]
        public void AddConnectionSendsTheNewProfileAndKeepsItsCredentials()
        {
            // Passing null starts the window with no profiles at all.
            using (ClientWindow client = new ClientWindow(null))
            {
                client.Run(() =>
                {
                    // The empty list, opened once: the first profile added then shows.
                    client.Ui(() => Press(Find<PictureBox>(Login(client), "DropButton")));
                    // Queued unwaited, so the test can go on to answer the add form that the click
                    // opens.
                    client.Post(() => Press(Find<PictureBox>(Login(client), "AddButton")));
                    client.Answer<NEAddConnectionForm>(form =>
                    {
                        Find<NEClientTextbox>(form, "nameTextbox").UserText = "Lab";
                        Find<NEClientTextbox>(form, "serverTextbox").UserText = "127.0.0.1:4433";
                        // The add button first asks the service for a new profile and only
                        // afterwards collects the login; the user fields stay disabled until the
                        // reply arrives.
                        Click(Find<NEClientButton>(form, "addButton"));
                    });
                    JObject asked = client.Service.Next("newProfile");
                    Assert.Equal("Lab", (string)asked["profile"]["name"]);
                    JObject created = NewProfile("Lab", "", "");
                    // The reply carries the profile the service created, with its id, plus two
                    // domains. The add form enables its login fields once this reply arrives.
                    Reply("IDLE", new JObject(Domains("LocalDomain", "OTPDomain")) { ["type"] = "newProfile", ["profile"] = created });
                    // Single throws unless exactly one add form is open, so a second copy of the
                    // form would fail the test here.
                    client.Until(() => Find<NEClientTextbox>(Application.OpenForms.OfType<NEAddConnectionForm>().Single(), "userNameTextbox").Enabled);
                    client.Answer<NEAddConnectionForm>(form =>
                    {
                        Find<NEClientTextbox>(form, "userNameTextbox").UserText = "alice";
                        Find<NEClientTextbox>(form, "passwordTextbox").UserText = "secret";
                        Find<NEClientCombobox>(form, "domainCombobox").UserText = "OTPDomain";
                        Ok(form);
                    });
                    JObject added = (JObject)client.Service.Next("addProfile")["profile"];
                    // The addProfile request must carry the id the service assigned in its
                    // newProfile reply, together with the name and host typed earlier and the
                    // domain chosen afterwards.
                    Assert.Equal(new[] { (string)created["id"], "Lab", "127.0.0.1:4433", "OTPDomain" }, new[] { (string)added["id"], (string)added["name"], (string)added["hostname"], (string)added["domain"] });
                    Reply("IDLE", Typed("addProfile"));
                    // The test marks the created profile as the default before listing it, so the
                    // connect label can switch to "Lab".
                    created["isDefault"] = 1;
                    client.ListProfiles(created);
                    // The typed login is checked in the local credential store, under the id the
                    // service gave the profile.
                    Assert.Equal("alice:secret", CredentialOf((string)created["id"]));
                    client.Until(() => Login(client).GetConnectLabelName() == "Lab");
                });
            }
        }

        [Fact]
        public void ConnectAsksForTheCredentialsSendsThemAndShowsConnected()
        {
            using (ClientWindow client = new ClientWindow())
            {
                // Removing the stored login makes the first connect request go out with no
                // password, which is what forces the prompt below.
                NECommonUtil.RemoveCredential((string)client.Profile["id"]);
                client.Run(() =>
                {
                    // The null-coalescing operator applies to the cast result, so a missing
                    // password and an empty one both pass.
                    Assert.Equal("", (string)client.StartConnect()["password"] ?? "");
                    client.Until(() => client.Status() == Localization.Authenticating);
                    // needMoreData with a domain list is what makes the client open the password
                    // form.
                    Reply("AUTHENTICATING", new JObject(Domains("LocalDomain")) { ["type"] = "needMoreData" });
                    client.Answer<NEPasswordForm>(form =>
                    {
                        form.Username = "alice";
                        form.Password = "secret";
                        Ok(form);
                    });
                    JObject connect = client.Service.Next("connect");
                    // The connect sent after the prompt carries the typed login, the only offered
                    // domain, and isAgain "1".
                    Assert.Equal(new[] { "alice", "secret", "LocalDomain", "1" }, new[] { (string)connect["username"], (string)connect["password"], (string)connect["domain"], (string)connect["isAgain"] });
                    client.Connected();
                    // Once connected, the same button reads Disconnect.
                    Assert.Equal(Localization.Disconnect, client.Ui(() => Find<NEClientButton>(Login(client), "ConnectButton").buttonText));
                    // The login typed in the prompt ends up stored under the profile's id.
                    Assert.Equal("alice:secret", CredentialOf((string)client.Profile["id"]));
                });
            }
        }

        /// <summary>
        /// Connect pressed with no profile to connect sends nothing, and the page goes on following
        /// the service's status, as a connection made another way then shows.
        /// </summary>
        [Fact]
        public void ConnectWithNoProfileLeavesThePageFollowingTheStatus()
        {
            // No profile is listed, so the connect press has nothing to send.
            using (ClientWindow client = new ClientWindow(null))
            {
                client.Run(() =>
                {
                    client.Connect();
                    // A CONNECTED status naming a profile and user stands for a connection made
                    // elsewhere; the page must follow it anyway.
                    Reply("CONNECTED", new JObject { ["type"] = "queryStatus", ["vpnProto"] = "sslvpn", ["profileName"] = "Office", ["profileUser"] = "alice" });
                    client.Until(() => client.Status() == Localization.Connected);
                });
            }
        }

        [Fact]
        public void ConnectRunsTheGatewaysScriptThroughCmd()
        {
            // Records the starts of cmd.exe during the test, so the command line the client builds
            // can be checked.
            using (RecordedProgram cmd = new RecordedProgram("cmd.exe"))
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    client.ConnectWithTheSavedCredentials();
                    // After connecting, the client asks for the gateway's scripts; the request is
                    // read here so that the reply below answers it.
                    client.Service.Next("queryScript");
                    // The path contains a space and the script has the single argument "one".
                    JObject script = new JObject { ["localScriptPath"] = "/tmp/gateway scripts/logon.bat", ["localScriptArgs"] = "one", ["localScriptDir"] = "" };
                    Reply("CONNECTED", new JObject { ["type"] = "script", ["localScriptsFiles"] = new JArray(script), ["remoteScriptsFiles"] = new JArray() });
                    // The expected start is "/C", then the path, then the arguments, joined by
                    // single spaces: "/C /tmp/gateway scripts/logon.bat one".
                    client.Until(() => cmd.Started.Contains("/C /tmp/gateway scripts/logon.bat one"));
                });
            }
        }

        /// <summary>Cancelling switches the button off, so a second press sends nothing.</summary>
        [Fact]
        public void CancelWhileConnectingSendsOneCancelAndShowsDisconnected()
        {
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    client.StartConnect();
                    // A bare CONNECTING status moves the page into its connecting state, where the
                    // connect button acts as Cancel.
                    Reply("CONNECTING");
                    client.Until(() => client.Status() == Localization.Connecting);
                    // The first press while connecting must send exactly one cancel request.
                    client.Connect();
                    client.Service.Next("cancel");
                    client.Connect();
                    // Next, given a wait of 1000, throws an xUnit failure when no cancel request
                    // arrives in that time. Expecting that throw is how the test proves the second
                    // press sent nothing.
                    Assert.Throws<Xunit.Sdk.XunitException>(() => client.Service.Next("cancel", 1000));
                    Reply("CANCELED");
                    // Only after CANCELED and a fresh profile list does the page show
                    // Disconnected.
                    client.ListProfiles(client.Profile);
                    client.Until(() => client.Status() == Localization.Disconnected);
                });
            }
        }

        /// <summary>
        /// PEM certificate text sent as certInfo, so the View button has a certificate to open. The
        /// test checks only what goes back to the service, not the certificate's content.
        /// </summary>
        private const string GatewayCertificate = @"-----BEGIN CERTIFICATE-----
MIIBhTCCASugAwIBAgIUfDPsGuj3bUtPQRBpyMf0rNLwOl8wCgYIKoZIzj0EAwIw
FzEVMBMGA1UEAwwMZ2F0ZXdheS50ZXN0MCAXDTI2MTIxNDE2NDMzMloYDzIxMjYx
MTIwMTY0MzMyWjAXMRUwEwYDVQQDDAxnYXRld2F5LnRlc3QwWTATBgcqhkjOPQIB
BggqhkjOPQMBBwNCAAQsTnlN8/CGqcmdTfcMyogOoJqjJJl+HHRjCo96ohcPntA+
sLyF814Ea+is8qsfIOxX66K/KQrMEysApj4riH00o1MwUTAdBgNVHQ4EFgQUtHoK
ZIoRKOBSe/R0L/7YG04np+UwHwYDVR0jBBgwFoAUtHoKZIoRKOBSe/R0L/7YG04n
p+UwDwYDVR0TAQH/BAUwAwEB/zAKBggqhkjOPQQDAgNIADBFAiAWNlV46eHqivnN
Txi7uW5zHj5OoKgwLR7bhEY24ze1AwIhANOXf32CLvEOvYdVsKBexFRiKZdk5SAZ
QwwqdeiwaqF3
-----END CERTIFICATE-----";

        /// <summary>View Certificate opens the gateway's certificate; OK sends the acceptance.</summary>
        [Fact]
        public void TrustingTheServerCertificateSendsItsAcceptance()
        {
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    client.StartConnect();
                    // The gateway's certificate as it may come, after a line break.
                    Reply("AUTHENTICATING", new JObject { ["type"] = "verifyServerCertificate", ["serverCert"] = "CD34", ["certInfo"] = "\n" + GatewayCertificate, ["certError"] = "" });
                    client.Answer<NEServerCertificateForm>(form =>
                    {
                        // View is pressed before OK, so opening the certificate must leave the
                        // form able to accept.
                        Click(Find<NEClientButton>(form, "viewButton"));
                        Ok(form);
                    });
                    JObject verified = client.Service.Next("serverCertificateVerified");
                    // The acceptance echoes the serverCert value from the request, "CD34", with
                    // result "accept".
                    Assert.Equal(new[] { "CD34", "accept" }, new[] { (string)verified["serverCert"], (string)verified["result"] });
                });
            }
        }

        /// <summary>The service asks for the proxy's login: OK sends it and connects again; Cancel, when it asks again, clears it.</summary>
        [Fact]
        public void ProxyLoginIsSentAndConnectsAgainAndCancelClearsIt()
        {
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    client.StartConnect();
                    // verifyProxy opens the proxy login form, with the service's message as its
                    // text.
                    Reply("AUTHENTICATING", new JObject { ["type"] = "verifyProxy", ["defaultMessage"] = "The proxy asks for a login" });
                    client.Answer<NEProxyPasswordForm>(form =>
                    {
                        Find<NEClientTextbox>(form, "userNameTextbox").UserText = "proxyuser";
                        Find<NEClientTextbox>(form, "passwordTextbox").UserText = "secret";
                        Ok(form);
                    });
                    JObject login = client.Service.Next("proxyAuthenticate");
                    // OK sends the typed proxy login in a proxyAuthenticate request.
                    Assert.Equal(new[] { "proxyuser", "secret" }, new[] { (string)login["username"], (string)login["password"] });
                    // The connect sent after the proxy login has isAgain "0", unlike the "1" sent
                    // after the password prompt.
                    Assert.Equal("0", (string)client.Service.Next("connect")["isAgain"]);
                    // A second verifyProxy reopens the form; cancelling it this time must send
                    // clearProxyAuthenticate.
                    Reply("AUTHENTICATING", new JObject { ["type"] = "verifyProxy", ["defaultMessage"] = "The proxy refused the login" });
                    client.Answer<NEProxyPasswordForm>(form => Click(Find<NEClientButton>(form, "NeCancelButton")));
                    client.Service.Next("clearProxyAuthenticate");
                });
            }
        }

        [Fact]
        public void EditDetectsTheDomainsAndSavesTheChangedProfile()
        {
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    // Queued unwaited because the edit form opens and is answered below. Opening
                    // it starts with a detectProfile request that carries the profile's hostname.
                    client.Post(() => Press(Find<PictureBox>(Login(client), "editButton")));
                    Assert.Equal("127.0.0.1:4433", (string)client.Service.Next("detectProfile")["profile"]["hostname"]);
                    Reply("IDLE", new JObject(Domains("LocalDomain", "OTPDomain")) { ["type"] = "detectProfile" });
                    // The domain box enables only after the detectProfile reply has delivered
                    // domains, so the test waits for that before choosing one.
                    client.Until(() => Find<NEClientCombobox>(Application.OpenForms.OfType<NEEditConnectionForm>().Single(), "domainCombobox").Enabled);
                    client.Answer<NEEditConnectionForm>(form =>
                    {
                        Find<NEClientTextbox>(form, "nameTextbox").UserText = "Office 2";
                        Find<NEClientTextbox>(form, "userNameTextbox").UserText = "carol";
                        Find<NEClientTextbox>(form, "passwordTextbox").UserText = "secret";
                        Find<NEClientCombobox>(form, "domainCombobox").UserText = "OTPDomain";
                        Ok(form);
                    });
                    JObject saved = (JObject)client.Service.Next("saveProfile")["profile"];
                    // The saved profile keeps its original id while its name and domain change.
                    Assert.Equal(new[] { (string)client.Profile["id"], "Office 2", "OTPDomain" }, new[] { (string)saved["id"], (string)saved["name"], (string)saved["domain"] });
                    Reply("IDLE", Typed("saveProfile"));
                    // The test renames its own copy before listing it, because the connect label
                    // follows the listed profiles, not the saveProfile reply.
                    client.Profile["name"] = "Office 2";
                    client.ListProfiles(client.Profile);
                    client.Until(() => Login(client).GetConnectLabelName() == "Office 2");
                    Assert.Equal("carol:secret", CredentialOf((string)client.Profile["id"]));
                });
            }
        }

        [Fact]
        public void DeleteAsksThenDeletesTheProfileAndItsCredentials()
        {
            using (ClientWindow client = new ClientWindow())
            {
                // A login is stored first, so that its removal by the delete can be seen.
                NECommonUtil.WriteCredential((string)client.Profile["id"], "alice", "secret");
                client.Run(() =>
                {
                    client.Post(() => Press(Find<PictureBox>(Login(client), "editButton")));
                    client.Service.Next("detectProfile");
                    Reply("IDLE", new JObject(Domains("LocalDomain")) { ["type"] = "detectProfile" });
                    // The delete click is queued on the form's thread with BeginInvoke, so
                    // Answer's callback returns before the confirmation dialog opens. The next
                    // Answer then handles that dialog.
                    client.Answer<NEEditConnectionForm>(form => form.BeginInvoke(new MethodInvoker(() => Click(Find<NEClientButton>(form, "deleteButton")))));
                    // Confirming the dialog is what sends deleteProfile; the request carries the
                    // profile's id.
                    client.Answer<NEErrorForm>(Ok);
                    Assert.Equal((string)client.Profile["id"], (string)client.Service.Next("deleteProfile")["id"]);
                    Reply("IDLE", Typed("deleteProfile"));
                    // An empty list stands for the service's state after the delete.
                    client.ListProfiles();
                    client.Until(() => !Application.OpenForms.OfType<NEEditConnectionForm>().Any());
                    // ":" from CredentialOf means no login is left under the deleted profile's id.
                    Assert.Equal(":", CredentialOf((string)client.Profile["id"]));
                });
            }
        }

        [Fact]
        public void ClientCertificateIsChosenThenItsPinSent()
        {
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    client.StartConnect();
                    // The only certificate offered; its hash "H1" ties it to the PIN request
                    // later.
                    JObject alice = new JObject { ["certName"] = "alice", ["issuerName"] = "Lab CA", ["hash"] = "H1" };
                    Reply("AUTHENTICATING", new JObject { ["type"] = "clientCertificates", ["certList"] = new JArray(alice) });
                    client.Answer<NEClientCertificateForm>(Ok);
                    // DeepEquals requires the clientCertificate request to match the chosen entry
                    // in every property and value.
                    Assert.True(JToken.DeepEquals(alice, client.Service.Next("clientCertificate")));
                    // clientCertificatesPIN names the hash; the PIN form's answer goes out as a
                    // second clientCertificate request with the hash and PIN.
                    Reply("AUTHENTICATING", new JObject { ["type"] = "clientCertificatesPIN", ["hash"] = "H1", ["defaultMessage"] = "" });
                    client.Answer<NEPINInfoForm>(form =>
                    {
                        Find<NEClientTextbox>(form, "pinTextbox").UserText = "0000";
                        Ok(form);
                    });
                    JObject pin = client.Service.Next("clientCertificate");
                    Assert.Equal(new[] { "H1", "0000" }, new[] { (string)pin["hash"], (string)pin["PIN"] });
                });
            }
        }

        [Fact]
        public void OneTimePasscodeIsSentAndTheConnectionClosesThePrompt()
        {
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    client.StartConnect();
                    // Every passcode method is offered, with email as the default, so the passcode
                    // form opens with a text box.
                    Reply("AUTHENTICATING", new JObject { ["type"] = "needOTP", ["email"] = 1, ["app"] = 1, ["sms"] = 1, ["backupcode"] = 1, ["appBound"] = 1,
                        ["invalidPassword"] = 0, ["defaultType"] = "email", ["defaultMessage"] = "A code was sent to c***@example.test" });
                    client.Answer<NEOneTimePasscodeForm>(form =>
                    {
                        Find<NEClientTextbox>(form, "passcodeTextbox").UserText = "123456";
                        Ok(form);
                    });
                    Assert.Equal("123456", (string)client.Service.Next("otpCode")["otpCode"]);
                    // The prompt must close once the connection comes up, not at the moment OK is
                    // pressed.
                    client.Connected();
                    client.Until(() => !Application.OpenForms.OfType<NEOneTimePasscodeForm>().Any());
                });
            }
        }

        /// <summary>An app that takes no passcode hides OK; the service then asks to bind the app, and OK shows again for its passcode.</summary>
        [Fact]
        public void BindingTheAppAfterOneWithoutPasscodeShowsOk()
        {
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    client.StartConnect();
                    // With defaultType "appnone", the app takes no passcode and the form hides OK.
                    Reply("AUTHENTICATING", new JObject { ["type"] = "needOTP", ["app"] = 1, ["appBound"] = 1, ["invalidPassword"] = 0, ["defaultType"] = "appnone", ["defaultMessage"] = "Approve the sign-in in the app" });
                    NEClientButton ok = null;
                    // Captures the OK button from the form, so later polls can watch its
                    // visibility without looking the form up again.
                    client.Answer<NEOneTimePasscodeForm>(form => ok = Find<NEClientButton>(form, "NeOKButton"));
                    client.Until(() => !ok.Visible);
                    // appBound 0 with an otpauth link makes the same form switch to binding the
                    // app, and its passcode needs OK again.
                    Reply("AUTHENTICATING", new JObject { ["type"] = "needOTP", ["app"] = 1, ["appBound"] = 0, ["invalidPassword"] = 0, ["defaultType"] = "app", ["defaultMessage"] = "",
                        ["appBoundMessage"] = "otpauth://totp/VPN:alice?secret=JBFHX9CSUMMI2IFV&digits=6" });
                    client.Until(() => ok.Visible);
                });
            }
        }

        /// <summary>Connects up to the service's new-PIN prompt, enters the PIN and its confirmation there and presses OK.</summary>
        private static void EnterNewPin(ClientWindow client, string pin, string confirm)
        {
            client.StartConnect();
            Reply("AUTHENTICATING", new JObject { ["type"] = "needTFA", ["PIN"] = "newPIN", ["defaultMessage"] = "Choose a new PIN" });
            client.Answer<NETwoFactorForm>(form =>
            {
                Find<NEClientTextbox>(form, "pinTextbox").UserText = pin;
                Find<NEClientTextbox>(form, "confirmPinTextbox").UserText = confirm;
                Ok(form);
            });
        }

        [Fact]
        public void NewTwoFactorPinIsConfirmedThenSent()
        {
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    EnterNewPin(client, "2468", "2468");
                    // Matching entries send the PIN as tfaCode.
                    Assert.Equal("2468", (string)client.Service.Next("tfaCode")["tfaCode"]);
                });
            }
        }

        /// <summary>
        /// Declares Xlib's XSetInputFocus taking a display, a window, a revert mode and a time. It
        /// is used below to move the X input focus to the two-factor form directly.
        /// </summary>
        [DllImport("libX11")]
        private static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);

        [Fact]
        public void PinMismatchTipOverTheTwoFactorFormGoesWhenItFades()
        {
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    // Entries that differ keep the form open and raise the mismatch tip over it.
                    EnterNewPin(client, "2468", "1357");
                    // The dialog keeps the input focus, which mono's ActiveForm follows when no window manager runs.
                    client.Ui(() => XSetInputFocus((IntPtr)Type.GetType("System.Windows.Forms.XplatUIX11, System.Windows.Forms").GetField("DisplayHandle", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null),
                        Application.OpenForms.OfType<NETwoFactorForm>().Single().Handle, 2, IntPtr.Zero));
                    // Polls until the focus change shows through ActiveForm, so the tip appears
                    // over the active two-factor form.
                    client.Until(() => Form.ActiveForm is NETwoFactorForm);
                    // Single requires exactly one tip to be open.
                    NEErrorPopupForm tip = client.Ui(() => Application.OpenForms.OfType<NEErrorPopupForm>().Single());
                    // The tip must close and be disposed on its own as it fades; the wait is
                    // raised to 15000 to cover the fade.
                    client.Until(() => tip.IsDisposed, 15000);
                });
            }
        }

        [Fact]
        public void ExpiredPasswordIsChangedAndTheNewOneSaved()
        {
            using (ClientWindow client = new ClientWindow())
            {
                // The stored login starts as bob with the old password.
                NECommonUtil.WriteCredential((string)client.Profile["id"], "bob", "old-pass");
                client.Run(() =>
                {
                    client.StartConnect();
                    Reply("AUTHENTICATING", new JObject { ["type"] = "changePassword", ["defaultMessage"] = "Your password has expired" });
                    client.Answer<NEChangePasswordForm>(form =>
                    {
                        Find<NEClientTextbox>(form, "oldPasswordTextbox").UserText = "old-pass";
                        Find<NEClientTextbox>(form, "passwordTextbox").UserText = "new-pass";
                        Find<NEClientTextbox>(form, "confirmTextbox").UserText = "new-pass";
                        Ok(form);
                    });
                    JObject change = client.Service.Next("changePassword");
                    // The changePassword request carries the old and new passwords typed in the
                    // form.
                    Assert.Equal(new[] { "old-pass", "new-pass" }, new[] { (string)change["oldPassword"], (string)change["newPassword"] });
                    Reply("IDLE", Typed("changePasswordSuccess"));
                    // After changePasswordSuccess, the stored password is the new one and the user
                    // name is unchanged.
                    client.Until(() => CredentialOf((string)client.Profile["id"]) == "bob:new-pass");
                });
            }
        }

        [Fact]
        public void DeviceRegistrationIsAccepted()
        {
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    client.StartConnect();
                    // needPDARegister asks with a confirmation dialog; OK answers "accept" in a
                    // PDARegister request.
                    Reply("AUTHENTICATING", new JObject { ["type"] = "needPDARegister", ["defaultMessage"] = "Register this device?" });
                    client.Answer<NEErrorForm>(Ok);
                    Assert.Equal("accept", (string)client.Service.Next("PDARegister")["PDARegister"]);
                });
            }
        }

        [Fact]
        public void AlwaysOnDisconnectAsksForTheUnlockCodeAndSendsIt()
        {
            JObject profile = NewProfile("AlwaysOnConnection", "LocalDomain", "local");
            // An isAlwaysOn value of 3 marks this profile as one whose disconnect needs an unlock
            // code.
            profile["isAlwaysOn"] = 3;
            using (ClientWindow client = new ClientWindow(profile))
            {
                client.Run(() =>
                {
                    client.ConnectWithTheSavedCredentials("true");
                    // Pressing the button while connected sends disconnect; the service answers
                    // unlockAov instead of disconnecting.
                    client.Connect();
                    client.Service.Next("disconnect");
                    Reply("CONNECTED", new JObject { ["type"] = "unlockAov", ["result"] = "success", ["message"] = "" });
                    client.Answer<NEAovUnlockForm>(form =>
                    {
                        Find<NEClientTextbox>(form, "passcodeTextbox").UserText = "135790";
                        Ok(form);
                    });
                    // The code typed in the unlock form goes out as the "code" of aovUnlockVerify.
                    Assert.Equal("135790", (string)client.Service.Next("aovUnlockVerify")["code"]);
                    Reply("CONNECTED", new JObject { ["type"] = "verifyUnlockAovCode", ["result"] = "success", ["message"] = "" });
                    // A successful verifyUnlockAovCode reply must close the unlock form.
                    client.Until(() => !Application.OpenForms.OfType<NEAovUnlockForm>().Any());
                });
            }
        }

        /// <summary>
        /// Once the always-on profile is listed, the service's connectAgain connects with the saved
        /// always-on login, without a prompt; clearAovUserAndPassword forgets that login.
        /// </summary>
        [Fact]
        public void AlwaysOnConnectsAgainWithTheSavedLoginUntilTheServiceClearsIt()
        {
            JObject profile = NewProfile("AlwaysOnConnection", "LocalDomain", "local");
            // A fixed id is set so the always-on login can be stored before the window exists.
            profile["id"] = "AlwaysOnConnectionId";
            profile["isAlwaysOn"] = 1;
            NECommonUtil.WriteCredential("AlwaysOnConnectionId", "alice", "secret");
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    // The list is sent as the service's own listProfiles reply, not requested by
                    // the client, so the client must take it unasked.
                    Reply("IDLE", new JObject { ["type"] = "listProfiles", ["profiles"] = new JArray(profile) });
                    client.Until(() => Login(client).GetConnectLabelName() == "AlwaysOnConnection");
                    Reply("IDLE", Typed("connectAgain"));
                    JObject connect = client.Service.Next("connect");
                    // connectAgain connects without a prompt, using the login stored under the
                    // always-on id, and marks the request with isAlwaysOn "1".
                    Assert.Equal(new[] { "alice", "secret", "1" }, new[] { (string)connect["username"], (string)connect["password"], (string)connect["isAlwaysOn"] });
                    Reply("AUTHENTICATING", Typed("clearAovUserAndPassword"));
                    // clearAovUserAndPassword leaves nothing stored under that id, which
                    // CredentialOf reports as ":".
                    client.Until(() => CredentialOf("AlwaysOnConnectionId") == ":");
                });
            }
        }

        [Fact]
        public void LinkConnectsWithItsSessionUnderAProfileNamedAfterTheHost()
        {
            using (ClientWindow client = new ClientWindow())
            {
                // Its base64 holds a '/', and a browser appends one to the link.
                string link = NECommonUtil.URI_SCHEME_STR + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("{\"sessionID\":\"S1\",\"hostname\":\"vpn.lab:4433\",\"username\":\"?dave\"}")) + "/";
                client.Run(() =>
                {
                    // Not waited on: a link found not valid holds a modal dialog open.
                    client.Post(() => client.Form.UpdateUriScheme(link));
                    // The host doubles as the new profile's name, and saveProfile "1" asks the
                    // service to keep the profile.
                    JObject session = client.Service.Next("connectWithSession");
                    Assert.Equal(new[] { "S1", "vpn.lab:4433", "vpn.lab:4433", "?dave", "1" },
                        new[] { (string)session["sessionID"], (string)session["name"], (string)session["hostname"], (string)session["username"], (string)session["saveProfile"] });
                    // The label shows the host, which means the trailing '/' was not taken into
                    // the name.
                    client.Until(() => Login(client).GetConnectLabelName() == "vpn.lab:4433");
                });
            }
        }

        /// <summary>The session the upgrade window kept, handed back after the upgrade, is connected again.</summary>
        [Fact]
        public void SavedSessionHandedBackAfterAnUpgradeConnectsAgain()
        {
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    // customizedData hands back a kept session, with the profile it belongs to.
                    Reply("IDLE", new JObject { ["type"] = "customizedData", ["sessionID"] = "S2", ["id"] = client.Profile["id"], ["name"] = client.Profile["name"],
                        ["hostname"] = client.Profile["hostname"], ["username"] = "alice", ["domain"] = "LocalDomain", ["authType"] = "local", ["vpnProto"] = "auto" });
                    JObject session = client.Service.Next("connectWithSession");
                    // The connectWithSession request carries the session id and the profile id
                    // from the customizedData reply.
                    Assert.Equal(new[] { "S2", (string)client.Profile["id"] }, new[] { (string)session["sessionID"], (string)session["id"] });
                });
            }
        }

        /// <summary>
        /// A saved session or a link whose profile list does not come within ten seconds is
        /// reported on the window's own thread: a banner for the session, a dialog for the link.
        /// </summary>
        [Fact]
        public void SessionWhoseProfileListNeverComesIsReportedOnTheWindowsThread()
        {
            using (ClientWindow client = new ClientWindow())
            {
                string link = NECommonUtil.URI_SCHEME_STR + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("{\"sessionID\":\"S1\",\"hostname\":\"vpn.lab:4433\",\"username\":\"dave\"}"));
                client.Run(() =>
                {
                    // The tunnel ends, and the profile list the client then asks for never comes.
                    client.ConnectWithTheSavedCredentials();
                    // A listed profile and an IDLE queryStatus end the tunnel; the client then
                    // asks for the profile list.
                    client.ListProfiles(client.Profile);
                    Reply("IDLE", Typed("queryStatus"));
                    // The listProfiles request is read but never answered, so both the session and
                    // the link below wait for a list that does not come.
                    client.Service.Next("listProfiles");
                    Reply("IDLE", new JObject { ["type"] = "customizedData", ["sessionID"] = "S2", ["id"] = client.Profile["id"], ["name"] = client.Profile["name"] });
                    client.Post(() => client.Form.UpdateUriScheme(link));
                    // The wait of 20000 covers the ten seconds the session waits for its list,
                    // plus margin.
                    client.Until(() => client.Banners().Contains(Localization.ConnectAgain), 20000);
                    // InvokeRequired being false under client.Ui shows the banner belongs to the
                    // same thread the test's UI steps run on.
                    Assert.False(client.Ui(() => client.Form.Controls.OfType<NEFloatingMsg>().Single().InvokeRequired));
                    // The dialog reporting the link is also checked for being on that same thread.
                    client.Answer<NEErrorForm>(form => Assert.False(form.InvokeRequired));
                });
            }
        }

        /// <summary>The default browser is reached as explorer.exe with the address.</summary>
        [Fact]
        public void SamlSignInOpensTheGatewayPageInTheBrowser()
        {
            // Records the starts of explorer.exe, the program through which the browser is
            // reached.
            using (RecordedProgram explorer = new RecordedProgram("explorer.exe"))
            using (ClientWindow client = new ClientWindow(NewProfile("Office", "SSO", "saml")))
            {
                client.Run(() =>
                {
                    client.StartConnect();
                    // needSAML carries the sign-in address; the browser must be started with
                    // exactly that address.
                    Reply("AUTHENTICATING", new JObject { ["type"] = "needSAML", ["url"] = "https://127.0.0.1:4433/saml/start", ["userAgent"] = "" });
                    client.Until(() => explorer.Started.Contains("https://127.0.0.1:4433/saml/start"));
                });
            }
        }

        [Fact]
        public void UpgradeOfferShowsDownloadingThenStartsTheUpgradeWindow()
        {
            // Two temporary paths with a unique name: a marker file, and an upgrade script at the
            // same name plus ".sh".
            string started = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), upgrade = started + ".sh";
            // Writes the upgrade script so that running it creates the marker file.
            Script(upgrade, "touch '" + started + "'");
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    client.ConnectWithTheSavedCredentials();
                    Reply("CONNECTED", Typed("downloading"));
                    // A downloading reply changes the status text to the downloading message
                    // before any upgrade is offered.
                    client.Until(() => client.Status() == Localization.UpgradeDownloading);
                    Reply("CONNECTED", new JObject { ["type"] = "needUpgrade", ["path"] = upgrade });
                    // The marker appearing proves the client ran the path that needUpgrade named.
                    client.Until(() => File.Exists(started));
                });
            }
            // Both files are removed after the window is disposed.
            File.Delete(upgrade);
            File.Delete(started);
        }

        [Fact]
        public void StatusPageShowsTheConnectionAndItsCountersAndDisconnects()
        {
            using (ClientWindow client = new ClientWindow())
            {
                // The status page is taken before Run, so the lambdas below read that same
                // instance.
                NEStatus page = client.Page<NEStatus>();
                client.Run(() =>
                {
                    client.ConnectWithTheSavedCredentials();
                    // connectionInfo fills in the host and addresses; an empty IPv6 address is
                    // shown as not configured.
                    Reply("CONNECTED", new JObject { ["type"] = "connectionInfo", ["host"] = "127.0.0.1:4433", ["clientIPv4Addr"] = "10.8.0.7", ["clientIPv6Addr"] = "",
                        ["userName"] = "alice", ["tunnelAll"] = 0, ["passwordExpire"] = -1 });
                    // Counters arrive as strings of bytes. For example, sendBytes 2048 divided by
                    // 1024 shows as "2" kilobytes, and recvBytes 1572864 divided by 1048576 shows
                    // as "1.5" megabytes.
                    Reply("CONNECTED", new JObject { ["type"] = "queryStatus", ["sendBytes"] = "2048", ["recvBytes"] = "1572864", ["currentThroughput"] = "100",
                        ["maxThroughput"] = "500", ["connectTime"] = "65", ["ratioIn"] = 0, ["ratioOut"] = 0, ["vpnProto"] = "sslvpn", ["profileName"] = "Office", ["profileUser"] = "alice" });
                    // Waiting on the sent counter first means the queryStatus reply has been
                    // applied before the other labels are read.
                    client.Until(() => Find<Label>(page, "sentNumLabel").Text == "2 " + Localization.KByte);
                    Assert.Equal(new[] { "127.0.0.1:4433", "10.8.0.7", Localization.NotConfigured, "1.5 " + Localization.MByte },
                        client.Ui(() => new[] { "serverNameLabel", "clientIPNameLabel", "clientIPV6NameLabel", "receivedNumLabel" }.Select(n => Find<Label>(page, n).Text).ToArray()));
                    client.Ui(() => Click(Find<NEClientButton>(page, "DisconnectButton")));
                    // The status page's Disconnect button sends the same disconnect request as the
                    // login page's button.
                    client.Service.Next("disconnect");
                    Reply("DISCONNECTING");
                    Reply("DISCONNECTED");
                    // After DISCONNECTED, a fresh profile list lets the page show Disconnected.
                    client.ListProfiles(client.Profile);
                    client.Until(() => client.Status() == Localization.Disconnected);
                });
            }
        }

        [Fact]
        public void ConnectionInfoShowsTheUserBadgeAndThePasswordExpiryTip()
        {
            using (ClientWindow client = new ClientWindow())
            {
                NEChangePasswordTip tip = client.Page<NEChangePasswordTip>();
                client.Run(() =>
                {
                    client.ConnectWithTheSavedCredentials();
                    // A passwordExpire of 12 makes the expiry tip appear, and one of its labels
                    // must contain that number.
                    Reply("CONNECTED", new JObject { ["type"] = "connectionInfo", ["host"] = "127.0.0.1:4433", ["userName"] = "alice", ["tunnelAll"] = 0, ["passwordExpire"] = 12 });
                    client.Until(() => tip.Visible);
                    Assert.Contains(client.Ui(() => tip.Controls.OfType<Label>().Select(l => l.Text).ToArray()), text => text.Contains("12"));
                    // The user badge shows "AL" for the userName "alice".
                    Assert.Equal("AL", client.Ui(() => Find<Label>(client.Form, "userLoginLab").Text));
                });
            }
        }

        [Fact]
        public void DnsPageShowsTheServersAndSuffixesOfTheConnection()
        {
            using (ClientWindow client = new ClientWindow())
            {
                NEDNS page = client.Page<NEDNS>();
                client.Run(() =>
                {
                    // No connect step precedes this reply; connectionInfo alone fills in the DNS
                    // page.
                    Reply("CONNECTED", new JObject { ["type"] = "connectionInfo", ["dns"] = "10.8.0.1,10.8.0.53", ["dnsSuffix"] = "lab.test", ["searchList"] = "corp.test",
                        ["winsServer"] = "", ["userName"] = "alice", ["tunnelAll"] = 0, ["passwordExpire"] = -1 });
                    // The comma-separated dns value is split: its first server is preferred and
                    // its second alternate.
                    client.Until(() => Find<Label>(page, "preferredDNSLabel").Text == "10.8.0.1");
                    // An empty WINS value reads as not configured. The suffix grid lists dnsSuffix
                    // and then searchList, one per row; the blank row a grid keeps for new entries
                    // is skipped.
                    Assert.Equal(new[] { "10.8.0.53", Localization.NotConfigured, "lab.test", "corp.test" }, client.Ui(() => new[] { Find<Label>(page, "alternateDNSLabel").Text, Find<Label>(page, "primaryWINSLabel").Text }
                        .Concat(Find<DataGridView>(page, "dnsSuffixDataGrid").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (string)r.Cells[0].Value)).ToArray()));
                });
            }
        }

        [Fact]
        public void AboutPageShowsTheServiceVersion()
        {
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    Reply("IDLE", new JObject { ["type"] = "version", ["version"] = "10.3.2" });
                    // The About page shows the version exactly as the service's version reply
                    // gives it.
                    client.Until(() => Find<Label>(client.Page<NEAbout>(), "appVersion").Text == "10.3.2");
                });
            }
        }

        /// <summary>Notepad opens the log the service names, and the client's own log.</summary>
        [Fact]
        public void ViewLogsAsksTheServiceForItsLogAndOpensIt()
        {
            using (RecordedProgram notepad = new RecordedProgram("notepad.exe"))
            using (ClientWindow client = new ClientWindow())
            {
                // The button is found before Run, so its text can be polled across the job.
                NEClientButton view = Find<NEClientButton>(client.Page<NELogs>(), "viewLogsButton");
                client.Run(() =>
                {
                    client.Ui(() => Click(view));
                    client.Service.Next("queryLogs");
                    // While the queryLogs request is pending, the button reads Querying.
                    Assert.Equal(Localization.Querying, client.Ui(() => view.buttonText));
                    Reply("IDLE", new JObject { ["type"] = "queryLogs", ["result"] = "succeed", ["path"] = "/var/log/NetExtender.log" });
                    // The button's text returns once the queryLogs reply arrives.
                    client.Until(() => view.buttonText == Localization.ViewLogs);
                    // Notepad must be started for both the path the service named and the client's
                    // own debug log.
                    client.Until(() => notepad.Started.Contains("/var/log/NetExtender.log") && notepad.Started.Contains(NECommonUtil.GUI_DEBUG_PATH_STR));
                });
            }
        }

        [Fact]
        public void ClearLogsAsksThenClearsTheGuiLogAndTheServiceLog()
        {
            using (ClientWindow client = new ClientWindow())
            {
                NEClientButton clear = Find<NEClientButton>(client.Page<NELogs>(), "clearLogsButton");
                client.Run(() =>
                {
                    // Queued unwaited because the click opens a confirmation dialog that the next
                    // line answers.
                    client.Post(() => Click(clear));
                    client.Answer<NEErrorForm>(Ok);
                    client.Service.Next("clearLogs");
                    // The check runs before the service replies, so the client's own log must
                    // already be cleared when clearLogs goes out.
                    Assert.DoesNotContain("Clear logs button clicked", HostJobsTests.Text(NECommonUtil.GUI_DEBUG_PATH_STR));
                    Reply("IDLE", new JObject { ["type"] = "clearLogs", ["result"] = "succeed" });
                    // The button's text returns to Clear Logs on the reply.
                    client.Until(() => clear.buttonText == Localization.ClearLogs);
                });
            }
        }

        [Fact]
        public void CaptureBarStartsCountsStopsAndDeletes()
        {
            using (ClientWindow client = new ClientWindow())
            {
                // The capture label is found once, before Run, and then polled.
                Label label = Find<Label>(Login(client), "captureLabel");
                client.Run(() =>
                {
                    client.Ui(() => Press(Find<PictureBox>(Login(client), "startPictureBox")));
                    client.Service.Next("startPacketCapture");
                    // queryCapturedPackets reports a count that the label shows before the
                    // packets-captured text.
                    Reply("CONNECTED", new JObject { ["type"] = "queryCapturedPackets", ["capturedPackets"] = 12 });
                    client.Until(() => label.Text == "12 " + Localization.PacketsCaptured);
                    client.Ui(() => Press(Find<PictureBox>(Login(client), "stopPictureBox")));
                    // Stop sends only stopPacketCapture; the label is checked again only after the
                    // delete.
                    client.Service.Next("stopPacketCapture");
                    client.Ui(() => Press(Find<PictureBox>(Login(client), "deletePictureBox")));
                    client.Service.Next("clearCapturedPacket");
                    Reply("CONNECTED", new JObject { ["type"] = "clearCapturedPacket", ["result"] = "succeed" });
                    // A succeeding clearCapturedPacket turns the label back to the capture-off
                    // text.
                    client.Until(() => label.Text == Localization.PacketCaptureOff);
                });
            }
        }

        // The client's rules these jobs rest on: how replies are classified, how requests are built.
        private static readonly MessageHandler Messages = MessageHandler.Instance;
        /// <summary>
        /// One parser instance is shared by the Rule_ tests, which call it with no window open.
        /// </summary>
        private static readonly ParseVpnMessage Parser = new ParseVpnMessage();
        /// <summary>
        /// The current user's Windows identity name, expected as the owner of every connect
        /// request.
        /// </summary>
        private static readonly string Owner = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

        /// <summary>
        /// Each case is traced through ParseJson with no last request. A bare status maps to its
        /// status type, and ERROR maps to the error type. IDLE with data but no type is idle. A
        /// listed type maps to its own kind, but an error on newProfile turns it into an error, and
        /// a verifyServerCertificate error turns it into a certificate check. commonSuccess under
        /// CONNECTED is classed as an error. A lower-case status, an unknown type, text that is not
        /// JSON and empty text all give null.
        /// </summary>
        [Theory]
        [InlineData("{\"status\":\"CONNECTING\"}", "status_connecting_type")]
        [InlineData("{\"status\":\"ERROR\"}", "error_vpn_response_type")]
        [InlineData("{\"status\":\"IDLE\",\"data\":{\"defaultMessage\":\"no type\"}}", "status_idle_type")]
        [InlineData("{\"status\":\"IDLE\",\"data\":{\"type\":\"listProfiles\",\"profiles\":[]}}", "profile_list_type")]
        [InlineData("{\"status\":\"IDLE\",\"data\":{\"type\":\"setDefaultProfile\",\"error\":\"OK\"}}", "profile_set_default_type")]
        [InlineData("{\"status\":\"IDLE\",\"data\":{\"type\":\"newProfile\",\"error\":\"profileDuplicateName\"}}", "error_vpn_response_type")]
        [InlineData("{\"status\":\"IDLE\",\"data\":{\"type\":\"detectProfile\",\"error\":\"verifyServerCertificate\"}}", "verify_cert_vpn_response_type")]
        [InlineData("{\"status\":\"CONNECTED\",\"data\":{\"type\":\"commonSuccess\"}}", "error_vpn_response_type")]
        [InlineData("{\"status\":\"connected\"}", null)]
        [InlineData("{\"status\":\"IDLE\",\"data\":{\"type\":\"unknownType\"}}", null)]
        [InlineData("not json", null)]
        [InlineData("", null)]
        public void Rule_RepliesAreClassifiedByStatusTypeAndError(string json, string expected)
        {
            // The null-conditional operator turns a null parse into null, and the response type
            // otherwise compares by its enum name.
            Assert.Equal(expected, Parser.ParseJson(json, MessageType.none)?.m_responseType.ToString());
        }

        [Fact]
        public void Rule_ErrorsAreReadByTheLastRequestSent()
        {
            // The same error reply is read according to the last request sent, here addProfile.
            MessageData error = Parser.ParseJson("{\"status\":\"IDLE\",\"data\":{\"type\":\"addProfile\",\"error\":\"profileDuplicateName\",\"defaultMessage\":\"m\"}}", MessageType.addProfile);
            Assert.Equal("profileDuplicateName", Parser.ParseDataJson<vpnProfileErrorData>(error).error);
            error.m_type = MessageType.connect;
            // With connect as the last request, the profile error form is no longer produced, but
            // the general error form still gives defaultMessage.
            Assert.Null(Parser.ParseDataJson<vpnProfileErrorData>(error));
            Assert.Equal("m", Parser.ParseDataJson<vpnErrorData>(error).defaultMessage);
        }

        /// <summary>
        /// Reads the private m_jsonData string of a built message through reflection and parses it,
        /// so tests can inspect the exact request text.
        /// </summary>
        private static JObject Json(VpnMessage message) => JObject.Parse((string)typeof(VpnMessage).GetField("m_jsonData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(message));

        [Fact]
        public void Rule_RequestEnvelopeIsSignedContentWithOptionalData()
        {
            // A request is an envelope holding "content" and a "signature" computed over it.
            JObject common = Json(Messages.GenerateQueryStatusMsg()), content = (JObject)common["content"];
            // Property order matters because the signature is computed over the serialized text:
            // action, source and timeStamp, in that order.
            Assert.Equal(new[] { "action", "source", "timeStamp" }, content.Properties().Select(p => p.Name));
            Assert.Equal(new[] { "queryStatus", NECommonUtil.GetOwnerString() }, new[] { (string)content["action"], (string)content["source"] });
            // The signature is HMAC-SHA1 over the content serialized without formatting, so any
            // change in order or whitespace changes it.
            Assert.Equal(MessageHandler.HmacSha1(content.ToString(Formatting.None)), (string)common["signature"]);
            // SHA-1 gives 20 bytes, written as 40 lower-case hex characters.
            Assert.Matches("^[0-9a-f]{40}$", (string)common["signature"]);
            // When a request has data, it sits between source and timeStamp.
            Assert.Equal(new[] { "action", "source", "data", "timeStamp" }, Json(Messages.GenerateListProfileMsg("o"))["content"].Children<JProperty>().Select(p => p.Name));
        }

        [Fact]
        public void Rule_ConnectAndProfileMessagesMapOwnerProtocolAndChooseDuringLogin()
        {
            // The owner argument passed is "AlwaysOnUser", and the protocol is passed in its
            // display form.
            JObject connect = (JObject)Json(Messages.GenerateConnectMsg("i", "AlwaysOnUser", "n", "h", "u", "p", NetExtenderUtil.CHOOSE_DURING_LOGIN, "local", "dtls(udp)", "c", "", 1, 1, 1))["content"]["data"];
            // The request's owner is still the current identity. "dtls(udp)" becomes "dtlsvpn",
            // the choose-during-login domain passes through unchanged, isNetLogon is written as
            // the text "False", and noUpgrade as "0".
            Assert.Equal(new[] { Owner, "dtlsvpn", "p", NetExtenderUtil.CHOOSE_DURING_LOGIN, "False", "0" },
                new[] { (string)connect["owner"], (string)connect["vpnProto"], (string)connect["password"], (string)connect["domain"], (string)connect["isNetLogon"], (string)connect["noUpgrade"] });
            // A profile built with the choose-during-login value for both domain and client
            // certificate, and the protocol "tls(tcp)".
            JObject add = (JObject)Json(Messages.GenerateAddProfileMsg("i", "o", "n", "h", NetExtenderUtil.CHOOSE_DURING_LOGIN, "", "tls(tcp)", 0, NetExtenderUtil.CHOOSE_DURING_LOGIN))["content"]["data"]["profile"];
            // Inside a profile, both choose-during-login values are written as the text "Choose
            // during login", and "tls(tcp)" becomes "sslvpn".
            Assert.Equal(new[] { "Choose during login", "sslvpn", "Choose during login" }, new[] { (string)add["domain"], (string)add["vpnProto"], (string)add["clientCert"] });
            // serverCert is left out of this profile entirely rather than written as an empty
            // value.
            Assert.Null(add["serverCert"]);
        }
    }
}
