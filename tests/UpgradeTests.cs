extern alias upgrade;
using Newtonsoft.Json.Linq;
using System;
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
    /// Jobs 51-54: the upgrade window, with the tests playing the upgrade service's pipes.
    /// </summary>
    public class UpgradeTests
    {
        private const BindingFlags ALL = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// Serves NEUpgradePipeCtS, as the upgrade service does, for the one message send() writes.
        /// </summary>
        private static JObject Receive(Action send)
        {
            using (NamedPipeServerStream server = new NamedPipeServerStream(Pipe.DEF_SEND_VPN_UPGRADE_PIPE_NAME, PipeDirection.In, 1, PipeTransmissionMode.Byte))
            {
                Task<string> read = Task.Run(() => { server.WaitForConnection(); return new StreamReader(server).ReadToEnd(); });
                send();
                Assert.True(read.Wait(10000));
                return JObject.Parse(read.Result);
            }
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
        public void Job51_JapaneseCultureGetsJapaneseText()
        {
            using (MainForm form = NewForm("ja-jp"))
            {
                Assert.Equal("NetExtender はアップグレード中です。状況: 初期化中...", Field(form, "messageLabel").Text);
            }
            Util.Init("en-us");
        }

        [Fact]
        public void Job52_NoReplyFor120SecondsShowsNotResponding()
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

        [Fact]
        public void Job53_CompleteIsParsedAndSavedDataArrivesOverThePipe()
        {
            Assert.Equal(MessageCallBackData.MessageResponseType.status_complete_type, new ParseUpgradeMessage().ParseJson("{\"status\":\"COMPELETE\"}", MessageCallBackData.MessageType.startUpgrade).m_responseType);
            string sent = "{\"status\":\"DISCONNECTED\",\"data\":{\"type\":\"customizedData\",\"hostname\":\"127.0.0.1\"}}";
            string received = null;
            ManualResetEvent arrived = new ManualResetEvent(false);
            Func<MessageCallBackData.MessageData, int> callback = data => { received = data.m_rawData; arrived.Set(); return 0; };
            MessageHandler.Instance.AddMessageCallBack(MessageCallBackData.MessageResponseType.customized_data_type, callback);
            try
            {
                using (NamedPipeClientStream client = new NamedPipeClientStream(".", Pipe.DEF_LIST_VPN_UPGRADE_PIPE_NAME, PipeDirection.Out))
                {
                    client.Connect(3000);
                    new StreamWriter(client) { AutoFlush = true }.Write(sent);
                }
                Assert.True(arrived.WaitOne(5000));
                Assert.Equal(sent, received);
            }
            finally
            {
                MessageHandler.Instance.RemoveMessageCallBack(MessageCallBackData.MessageResponseType.customized_data_type, callback);
            }
        }

        [Fact]
        public void Job54_ErrorShowsMappedTextAndCloseSendsClose()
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
