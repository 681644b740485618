using System;
using System.Linq;
using System.Windows.Forms;
using NetExtender.Properties;
using NetExtender.Settings;
using Newtonsoft.Json.Linq;
using Xunit;
using static NetExtender.Tests.HostJobsTests;

namespace NetExtender.Tests
{
    /// <summary>
    /// These tests play the service on its pipes, so they run one at a time.
    /// </summary>
    [CollectionDefinition("VpnPipe", DisableParallelization = true)]
    public class VpnPipeCollection { }

    /// <summary>
    /// The Properties and Logs pages filled from a queryProperties reply, and a change saved to the
    /// service, with the pages joined as MainForm.InitProperties joins them; the proxy page's Save
    /// in the client's window.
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

        /// <summary>
        /// Plays the service while act runs and returns the property text of the saveProperties
        /// request, parsed.
        /// </summary>
        private static JToken SentProperty(Action act)
        {
            using (PlayedService service = new PlayedService())
            {
                act();
                return JObject.Parse((string)service.Next("saveProperties")["property"]);
            }
        }

        [Fact]
        public void PropertiesReplyFillsThePagesAndSavesAnOutOfRangeMtuAsTheDefault()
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

        [Fact]
        public void CaptureSettingChangeIsSavedToTheService()
        {
            Control pages = null;
            SentProperty(() => pages = LoadPages());
            NEClientCheckbox box = Find<NEClientCheckbox>(pages, "enableCheckbox");

            JToken saved = SentProperty(() => box.userChecked = !box.userChecked);

            Assert.Equal(box.userChecked, (bool)saved["packetCaptureConfig"]["packetCaptureEnable"]);
            Assert.Equal(box.userChecked, NetExtender.Settings.Properties.Instance.GetProperties().packetCaptureConfig.packetCaptureEnable);
        }

        /// <summary>The page's Save checks the manual proxy's server and port, and saves or names the problem in a banner.</summary>
        [Theory]
        [InlineData("", "3128", nameof(Localization.ServerRequire))]
        [InlineData("proxy.local", "", nameof(Localization.PortRequire))]
        [InlineData("proxy.local", "70000", nameof(Localization.PortInvalid))]
        [InlineData("proxy.local", "8080", nameof(Localization.ChangesSaved))]
        public void ProxyPageSaveChecksThenSaves(string server, string port, string banner)
        {
            using (ClientWindow client = new ClientWindow())
            {
                NEProxyForm proxy = Find<NEProxyForm>(client.Page<NEProperties>(), "neProxyForm");
                client.Run(() =>
                {
                    PlayedService.Reply("IDLE", new JObject(JObject.Parse(Reply)) { ["mtu"] = "1420" });
                    client.Until(() => Find<NEClientTextbox>(proxy, "serverTextbox").UserText == "proxy.local");
                    client.Ui(() =>
                    {
                        Find<NEClientTextbox>(proxy, "serverTextbox").UserText = server;
                        Find<NEClientTextbox>(proxy, "portTextbox").UserText = port;
                        ClientWindow.Click(Find<NEClientButton>(proxy, "saveButton"));
                    });
                    client.Until(() => client.Banners().Contains(Localization.ResourceManager.GetString(banner)));
                    if (banner == nameof(Localization.ChangesSaved))
                    {
                        JToken saved = JObject.Parse((string)client.Service.Next("saveProperties")["property"]);
                        Assert.Equal(new[] { "8080", "p.pac" }, new[] { (string)saved["proxyConfig"]["port"], (string)saved["proxyConfig"]["proxyFilePath"] });
                    }
                });
            }
        }
    }
}
