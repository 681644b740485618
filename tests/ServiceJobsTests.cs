extern alias upgrade;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;
using static NetExtender.MessageCallBackData;
using static NetExtender.ParseVpnMessage;

namespace NetExtender.Tests
{
    /// <summary>
    /// Runs the stand-in VPN service (stubs/VpnService) on a copy of its gateway settings, and
    /// collects every reply the client's own pipe listener hands to MessageHandler.
    /// </summary>
    public sealed class VpnServiceStandIn : IDisposable
    {
        internal readonly BlockingCollection<MessageData> Replies = new BlockingCollection<MessageData>();
        public readonly StringBuilder Output = new StringBuilder();
        public readonly string Settings = Path.Combine(Path.GetTempPath(), "ServiceJobsTests-gateway.json");
        private readonly Process m_process;

        public VpnServiceStandIn()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory, exe = Path.Combine(dir, "VpnService.exe");
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            JObject gateway = JObject.Parse(File.ReadAllText(Path.Combine(dir, "gateway.json")));
            gateway["webPort"] = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            File.WriteAllText(Settings, gateway.ToString());
            bool mono = Type.GetType("Mono.Runtime") != null;
            m_process = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + "\"" + Settings + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            m_process.OutputDataReceived += (s, e) => { lock (Output) Output.AppendLine(e.Data); };
            m_process.BeginOutputReadLine();
            foreach (MessageResponseType type in Enum.GetValues(typeof(MessageResponseType)))
            {
                MessageHandler.Instance.AddMessageCallBack(type, data => { Replies.Add(data); return 1; });
            }
            for (int i = 0; i < 50 && !MessageHandler.Instance.GenerateQueryStatusMsg().SendVpnMessage(1000); i++) Thread.Sleep(100);
        }

        public void Dispose()
        {
            m_process.Kill();
            File.Delete(Settings);
        }
    }

    /// <summary>
    /// Jobs 2, 6, 15-49 that go through the VPN service: requests built by MessageHandler, sent by
    /// the client's Pipe, replies received by its listener and classified by ParseVpnMessage, with
    /// the stand-in service answering. Then the client's rules these jobs rest on.
    /// </summary>
    public class ServiceJobsTests : IClassFixture<VpnServiceStandIn>
    {
        private const string HOST = "127.0.0.1:4433";
        private static readonly string Owner = WindowsIdentity.GetCurrent().Name;
        private static readonly MessageHandler H = MessageHandler.Instance;
        private static readonly ParseVpnMessage Parser = new ParseVpnMessage();
        private readonly VpnServiceStandIn m_service;

        /// <summary>Each test starts with the tunnel down, also after a test that failed halfway.</summary>
        public ServiceJobsTests(VpnServiceStandIn service)
        {
            m_service = service;
            Send(H.GenerateQueryStatusMsg());
            if (Expect(MessageResponseType.query_status_type).m_status != "IDLE")
            {
                Send(H.GenerateDisconnectMsg());
                Thread.Sleep(1000);
            }
            while (m_service.Replies.TryTake(out _)) { }
        }

        private string Fingerprint
        {
            get
            {
                string pem = (string)JObject.Parse(File.ReadAllText(m_service.Settings))["certificate"];
                return new System.Security.Cryptography.X509Certificates.X509Certificate2(Encoding.ASCII.GetBytes(pem)).Thumbprint;
            }
        }

        private static void Send(VpnMessage message) => Assert.True(message.SendVpnMessage(3000));

        /// <summary>The next reply of that category; replies of other categories are skipped.</summary>
        private MessageData Expect(MessageResponseType type)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(10);
            while (m_service.Replies.TryTake(out MessageData data, (int)Math.Max(0, (end - DateTime.UtcNow).TotalMilliseconds)))
            {
                if (data.m_responseType == type) return data;
            }
            throw new Xunit.Sdk.XunitException("No reply of type " + type);
        }

        private T Expect<T>(MessageResponseType type) => Parser.ParseDataJson<T>(Expect(type));

        /// <summary>The last one-time code the stand-in gateway "sent" to that address (it writes them to its console).</summary>
        private string CodeSentTo(string address)
        {
            lock (m_service.Output) return Regex.Matches(m_service.Output.ToString(), Regex.Escape(address) + ": your one-time passcode is (\\d+)").Cast<Match>().Last().Groups[1].Value;
        }

        private void EditSettings(Action<JObject> change)
        {
            JObject settings = JObject.Parse(File.ReadAllText(m_service.Settings));
            change(settings);
            File.WriteAllText(m_service.Settings, settings.ToString());
        }

        private vpnFullProfiles Profile(string domain, string user, string password)
        {
            return new vpnFullProfiles { id = Guid.NewGuid().ToString(), owner = Owner, name = "Job", hostname = HOST, domain = domain, authType = domain == "SSO" ? "saml" : "local",
                vpnProto = "auto", clientCert = "Choose during login", serverCert = Fingerprint, userName = user, password = password, isDefault = 1 };
        }

        private vpnConnected Connected()
        {
            Expect(MessageResponseType.status_connecting_type);
            return Expect<vpnConnected>(MessageResponseType.connected_vpn_response_type);
        }

        private void Disconnect()
        {
            Send(H.GenerateDisconnectMsg());
            Expect(MessageResponseType.status_disconnecting_type);
            Expect(MessageResponseType.status_disconnected_type);
        }

        private string AddProfile(string name)
        {
            Send(H.GenerateNewProfileMsg(Owner, name, HOST));
            string serverCert = Expect<vpnServerCertificate>(MessageResponseType.verify_cert_vpn_response_type).serverCert;
            Send(H.GenerateNewProfileMsg(Owner, name, HOST, serverCert));
            vpnNewProfile created = Expect<vpnNewProfile>(MessageResponseType.profile_new_type);
            Assert.Contains(created.domains, d => d.domainName == "SSO" && d.domainType == "saml");
            created.profile.domain = "LocalDomain";
            Send(H.GenerateAddProfileMsg(created.profile));
            Expect(MessageResponseType.profile_add_type);
            return created.profile.id;
        }

        private List<vpnProfiles> ListProfiles()
        {
            Send(H.GenerateListProfileMsg(Owner));
            return Expect<vpnListProfiles>(MessageResponseType.profile_list_type).profiles;
        }

        [Fact]
        public void Job02_StartupProbeGetsPropertiesAndIdleStatus()
        {
            Send(H.GenerateQueryPropertiesMsg());
            Assert.True(JsonConvert.DeserializeObject<Settings.PropertyArgs>(Expect(MessageResponseType.query_properties_response_type).m_data).packetCaptureConfig.packetCaptureEnable);
            Send(H.GenerateQueryStatusMsg());
            Assert.Equal("IDLE", Expect(MessageResponseType.query_status_type).m_status);
        }

        [Fact]
        public void Job15_SetDefaultMovesTheDefaultMark()
        {
            string first = AddProfile("Job15a"), second = AddProfile("Job15b");
            Send(H.GenerateSetDefaultProfileMsg(Owner, first));
            List<vpnProfiles> profiles = Expect<vpnSetDefaultProfiles>(MessageResponseType.profile_set_default_type).profiles;
            Assert.Equal(1, profiles.Single(p => p.id == first).isDefault);
            Assert.Equal(0, profiles.Single(p => p.id == second).isDefault);
        }

        [Fact]
        public void Job16_AddAsksForTheCertificateAndRefusesDuplicatesAndUnknownServers()
        {
            string id = AddProfile("Job16");
            Assert.Contains(ListProfiles(), p => p.id == id && p.isDefault == 1 && p.serverCert == Fingerprint);
            Send(H.GenerateNewProfileMsg(Owner, "Job16", HOST, Fingerprint));
            Send(H.GenerateQueryStatusMsg());
            MessageData error = Expect(MessageResponseType.error_vpn_response_type);
            Assert.Equal(MessageType.newProfile, error.m_type);
            Assert.Equal("profileDuplicateName", Parser.ParseDataJson<vpnProfileErrorData>(error).error);
            Send(H.GenerateNewProfileMsg(Owner, "Job16b", "vpn.invalid"));
            Assert.Equal("serverUnreachable", Expect<vpnProfileErrorData>(MessageResponseType.error_vpn_response_type).error);
        }

        [Fact]
        public void Job17_EditDetectsDomainsAndSaves()
        {
            string id = AddProfile("Job17");
            Send(H.GenerateDetectProfileMsg(Owner, HOST, Fingerprint));
            Assert.Contains(Expect<vpnDetectProfile>(MessageResponseType.profile_detect_type).domains, d => d.domainName == "OTPDomain");
            Send(H.GenerateSaveProfileMsg(id, Owner, "Job17 renamed", HOST, "OTPDomain", "local", "tls(tcp)", 1, NetExtenderUtil.CHOOSE_DURING_LOGIN, Fingerprint));
            Expect(MessageResponseType.profile_save_type);
            vpnProfiles saved = ListProfiles().Single(p => p.id == id);
            Assert.Equal(new[] { "Job17 renamed", "OTPDomain", "sslvpn", "" }, new[] { saved.name, saved.domain, saved.vpnProto, saved.owner });
        }

        [Fact]
        public void Job18_DeleteRemovesTheProfile()
        {
            string id = AddProfile("Job18");
            Send(H.GenerateDeleteProfileMsg(Owner, id));
            Expect(MessageResponseType.profile_delete_type);
            Assert.DoesNotContain(ListProfiles(), p => p.id == id);
        }

        [Fact]
        public void Job19_ConnectAsksForCredentialsRefusesAWrongPasswordThenConnects()
        {
            vpnFullProfiles profile = Profile(NetExtenderUtil.CHOOSE_DURING_LOGIN_ENG, "", "");
            Send(H.GenerateConnectMsg(profile, 0));
            Assert.Contains(Expect<vpnNeedMoreDataMessage>(MessageResponseType.client_need_more_data).domains, d => d.domainName == "LocalDomain");
            profile.domain = "LocalDomain";
            profile.userName = "alice";
            profile.password = "wrong";
            Send(H.GenerateConnectMsg(profile, 1));
            Assert.Equal("Incorrect username or password.", Expect<vpnErrorData>(MessageResponseType.error_vpn_response_type).defaultMessage);
            profile.password = "secret";
            Send(H.GenerateConnectMsg(profile, 1));
            vpnConnected connected = Connected();
            Assert.Equal(new[] { "cacheUsernamePassword", "sslvpn", "false" }, new[] { connected.result, connected.vpnProto, connected.isAlwaysOn });
            Disconnect();
        }

        [Fact]
        public void Job20_CancelEndsTheLogin()
        {
            Send(H.GenerateConnectMsg(Profile("LocalDomain", "", ""), 0));
            Expect(MessageResponseType.client_need_more_data);
            Send(H.GenerateCancelMsg());
            Expect(MessageResponseType.status_canceled_type);
            Send(H.GenerateQueryStatusMsg());
            Assert.Equal("IDLE", Expect(MessageResponseType.query_status_type).m_status);
        }

        [Fact]
        public void Job22_33_AlwaysOnProfileNeedsTheUnlockCodeToDisconnect()
        {
            EditSettings(s => s["alwaysOn"]["enabled"] = true);
            try
            {
                vpnProfiles aov = ListProfiles().Single();
                Assert.Equal(1, aov.isAlwaysOn);
                vpnFullProfiles profile = new vpnFullProfiles(aov) { userName = "alice", password = "secret" };
                Send(H.GenerateConnectMsg(profile, 0));
                Assert.Equal("true", Connected().isAlwaysOn);
                Send(H.GenerateDisconnectMsg());
                Assert.Equal("success", Expect<vpnAovUnlockResult>(MessageResponseType.aov_unlock_response_type).result);
                Send(H.GenerateAovUnlockCodeMsg("000000"));
                Assert.Equal("invalid", Expect<vpnAovUnlockVerifyResult>(MessageResponseType.aov_unlock_verify_response_type).result);
                Send(H.GenerateAovUnlockCodeMsg("135790"));
                Assert.Equal("success", Expect<vpnAovUnlockVerifyResult>(MessageResponseType.aov_unlock_verify_response_type).result);
                Expect(MessageResponseType.status_disconnected_type);
            }
            finally
            {
                EditSettings(s => s["alwaysOn"]["enabled"] = false);
            }
        }

        [Fact]
        public void Job24_ServerCertificateMustBeAccepted()
        {
            vpnFullProfiles profile = Profile("LocalDomain", "alice", "secret");
            profile.serverCert = "";
            Send(H.GenerateConnectMsg(profile, 0));
            vpnServerCertificate cert = Expect<vpnServerCertificate>(MessageResponseType.verify_cert_vpn_response_type);
            Assert.StartsWith("-----BEGIN CERTIFICATE-----", cert.certInfo);
            Send(H.GenerateServerCertAcceptMsg(cert.serverCert, false));
            Assert.Equal("The server certificate was not accepted.", Expect<vpnErrorData>(MessageResponseType.error_vpn_response_type).defaultMessage);
            Send(H.GenerateConnectMsg(profile, 0));
            Expect(MessageResponseType.verify_cert_vpn_response_type);
            Send(H.GenerateServerCertAcceptMsg(cert.serverCert, true));
            Connected();
            Disconnect();
        }

        [Fact]
        public void Job25_26_ClientCertificateWithPin()
        {
            Send(H.GenerateConnectMsg(Profile("CertDomain", "alice", "secret"), 0));
            vpnCertList cert = Expect<vpnClientCertificates>(MessageResponseType.client_cert_vpn_response_type).certList.Single();
            Send(H.GenerateClientCertificateMsg(cert));
            Assert.Equal(cert.hash, Expect<vpnClientCertificatesPIN>(MessageResponseType.client_cert_pin_vpn_response_type).hash);
            Send(H.GenerateClientCertificatePINMsg(cert.hash, "9999"));
            Assert.Equal("Incorrect PIN. Please try again.", Expect<vpnClientCertificatesPIN>(MessageResponseType.client_cert_pin_vpn_response_type).defaultMessage);
            Send(H.GenerateClientCertificatePINMsg(cert.hash, "0000"));
            Connected();
            Disconnect();
        }

        [Fact]
        public void Job27_OneTimePasscodeByEmailAfterAWrongCode()
        {
            Send(H.GenerateConnectMsg(Profile("OTPDomain", "carol", "secret"), 0));
            vpnNeedOTP otp = Expect<vpnNeedOTP>(MessageResponseType.need_otp_vpn_response_type);
            Assert.Equal(new[] { "email", "1", "1", "1", "1" }, new[] { otp.defaultType, otp.email + "", otp.app + "", otp.sms + "", otp.backupcode + "" });
            Send(H.GenerateOtpCodeMsg("wrong"));
            Assert.Equal(1, Expect<vpnNeedOTP>(MessageResponseType.need_otp_vpn_response_type).invalidPassword);
            Send(H.GenerateOtpCodeMsg(CodeSentTo("carol@example.test")));
            Connected();
            Disconnect();
        }

        [Fact]
        public void Job27_AppBindingGivesANewSecretAndABackupCodeSignsIn()
        {
            Send(H.GenerateConnectMsg(Profile("OTPDomain", "carol", "secret"), 0));
            Expect(MessageResponseType.need_otp_vpn_response_type);
            Send(H.GenerateOtpMethodMsg(OtpType.app));
            vpnNeedOTP app = Expect<vpnNeedOTP>(MessageResponseType.need_otp_vpn_response_type);
            Assert.Equal(new[] { "app", "0" }, new[] { app.defaultType, app.appBound + "" });
            Send(H.GenerateOtpBindMsg());
            string bound = Expect<vpnOTPBind>(MessageResponseType.otp_bind_vpn_response_type).appBoundMessage;
            Assert.Matches("^otpauth://totp/.*secret=[A-Z2-7]{16}&digits=6", bound);
            Assert.NotEqual(app.appBoundMessage, bound);
            Send(H.GenerateOtpMethodMsg("backupcode"));
            Expect(MessageResponseType.need_otp_vpn_response_type);
            Send(H.GenerateOtpCodeMsg("87654321"));
            Connected();
            Disconnect();
        }

        [Fact]
        public void Job28_RadiusPinNewThenConfirmedThenPasscode()
        {
            Send(H.GenerateConnectMsg(Profile("RADIUS", "dave", "secret"), 0));
            Assert.Equal("newPIN", Expect<vpnNeedTFA>(MessageResponseType.need_tfa_vpn_response_type).PIN);
            Send(H.GenerateTfaCodeMsg("12"));
            Assert.StartsWith("A PIN has 4 to 8 digits", Expect<vpnNeedTFA>(MessageResponseType.need_tfa_vpn_response_type).defaultMessage);
            Send(H.GenerateTfaCodeMsg("5555"));
            Assert.Equal("nextCode", Expect<vpnNeedTFA>(MessageResponseType.need_tfa_vpn_response_type).PIN);
            Send(H.GenerateTfaCodeMsg("5555"));
            Expect(MessageResponseType.need_tfa_info_response_type);
            vpnFullProfiles passcode = Profile("RADIUS", "dave", CodeSentTo("+1 555 0101"));
            Send(H.GenerateConnectMsg(passcode, 0));
            Connected();
            Disconnect();
        }

        [Fact]
        public void Job28_SystemPinIsShownAsScratchCodeAndWrongPinIsRetried()
        {
            Send(H.GenerateConnectMsg(Profile("SysPIN", "frank", "secret"), 0));
            Assert.Equal("sysPIN", Expect<vpnNeedTFA>(MessageResponseType.need_tfa_vpn_response_type).PIN);
            Send(H.GenerateTfaCodeMsg("y"));
            string pin = Expect<vpnScratchCodeMessage>(MessageResponseType.display_scratch_code_type).PIN;
            Assert.Equal("nextCode", Expect<vpnNeedTFA>(MessageResponseType.need_tfa_vpn_response_type).PIN);
            Send(H.GenerateTfaCodeMsg("x"));
            Assert.Equal("Wrong PIN. Please try again.", Expect<vpnNeedTFA>(MessageResponseType.need_tfa_vpn_response_type).defaultMessage);
            Send(H.GenerateTfaCodeMsg(pin));
            Connected();
            Disconnect();
        }

        [Fact]
        public void Job30_ExpiredPasswordIsChangedThenUsed()
        {
            Send(H.GenerateConnectMsg(Profile("LocalDomain", "bob", "old-pass"), 0));
            Expect(MessageResponseType.change_pass_vpn_response_type);
            Send(H.GenerateChangePasswordMsg("wrong", "new-pass"));
            Assert.Equal("The old password is incorrect.", Expect<vpnErrorData>(MessageResponseType.error_change_password_response_type).defaultMessage);
            Expect(MessageResponseType.change_pass_vpn_response_type);
            Send(H.GenerateChangePasswordMsg("old-pass", "new-pass"));
            Assert.Equal("IDLE", Expect(MessageResponseType.change_pass_succ_vpn_response_type).m_status);
            Send(H.GenerateConnectMsg(Profile("LocalDomain", "bob", "new-pass"), 0));
            Connected();
            Disconnect();
        }

        [Theory]
        [InlineData("SSO", "", "need_saml_vpn_response_type", "saml2ssoconsumer")]
        [InlineData("DUODomain", "heidi", "need_duo_vpn_response_type", "cgi-bin/welcome")]
        public void Job31_TheGatewayPageCompletesTheLogin(string domain, string user, string prompt, string successUrl)
        {
            Send(H.GenerateConnectMsg(Profile(domain, user, user == "" ? "" : "secret"), 0));
            WebRequest request = WebRequest.Create((string)JObject.Parse(Expect((MessageResponseType)Enum.Parse(typeof(MessageResponseType), prompt)).m_data)["url"]);
            request.Proxy = null;
            using (WebResponse response = request.GetResponse())
            {
                Assert.Contains(successUrl, response.ResponseUri.AbsoluteUri);
            }
            Connected();
            Disconnect();
        }

        [Fact]
        public void Job32_DeviceIsRegisteredOnce()
        {
            Send(H.GenerateConnectMsg(Profile("Devices", "ivan", "secret"), 0));
            Expect(MessageResponseType.need_epc_vpn_response_type);
            Expect(MessageResponseType.need_pda_reg_vpn_response_type);
            Send(H.GeneratePdaRegisterMsg(true));
            Connected();
            Disconnect();
            Send(H.GenerateConnectMsg(Profile("Devices", "ivan", "secret"), 0));
            Expect(MessageResponseType.need_pda_vpn_response_type);
            Connected();
            Disconnect();
        }

        [Fact]
        public void Job35_53_UpgradeHandOffAndTheSavedSessionReconnects()
        {
            EditSettings(s => s["upgrade"]["offer"] = true);
            try
            {
                var upgradeReplies = new BlockingCollection<string>();
                upgrade::NEUpgradeUI.MessageHandler.Instance.AddMessageCallBack(upgrade::NEUpgradeUI.MessageCallBackData.MessageResponseType.customized_data_type, d => { upgradeReplies.Add(d.m_rawData); return 1; });
                Send(H.GenerateConnectMsg(Profile("LocalDomain", "alice", "secret"), 0));
                Connected();
                Expect(MessageResponseType.display_downloading_type);
                Assert.EndsWith("NEUpgradeUI.exe", Expect<vpnUpgrade>(MessageResponseType.need_upgrade_type).path);
                upgrade::NEUpgradeUI.MessageHandler.Instance.QueryCustomizedData();
                Assert.True(upgradeReplies.TryTake(out string saved, 10000));
                MessageData data = Parser.ParseJson(saved, MessageType.none);
                Assert.Equal(MessageResponseType.customized_data_type, data.m_responseType);
                Send(H.GenerateConnectWithSessionMsg(Parser.ParseDataJson<vpnConnectWithSession>(data)));
                Assert.Equal("cacheNone", Expect<vpnConnected>(MessageResponseType.connected_vpn_response_type).result);
                Disconnect();
            }
            finally
            {
                EditSettings(s => s["upgrade"]["offer"] = false);
            }
        }

        [Fact]
        public void Job06_UnknownSessionIsRefused()
        {
            Send(H.GenerateConnectWithSessionMsg("no-such-session", "alice", HOST, Guid.NewGuid().ToString(), HOST, NetExtenderUtil.CHOOSE_DURING_LOGIN, "", "auto", null, null, Owner, 1, 1));
            Assert.Equal("The session has expired. Please sign in again.", Expect<vpnErrorData>(MessageResponseType.error_vpn_response_type).defaultMessage);
        }

        [Fact]
        public void Job36_37_38_StatusRoutesAndDnsWhileConnected()
        {
            Send(H.GenerateConnectMsg(Profile("LocalDomain", "alice", "secret"), 0));
            Connected();
            Thread.Sleep(2500);
            Send(H.GenerateQueryStatusMsg());
            MessageData status = Expect(MessageResponseType.query_status_type);
            vpnQueryStatus counters = Parser.ParseDataJson<vpnQueryStatus>(status);
            Assert.Equal("CONNECTED", status.m_status);
            Assert.True(ulong.Parse(counters.sendBytes) > 0 && ulong.Parse(counters.recvBytes) > 0 && ulong.Parse(counters.connectTime) >= 2);
            Send(H.GenerateQueryConnectionInfoMsg());
            vpnQueryConnInfoResult info = Expect<vpnQueryConnInfoResult>(MessageResponseType.query_conn_info_response_type);
            Assert.Equal(new[] { HOST, "alice", "10.8.0.1,10.8.0.53", "-1" }, new[] { info.host, info.userName, info.dns, info.passwordExpire + "" });
            Assert.Contains(NECommonUtil.ConvertStringToIPv4RoutEntry(info.allowedIPv4Addrs), r => r.destIP == "192.168.50.0" && r.destMask == "255.255.255.0");
            Send(H.GenerateQueryScriptMsg());
            Assert.Empty(Expect<vpnScript>(MessageResponseType.query_script_type).localScriptsFiles);
            Disconnect();
            Send(H.GenerateQueryStatusMsg());
            Assert.Equal("IDLE", Expect(MessageResponseType.query_status_type).m_status);
        }

        [Fact]
        public void Job39_AboutShowsTheServiceVersion()
        {
            Send(H.GenerateQueryVersionMsg("en-us"));
            Assert.Equal((string)JObject.Parse(File.ReadAllText(m_service.Settings))["version"], Expect<vpnVersion>(MessageResponseType.query_version_type).version);
        }

        [Fact]
        public void Job40_42_ServiceLogIsShownAndCleared()
        {
            Send(H.GenerateQueryLogsMsg());
            vpnLogs logs = Expect<vpnLogs>(MessageResponseType.query_log_response_type);
            Assert.Equal("succeed", logs.result);
            Assert.Contains("> queryLogs", File.ReadAllText(logs.path));
            Send(H.GenerateClearLogsMsg());
            Assert.Equal("succeed", Expect<vpnLogs>(MessageResponseType.clear_log_response_type).result);
            Assert.DoesNotContain("> queryLogs", File.ReadAllText(logs.path));
        }

        [Fact]
        public void Job44_48_PropertiesAreKeptByTheService()
        {
            Send(H.GenerateQueryPropertiesMsg());
            NetExtender.Settings.Properties.Instance.LoadProperties(Expect(MessageResponseType.query_properties_response_type).m_data);
            NetExtender.Settings.Properties.Instance.SetMTU("1380");
            Send(H.GenerateQueryPropertiesMsg());
            Assert.Equal("1380", JsonConvert.DeserializeObject<Settings.PropertyArgs>(Expect(MessageResponseType.query_properties_response_type).m_data).mtu);
        }

        [Fact]
        public void Job49_CaptureCountsPacketsIntoTheFileSaveCopies()
        {
            Send(H.GenerateStartPacketCaptureMsg("true"));
            Assert.Equal("succeed", Expect<vpnPacketCapture>(MessageResponseType.start_packet_capture_type).result);
            Send(H.GenerateQueryStatusMsg());
            Assert.True(Expect<vpnQueryPacketCapture>(MessageResponseType.query_packet_capture_type).capturedPackets > 0);
            Send(H.GenerateCheckPacketCaptureMsg());
            Assert.Equal(1, Expect<vpnCheckPacketCapture>(MessageResponseType.check_packet_capture_type).isEnabled);
            Send(H.GenerateStopPacketCaptureMsg());
            Expect(MessageResponseType.stop_packet_capture_type);
            Assert.Equal(0xa1b2c3d4, BitConverter.ToUInt32(File.ReadAllBytes(NECommonUtil.PACKET_CAPTURE_PATH_STR), 0));
            Send(H.GenerateClearPacketCaptureMsg());
            Expect(MessageResponseType.clear_captured_packet_type);
            Assert.False(File.Exists(NECommonUtil.PACKET_CAPTURE_PATH_STR));
        }

        // The client's rules the jobs rest on.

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
            Assert.Equal(expected, Parser.ParseJson(json, MessageType.none)?.m_responseType.ToString());
        }

        [Fact]
        public void Rule_ErrorsAreReadByTheLastRequestSent()
        {
            MessageData error = Parser.ParseJson("{\"status\":\"IDLE\",\"data\":{\"type\":\"addProfile\",\"error\":\"profileDuplicateName\",\"defaultMessage\":\"m\"}}", MessageType.addProfile);
            Assert.Equal("profileDuplicateName", Parser.ParseDataJson<vpnProfileErrorData>(error).error);
            error.m_type = MessageType.connect;
            Assert.Null(Parser.ParseDataJson<vpnProfileErrorData>(error));
            Assert.Equal("m", Parser.ParseDataJson<vpnErrorData>(error).defaultMessage);
        }

        private static JObject Json(VpnMessage message) => JObject.Parse((string)typeof(VpnMessage).GetField("m_jsonData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(message));

        [Fact]
        public void Rule_RequestEnvelopeIsSignedContentWithOptionalData()
        {
            JObject common = Json(H.GenerateQueryStatusMsg()), content = (JObject)common["content"];
            Assert.Equal(new[] { "action", "source", "timeStamp" }, content.Properties().Select(p => p.Name));
            Assert.Equal(new[] { "queryStatus", NECommonUtil.GetOwnerString() }, new[] { (string)content["action"], (string)content["source"] });
            Assert.Equal(MessageHandler.HmacSha1(content.ToString(Formatting.None)), (string)common["signature"]);
            Assert.Matches("^[0-9a-f]{40}$", (string)common["signature"]);
            Assert.Equal(new[] { "action", "source", "data", "timeStamp" }, Json(H.GenerateListProfileMsg("o"))["content"].Children<JProperty>().Select(p => p.Name));
        }

        [Fact]
        public void Rule_ConnectAndProfileMessagesMapOwnerProtocolAndChooseDuringLogin()
        {
            JObject connect = (JObject)Json(H.GenerateConnectMsg("i", "AlwaysOnUser", "n", "h", "u", "p", NetExtenderUtil.CHOOSE_DURING_LOGIN, "local", "dtls(udp)", "c", "", 1, 1, 1))["content"]["data"];
            Assert.Equal(new[] { Owner, "dtlsvpn", "p", NetExtenderUtil.CHOOSE_DURING_LOGIN, "False", "0" },
                new[] { (string)connect["owner"], (string)connect["vpnProto"], (string)connect["password"], (string)connect["domain"], (string)connect["isNetLogon"], (string)connect["noUpgrade"] });
            JObject add = (JObject)Json(H.GenerateAddProfileMsg("i", "o", "n", "h", NetExtenderUtil.CHOOSE_DURING_LOGIN, "", "tls(tcp)", 0, NetExtenderUtil.CHOOSE_DURING_LOGIN))["content"]["data"]["profile"];
            Assert.Equal(new[] { "Choose during login", "sslvpn", "Choose during login" }, new[] { (string)add["domain"], (string)add["vpnProto"], (string)add["clientCert"] });
            Assert.Null(add["serverCert"]);
        }
    }
}
