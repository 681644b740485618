extern alias upgrade;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit.Sdk;

[assembly: NetExtender.Tests.ClientFrame]

namespace NetExtender.Tests
{
    /// <summary>
    /// The frame the program gives its windows, around every test. Before the first test, the
    /// client's fonts and culture are set up as Program.Main does before any window exists.
    /// Pages and windows register their reply handlers for the life of the process, as the program
    /// keeps them. A test's forms outlive it on a thread that is no longer pumped, so the handlers
    /// a test added are taken out after it: later tests' replies then never wait on those forms.
    /// </summary>
    public sealed class ClientFrameAttribute : BeforeAfterTestAttribute
    {
        private static readonly Type[] Handlers = { typeof(MessageHandler), typeof(upgrade::NEUpgradeUI.MessageHandler) };
        private static Dictionary<object, int>[] s_counts;

        private static T Field<T>(Type handler, string name) => (T)handler.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        public override void Before(MethodInfo methodUnderTest)
        {
            if (s_counts == null)
            {
                NECommonUtil.Init("en-us");
            }
            s_counts = Handlers.Select(h =>
            {
                IDictionary lists = Field<IDictionary>(h, "m_vpnMsgCBs");
                return lists.Keys.Cast<object>().ToDictionary(k => k, k => ((IList)lists[k]).Count);
            }).ToArray();
        }

        public override void After(MethodInfo methodUnderTest)
        {
            for (int i = 0; i < Handlers.Length; i++)
            {
                Mutex mutex = Field<Mutex>(Handlers[i], "m_msgCBMutex");
                mutex.WaitOne();
                foreach (DictionaryEntry entry in Field<IDictionary>(Handlers[i], "m_vpnMsgCBs"))
                {
                    IList list = (IList)entry.Value;
                    s_counts[i].TryGetValue(entry.Key, out int before);
                    while (list.Count > before) list.RemoveAt(list.Count - 1);
                }
                mutex.ReleaseMutex();
            }
        }
    }
}
