using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NetExtender.Tests
{
    /// <summary>
    /// The jobs that reach a Windows host program (the stand-ins in stubs/bin, put first on PATH
    /// here as the start command does), run through the pages that start them.
    /// </summary>
    public class HostJobsTests
    {
        static HostJobsTests()
        {
            string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/bin"));
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            NETraceLogs.Init();
        }

        /// <summary>Gives the page a window handle and the UI context the client runs its pages in.</summary>
        internal static T Open<T>(T page) where T : Control
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            _ = page.Handle;
            return page;
        }

        internal static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

        /// <summary>Runs the message loop until done holds, at most ms milliseconds.</summary>
        internal static void Pump(Func<bool> done, int ms)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); !done() && DateTime.Now < end; Thread.Sleep(1))
            {
                Application.DoEvents();
            }
        }

        /// <summary>The file's text from byte at on, read beside its writer.</summary>
        internal static string Text(string path, long at = 0)
        {
            using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                file.Position = at;
                return new StreamReader(file, Encoding.ASCII).ReadToEnd();
            }
        }

        [Fact]
        public void DiagnosticsPingShowsTheEchoRepliesInThePage()
        {
            NEDiagnosticsForm page = Open(new NEDiagnosticsForm());
            NEClientTextbox host = Find<NEClientTextbox>(page, "hostTextbox");
            host.UserText = "127.0.0.1";
            ClientWindow.Click(Find<NEClientButton>(page, "enterButton"));
            Assert.False(host.Enabled);
            Pump(() => host.Enabled, 30000);
            Assert.Contains("bytes from 127.0.0.1", Find<Control>(page, "resultLabel").Text);
            // The last lines, which come after the process ends, show too.
            Assert.Contains("packets transmitted", Find<Control>(page, "resultLabel").Text);
        }

        [Fact]
        public void DiagnosticsStopEndsALongPing()
        {
            NEDiagnosticsForm page = Open(new NEDiagnosticsForm());
            NEClientTextbox host = Find<NEClientTextbox>(page, "hostTextbox");
            // The cmd.exe stand-in hands ping's own options on: a minute of echoes.
            host.UserText = "127.0.0.1 -c 60";
            ClientWindow.Click(Find<NEClientButton>(page, "enterButton"));
            int pid = ((Process)typeof(NEDiagnosticsForm).GetField("process", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page)).Id;
            ClientWindow.Click(Find<NEClientButton>(page, "enterButton"));
            Pump(() => host.Enabled, 10000);
            Assert.Throws<ArgumentException>(() => Process.GetProcessById(pid));
        }

        [Fact]
        public void DiagnosticsIpconfigPageShowsTheAddressesThenTheRouteTable()
        {
            NEDiagnosticsForm page = Open(new NEDiagnosticsForm());
            page.CommonDisplayPage(LabelEventArgs.ControlType.ipconfig);
            Pump(() => Find<NEClientButton>(page, "enterButton").Enabled, 30000);
            string text = Find<Control>(page, "resultLabel").Text;
            // ipconfig's first line names the machine and its last lines the DNS servers; all come before the route table.
            Assert.True(text.Contains(Environment.MachineName) && text.Contains("DNS Servers:"), text);
            Assert.True(text.IndexOf("Route Table") > text.IndexOf("DNS Servers:"), text);
        }

        [Fact]
        public void LogsExportZipsTheGuiLogIntoDownloads()
        {
            string downloads = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
            string[] before = Directory.GetFiles(downloads, "NetExtender-*.zip");
            NELogs page = Open(new NELogs());
            ClientWindow.Click(Find<NEClientButton>(page, "exportLogsButton"));
            // The zip is the export's result; the explorer.exe stand-in then opens Downloads (lists
            // it). The zip is complete once its end record ("PK" 5 6), written last, is in.
            Func<string> zip = () => Directory.GetFiles(downloads, "NetExtender-*.zip").Except(before).SingleOrDefault();
            Pump(() => { try { return Text(zip()).Contains("PK\u0005\u0006"); } catch (Exception) { return false; } }, 60000);
            // Entry names are stored as plain text in a zip (the test project has no zip reference).
            string names = Text(zip());
            Assert.Contains(Path.GetFileName(NECommonUtil.GUI_DEBUG_PATH_STR), names);
            Assert.Contains("routeinfo-", names);
            File.Delete(zip());
        }

        [Fact]
        public void ScriptsEditCreatesTheBatchFileAndOpensItInNotepad()
        {
            File.Delete(NECommonUtil.CONNECTED_SCRIPT_PATH_STR);
            long at = new FileInfo(NECommonUtil.GUI_DEBUG_PATH_STR).Length;
            ClientWindow.Click(Find<NEClientButton>(Open(new NEScriptsForm()), "connectButton"));
            Assert.True(File.Exists(NECommonUtil.CONNECTED_SCRIPT_PATH_STR));
            Assert.DoesNotContain("Failed to open", Text(NECommonUtil.GUI_DEBUG_PATH_STR, at));
        }
    }
}
