using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace NetExtender.Tests
{
    /// <summary>
    /// Plays the VPN service on its two pipes: takes each request the client sends to the service's
    /// pipe, and writes replies to the client's own listener, as the service does.
    /// </summary>
    internal sealed class PlayedService : IDisposable
    {
        private readonly BlockingCollection<JObject> m_requests = new BlockingCollection<JObject>();
        private readonly NamedPipeServerStream m_pipe = new NamedPipeServerStream(Pipe.DEF_SEND_VPN_PIPE_NAME, PipeDirection.In, 1, PipeTransmissionMode.Byte);
        private readonly Task m_server;

        public PlayedService()
        {
            _ = MessageHandler.Instance;
            m_server = Task.Run(() =>
            {
                // One instance for all messages, so no connection waits on a closing listener.
                for (string text; ; m_pipe.Disconnect())
                {
                    m_pipe.WaitForConnection();
                    if ((text = new StreamReader(m_pipe).ReadToEnd()) == "")
                    {
                        return;
                    }
                    m_requests.Add((JObject)JObject.Parse(text)["content"]);
                }
            });
        }

        /// <summary>The next request of that action, the ones before it skipped; its data, or {} if it has none.</summary>
        public JObject Next(string action, int ms = 10000)
        {
            for (DateTime end = DateTime.UtcNow.AddMilliseconds(ms); m_requests.TryTake(out JObject request, (int)Math.Max(0, (end - DateTime.UtcNow).TotalMilliseconds));)
            {
                if ((string)request["action"] == action)
                {
                    return (JObject)request["data"] ?? new JObject();
                }
            }
            throw new Xunit.Sdk.XunitException("The client sent no " + action);
        }

        /// <summary>Writes a reply to the client's listener; data's type names the reply.</summary>
        public static void Reply(string status, JObject data = null)
        {
            JObject reply = new JObject { ["status"] = status };
            if (data != null)
            {
                reply["data"] = data;
            }
            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", "NEPipeStClient" + NECommonUtil.GetOwnerString(), PipeDirection.Out))
            {
                pipe.Connect(5000);
                byte[] text = Encoding.UTF8.GetBytes(reply.ToString());
                pipe.Write(text, 0, text.Length);
            }
            // The client hands each reply to the thread pool: a gap keeps two replies in order.
            Thread.Sleep(150);
        }

        public void Dispose()
        {
            using (NamedPipeClientStream stop = new NamedPipeClientStream(".", Pipe.DEF_SEND_VPN_PIPE_NAME, PipeDirection.Out))
            {
                stop.Connect(5000);
            }
            m_server.Wait(5000);
            m_pipe.Dispose();
        }
    }

    /// <summary>
    /// A stand-in for a Windows program the client starts by name, first on PATH until disposed,
    /// that notes the arguments of each start.
    /// </summary>
    internal sealed class RecordedProgram : IDisposable
    {
        private readonly string m_bin = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string m_path;

        public RecordedProgram(string name)
        {
            // HostJobsTests puts stubs/bin first on PATH when first used; that must come before this program.
            RuntimeHelpers.RunClassConstructor(typeof(HostJobsTests).TypeHandle);
            m_path = Environment.GetEnvironmentVariable("PATH");
            Directory.CreateDirectory(m_bin);
            ClientWindow.Script(Path.Combine(m_bin, name), "echo \"$@\" >> '" + Path.Combine(m_bin, "started") + "'");
            Environment.SetEnvironmentVariable("PATH", m_bin + Path.PathSeparator + m_path);
        }

        /// <summary>One line of arguments per start.</summary>
        public string Started => File.Exists(Path.Combine(m_bin, "started")) ? File.ReadAllText(Path.Combine(m_bin, "started")) : "";

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", m_path);
            Directory.Delete(m_bin, true);
        }
    }

    /// <summary>
    /// The client's main window as Program.Main builds it (its status poll stopped), against the
    /// played service, idle with its profiles (one by default, none for null) listed on the Connection page.
    /// A test's steps run on their own thread while the window's thread runs its message loop, so
    /// the steps go on while the client shows a prompt, as a user answers it.
    /// </summary>
    internal sealed class ClientWindow : IDisposable
    {
        public readonly PlayedService Service = new PlayedService();
        public readonly MainForm Form;
        public readonly JObject Profile;

        public ClientWindow(params JObject[] profiles)
        {
            profiles = profiles == null ? new JObject[0] : profiles.Length > 0 ? profiles : new[] { NewProfile("Office", "LocalDomain", "local") };
            Profile = profiles.FirstOrDefault();
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // Status replies are handled, as in a new process: a test that ended mid-connect left that off.
            MainForm.SetHandleQueryStatus(true);
            Form = new MainForm(false);
            Form.StopHandleQueryTimer();
            _ = Form.Handle;
            try
            {
                Start(profiles);
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        private void Start(JObject[] profiles)
        {
            Run(() =>
            {
                // Settings as the service keeps them; a SAML page opens in the default browser, as
                // mono has no WebView2 runtime. The window shows itself by its open timer, and the
                // Connection page then lists the profiles.
                Service.Next("queryProperties");
                PlayedService.Reply("IDLE", new JObject { ["type"] = "queryProperties", ["mtu"] = "1420", ["useDefaultBrowserForSAML"] = true });
                Service.Next("queryStatus");
                PlayedService.Reply("IDLE", new JObject { ["type"] = "queryStatus" });
                ListProfiles(profiles);
                Until(() => Page<NELogin>().GetConnectLabelName() == ((string)Profile?["name"] ?? NetExtenderUtil.DEFAULT_ADD_CONNECTION));
            });
        }

        /// <summary>Answers the client's next listProfiles with these profiles.</summary>
        public void ListProfiles(params JObject[] profiles)
        {
            Service.Next("listProfiles");
            PlayedService.Reply("IDLE", new JObject { ["type"] = "listProfiles", ["profiles"] = new JArray(profiles) });
        }

        internal static JObject NewProfile(string name, string domain, string authType, int isDefault = 1)
        {
            return new JObject { ["id"] = Guid.NewGuid().ToString(), ["name"] = name, ["hostname"] = "127.0.0.1:4433", ["domain"] = domain,
                ["authType"] = authType, ["vpnProto"] = "auto", ["serverCert"] = "AB12", ["clientCert"] = "Choose during login",
                ["owner"] = "", ["isDefault"] = isDefault, ["isAlwaysOn"] = 0, ["isGlobal"] = 1 };
        }

        /// <summary>The Connection page's status line.</summary>
        public string Status() => HostJobsTests.Find<Label>(Page<NELogin>(), "CurrentStatusLabel").Text;

        /// <summary>Presses the Connection page's Connect button (Cancel or Disconnect, as it reads then).</summary>
        public void Connect() => Ui(() => Click(HostJobsTests.Find<NEClientButton>(Page<NELogin>(), "ConnectButton")));

        /// <summary>Presses Connect, which sends the saved credentials, up to where the service answers; the connect's data.</summary>
        public JObject StartConnect()
        {
            Connect();
            return Service.Next("connect");
        }

        /// <summary>The service's replies that end a login, and the page showing the connection.</summary>
        public void Connected(string alwaysOn = "false")
        {
            PlayedService.Reply("CONNECTING");
            PlayedService.Reply("CONNECTED", new JObject { ["type"] = "credential", ["result"] = "cacheUsernamePassword", ["vpnProto"] = "sslvpn", ["isAlwaysOn"] = alwaysOn });
            Until(() => Status() == NetExtender.Properties.Localization.Connected);
        }

        public void ConnectWithTheSavedCredentials(string alwaysOn = "false")
        {
            StartConnect();
            Connected(alwaysOn);
        }

        /// <summary>The window's page (or other part) of that type.</summary>
        public T Page<T>() => (T)typeof(MainForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Single(f => f.FieldType == typeof(T)).GetValue(Form);

        /// <summary>The texts of the banners the window shows.</summary>
        public string[] Banners() => Form.Controls.OfType<NEFloatingMsg>().Select(b => (string)typeof(NEFloatingMsg).GetField("m_message", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(b)).ToArray();

        /// <summary>Runs steps on their own thread while this thread runs the message loop; rethrows what they threw.</summary>
        public void Run(Action steps)
        {
            Exception error = null;
            bool done = false;
            Thread thread = new Thread(() =>
            {
                try { steps(); }
                catch (Exception e) { error = e; }
                // A prompt left open would hold the message loop: close it, as its Cancel does.
                Ui(() => Application.OpenForms.OfType<NEBasicPopupForm>().ToList().ForEach(f => f.Close()));
                done = true;
            });
            thread.Start();
            for (DateTime end = DateTime.Now.AddSeconds(60); !done && DateTime.Now < end; Thread.Sleep(1))
            {
                Application.DoEvents();
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
            Assert.True(done, "The steps did not end within a minute");
        }

        /// <summary>Runs act on the window's thread, as the user's input does, and returns its result.</summary>
        public T Ui<T>(Func<T> act) => (T)Form.Invoke(act);

        public void Ui(Action act) => Form.Invoke(act);

        /// <summary>Queues act to the window's thread without waiting: for an input that opens a prompt.</summary>
        public void Post(Action act) => Form.BeginInvoke(act);

        /// <summary>Waits until the condition, read on the window's thread, holds.</summary>
        public void Until(Func<bool> condition, int ms = 10000)
        {
            for (DateTime end = DateTime.UtcNow.AddMilliseconds(ms); !Ui(condition); Thread.Sleep(20))
            {
                if (DateTime.UtcNow > end)
                {
                    throw new Xunit.Sdk.XunitException("The window did not reach the expected state");
                }
            }
        }

        /// <summary>Waits for the client's prompt of that type and runs answer on it, on the window's thread.</summary>
        public void Answer<T>(Action<T> answer) where T : Form
        {
            T form = null;
            Until(() => (form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null);
            Ui(() => answer(form));
        }

        /// <summary>
        /// A click on the button: the pointer over its text, then the text's mouse-up, which the
        /// button turns into its ccMouseUpEvent only while the client has it switched on.
        /// </summary>
        public static void Click(NEClientButton button)
        {
            Control text = HostJobsTests.Find<Control>(button, "m_ccBtn");
            Cursor.Position = text.PointToScreen(new Point(text.Width / 2, text.Height / 2));
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(text, new object[] { new MouseEventArgs(MouseButtons.Left, 1, text.Width / 2, text.Height / 2, 0) });
        }

        /// <summary>Writes a shell script that runs body, to stand in for a program the client starts.</summary>
        public static void Script(string path, string body)
        {
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
        }

        /// <summary>A click on a plain control (picture, label): raises its Click event.</summary>
        public static void Press(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>The prompt's OK button.</summary>
        public static void Ok(Form form) => Click(HostJobsTests.Find<NEClientButton>(form, "NeOKButton"));

        public void Dispose()
        {
            // A link or a session starts the status poll again.
            Form.StopHandleQueryTimer();
            Form.Hide();
            Service.Dispose();
        }
    }
}
