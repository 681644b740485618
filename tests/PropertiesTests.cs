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
    /// The Properties and Logs pages of the client's window filled from a queryProperties reply;
    /// a change saved to the service and acting at once; the proxy page's layout and Save.
    /// </summary>
    [Collection("VpnPipe")]
    public class PropertiesTests
    {
        private const string Reply = "{\"type\":\"queryProperties\",\"mtu\":\"20000\",\"autoConnectAtStartup\":true,\"enableDebugLog\":true," +
            "\"proxyConfig\":{\"proxyEnable\":true,\"type\":\"manual\",\"hostname\":\"proxy.local\",\"port\":\"3128\",\"proxyFilePath\":\"p.pac\"}}";

        /// <summary>The property text of the client's next saveProperties request, parsed.</summary>
        private static JToken Saved(ClientWindow client) => JObject.Parse((string)client.Service.Next("saveProperties")["property"]);

        [Fact]
        public void PropertiesReplyFillsThePagesAndSavesAnOutOfRangeMtuAsTheDefault()
        {
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    PlayedService.Reply("IDLE", JObject.Parse(Reply));
                    Assert.Equal("1420", (string)Saved(client)["mtu"]);
                    PropertyArgs args = client.Ui(() => NetExtender.Settings.Properties.Instance.GetProperties());
                    Assert.True(args.autoConnectAtStartup && args.minimizeWhenClose && args.enableDebugLog);
                    Assert.Equal("1420", args.mtu);
                    Assert.Equal(new object[] { true, true, "proxy.local" }, client.Ui(() => new object[] { Find<NEClientCheckbox>(client.Page<NEProperties>(), "autoConnectCheckbox").userChecked,
                        Find<NEClientCheckbox>(client.Page<NELogs>(), "enableDebugCheckbox").userChecked, Find<NEClientTextbox>(client.Page<NEProperties>(), "serverTextbox").UserText }));
                });
            }
        }

        /// <summary>Packet capture ticked on the Properties page shows the capture bar on the Connection page.</summary>
        [Fact]
        public void CaptureTickedShowsTheCaptureBar()
        {
            using (ClientWindow client = new ClientWindow())
            {
                Control bar = Find<Control>(client.Page<NELogin>(), "neCaptureBar");
                client.Run(() =>
                {
                    Assert.False(client.Ui(() => bar.Visible));
                    client.Ui(() => ClientWindow.Press(Find<NEClientCheckbox>(client.Page<NEProperties>(), "enableCheckbox")));
                    Assert.True(client.Ui(() => bar.Visible));
                });
            }
        }

        /// <summary>A setting ticked on the Settings page acts at once: Close then goes to the tray.</summary>
        [Fact]
        public void MinimizeWhenClosedTickedOnTheSettingsPageSendsCloseToTheTray()
        {
            using (ClientWindow client = new ClientWindow())
            {
                NEClientCheckbox box = Find<NEClientCheckbox>(client.Page<NEProperties>(), "minimizeClosedCheckbox");
                client.Run(() =>
                {
                    PlayedService.Reply("IDLE", new JObject { ["type"] = "queryProperties", ["mtu"] = "1420", ["minimizeWhenClose"] = false });
                    client.Until(() => !box.userChecked);
                    client.Ui(() => ClientWindow.Press(box));
                    // Read first, as a Close with the setting off ends the process, and the tests with it.
                    Assert.True(client.Ui(() => client.Page<NEProperties>().GetCurrentProperties().minimizeWhenClose));
                    client.Ui(() => ClientWindow.Press(Find<Control>(client.Form, "closeButton")));
                    Assert.Equal(0, client.Ui(() => client.Form.Opacity));
                });
            }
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
                    if (banner == nameof(Localization.ChangesSaved))
                    {
                        // At their given sizes the boxes and buttons lie inside the page, Save left of Cancel.
                        Assert.Empty(client.Ui(() => proxy.Controls.Cast<Control>().Where(c => (c is NEClientTextbox || c is NEClientButton) && c.Right > proxy.Width).Select(c => c.Name).ToArray()));
                        Assert.True(client.Ui(() => Find<NEClientButton>(proxy, "saveButton").Right <= Find<NEClientButton>(proxy, "cancelButton").Left));
                    }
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
