using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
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

        /// <summary>The top of the scroll thumb the list's owner draws beside it.</summary>
        private static int Thumb(Control owner) => (int)owner.GetType().GetField("m_scrollCurrentHeight", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// Mono scrolls a list box on the wheel itself, but only the client's handlers move the
        /// thumb; mono passes them a plain MouseEventArgs, not a HandledMouseEventArgs.
        /// </summary>
        [Fact]
        public void WheelMovesTheThumbOfTheProfileListAndOfADomainList()
        {
            NEClientCombobox combo = Open(new NEClientCombobox());
            for (int i = 0; i < 9; i++)
            {
                combo.AddList("Domain" + i);
            }
            Press(Find<PictureBox>(combo, "directionPicBox"));
            int before = Thumb(combo);
            Wheel(Find<ListBox>(combo, "listBox"));
            Assert.True(Thumb(combo) > before);

            using (ClientWindow client = new ClientWindow(Enumerable.Range(0, 7).Select(i => NewProfile("Office " + i, "LocalDomain", "local", i == 0 ? 1 : 0)).ToArray()))
            {
                NELogin login = client.Page<NELogin>();
                client.Run(() =>
                {
                    client.Ui(() => Press(Find<PictureBox>(login, "DropButton")));
                    int top = client.Ui(() => Thumb(login));
                    client.Ui(() => Wheel(Find<ListBox>(login, "ProfileList")));
                    Assert.True(client.Ui(() => Thumb(login)) > top);
                });
            }
        }

        /// <summary>Going to the tray after a connect makes the window again: the form's new window, which paints;
        /// a double-click on the tray icon brings it back, and a banner shown in the tray then fades without a fault.</summary>
        [Fact]
        public void MinimizeAfterConnectedMakesTheWindowAgainAndItPaints()
        {
            using (ClientWindow client = new ClientWindow())
            {
                int paints = 0;
                client.Form.Paint += (sender, e) => paints++;
                IntPtr first = client.Form.Handle;
                Exception fault = null;
                ThreadExceptionEventHandler faulted = (sender, e) => fault = e.Exception;
                Application.ThreadException += faulted;
                try
                {
                    client.Run(() =>
                    {
                        Reply("IDLE", new JObject { ["type"] = "queryProperties", ["mtu"] = "1420", ["minimizeAfterConnected"] = true });
                        client.Until(() => client.Page<NEProperties>().GetCurrentProperties().minimizeAfterConnected);
                        client.ConnectWithTheSavedCredentials();
                        client.Until(() => !client.Form.ShowInTaskbar);
                        Assert.NotEqual(first, client.Ui(() => client.Form.Handle));
                        int before = paints;
                        client.Ui(() => client.Form.Refresh());
                        Assert.True(paints > before);
                        client.Ui(() => MainForm.ShowMessageForm("Shown in the tray"));
                        object icon = typeof(MainForm).GetField("notifyIcon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client.Form);
                        client.Ui(() => typeof(NotifyIcon).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(icon, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) }));
                        client.Until(() => client.Form.ShowInTaskbar);
                        client.Until(() => !client.Banners().Contains("Shown in the tray"), 20000);
                    });
                }
                finally
                {
                    // Left on, it would keep a later test's UI fault from reaching mono's own handling.
                    Application.ThreadException -= faulted;
                }
                Assert.Null(fault);
            }
        }

        /// <summary>The tray's Connect To: item shows a window that went to the tray by Hide Window, and connects.</summary>
        [Fact]
        public void TrayConnectToShowsTheWindowAndConnects()
        {
            using (ClientWindow client = new ClientWindow())
            {
                Func<string, ToolStripMenuItem> item = name => (ToolStripMenuItem)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client.Form);
                client.Run(() =>
                {
                    client.Ui(() => item("showMenu").PerformClick());
                    client.Until(() => !client.Form.ShowInTaskbar);
                    // The menu is filled as it opens.
                    client.Ui(() => typeof(MainForm).GetMethod("notifyMenu_Opened", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(client.Form, new object[] { null, EventArgs.Empty }));
                    client.Ui(() => item("connectStripMenuItem").DropDownItems["Office"].PerformClick());
                    client.Service.Next("connect");
                    Assert.True(client.Ui(() => client.Form.ShowInTaskbar));
                });
            }
        }
    }
}
