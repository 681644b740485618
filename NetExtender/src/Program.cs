/*
 * Starts the Windows Forms client. It installs global exception handlers, picks a supported UI
 * culture, sets the process app user model ID and checks the assembly's certificates. It then
 * takes one of three paths. With "-netlogon" first, it may run a hidden main window. If
 * UriHandler.GetHandler finds an existing handler, it passes that handler a URI or a show-window
 * request and returns. Otherwise it registers itself and runs its own main form, handling any URI
 * argument once the form is shown. Both exception handlers log the error and the current stack,
 * show ApplicationError over the main form and end the process.
 */
using System;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using NetExtender.Work;
using System.Reflection;
using NetExtender.PopupForms;
using NetExtender.Properties;
using System.Globalization;

namespace NetExtender
{
    static class Program
    {
        /// <summary>
        /// Assigned by Main before Application.Run; the exception handlers use it as the owner of
        /// their error dialog.
        /// </summary>
        internal static MainForm MainForm { get; private set; }

        /// <summary>
        /// Sets the explicit AppUserModelID that Windows uses to group the process's taskbar
        /// entries and notifications.
        /// </summary>
        [DllImport("shell32.Dll", SetLastError = false)]
        private static extern int SetCurrentProcessExplicitAppUserModelID([MarshalAs(UnmanagedType.LPWStr)] string AppID);
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // An error that escapes is logged, shown as ApplicationError and ends the process.
            Application.ThreadException += GlobalThreadExceptionHandler;
            // Routes UI-thread exceptions to ThreadException; this must be set before any form is
            // created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            // Exceptions from other threads reach GlobalUnhandledExceptionHandler instead.
            AppDomain.CurrentDomain.UnhandledException += GlobalUnhandledExceptionHandler;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The name is lowercased before the list lookup; any culture not in the list falls
            // back to "en-us".
            string curCulture = System.Globalization.CultureInfo.CurrentCulture.Name.ToLower();
            if (!NECommonUtil.LANGURAGE_LIST.Contains(curCulture))
            {
                curCulture = "en-us";
            }
            // Set before NECommonUtil.Init and before any form is built, so localized strings load
            // in this culture.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(curCulture);
            NECommonUtil.Init(curCulture);
            SetCurrentProcessExplicitAppUserModelID("PritaVio NetExtender");
            // If the certificates fail, only the IntegrityCheck dialog is shown, then the process
            // exits with code 0.
            if (!NECommonUtil.ValidateAllCertificates(Assembly.GetExecutingAssembly().Location))
            {
                NEErrorForm errForm = new NEErrorForm();
                errForm.SetErrMessage(Localization.IntegrityCheck);
                errForm.StartPosition = FormStartPosition.CenterParent;
                errForm.UserOKButtonText = Localization.Accept;
                errForm.HideCancelButton = true;
                Application.Run(errForm);
                Environment.Exit(0);
                return;
            }
            bool needHideMainform = false;
            // "-netlogon" counts only as the first argument; SetNetLogonMode can clear the flag,
            // and then the normal start continues.
            if (args.Length != 0 && args[0] == "-netlogon")
            {
                needHideMainform = true;
                NetExtenderUtil.SetNetLogonMode(ref needHideMainform);
            }
            if (needHideMainform)
            {
                NETraceLogs.Init();
                NETraceLogs.Write(NETraceLogs.LogLevel.Debug,NETraceLogs.FormType.NEMain,"Init main in netlogon mode");
                // Logging is started first; this path skips URI registration and never checks for
                // a running instance.
                MainForm = new MainForm(false, false, false, needHideMainform);
                Application.Run(MainForm);
                return;
            }

            // A non-null handler means an existing instance takes the request; null means this
            // process must register and run the UI.
            IUriHandler handler = UriHandler.GetHandler();
            if (handler == null)
            {
                // Two attempts one second apart; if both fail, CannotRegister is shown and the
                // process exits.
                if (!UriHandler.Register())
                {
                    //Sometimes it can fail on the first time on newly installed Win10, so workaround that condition.
                    System.Threading.Thread.Sleep(1000);
                    if (!UriHandler.Register())
                    {
                        var errorForm = new NEErrorForm();
                        errorForm.SetErrMessage(Localization.CannotRegister);
                        errorForm.StartPosition = FormStartPosition.CenterParent;
                        errorForm.UserOKButtonText = Localization.Accept;
                        errorForm.HideCancelButton = true;
                        Application.Run(errorForm);
                        Environment.Exit(0);
                        return;
                    }
                }
            }
            else
            {
                //The App is started by uri
                if (args.Length != 0 && !CheckParamValid(args[0]))
                {
                    // "-toastactivated" only brings up the existing window; any other unrecognized
                    // first argument goes to it as a URI.
                    if (IsToastActive(args[0]))
                    {
                        handler.ShowMainWindow();
                        return;
                    }
                    handler.HandleUri(args[0]);
                    return;
                }
                // Here args[0], if present, is a recognized switch, so the window is shown only
                // when there are no arguments. A known switch reaches the bare return and the
                // process ends.
                if (args.Length == 0 || !CheckParamValid(args[0]))
                {
                    handler.ShowMainWindow();
                    return;
                }
                return;
            }
            // Logging starts here for the path that owns the main form.
            NETraceLogs.Init();
            // A first argument that is neither a known switch nor toast activation is a URI. It is
            // handled in the Shown event, so the window exists before the URI is processed.
            if (args.Length != 0 && !CheckParamValid(args[0]) && !IsToastActive(args[0]))
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEMain, "Init main in uri mode");
                MainForm = new MainForm(true, false,false,false);
                MainForm.Shown+=(object o, EventArgs e)=>{
                    new UriHandler().HandleUri(args[0]);
                };
            }
            else
            {
                //The App is directly started by icon or desktop shortcut
                bool Background = false;
                bool startScript = false;
                // Scans every argument case-insensitively, so "-Script" in any position also sets
                // startScript.
                CheckParam(args, ref Background, ref startScript);
                NETraceLogs.Write(NETraceLogs.LogLevel.Info, NETraceLogs.FormType.NEMain, $"Init main window,background:{Background},script:{startScript}");
                MainForm = new MainForm(false, Background, startScript, false);
            }
            NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEMain, "Start to show mainform");
            Application.Run(MainForm);
        }

        /// <summary>
        /// Unknown arguments are ignored, and flags are only ever set to true, never cleared.
        /// </summary>
        private static void CheckParam(string[] args, ref bool background, ref bool script)
        {
            foreach (string str in args)
            {
                switch (str.ToLower())
                {
                    case "-background":
                        background = true;
                        break;
                    case "-script":
                        script = true;
                        break;
                }
            }
        }

        /// <summary>
        /// True for an empty string and the three switches. "-toastactivated" gives false here, so
        /// callers test it separately with IsToastActive.
        /// </summary>
        private static bool CheckParamValid(string param)
        {
            param = param.ToLower();
            if (String.IsNullOrEmpty(param) || param == "-background" || param == "-netlogon" || param == "-script")
            {
                return true;
            }
            return false;
        }
        private static bool IsToastActive(string param)
        {
            param = param.ToLower();
            if (param == "-toastactivated")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Logs the exception, then shows a modal error dialog owned by MainForm. The finally block
        /// exits with code 0 even if showing the dialog throws.
        /// </summary>
        private static void GlobalUnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            Exception error = null;
            error = (Exception)e.ExceptionObject;
            // The failure may come before any NETraceLogs.Init call, so logging is started on
            // demand.
            if (!NETraceLogs.isInited())
            {
                NETraceLogs.Init();
            }
            NETraceLogs.Write(NETraceLogs.LogLevel.Error,NETraceLogs.FormType.NEUnknown,"Unhanled exception event triggered!");
            NETraceLogs.Write(NETraceLogs.LogLevel.Error,NETraceLogs.FormType.NEUnknown, error.Message + "\n" + error.StackTrace);

            // Records the handler's own call stack, not the exception's, as method names joined by
            // " -> ".
            System.Diagnostics.StackFrame[] frameArray = new System.Diagnostics.StackTrace().GetFrames();
            string traceString = "Current statckTrace:";
            foreach (var frame in frameArray)
            {
                traceString += frame.GetMethod().Name + " -> ";
            }
            NETraceLogs.Write(NETraceLogs.LogLevel.Debug,NETraceLogs.FormType.NEMain,traceString);
            try
            {
                MainForm.SetHandleQueryStatus(false);
                MainForm.ShowTransparentBox("", false);
                var errorForm = new NEErrorForm();
                errorForm.SetErrMessage(Localization.ApplicationError);
                errorForm.HideCancelButton = true;
                errorForm.UserNeedClose = true;
                errorForm.StartPosition = FormStartPosition.CenterParent;
                errorForm.ShowDialog(MainForm);
            }
            finally
            {
                Environment.Exit (0);
            }                                              
        }

        /// <summary>
        /// Same log, dialog and exit sequence as the unhandled-exception handler, for UI-thread
        /// exceptions raised through Application.ThreadException.
        /// </summary>
        private static void GlobalThreadExceptionHandler(object sender, ThreadExceptionEventArgs e)
        {
            Exception error = null;
            error = e.Exception;
            if (!NETraceLogs.isInited())
            {
                NETraceLogs.Init();
            }
            NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEUnknown, "Thread exception event triggered!");
            NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEUnknown, error.Message + "\n" + error.StackTrace);
            System.Diagnostics.StackFrame[] frameArray = new System.Diagnostics.StackTrace().GetFrames();
            string traceString = "Current statckTrace:";
            foreach (var frame in frameArray)
            {
                traceString += frame.GetMethod().Name + " -> ";
            }
            NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEMain, traceString);
            try
            {
                MainForm.SetHandleQueryStatus(false);
                MainForm.ShowTransparentBox("", false);
                var errorForm = new NEErrorForm();
                errorForm.SetErrMessage(Localization.ApplicationError);
                errorForm.HideCancelButton = true;
                errorForm.UserNeedClose = true;
                errorForm.StartPosition = FormStartPosition.CenterParent;
                errorForm.ShowDialog(MainForm);
            }
            finally
            {
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Lets other code change the app user model ID after the one Main sets at startup.
        /// </summary>
        public static void SetAppUserModelID(string appId)
        {
            SetCurrentProcessExplicitAppUserModelID(appId);
        }
    }
}
