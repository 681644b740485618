using Newtonsoft.Json.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static NetExtender.Tests.ClientWindow;
using static NetExtender.Tests.HostJobsTests;
using static NetExtender.Tests.PlayedService;

namespace NetExtender.Tests
{
    /// <summary>
    /// The main window's own handling of the mouse wheel over its lists and of going to the tray,
    /// which mono drives differently from Windows.
    /// </summary>
    [Collection("VpnPipe")]
    public class WindowTests
    {
        private static void Wheel(Control list)
        {
            typeof(Control).GetMethod("OnMouseWheel", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120) });
        }

        /// <summary>Mono passes the wheel handlers a plain MouseEventArgs, not a HandledMouseEventArgs.</summary>
        [Fact]
        public void WheelScrollsTheProfileListAndADomainList()
        {
            NEClientCombobox combo = Open(new NEClientCombobox());
            for (int i = 0; i < 9; i++)
            {
                combo.AddList("Domain" + i);
            }
            ListBox domains = Find<ListBox>(combo, "listBox");
            Wheel(domains);
            Assert.True(domains.TopIndex > 0);

            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    NELogin login = client.Page<NELogin>();
                    client.Ui(() => Press(Find<PictureBox>(login, "DropButton")));
                    client.Ui(() => Wheel(Find<ListBox>(login, "ProfileList")));
                    Assert.True(client.Ui(() => client.Form.Created));
                });
            }
        }

        /// <summary>Going to the tray after a connect makes the window again; it keeps working.</summary>
        [Fact]
        public void MinimizeAfterConnectedKeepsTheWindow()
        {
            using (ClientWindow client = new ClientWindow())
            {
                client.Run(() =>
                {
                    Reply("IDLE", new JObject { ["type"] = "queryProperties", ["mtu"] = "1420", ["minimizeAfterConnected"] = true });
                    client.Until(() => client.Page<NEProperties>().GetCurrentProperties().minimizeAfterConnected);
                    client.Ui(() => Click(Find<NEClientButton>(client.Page<NELogin>(), "ConnectButton")));
                    client.Service.Next("connect");
                    Reply("CONNECTED", new JObject { ["type"] = "credential", ["result"] = "cacheUsernamePassword", ["vpnProto"] = "sslvpn", ["isAlwaysOn"] = "false" });
                    client.Until(() => !client.Form.ShowInTaskbar);
                    client.Ui(() => client.Form.Refresh());
                    Assert.False(client.Ui(() => client.Form.IsDisposed));
                });
            }
        }
    }
}
