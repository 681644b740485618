extern alias upgrade;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace NetExtender.Tests
{
    // Inside the namespace, so these win over 001's classes of the same names.
    using upgrade::NEUpgradeUI;
    using Util = upgrade::NetExtender.NECommonUtil;

    /// <summary>
    /// The upgrade window: its language, its wait for the upgrade service, the client's restart
    /// after success and the error screen, with the tests playing the services' pipes.
    /// </summary>
    public class UpgradeTests
    {
        private const BindingFlags ALL = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>Serves the pipe (a name, or the path of its socket) for one message and gives its text.</summary>
        private static Task<string> Serve(string pipe)
        {
            NamedPipeServerStream server = new NamedPipeServerStream(pipe, PipeDirection.In, 1, PipeTransmissionMode.Byte);
            return Task.Run(() =>
            {
                using (server)
                {
                    server.WaitForConnection();
                    return new StreamReader(server).ReadToEnd();
                }
            });
        }

        /// <summary>
        /// Serves NEUpgradePipeCtS, as the upgrade service does, for the one message send() writes.
        /// </summary>
        private static JObject Receive(Action send)
        {
            Task<string> read = Serve(Pipe.DEF_SEND_VPN_UPGRADE_PIPE_NAME);
            send();
            Assert.True(read.Wait(10000));
            return JObject.Parse(read.Result);
        }

        /// <summary>
        /// A shown window that has sent startUpgrade; its poll timer is stopped, the tests tick it.
        /// </summary>
        private static MainForm NewForm(string culture)
        {
            Util.Init(culture);
            MainForm form = null;
            Assert.Equal("startUpgrade", (string)Receive(() => form = new MainForm())["action"]);
            form.StopHandleQueryTimer();
            form.Show();
            return form;
        }

        private static Control Field(MainForm form, string name) => (Control)typeof(MainForm).GetField(name, ALL).GetValue(form);

        private static void Call(MainForm form, string name, params object[] args)
        {
            typeof(MainForm).GetMethod(name, ALL).Invoke(form, args);
            // The window posts its label changes to its own thread: let them run.
            for (int i = 0; i < 25; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void JapaneseCultureGetsJapaneseText()
        {
            using (MainForm form = NewForm("ja-jp"))
            {
                Assert.Equal("NetExtender はアップグレード中です。状況: 初期化中...", Field(form, "messageLabel").Text);
            }
            Util.Init("en-us");
        }

        [Fact]
        public void NoReplyFor120SecondsShowsNotResponding()
        {
            using (MainForm form = NewForm("en-us"))
            {
                typeof(MainForm).GetField("m_queryCount", ALL).SetValue(null, 1);
                typeof(MainForm).GetField("m_queryUtcTime", ALL).SetValue(null, DateTime.UtcNow.AddSeconds(-121));
                Call(form, "QueryStatus_Tick", null, EventArgs.Empty);
                typeof(MainForm).GetField("m_queryCount", ALL).SetValue(null, 0);
                Assert.Equal("NetExtender upgrade service is not responding.", Field(form, "errorLabel").Text);
            }
        }

        /// <summary>
        /// The upgrade window run as installed, beside the client, with its own temporary folder
        /// (where its pipes live) and the tests playing the services there. After the service
        /// reports success it starts the client (here a stand-in that notes its start) from its
        /// own folder and hands it the session data the VPN service gave before the upgrade.
        /// </summary>
        [Fact]
        public void SuccessRestartsTheClientAndHandsItTheSavedSession()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N").Substring(0, 8)), app = Path.Combine(dir, "app"), client = Path.Combine(app, Util.CLIENTEXENAME_STR);
            Directory.CreateDirectory(app);
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../NEUpgradeUI/bin/Debug/net48")))
            {
                File.Copy(file, Path.Combine(app, Path.GetFileName(file)));
            }
            ClientWindow.Script(client, "touch \"$0.started\"");
            Func<string, string> pipe = name => Path.Combine(dir, "CoreFxPipe_" + name);
            Task<string> query = Serve(pipe(Pipe.DEF_SEND_VPN_PIPE_NAME)), start = Serve(pipe(Pipe.DEF_SEND_VPN_UPGRADE_PIPE_NAME)), handed = Serve(pipe(Pipe.DEF_LIST_VPN_PIPE_NAME + Util.GetOwnerString()));
            string saved = "{\"status\":\"DISCONNECTED\",\"data\":{\"type\":\"customizedData\",\"sessionID\":\"S1\",\"hostname\":\"127.0.0.1:4433\"}}";
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(app, "NEUpgradeUI.exe") + "\"") { UseShellExecute = false };
            info.EnvironmentVariables["TMPDIR"] = dir;
            using (Process window = Process.Start(info))
            {
                try
                {
                    Assert.True(query.Wait(30000));
                    Assert.Equal("queryCustomizedData", (string)JObject.Parse(query.Result)["action"]);
                    Write(pipe(Pipe.DEF_LIST_VPN_UPGRADE_PIPE_NAME), saved);
                    Assert.True(start.Wait(10000));
                    Assert.Equal("startUpgrade", (string)JObject.Parse(start.Result)["action"]);
                    Write(pipe(Pipe.DEF_LIST_VPN_UPGRADE_PIPE_NAME), "{\"status\":\"COMPELETE\"}");
                    Assert.True(handed.Wait(30000));
                    Assert.Equal(saved, handed.Result);
                    Assert.True(File.Exists(client + ".started"));
                    Assert.True(window.WaitForExit(10000));
                }
                finally
                {
                    if (!window.HasExited)
                    {
                        window.Kill();
                    }
                    Directory.Delete(dir, true);
                }
            }
        }

        private static void Write(string pipe, string text)
        {
            using (NamedPipeClientStream client = new NamedPipeClientStream(".", pipe, PipeDirection.Out))
            {
                client.Connect(5000);
                new StreamWriter(client) { AutoFlush = true }.Write(text);
            }
        }

        [Fact]
        public void ErrorShowsMappedTextAndCloseSendsClose()
        {
            using (MainForm form = NewForm("en-us"))
            {
                MessageCallBackData.MessageData error = new ParseUpgradeMessage().ParseJson("{\"status\":\"ERROR\",\"data\":{\"defaultMessage\":\"upgradeInstallerNotFound\"}}", MessageCallBackData.MessageType.startUpgrade);
                Call(form, "ErrorStatusCallBack", error);
                Assert.Equal("Upgrade Service can not find installer.", Field(form, "errorLabel").Text);
                Assert.True(Field(form, "closePictureBox").Visible);
                Assert.Equal("close", (string)Receive(() => MessageHandler.Instance.SendCloseMsg())["action"]);
            }
        }
    }
}
