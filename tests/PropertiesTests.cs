using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NetExtender.Settings;
using Newtonsoft.Json.Linq;
using Xunit;

namespace NetExtender.Tests
{
    /// <summary>
    /// These tests play the service on its pipe, so they run alone, never beside the stand-in.
    /// </summary>
    [CollectionDefinition("VpnPipe", DisableParallelization = true)]
    public class VpnPipeCollection { }

    /// <summary>
    /// Jobs 14 and 43-48: the Properties and Logs pages filled from a queryProperties reply, and
    /// each change saved to the service, with the pages joined as MainForm.InitProperties joins them.
    /// </summary>
    [Collection("VpnPipe")]
    public class PropertiesTests
    {
        private const string Reply = "{\"type\":\"queryProperties\",\"mtu\":\"20000\",\"autoConnectAtStartup\":true,\"enableDebugLog\":true," +
            "\"proxyConfig\":{\"proxyEnable\":true,\"type\":\"manual\",\"hostname\":\"proxy.local\",\"port\":\"3128\",\"proxyFilePath\":\"p.pac\"}}";

        private static Control LoadPages()
        {
            NEProperties properties = new NEProperties();
            NELogs logs = new NELogs();
            properties.InitProperties(Reply);
            logs.InitProperties();
            Panel panel = new Panel();
            panel.Controls.Add(properties);
            panel.Controls.Add(logs);
            return panel;
        }

        private static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Plays the service's end of the pipe while act runs and returns the data of the
        /// saveProperties request, its property text parsed.
        /// </summary>
        private static JToken SentProperty(Action act)
        {
            ConcurrentQueue<JToken> sent = new ConcurrentQueue<JToken>();
            NamedPipeServerStream pipe = new NamedPipeServerStream(Pipe.DEF_SEND_VPN_PIPE_NAME, PipeDirection.In, 1, PipeTransmissionMode.Byte);
            Task server = Task.Run(() =>
            {
                // One instance for all messages, so no connection waits on a closing listener.
                for (string text; ; pipe.Disconnect())
                {
                    pipe.WaitForConnection();
                    if ((text = new StreamReader(pipe).ReadToEnd()) == "")
                    {
                        return;
                    }
                    sent.Enqueue(JObject.Parse(text)["content"]);
                }
            });
            act();
            SpinWait.SpinUntil(() => sent.Any(m => (string)m["action"] == "saveProperties"), 5000);
            using (NamedPipeClientStream stop = new NamedPipeClientStream(".", Pipe.DEF_SEND_VPN_PIPE_NAME, PipeDirection.Out))
            {
                stop.Connect(5000);
            }
            server.Wait(5000);
            pipe.Dispose();
            return JObject.Parse((string)sent.First(m => (string)m["action"] == "saveProperties")["data"]["property"]);
        }

        [Fact]
        public void Reply_FillsPagesAndSettings_AndOutOfRangeMtuIsSavedAsDefault()
        {
            Control pages = null;
            JToken saved = SentProperty(() => pages = LoadPages());

            Assert.Equal("1420", (string)saved["mtu"]);
            PropertyArgs args = NetExtender.Settings.Properties.Instance.GetProperties();
            Assert.True(args.autoConnectAtStartup && args.minimizeWhenClose && args.enableDebugLog);
            Assert.Equal("1420", args.mtu);
            Assert.True(Find<NEClientCheckbox>(pages, "autoConnectCheckbox").userChecked);
            Assert.True(Find<NEClientCheckbox>(pages, "enableDebugCheckbox").userChecked);
            Assert.Equal("proxy.local", Find<NEClientTextbox>(pages, "serverTextbox").UserText);
        }

        [Theory]
        [InlineData("enableDebugCheckbox", "enableDebugLog")]
        [InlineData("minimizeClosedCheckbox", "minimizeWhenClose")]
        [InlineData("samlCheckBox", "useDefaultBrowserForSAML")]
        [InlineData("domainLogonCheckbox", "domainScript")]
        [InlineData("enableCheckbox", "packetCaptureConfig.packetCaptureEnable")]
        public void PageChange_IsSavedToService(string checkbox, string setting)
        {
            Control pages = null;
            SentProperty(() => pages = LoadPages());
            NEClientCheckbox box = Find<NEClientCheckbox>(pages, checkbox);

            JToken saved = SentProperty(() => box.userChecked = !box.userChecked);

            Assert.Equal(box.userChecked, (bool)saved.SelectToken(setting));
            Assert.Equal(box.userChecked, (bool)JObject.FromObject(NetExtender.Settings.Properties.Instance.GetProperties()).SelectToken(setting));
        }

        [Theory]
        [InlineData("", "3128", "serverrequire")]
        [InlineData("proxy.local", "", "portrequire")]
        [InlineData("proxy.local", "70000", "port")]
        [InlineData("proxy.local", "8080", "true")]
        public void ProxyPage_ChecksThenSaves(string server, string port, string result)
        {
            Control pages = null;
            SentProperty(() => pages = LoadPages());
            NEProxyForm proxyForm = Find<NEProxyForm>(pages, "neProxyForm");
            Find<NEClientTextbox>(pages, "serverTextbox").UserText = server;
            Find<NEClientTextbox>(pages, "portTextbox").UserText = port;

            Assert.Equal(result, proxyForm.CheckProxy());
            if (result == "true")
            {
                JToken saved = SentProperty(() => NetExtender.Settings.Properties.Instance.SetProxyConfig(proxyForm.GetCurrentProxy()));
                Assert.Equal("8080", (string)saved["proxyConfig"]["port"]);
                Assert.Equal("p.pac", (string)saved["proxyConfig"]["proxyFilePath"]);
            }
        }

        [Fact]
        public void PasswordTip_ShowsDaysLeft()
        {
            NEChangePasswordTip tip = new NEChangePasswordTip();
            tip.SetExpireDay(12);
            Assert.Contains(tip.Controls.OfType<Label>(), label => label.Text.Contains("12"));
        }
    }
}
