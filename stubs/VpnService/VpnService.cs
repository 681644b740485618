// Stand-in for the VPN service that the client talks to over named pipes, and for what is behind it:
// the VPN gateway, the proxies that ask for a login, and the mail and SMS gateway (a code "sent" goes
// to the console and the log). The gateway is gateway.json beside this program (the hosts it serves,
// its certificate, domains with their accounts and login steps: one-time passcodes, RADIUS and system
// PINs with passcodes, client certificates with PINs, SAML and DUO pages served on webPort, end-point
// check, device registration, expired passwords; tunnel settings, the scripts it hands the client, a
// remote one downloaded into RemoteScripts; the proxies and their logins, always-on profile and unlock
// code, upgrade offer, first properties); it is read again whenever it changes. Profiles and
// properties are kept in connection.json and properties.json beside this program and read at start;
// tunnel, sessions and the capture's state live in memory, the log and the packet capture (the pipe
// messages, as pcap) in the common application data folder. Requests arrive on NEPipeSMAVpnPipe;
// every reply is computed from them and this state and goes to NEPipeStClient<source> (the upgrade
// UI's to NEUpgradePipeStNC). No signature is checked.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VpnService
{
    internal class Program
    {
        const string ChooseDuringLogin = "Choose during login";
        static readonly string DataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "NetExtender");
        static readonly string LogPath = Path.Combine(DataDir, "Service", "NetExtender.log");
        static readonly string CapturePath = Path.Combine(DataDir, "Capture", "NetExtenderPacketCapture.pcap");
        static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>A login in progress: the connect request, where it stands and what it waits for.</summary>
        class Login
        {
            public JObject Req, Domain, Account;
            public string Source, Wait, Code, Method, Token;
            public Queue<string> Steps = new Queue<string>();
            public bool PinSet;
        }

        class Session
        {
            public string Id, User, Proto;
            public JObject Req, Domain;
            public bool Aov;
        }

        readonly object m_lock = new object();
        readonly BlockingCollection<Tuple<string, string, int, DateTime>> m_pushes = new BlockingCollection<Tuple<string, string, int, DateTime>>();
        readonly Random m_random = new Random();
        readonly string m_settingsPath;
        string m_settingsText;
        JObject m_gw, m_properties, m_proxyLogin;
        string m_fingerprint, m_src = "", m_state = "IDLE";
        Login m_login;
        Session m_session, m_last;
        readonly Dictionary<string, Session> m_sessions = new Dictionary<string, Session>();
        readonly List<JObject> m_profiles = new List<JObject>();
        DateTime m_connectedAt;
        ulong m_sent, m_recv, m_throughput, m_max;
        bool m_unlockPending, m_upgradeOffered, m_capturing, m_connectAgain;
        int m_captured, m_capturedPushed;
        string m_captureSource;

        static void Main(string[] args)
        {
            new Program(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gateway.json")).Run();
        }

        Program(string settingsPath)
        {
            m_settingsPath = Path.GetFullPath(settingsPath);
        }

        void Run()
        {
            LoadSettings();
            m_properties = (JObject)(Kept("properties.json") ?? m_gw["properties"]?.DeepClone() ?? new JObject());
            m_profiles.AddRange(Kept("connection.json")?.OfType<JObject>() ?? new JObject[0]);
            Directory.CreateDirectory(Path.GetDirectoryName(LogPath));
            Directory.CreateDirectory(Path.GetDirectoryName(CapturePath));
            File.Delete(CapturePath);
            new Thread(Sender) { IsBackground = true }.Start();
            new Thread(Ticker) { IsBackground = true }.Start();
            new Thread(Web) { IsBackground = true }.Start();
            Log("service started, gateway settings " + m_settingsPath + ", log " + LogPath);
            Listen();
        }

        #region transport
        /// <summary>One server instance, re-armed after each message (connections meanwhile wait in its backlog).</summary>
        void Listen()
        {
            var server = new NamedPipeServerStream("NEPipeSMAVpnPipe", PipeDirection.In, 1, PipeTransmissionMode.Byte);
            while (true)
            {
                server.WaitForConnection();
                var bytes = new MemoryStream();
                server.CopyTo(bytes);
                server.Disconnect();
                string text = Encoding.UTF8.GetString(bytes.ToArray());
                lock (m_lock)
                {
                    try { Handle(text); }
                    catch (Exception e) { Log("cannot handle request: " + e.Message); }
                }
            }
        }

        /// <summary>One connection per message, at least 150 ms apart, retried while the client re-arms its pipe, for
        /// 3 seconds as the client's own sends wait; replies queued before their client was found gone are dropped.</summary>
        void Sender()
        {
            Stopwatch last = Stopwatch.StartNew();
            var gone = new Dictionary<string, DateTime>();
            foreach (var push in m_pushes.GetConsumingEnumerable())
            {
                if (gone.TryGetValue(push.Item1, out DateTime since) && push.Item4 <= since) continue;
                int wait = Math.Max(push.Item3, 150 - (int)last.ElapsedMilliseconds);
                if (wait > 0) Thread.Sleep(wait);
                byte[] bytes = Encoding.UTF8.GetBytes(push.Item2);
                for (Stopwatch tried = Stopwatch.StartNew(); ; )
                {
                    try
                    {
                        using (var client = new NamedPipeClientStream(".", push.Item1, PipeDirection.Out))
                        {
                            client.Connect(200);
                            client.Write(bytes, 0, bytes.Length);
                        }
                        break;
                    }
                    catch (Exception e)
                    {
                        if (tried.ElapsedMilliseconds >= 3000)
                        {
                            Log("cannot reach " + push.Item1 + ", its replies are dropped: " + e.Message);
                            gone[push.Item1] = DateTime.UtcNow;
                            break;
                        }
                        Thread.Sleep(100);
                    }
                }
                last.Restart();
            }
        }

        /// <summary>Queues {status, data:{type,...}}; no type sends the status alone.</summary>
        void Send(string type, object data = null, string status = null, int delay = 0, string to = null)
        {
            var msg = new JObject { ["status"] = status ?? m_state };
            if (type != null)
            {
                JObject d = data == null ? new JObject() : (JObject)JToken.FromObject(data).DeepClone();
                d.AddFirst(new JProperty("type", type));
                msg["data"] = d;
            }
            string json = msg.ToString(Formatting.None);
            if (type != "queryCapturedPackets") Capture(json);
            string source = to ?? m_src;
            m_pushes.Add(Tuple.Create(source == "upgradeUI" ? "NEUpgradePipeStNC" : "NEPipeStClient" + source, json, delay, DateTime.UtcNow));
        }

        void Log(string line)
        {
            line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + line;
            Console.WriteLine(line);
            try { File.AppendAllText(LogPath, line + Environment.NewLine); } catch (IOException) { }
        }

        /// <summary>What the service kept in this file beside it, or null.</summary>
        static JToken Kept(string name)
        {
            string path = Path.Combine(Folder, name);
            return File.Exists(path) ? JToken.Parse(File.ReadAllText(path)) : null;
        }

        static void Keep(string name, JToken value)
        {
            File.WriteAllText(Path.Combine(Folder, name), value.ToString());
        }

        void KeepProfiles()
        {
            Keep("connection.json", new JArray(m_profiles.Select(p => p.DeepClone())));
        }

        /// <summary>Secrets masked, also in JSON carried as a string (saveProperties' property), where quotes are escaped.</summary>
        static string Masked(string json)
        {
            return Regex.Replace(json, @"(\\?)""(password|PIN|otpCode|tfaCode|code|oldPassword|newPassword)\1""\s*:\s*\1""[^""]*?\1""", "$1\"$2$1\":$1\"****$1\"");
        }

        /// <summary>While capturing, every message in or out (secrets masked) is one pcap record (link type USER0).</summary>
        void Capture(string json)
        {
            if (!m_capturing) return;
            json = Masked(json);
            using (var w = new BinaryWriter(new FileStream(CapturePath, FileMode.Append)))
            {
                if (w.BaseStream.Position == 0)
                {
                    w.Write(0xa1b2c3d4); w.Write((ushort)2); w.Write((ushort)4); w.Write(0); w.Write(0); w.Write(65535); w.Write(147);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(json);
                long us = (DateTime.UtcNow.Ticks - 621355968000000000L) / 10;
                w.Write((uint)(us / 1000000)); w.Write((uint)(us % 1000000)); w.Write(bytes.Length); w.Write(bytes.Length); w.Write(bytes);
            }
            m_captured++;
        }

        /// <summary>Tunnel counters grow each second while connected; the captured count is pushed while capturing.</summary>
        void Ticker()
        {
            for (int tick = 0; ; tick++)
            {
                Thread.Sleep(1000);
                lock (m_lock)
                {
                    if (m_state == "CONNECTED")
                    {
                        ulong up = (ulong)m_random.Next(200, 3000), down = (ulong)m_random.Next(500, 9000);
                        m_sent += up;
                        m_recv += down;
                        m_throughput = up + down;
                        m_max = Math.Max(m_max, m_throughput);
                    }
                    if (m_capturing && tick % 2 == 0 && m_captured != m_capturedPushed)
                    {
                        m_capturedPushed = m_captured;
                        Send("queryCapturedPackets", new { capturedPackets = m_captured }, to: m_captureSource);
                    }
                }
            }
        }

        /// <summary>The gateway's SAML and DUO pages: requesting the page a prompt named completes that step.</summary>
        void Web()
        {
            var http = new HttpListener();
            try
            {
                http.Prefixes.Add("http://127.0.0.1:" + (int)m_gw["webPort"] + "/");
                http.Start();
            }
            catch (Exception e)
            {
                Log("web pages not served: " + e.Message);
                return;
            }
            while (true)
            {
                HttpListenerContext ctx = http.GetContext();
                string[] part = ctx.Request.Url.AbsolutePath.Trim('/').Split('/');
                string next = null;
                lock (m_lock)
                {
                    if (part.Length == 2 && m_login != null && m_login.Wait == part[0] && m_login.Token == part[1])
                    {
                        Log(part[0] + " sign-in completed for " + m_login.Account?["username"]);
                        m_src = m_login.Source;
                        m_login.Token = null;
                        next = part[0] == "saml" ? "/__api__/v1/logon/saml2ssoconsumer" : "/cgi-bin/welcome";
                        Next();
                    }
                }
                if (next != null)
                {
                    ctx.Response.Redirect(next);
                }
                else
                {
                    string text = part[0] == "saml" || part[0] == "duo" ? "No sign-in is waiting for this link." : "You are signed in. You can close this window.";
                    byte[] page = Encoding.UTF8.GetBytes("<html><body><h3>Stand-in gateway</h3><p>" + text + "</p></body></html>");
                    ctx.Response.ContentType = "text/html";
                    ctx.Response.OutputStream.Write(page, 0, page.Length);
                }
                ctx.Response.Close();
            }
        }
        #endregion

        #region requests
        void Handle(string text)
        {
            if (text.Trim().Length == 0) return;
            JObject msg = JObject.Parse(text);
            JObject content = msg["content"] as JObject ?? msg;
            string action = (string)content["action"];
            JObject d = content["data"] as JObject ?? new JObject();
            m_src = (string)content["source"] ?? "";
            LoadSettings();
            Capture(text);
            if (action != "queryStatus") Log(m_src + " > " + action + " " + Masked(d.ToString(Formatting.None)));
            JObject p = d["profile"] as JObject;
            switch (action)
            {
                case "queryStatus": QueryStatus(); break;
                case "queryProperties": Send("queryProperties", m_properties); break;
                case "saveProperties": SaveProperties((string)d["property"]); break;
                case "queryVersion": Send("version", new { version = (string)m_gw["version"] }); break;
                case "queryConnectionInfo": ConnectionInfo(); break;
                case "queryScript": Scripts(); break;
                case "queryLogs": Send("queryLogs", new { result = "succeed", path = LogPath, defaultMessage = "" }); break;
                case "clearLogs": File.WriteAllText(LogPath, ""); Send("clearLogs", new { result = "succeed", defaultMessage = "" }); break;
                case "listProfiles": Send("listProfiles", new { profiles = ListOut((string)d["owner"]) }); break;
                case "setDefaultProfile": SetDefault((string)d["owner"], (string)d["id"]); break;
                case "newProfile": NewProfile(p); break;
                case "addProfile": AddOrSave(p, true); break;
                case "saveProfile": AddOrSave(p, false); break;
                case "deleteProfile": DeleteProfile((string)d["owner"], (string)d["id"]); break;
                case "detectProfile": DetectProfile(p); break;
                case "connect": Connect(d); break;
                case "connectWithSession": ConnectWithSession(d); break;
                case "serverCertificateVerified": CertificateVerified((string)d["serverCert"], (string)d["result"] == "accept"); break;
                case "clientCertificate": ClientCertificate((string)d["hash"], (string)d["PIN"]); break;
                case "otpMethod": if (Waiting("otp")) Otp((string)d["otpSelect"]); break;
                case "otpBind": OtpBind(); break;
                case "otpCode": OtpCode((string)d["otpCode"]); break;
                case "tfaCode": TfaCode((string)d["tfaCode"]); break;
                case "changePassword": ChangePassword((string)d["oldPassword"], (string)d["newPassword"]); break;
                case "PDARegister": PdaRegister((string)d["PDARegister"] == "accept"); break;
                case "cancel": Cancel(); break;
                case "disconnect": Disconnect(); break;
                case "aovUnlockVerify": UnlockVerify((string)d["code"]); break;
                case "startPacketCapture": m_capturing = true; m_captureSource = m_src; Send("startPacketCapture", new { result = "succeed", defaultMessage = "" }); break;
                case "stopPacketCapture": m_capturing = false; Send("stopPacketCapture", new { result = "succeed", defaultMessage = "" }); break;
                case "clearCapturedPacket": File.Delete(CapturePath); m_captured = m_capturedPushed = 0; Send("clearCapturedPacket", new { result = "succeed", defaultMessage = "" }); break;
                case "checkCapturedPacket": Send("checkCapturedPacket", new { capturedPackets = m_captured, isEnabled = m_capturing ? 1 : 0 }); break;
                case "queryCustomizedData": CustomizedData(); break;
                case "proxyAuthenticate": m_proxyLogin = d; break;
                case "clearProxyAuthenticate": m_proxyLogin = null; break;
                default: Log("no handler for " + action); break;
            }
        }

        void LoadSettings()
        {
            string text = File.ReadAllText(m_settingsPath);
            if (text == m_settingsText) return;
            if (m_gw != null) Log("gateway settings reloaded");
            JObject old = m_gw;
            m_gw = JObject.Parse(text);
            m_settingsText = text;
            string pem = Regex.Match((string)m_gw["certificate"], "-----BEGIN CERTIFICATE-----(.*?)-----END", RegexOptions.Singleline).Groups[1].Value;
            using (var sha = SHA1.Create())
            {
                m_fingerprint = BitConverter.ToString(sha.ComputeHash(Convert.FromBase64String(pem))).Replace("-", "");
            }
            if (m_state == "CONNECTED" && (!JToken.DeepEquals(old["connection"], m_gw["connection"]) || Password(old) != Password(m_gw))) Drop();
        }

        /// <summary>The signed-in account's password in these gateway settings.</summary>
        string Password(JObject gw)
        {
            JObject domain = gw["domains"].OfType<JObject>().FirstOrDefault(x => (string)x["name"] == (string)m_session.Domain["name"]);
            return domain == null ? null : (string)Account(domain, m_session.User)?["password"];
        }

        /// <summary>The gateway ends a tunnel whose settings or account password changed; an always-on client is told to
        /// connect again once it has seen the tunnel idle.</summary>
        void Drop()
        {
            Log("the gateway ended the tunnel: its settings or the account's password changed");
            m_connectAgain = m_session.Aov;
            Down();
        }

        void QueryStatus()
        {
            bool up = m_state == "CONNECTED";
            Session s = m_session;
            Send("queryStatus", new
            {
                vpnProto = s?.Proto ?? "",
                profileName = (string)(s?.Req ?? m_login?.Req)?["name"] ?? "",
                profileUser = s?.User ?? "",
                recvBytes = (up ? m_recv : 0).ToString(),
                sendBytes = (up ? m_sent : 0).ToString(),
                ratioIn = 0,
                ratioOut = 0,
                currentThroughput = (up ? m_throughput : 0).ToString(),
                maxThroughput = (up ? m_max : 0).ToString(),
                connectTime = up ? ((ulong)(DateTime.UtcNow - m_connectedAt).TotalSeconds).ToString() : "0",
                lastHandShake = up && s.Proto == "wireguard" ? DateTime.Now.ToString("HH:mm:ss") : ""
            });
            if (m_connectAgain && m_state == "IDLE")
            {
                m_connectAgain = false;
                Send("connectAgain");
            }
        }

        void ConnectionInfo()
        {
            JObject info = (JObject)m_gw["connection"].DeepClone();
            info["host"] = (string)m_session?.Req["hostname"] ?? "";
            info["userName"] = m_session?.User ?? "";
            info["authType"] = (string)m_session?.Domain["type"] ?? "";
            info["passwordExpire"] = m_session == null ? -1 : (int?)Account(m_session.Domain, m_session.User)?["passwordDaysLeft"] ?? -1;
            Send("connectionInfo", info);
        }

        /// <summary>The property text is the client's JSON of its settings; its members replace the kept ones.</summary>
        void SaveProperties(string property)
        {
            try
            {
                m_properties.Merge(JObject.Parse(property));
                Keep("properties.json", m_properties);
            }
            catch (JsonException e)
            {
                Log("saveProperties not understood: " + e.Message);
            }
        }

        /// <summary>The gateway's scripts: a local one by its path (relative to gateway.json), a remote one
        /// downloaded from the gateway's folder into the client's RemoteScripts folder.</summary>
        void Scripts()
        {
            JObject s = (JObject)m_gw["scripts"]?.DeepClone() ?? new JObject();
            string dir = Path.GetDirectoryName(m_settingsPath), remote = Path.Combine(DataDir, "RemoteScripts");
            foreach (JObject l in s["localScriptsFiles"]?.OfType<JObject>() ?? new JObject[0])
            {
                l["localScriptPath"] = Path.GetFullPath(Path.Combine(dir, (string)l["localScriptPath"]));
            }
            foreach (JObject r in s["remoteScriptsFiles"]?.OfType<JObject>() ?? new JObject[0])
            {
                string file = Path.Combine(dir, (string)r["remoteScriptsFile"]);
                Directory.CreateDirectory(remote);
                if (File.Exists(file)) File.Copy(file, Path.Combine(remote, Path.GetFileName(file)), true);
            }
            Send("script", s);
        }

        void CustomizedData()
        {
            Session s = m_session ?? m_last;
            if (s == null)
            {
                Send(null, status: "IDLE");
                return;
            }
            JObject r = s.Req;
            Send("customizedData", new
            {
                sessionID = s.Id, hostname = (string)r["hostname"], username = s.User, id = (string)r["id"], name = (string)r["name"],
                domain = (string)r["domain"], authType = (string)r["authType"], vpnProto = (string)r["vpnProto"], serverCert = (string)r["serverCert"],
                clientCert = (string)r["clientCert"], owner = (string)r["owner"], isDefault = 1, saveProfile = 0
            }, m_state == "CONNECTED" ? "CONNECTED" : "DISCONNECTED");
        }
        #endregion

        #region profiles
        bool AovEnabled => (bool?)m_gw["alwaysOn"]?["enabled"] == true;

        JObject AovProfile()
        {
            JToken a = m_gw["alwaysOn"];
            return new JObject
            {
                ["id"] = "AlwaysOnConnectionId", ["name"] = a["name"], ["hostname"] = a["hostname"], ["domain"] = a["domain"],
                ["authType"] = Domain((string)a["domain"])?["type"], ["vpnProto"] = "auto", ["serverCert"] = m_fingerprint,
                ["clientCert"] = ChooseDuringLogin, ["owner"] = "AlwaysOnUser", ["isDefault"] = 1,
                ["isAlwaysOn"] = (bool?)a["autoConnect"] == true ? 1 : 3, ["isGlobal"] = 1
            };
        }

        IEnumerable<JObject> Visible(string owner)
        {
            return AovEnabled ? new[] { AovProfile() } : m_profiles.Where(p => (string)p["owner"] == owner || (int)p["isGlobal"] == 1);
        }

        /// <summary>Profiles the owner sees; a profile visible to all users is listed with an empty owner.</summary>
        JArray ListOut(string owner)
        {
            return new JArray(Visible(owner).Select(p =>
            {
                var c = (JObject)p.DeepClone();
                if ((int)c["isGlobal"] == 1 && !AovEnabled) c["owner"] = "";
                return c;
            }));
        }

        void SetDefault(string owner, string id)
        {
            MarkDefault(owner, id);
            Send("setDefaultProfile", new { profiles = ListOut(owner) });
        }

        void MarkDefault(string owner, string id)
        {
            foreach (JObject p in Visible(owner).ToList())
            {
                p["isDefault"] = (string)p["id"] == id ? 1 : 0;
            }
            KeepProfiles();
        }

        bool ProfileError(string type, bool failed, string error, string message)
        {
            if (failed) Send(type, new { error, defaultMessage = message });
            return failed;
        }

        bool Duplicate(string type, string owner, string name, string id)
        {
            return ProfileError(type, Visible(owner).Any(p => (string)p["name"] == name && (string)p["id"] != id), "profileDuplicateName", "A connection named \"" + name + "\" already exists.");
        }

        /// <summary>Server not served, or a certificate not yet accepted: the error or prompt is sent.</summary>
        bool Unreachable(string type, string host, string serverCert)
        {
            if (ProfileError(type, !Serves(host), "serverUnreachable", "Cannot reach the server " + host + ".")) return true;
            if (CertificateOk(serverCert)) return false;
            Send("verifyServerCertificate", CertificateInfo());
            return true;
        }

        void NewProfile(JObject p)
        {
            string owner = (string)p["owner"], name = (string)p["name"], host = (string)p["hostname"];
            if (Duplicate("newProfile", owner, name, null) || Unreachable("newProfile", host, (string)p["serverCert"])) return;
            Send("newProfile", new
            {
                profile = new
                {
                    id = Guid.NewGuid().ToString(), name, hostname = host, domain = ChooseDuringLogin, authType = "", vpnProto = "auto",
                    serverCert = Trusted ? "" : m_fingerprint, clientCert = ChooseDuringLogin, owner, isDefault = 0, isAlwaysOn = 0, isGlobal = 0
                },
                domains = DomainList()
            });
        }

        /// <summary>Adds (the new one becomes the default) or changes a profile; no reply when reply is false.</summary>
        void AddOrSave(JObject p, bool add, bool reply = true)
        {
            string type = add ? "addProfile" : "saveProfile", owner = (string)p["owner"], id = (string)p["id"];
            JObject kept = m_profiles.FirstOrDefault(x => (string)x["id"] == id);
            if (ProfileError(type, !add && kept == null, "profileNotExist", "This connection no longer exists.") || Duplicate(type, owner, (string)p["name"], id)) return;
            if (kept == null)
            {
                foreach (JObject o in Visible(owner)) o["isDefault"] = 0;
                kept = new JObject { ["id"] = string.IsNullOrEmpty(id) ? Guid.NewGuid().ToString() : id, ["isDefault"] = 1, ["isAlwaysOn"] = 0, ["isGlobal"] = 0 };
                m_profiles.Add(kept);
            }
            foreach (string key in new[] { "name", "hostname", "domain", "authType", "vpnProto", "clientCert", "serverCert", "owner", "isGlobal" })
            {
                if (p[key] != null || kept[key] == null) kept[key] = p[key] ?? "";
            }
            KeepProfiles();
            if (reply) Send(type);
        }

        void DeleteProfile(string owner, string id)
        {
            JObject gone = Visible(owner).FirstOrDefault(p => (string)p["id"] == id);
            if (ProfileError("deleteProfile", gone == null || AovEnabled, "profileNotExist", "This connection cannot be deleted.")) return;
            m_profiles.Remove(gone);
            JObject first = Visible(owner).FirstOrDefault();
            if ((int)gone["isDefault"] == 1 && first != null) first["isDefault"] = 1;
            KeepProfiles();
            Send("deleteProfile");
        }

        void DetectProfile(JObject p)
        {
            if (!Unreachable("detectProfile", (string)p["hostname"], (string)p["serverCert"])) Send("detectProfile", new { domains = DomainList() });
        }
        #endregion

        #region gateway
        bool Trusted => (bool?)m_gw["certificateTrusted"] == true;

        bool Serves(string host)
        {
            return m_gw["hosts"].Any(h => string.Equals((string)h, host?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        bool CertificateOk(string serverCert)
        {
            return Trusted || string.Equals(serverCert, m_fingerprint, StringComparison.OrdinalIgnoreCase);
        }

        object CertificateInfo()
        {
            return new { certInfo = (string)m_gw["certificate"], serverCert = m_fingerprint, certError = "The certificate is self-signed and not trusted." };
        }

        IEnumerable<JObject> Domains => m_gw["domains"].OfType<JObject>();

        JObject Domain(string name)
        {
            return Domains.FirstOrDefault(x => (string)x["name"] == name);
        }

        object DomainList()
        {
            return Domains.Select((x, i) => new { domainId = (i + 1).ToString(), domainName = (string)x["name"], domainType = (string)x["type"], portalName = (string)m_gw["portal"] }).ToList();
        }

        static JObject Account(JObject domain, string user)
        {
            return domain["accounts"].OfType<JObject>().FirstOrDefault(a => string.Equals((string)a["username"], user, StringComparison.OrdinalIgnoreCase));
        }

        bool Waiting(string step)
        {
            return m_login != null && m_login.Wait == step;
        }

        bool WebLogin(JObject domain)
        {
            return domain["login"].Any(s => (string)s == "saml");
        }

        void Fail(string message)
        {
            Log("login failed: " + message);
            m_login = null;
            m_state = "IDLE";
            Send("commonError", new { defaultMessage = message }, "ERROR");
        }

        void Connect(JObject d)
        {
            if (Waiting("tfaInfo"))
            {
                if ((string)d["password"] == m_login.Code) Next();
                else Send("needTFAInfo", new { defaultMessage = "Incorrect passcode. Enter the passcode sent to you." });
                return;
            }
            if (m_state == "CONNECTED")
            {
                Credential(m_session, "cacheNone");
                return;
            }
            m_login = new Login { Req = d, Source = m_src };
            m_state = "AUTHENTICATING";
            m_connectAgain = false;
            Send(null);
            if ((int?)d["isDefault"] == 1 && m_profiles.Any(p => (string)p["id"] == (string)d["id"])) MarkDefault((string)d["owner"], (string)d["id"]);
            string host = (string)d["hostname"];
            if (ProxyRefused())
            {
                m_login.Wait = "proxy";
            }
            else if (!Serves(host))
            {
                Fail("Cannot reach the server " + host + ".");
            }
            else if (!CertificateOk((string)d["serverCert"]))
            {
                m_login.Wait = "certificate";
                Send("verifyServerCertificate", CertificateInfo());
            }
            else
            {
                Credentials();
            }
        }

        /// <summary>A manual proxy of the saved properties that gateway.json lists with a login lets the connect through only
        /// with that login: the one given by proxyAuthenticate, else the one in the properties. A wrong one is forgotten.</summary>
        bool ProxyRefused()
        {
            JToken c = m_properties["proxyConfig"];
            JObject proxy = (bool?)c?["proxyEnable"] == true && (string)c["type"] == "manual"
                ? m_gw["proxies"]?.OfType<JObject>().FirstOrDefault(x => (string)x["hostname"] == (string)c["hostname"] && (string)x["port"] == (string)c["port"]) : null;
            JToken given = m_proxyLogin ?? c;
            if (proxy == null || ((string)given["username"] == (string)proxy["username"] && (string)given["password"] == (string)proxy["password"])) return false;
            Log("proxy " + proxy["hostname"] + ":" + proxy["port"] + " refused the login of " + (string)given["username"]);
            m_proxyLogin = null;
            Send("verifyProxy", new { defaultMessage = string.IsNullOrEmpty((string)given["username"]) ? "The proxy server asks for a user name and password." : "The proxy server refused the user name or password." });
            return true;
        }

        void CertificateVerified(string serverCert, bool accepted)
        {
            if (!Waiting("certificate")) return;
            if (!accepted || serverCert != m_fingerprint) Fail("The server certificate was not accepted.");
            else Credentials();
        }

        /// <summary>Domain, user name and password (unless the domain signs in on a web page), then the domain's steps. Asking
        /// for them ends the attempt: the client's prompt answers with a new connect, and its Cancel sends nothing.</summary>
        void Credentials()
        {
            JObject d = m_login.Req, domain = Domain((string)d["domain"]);
            string user = (string)d["username"], password = (string)d["password"];
            if (domain == null || (!WebLogin(domain) && (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password))))
            {
                m_login = null;
                m_state = "IDLE";
                Send("needMoreData", new { domains = DomainList() });
                return;
            }
            m_login.Domain = domain;
            m_login.Account = WebLogin(domain) ? domain["accounts"].OfType<JObject>().FirstOrDefault() : Account(domain, user);
            if (m_login.Account == null || (!WebLogin(domain) && (string)m_login.Account["password"] != password))
            {
                // an always-on connect that did not follow a prompt came with the password the client saved for it
                if ((int?)d["isAlwaysOn"] > 0 && (int?)d["isAgain"] != 1) Send("clearAovUserAndPassword");
                Fail("Incorrect username or password.");
                return;
            }
            if ((bool?)m_login.Account["expired"] == true)
            {
                m_login.Wait = "changePassword";
                Send("changePassword", new { defaultMessage = "Your password has expired. Please change it." });
                return;
            }
            foreach (JToken step in domain["login"]) m_login.Steps.Enqueue((string)step);
            Next();
        }

        /// <summary>Runs the login's next step: a prompt makes it wait, and after the last step the tunnel comes up.</summary>
        void Next()
        {
            while (m_login != null)
            {
                if (m_login.Steps.Count == 0)
                {
                    Up();
                    return;
                }
                JObject a = m_login.Account;
                m_login.Wait = m_login.Steps.Dequeue();
                switch (m_login.Wait)
                {
                    case "otp":
                        Otp((string)m_login.Domain["otp"].FirstOrDefault(m => OtpOffered((string)m) == 1));
                        return;
                    case "tfa":
                        Tfa(null);
                        return;
                    case "tfaInfo":
                        m_login.Code = Deliver(a);
                        Send("needTFAInfo", new { defaultMessage = "Enter the passcode sent to " + Mask(a) + "." });
                        return;
                    case "clientCertificate":
                        JObject chosen = Certificates.FirstOrDefault(c => (string)c["hash"] == (string)m_login.Req["clientCert"]);
                        if (chosen != null) Send("clientCertificatesPIN", new { hash = (string)chosen["hash"], defaultMessage = "" });
                        else Send("clientCertificates", new { certList = Certificates.Select(c => new { certName = (string)c["certName"], issuerName = (string)c["issuerName"], hash = (string)c["hash"] }) });
                        return;
                    case "epc":
                        Send("needEPC");
                        break;
                    case "pdaRegister":
                        if (a["devices"]?.Any(x => (string)x == m_login.Source) == true)
                        {
                            Send("needPDA");
                            break;
                        }
                        Send("needPDARegister", new { defaultMessage = "This device is not registered with the gateway. Register it now?" });
                        return;
                    case "saml":
                    case "duo":
                        m_login.Token = Guid.NewGuid().ToString("N");
                        string url = "http://127.0.0.1:" + (int)m_gw["webPort"] + "/" + m_login.Wait + "/" + m_login.Token;
                        Log(m_login.Wait + " sign-in page for " + a["username"] + ": " + url);
                        Send(m_login.Wait == "saml" ? "needSAML" : "needDUO", new { url, userAgent = "", username = (string)a["username"], password = "" });
                        return;
                    default:
                        Log("unknown login step " + m_login.Wait);
                        break;
                }
            }
        }

        void Up(string result = null)
        {
            JObject d = m_login.Req, a = m_login.Account;
            string proto = (string)d["vpnProto"];
            m_session = new Session
            {
                Id = Guid.NewGuid().ToString("N"), Req = (JObject)d.DeepClone(), Domain = m_login.Domain, User = (string)a["username"],
                Proto = proto == "dtlsvpn" || proto == "wireguard" ? proto : "sslvpn", Aov = (int?)d["isAlwaysOn"] > 0
            };
            m_session.Req.Remove("password");
            m_sessions[m_session.Id] = m_session;
            string last = (string)a["lastLogin"];
            a["lastLogin"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            Send(null, status: "CONNECTING", delay: 1000);
            m_state = "CONNECTED";
            m_connectedAt = DateTime.UtcNow;
            m_sent = m_recv = m_throughput = m_max = 0;
            m_unlockPending = false;
            Credential(m_session, result ?? (string)m_login.Domain["cache"] ?? "cacheUsernamePassword", 1000);
            if (last != null) Send("displayInformation", new { defaultMessage = "Welcome back, " + m_session.User + ". Last sign-in: " + last + "." }, delay: 1000);
            Log("tunnel up for " + m_session.User + " (" + m_session.Proto + "), session " + m_session.Id);
            m_login = null;
            JToken upgrade = m_gw["upgrade"];
            if (!m_upgradeOffered && (bool?)upgrade?["offer"] == true && (int?)d["noUpgrade"] != 1 && (bool?)m_properties["disableAutoUpgrade"] != true)
            {
                m_upgradeOffered = true;
                Send("downloading", delay: 1000);
                Send("needUpgrade", new { path = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(m_settingsPath), (string)upgrade["path"])) }, delay: 2000);
            }
        }

        /// <summary>The reply that the tunnel of this session is up.</summary>
        void Credential(Session s, string result, int delay = 0)
        {
            Send("credential", new { result, vpnProto = s.Proto, isAlwaysOn = s.Aov ? "true" : "false" }, delay: delay);
        }

        void ConnectWithSession(JObject d)
        {
            if (!m_sessions.TryGetValue((string)d["sessionID"] ?? "", out Session s))
            {
                Fail("The session has expired. Please sign in again.");
                return;
            }
            if (m_session == s)
            {
                Credential(s, "cacheNone");
                return;
            }
            if ((int?)d["saveProfile"] == 1 && !Visible((string)d["owner"]).Any(p => (string)p["name"] == (string)d["name"]))
            {
                AddOrSave(d, true, false);
            }
            JObject req = (JObject)s.Req.DeepClone();
            foreach (string key in new[] { "id", "name", "owner", "vpnProto" }) req[key] = d[key];
            m_login = new Login { Req = req, Source = m_src, Domain = s.Domain, Account = Account(s.Domain, s.User) };
            Up("cacheNone");
        }

        void ChangePassword(string oldPassword, string newPassword)
        {
            JObject a = m_login?.Account ?? (m_session == null ? null : Account(m_session.Domain, m_session.User));
            if (a == null) return;
            string error = oldPassword != (string)a["password"] ? "The old password is incorrect."
                : string.IsNullOrEmpty(newPassword) || newPassword == oldPassword ? "The new password must differ from the old one." : null;
            if (error != null)
            {
                Send("changePasswordError", new { defaultMessage = error });
                if (Waiting("changePassword")) Send("changePassword", new { defaultMessage = error });
                return;
            }
            a["password"] = newPassword;
            a["expired"] = false;
            a.Remove("passwordDaysLeft");
            Log("password changed for " + a["username"]);
            if (m_state != "CONNECTED")
            {
                m_login = null;
                m_state = "IDLE";
            }
            Send("changePasswordSuccess");
        }

        IEnumerable<JObject> Certificates => m_gw["clientCertificates"].OfType<JObject>();

        void ClientCertificate(string hash, string pin)
        {
            if (!Waiting("clientCertificate")) return;
            JObject cert = Certificates.FirstOrDefault(c => (string)c["hash"] == hash);
            if (cert == null) Fail("The gateway does not know this certificate.");
            else if (pin == null) Send("clientCertificatesPIN", new { hash, defaultMessage = "" });
            else if (pin != (string)cert["pin"]) Send("clientCertificatesPIN", new { hash, defaultMessage = "Incorrect PIN. Please try again." });
            else if (!string.Equals((string)cert["username"], (string)m_login.Account["username"], StringComparison.OrdinalIgnoreCase)) Fail("This certificate does not belong to " + m_login.Account["username"] + ".");
            else Next();
        }

        int OtpOffered(string method)
        {
            JObject a = m_login.Account;
            bool has = method == "email" ? a["email"] != null : method == "sms" ? a["phone"] != null : method != "backupcode" || a["backupCodes"]?.Any() == true;
            return has && m_login.Domain["otp"].Any(m => (string)m == method) ? 1 : 0;
        }

        /// <summary>Offers the account's passcode methods with the chosen one; e-mail and SMS get a fresh code. A prompt
        /// after a wrong code comes a second later, as from a gateway, once the client has closed its form.</summary>
        void Otp(string method, string error = null)
        {
            JObject a = m_login.Account;
            if (OtpOffered(method) == 0)
            {
                Fail("The passcode method " + method + " is not available.");
                return;
            }
            if (a["otpSecret"] == null) a["otpSecret"] = NewSecret();
            m_login.Method = method;
            string message = method == "app" ? "Please get the code from your bind App. And enter the code below." : method == "backupcode" ? "Enter one of your backup codes." : null;
            if (message == null && error == null)
            {
                m_login.Code = Deliver(a, method);
                message = "A one-time passcode has been sent to " + Mask(a, method) + ".";
            }
            Send("needOTP", new
            {
                email = OtpOffered("email"), app = OtpOffered("app"), appBound = (bool?)a["appBound"] == true ? 1 : 0, backupcode = OtpOffered("backupcode"),
                sms = OtpOffered("sms"), invalidPassword = error == null ? 0 : 1, defaultType = method, defaultMessage = error ?? message,
                appBoundMessage = OtpUri(a)
            }, delay: error == null ? 0 : 1000);
        }

        void OtpBind()
        {
            if (!Waiting("otp")) return;
            JObject a = m_login.Account;
            a["otpSecret"] = NewSecret();
            a["appBound"] = false;
            Send("otpBind", new { appBoundMessage = OtpUri(a) });
        }

        /// <summary>The binding an authenticator app scans: the account's secret, 6 digits every 30 seconds.</summary>
        static string OtpUri(JObject a)
        {
            return "otpauth://totp/StandInGateway:" + a["username"] + "?secret=" + a["otpSecret"] + "&digits=6&period=30&issuer=StandInGateway";
        }

        void OtpCode(string code)
        {
            if (!Waiting("otp")) return;
            JObject a = m_login.Account;
            JArray backup = a["backupCodes"] as JArray;
            bool ok;
            switch (m_login.Method)
            {
                case "app":
                    long step = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds / 30;
                    ok = new[] { step - 1, step, step + 1 }.Any(s => Totp((string)a["otpSecret"], s) == code);
                    if (ok) a["appBound"] = true;
                    break;
                case "backupcode":
                    JToken used = backup?.FirstOrDefault(c => (string)c == code);
                    ok = used != null;
                    used?.Remove();
                    break;
                default:
                    ok = code == m_login.Code;
                    break;
            }
            if (ok) Next();
            else Otp(m_login.Method, "Incorrect passcode. Please try again.");
        }

        /// <summary>RADIUS-style PIN: a new PIN (typed, or made by the system and shown as a scratch code) is confirmed once; a known PIN is asked for.</summary>
        void Tfa(string error)
        {
            bool system = (string)m_login.Domain["newPin"] == "system";
            if (string.IsNullOrEmpty((string)m_login.Account["pin"]))
            {
                if (system) m_login.Code = m_random.Next(1000, 10000).ToString();
                Send("needTFA", system ? new { PIN = "sysPIN", defaultMessage = "Accept the PIN " + m_login.Code + " made for you by the system?" }
                                       : new { PIN = "newPIN", defaultMessage = error ?? "Enter a new PIN of 4 to 8 digits." });
            }
            else
            {
                Send("needTFA", m_login.PinSet ? new { PIN = "nextCode", defaultMessage = error ?? "PIN accepted. Enter the new PIN once more to sign in." }
                                               : new { PIN = "chanllenge", defaultMessage = error ?? "Enter your PIN." });
            }
        }

        void TfaCode(string code)
        {
            if (!Waiting("tfa")) return;
            JObject a = m_login.Account;
            if (string.IsNullOrEmpty((string)a["pin"]))
            {
                if ((string)m_login.Domain["newPin"] == "system")
                {
                    if (code != "y")
                    {
                        Fail("The PIN was declined.");
                        return;
                    }
                    Send("scratchCode", new { PIN = m_login.Code });
                    code = m_login.Code;
                }
                else if (!Regex.IsMatch(code ?? "", "^[0-9]{4,8}$"))
                {
                    Tfa("A PIN has 4 to 8 digits. Enter a new PIN.");
                    return;
                }
                a["pin"] = code;
                m_login.PinSet = true;
                Tfa(null);
            }
            else if (code == (string)a["pin"]) Next();
            else Tfa("Wrong PIN. Please try again.");
        }

        void PdaRegister(bool accept)
        {
            if (!Waiting("pdaRegister")) return;
            if (!accept)
            {
                Fail("This gateway only accepts registered devices.");
                return;
            }
            JObject a = m_login.Account;
            if (a["devices"] == null) a["devices"] = new JArray();
            ((JArray)a["devices"]).Add(m_login.Source);
            Send("needPDA");
            Next();
        }

        /// <summary>"Sends" a one-time code by writing it to the console and the log, like a mail or SMS gateway would.</summary>
        string Deliver(JObject a, string method = null)
        {
            string code = m_random.Next(0, 1000000).ToString("D6");
            string to = Address(a, method) ?? "the console";
            Log("message to " + to + ": your one-time passcode is " + code);
            return code;
        }

        /// <summary>Where a code goes: the e-mail address when asked for or when the account has no phone, else the phone.</summary>
        static string Address(JObject a, string method)
        {
            return (string)a[method == "email" || a["phone"] == null ? "email" : "phone"];
        }

        static string Mask(JObject a, string method = null)
        {
            string to = Address(a, method) ?? "";
            int at = to.IndexOf('@');
            return at > 0 ? to.Substring(0, 1) + "***" + to.Substring(at) : "***" + to.Substring(Math.Max(0, to.Length - 4));
        }

        const string Base32 = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        static string NewSecret()
        {
            var random = new Random();
            return new string(Enumerable.Range(0, 16).Select(i => Base32[random.Next(32)]).ToArray());
        }

        /// <summary>RFC 6238 code (HMAC-SHA1, 6 digits) of a base32 secret for one 30-second step.</summary>
        static string Totp(string secret, long step)
        {
            var key = new List<byte>();
            int buffer = 0, bits = 0;
            foreach (char c in secret.ToUpperInvariant().TrimEnd('='))
            {
                buffer = (buffer << 5) | Base32.IndexOf(c);
                bits += 5;
                if (bits >= 8)
                {
                    bits -= 8;
                    key.Add((byte)(buffer >> bits));
                    buffer &= (1 << bits) - 1;
                }
            }
            byte[] counter = BitConverter.GetBytes(step);
            Array.Reverse(counter);
            using (var hmac = new HMACSHA1(key.ToArray()))
            {
                byte[] h = hmac.ComputeHash(counter);
                int o = h[19] & 15;
                int value = ((h[o] & 0x7f) << 24) | (h[o + 1] << 16) | (h[o + 2] << 8) | h[o + 3];
                return (value % 1000000).ToString("D6");
            }
        }

        void Cancel()
        {
            if (m_state == "CONNECTED") return;
            m_login = null;
            m_state = "IDLE";
            Send(null, status: "CANCELED");
        }

        /// <summary>An always-on tunnel asks for its unlock code first; otherwise it goes down.</summary>
        void Disconnect()
        {
            if (m_state != "CONNECTED")
            {
                Cancel();
                return;
            }
            if (m_session.Aov && !string.IsNullOrEmpty((string)m_gw["alwaysOn"]?["unlockCode"]))
            {
                m_unlockPending = true;
                Send("unlockAov", new { result = "success", message = "This connection is always on. Enter the unlock code from your administrator to disconnect." });
                return;
            }
            Down();
        }

        void Down()
        {
            Log("tunnel down for " + m_session.User);
            m_last = m_session;
            m_session = null;
            m_state = "DISCONNECTING";
            Send(null);
            m_state = "IDLE";
            Send(null, status: "DISCONNECTED", delay: 500);
        }

        void UnlockVerify(string code)
        {
            if (!m_unlockPending)
            {
                Send("verifyUnlockAovCode", new { result = "error", message = "No unlock was asked for." });
            }
            else if (code == (string)m_gw["alwaysOn"]["unlockCode"])
            {
                m_unlockPending = false;
                Send("verifyUnlockAovCode", new { result = "success", message = "" });
                Down();
            }
            else
            {
                Send("verifyUnlockAovCode", new { result = "invalid", message = "Incorrect unlock code." });
            }
        }
        #endregion
    }
}
