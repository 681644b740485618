using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace NetExtender.Work
{
    /// <summary>
    /// Keeps one running copy per user. The registered copy listens on a named pipe; a later copy's
    /// handler writes each call as one line ("HandleUri link", "ShowMainWindow", "HideMainWindow")
    /// and the registered copy runs MainForm's method of that name. A handler made with
    /// new UriHandler() calls this copy's MainForm directly.
    /// </summary>
    public class UriHandler : IUriHandler
    {
        private static readonly string s_pipeName = "NEUriHandler" + NECommonUtil.GetOwnerString();
        private static NamedPipeServerStream s_server = null;
        private readonly StreamWriter m_writer = null;

        public UriHandler()
        {
        }

        private UriHandler(StreamWriter writer)
        {
            m_writer = writer;
        }

        /// <summary>
        /// A handler that reaches the registered copy, or null when none listens.
        /// </summary>
        public static IUriHandler GetHandler()
        {
            NamedPipeClientStream client = new NamedPipeClientStream(".", s_pipeName, PipeDirection.Out);
            try
            {
                client.Connect(500);
            }
            catch (Exception)
            {
                client.Dispose();
                return null;
            }
            return new UriHandler(new StreamWriter(client) { AutoFlush = true });
        }

        /// <summary>
        /// Makes this copy the one later copies reach; false when the pipe can't be created.
        /// </summary>
        public static bool Register()
        {
            try
            {
                s_server = new NamedPipeServerStream(s_pipeName, PipeDirection.In, 1);
            }
            catch (Exception e)
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEMain, "Register uri handler failed:" + e.Message);
                return false;
            }
            new Thread(Listen) { IsBackground = true }.Start();
            return true;
        }

        /// <summary>
        /// Serves one later copy at a time and reads its lines until it closes the pipe.
        /// </summary>
        private static void Listen()
        {
            try
            {
                while (true)
                {
                    s_server.WaitForConnection();
                    StreamReader reader = new StreamReader(s_server);
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        Run(line);
                    }
                    s_server.Disconnect();
                }
            }
            catch (Exception e)
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEMain, "Uri handler stopped:" + e.Message);
            }
        }

        private static void Run(string line)
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEMain, "Uri handler received:" + line);
            UriHandler handler = new UriHandler();
            try
            {
                if (line.StartsWith("HandleUri "))
                {
                    handler.HandleUri(line.Substring("HandleUri ".Length));
                }
                else if (line == "ShowMainWindow")
                {
                    handler.ShowMainWindow();
                }
                else if (line == "HideMainWindow")
                {
                    handler.HideMainWindow();
                }
            }
            catch (Exception e)
            {
                // The main form may not exist or have a window yet.
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEMain, "Uri handler call failed:" + e.Message);
            }
        }

        /// <summary>
        /// A handler from GetHandler writes the line to the registered copy; one made with
        /// new UriHandler() runs the call on this copy's MainForm.
        /// </summary>
        private bool Call(string line, Action local)
        {
            if (m_writer == null)
            {
                local();
                return true;
            }
            try
            {
                m_writer.WriteLine(line);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool HandleUri(string uri)
        {
            return Call("HandleUri " + uri, () => Program.MainForm.HandleUri(uri));
        }

        public bool ShowMainWindow()
        {
            return Call("ShowMainWindow", () => Program.MainForm.ShowMainWindow());
        }

        public bool HideMainWindow()
        {
            return Call("HideMainWindow", () => Program.MainForm.HideMainWindow());
        }
    }
}
