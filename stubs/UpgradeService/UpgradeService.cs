// Stand-in for the upgrade service that installs a new NetExtender version (a Windows service on
// the real host). It serves NEUpgradePipeCtS; startUpgrade runs the installer that
// UpgradeService.json beside it names ({"installer": "<path>"}), each queryStatus is answered on
// NEUpgradePipeStNC with the state of that run, and close drops the run.
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;

namespace UpgradeService
{
    class Program
    {
        private const string REQUEST_PIPE_NAME = "NEUpgradePipeCtS";
        private const string REPLY_PIPE_NAME = "NEUpgradePipeStNC";
        private static readonly object s_stateLock = new object();
        private static string s_status = "IDLE";
        private static string s_errorKey = "";

        static void Main(string[] args)
        {
            // Byte mode: mono refuses Message mode, and each request ends when the writer closes.
            NamedPipeServerStream requestPipe = new NamedPipeServerStream(REQUEST_PIPE_NAME, PipeDirection.In, 1, PipeTransmissionMode.Byte);
            Console.WriteLine($"Upgrade service stand-in listening on {REQUEST_PIPE_NAME}");
            while (true)
            {
                requestPipe.WaitForConnection();
                string request = new StreamReader(requestPipe, Encoding.UTF8).ReadToEnd();
                requestPipe.Disconnect();
                string action = request.Length == 0 ? null : JObject.Parse(request)["action"]?.ToString();
                Console.WriteLine($"request: {action}");
                switch (action)
                {
                    case "startUpgrade":
                        StartUpgrade();
                        break;
                    case "queryStatus":
                        ReplyStatus();
                        break;
                    case "close":
                        // The window gave up after an error: forget that run.
                        SetState("IDLE", "");
                        break;
                }
            }
        }

        private static void SetState(string status, string errorKey)
        {
            lock (s_stateLock)
            {
                s_status = status;
                s_errorKey = errorKey;
            }
            Console.WriteLine($"state: {status} {errorKey}");
        }

        private static void StartUpgrade()
        {
            lock (s_stateLock)
            {
                if (s_status == "PERFORMING")
                {
                    return;
                }
            }
            string settingsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpgradeService.json");
            string installer = File.Exists(settingsPath) ? JObject.Parse(File.ReadAllText(settingsPath))["installer"]?.ToString() : null;
            if (string.IsNullOrEmpty(installer) || !File.Exists(installer))
            {
                SetState("ERROR", "upgradeInstallerNotFound");
                return;
            }
            SetState("PERFORMING", "");
            new Thread(() =>
            {
                try
                {
                    Process process = Process.Start(new ProcessStartInfo(installer) { UseShellExecute = false });
                    process.WaitForExit();
                    Console.WriteLine($"installer exit code: {process.ExitCode}");
                    SetState(process.ExitCode == 0 ? "COMPELETE" : "ERROR", process.ExitCode == 0 ? "" : "upgradeInstallFailed");
                }
                catch (Exception e)
                {
                    Console.WriteLine($"installer failed: {e.Message}");
                    SetState("ERROR", "upgradeInstallFailed");
                }
            }).Start();
        }

        /// <summary>
        /// 002's ParseUpgradeMessage reads "status" and, for ERROR, data.defaultMessage as a key of
        /// its error table. The reply is one connection: write, then close.
        /// </summary>
        private static void ReplyStatus()
        {
            JObject reply = new JObject();
            lock (s_stateLock)
            {
                reply.Add("status", s_status);
                if (s_status == "ERROR")
                {
                    reply.Add("data", new JObject { { "defaultMessage", s_errorKey } });
                }
            }
            try
            {
                using (NamedPipeClientStream replyPipe = new NamedPipeClientStream(".", REPLY_PIPE_NAME, PipeDirection.Out))
                {
                    replyPipe.Connect(3000);
                    byte[] bytes = new UTF8Encoding(false).GetBytes(reply.ToString());
                    replyPipe.Write(bytes, 0, bytes.Length);
                }
                Console.WriteLine($"reply: {reply["status"]}");
            }
            catch (Exception e)
            {
                Console.WriteLine($"reply to {REPLY_PIPE_NAME} failed: {e.Message}");
            }
        }
    }
}
