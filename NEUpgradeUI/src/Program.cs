/*
 * Starts the Windows Forms UI. It clears the default web proxy, checks the certificates of the
 * running assembly and returns without showing anything if that check fails. It then picks a UI
 * culture, sets the shared utilities up with that culture and runs MainForm until it closes.
 */
using NEUpgradeUI;
using NetExtender;
using System;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace NEUpgradeUI
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            WebRequest.DefaultWebProxy = null;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (!NECommonUtil.ValidateAllCertificates(Assembly.GetExecutingAssembly().Location))
            {
                return;
            }
            // Lowercasing lets a name such as en-US match a lowercase list entry; any name that is
            // not in the list falls back to en-us.
            string current_language = CultureInfo.CurrentCulture.Name.ToLower();
            if (!NECommonUtil.LANGURAGE_LIST.Contains(current_language))
            {
                current_language = "en-us";
            }
            // The thread culture and NECommonUtil.Init get the same name, so both work in the same
            // language.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(current_language);
            NECommonUtil.Init(current_language);
            Application.Run(new MainForm());
        }
    }
}
