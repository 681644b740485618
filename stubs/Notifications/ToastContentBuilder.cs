// Stand-in for the Windows notification centre's toast builder: a toast's lines go to standard
// output, since this machine has no notification centre.
using System;
using System.Collections.Generic;

namespace Microsoft.Toolkit.Uwp.Notifications
{
    public class ToastContentBuilder
    {
        private readonly List<string> lines = new List<string>();

        public ToastContentBuilder AddText(string text)
        {
            lines.Add(text);
            return this;
        }

        public void Show()
        {
            Console.WriteLine("[toast] " + string.Join(" | ", lines));
        }
    }
}
