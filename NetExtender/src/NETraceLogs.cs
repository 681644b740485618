/*
 * Writes process-wide logs to two files, a debug log and a diagnostics log, whose paths come from
 * NECommonUtil. Init creates or rotates both files, appends a header and starts an hourly timer
 * that repeats the rotation check; writers drop everything until Init succeeds and again after
 * StopLog. All writers and the rotation share one lock and reopen the file in append mode, UTF-8
 * without a BOM, on every call, swallowing errors from the write itself. Any path that
 * NECommonUtil reports as a junction is skipped. A file over 5 MB is zipped to its name plus
 * ".zip" and recreated empty.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO.Compression;
using NetExtender.Settings;

namespace NetExtender
{
    class NETraceLogs
    {
        public enum LogLevel
        {
            Info,
            Warning,
            Error,
            Debug
        }
        public enum FormType
        {
            NEUnknown,
            NEMain,
            NELogin,
            NEAbout,
            NEDNS,
            NELogs,
            NEProperties,
            NERoutes,
            NEStatus,
        }

        /// <summary>
        /// Gates every writer, and also changes rotation timing: while false, an oversize file is
        /// rotated at once instead of waiting for the early-morning window.
        /// </summary>
        private static bool inited = false;
        /// <summary>
        /// A single lock for both files and for rotation, so a write never overlaps zipping or
        /// deleting a file.
        /// </summary>
        private static readonly object LockObject = new object();
        /// <summary>
        /// A Windows Forms timer, so its ticks only run while the thread that started it pumps
        /// messages.
        /// </summary>
        private static System.Windows.Forms.Timer rotateTimer = new System.Windows.Forms.Timer();

        public static void Init()
        {
            if (!inited)
            {
                // Runs while inited is still false, so an oversize log found at startup is rotated
                // at once, whatever the hour.
                CreateLogFile(new object(), new EventArgs());
                // Pads the column titles to fixed widths, for example "Date" to 22 characters and
                // "Level" to 10.
                string str = String.Format("{0,-22}{1,-10}{2,-15}{3}\n", "Date", "Level", "Tag", "Message");
                try
                {
                    using (StreamWriter sw = new StreamWriter(NECommonUtil.GUI_DEBUG_PATH_STR, true, new UTF8Encoding(false)))
                    {
                        sw.WriteLine("-------------------------------------------------------------------");
                        sw.WriteLine(str);
                    }

                    using (StreamWriter sw = new StreamWriter(NECommonUtil.GUI_DIAGNOSTICS_PATH_STR, true, new UTF8Encoding(false)))
                    {
                        sw.WriteLine("-------------------------------------------------------------------");
                    }
                }
                catch
                {
                    // Leaving inited false keeps all writers silent and lets a later Init call try
                    // again.
                    inited = false;
                    return;
                }
                /* 创建第一个 log 文件，并且启动一个定时器重新创建，主要是解决当日志切分的时候，同时打半夜 12 点时，
                 * 文件可能超过 5MB 情况。 目前阈值为 5MB, 时间 00:00:00 - 01:59:59 为文件打包时间 */
                rotateTimer.Interval = 1 * 60 * 60 * 1000;      /* 每小时查一次 */
                rotateTimer.Tick += new EventHandler(CreateLogFile);
                rotateTimer.Start();
                inited = true;
            }
        }

        public static bool isInited()
        {
            return inited;
        }

        public static void Write(LogLevel level, FormType tag, string message)
        {
            if (!inited) return;

            // Debug entries are dropped unless the enableDebugLog setting is on; the other levels
            // always pass this check.
            if ((!Settings.Properties.Instance.GetProperties().enableDebugLog) && (level == LogLevel.Debug))
            {
                return;
            }

            // The backslashes make the slashes and colon literal, so the timestamp does not follow
            // culture-specific separators. The trailing "\n" plus WriteLine leaves a blank line
            // after each entry.
            string str = String.Format("{0,-24}{1,-10}{2,-15}{3}\n",
                                        DateTime.Now.ToString("MM\\/dd\\/yyyy h\\:mm:ss tt"),
                                        GetLevelString(level),
                                        GetFormTypeString(tag),
                                        message);

            // Checked before taking the lock, so a junctioned log path costs no locking.
            if (NECommonUtil.IsJunctionFile(NECommonUtil.GUI_DEBUG_PATH_STR))
            {
                return;
            }

            // Enter with Exit in finally releases the lock even when opening or writing the file
            // throws.
            Monitor.Enter(LockObject);
            try
            {
                using (StreamWriter sw = new StreamWriter(NECommonUtil.GUI_DEBUG_PATH_STR, true, new UTF8Encoding(false)))
                {
                    sw.WriteLine(str);
                }
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                Monitor.Exit(LockObject);
            }
        }

        /// <summary>
        /// Any value outside the enum falls through to "Info".
        /// </summary>
        private static string GetLevelString(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Warning:
                    {
                        return "Warning";
                    }
                case LogLevel.Error:
                    {
                        return "Error";
                    }
                case LogLevel.Debug:
                    {
                        return "Debug";
                    }
                case LogLevel.Info:
                default:
                    {
                        return "Info";
                    }
            }
        }

        /// <summary>
        /// Any value without its own case, including NEUnknown, prints as "Unknown".
        /// </summary>
        private static string GetFormTypeString(FormType type)
        {
            switch (type)
            {
                case FormType.NEMain:
                    {
                        return "NEMain";
                    }
                case FormType.NELogin:
                    {
                        return "NELogin";
                    }
                case FormType.NEAbout:
                    {
                        return "NEAbout";
                    }
                case FormType.NEDNS:
                    {
                        return "NEDNS";
                    }
                case FormType.NELogs:
                    {
                        return "NELogs";
                    }
                case FormType.NEProperties:
                    {
                        return "NEProperties";
                    }
                case FormType.NERoutes:
                    {
                        return "NERoutes";
                    }
                case FormType.NEStatus:
                    {
                        return "NEStatus";
                    }
                case FormType.NEUnknown:
                default:
                    {
                        return "Unknown";
                    }
            }
        }

        /// <summary>
        /// Adds only a timestamp, with no level or tag, and is not filtered by the debug-log
        /// setting.
        /// </summary>
        public static void WriteDiagnosticsCmd(string message)
        {
            if (!inited) return;

            string str = String.Format("{0,-24}{1}\n", DateTime.Now.ToString("MM\\/dd\\/yyyy h\\:mm:ss tt"), message);

            if (NECommonUtil.IsJunctionFile(NECommonUtil.GUI_DIAGNOSTICS_PATH_STR))
            {
                return;
            }
            Monitor.Enter(LockObject);
            try
            {
                using (StreamWriter sw = new StreamWriter(NECommonUtil.GUI_DIAGNOSTICS_PATH_STR, true, new UTF8Encoding(false)))
                {
                    sw.WriteLine(str);
                }
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                Monitor.Exit(LockObject);
            }
        }

        /// <summary>
        /// Writes the text exactly as given, with no timestamp, for content that follows a line
        /// from WriteDiagnosticsCmd.
        /// </summary>
        public static void WriteDiagnosticsContent(string message)
        {
            if (!inited) return;

            if (NECommonUtil.IsJunctionFile(NECommonUtil.GUI_DIAGNOSTICS_PATH_STR))
            {
                return;
            }
            Monitor.Enter(LockObject);
            try
            {
                using (StreamWriter sw = new StreamWriter(NECommonUtil.GUI_DIAGNOSTICS_PATH_STR, true, new UTF8Encoding(false)))
                {
                    sw.WriteLine(message);
                }
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                Monitor.Exit(LockObject);
            }
        }

        public static void ClearLog()
        {
            // Stopping first makes writers drop entries and halts the rotation timer while the
            // files are deleted.
            StopLog();
            try
            {
                string logDir = Path.GetDirectoryName(NECommonUtil.GUI_DEBUG_PATH_STR);
                if (NECommonUtil.IsJunctionFile(NECommonUtil.GUI_DEBUG_PATH_STR)
                    || NECommonUtil.IsJunctionFolder(logDir))
                {
                    // Returning here also skips the Init call below, so logging stays stopped.
                    return;
                }
                if (NECommonUtil.IsJunctionFile(NECommonUtil.GUI_DIAGNOSTICS_PATH_STR))
                {
                    return;
                }
                File.Delete(NECommonUtil.GUI_DEBUG_PATH_STR);
                File.Delete(NECommonUtil.GUI_DIAGNOSTICS_PATH_STR);
            }
            catch(Exception e)
            {

            }
            // Recreates both files with fresh headers and restarts the hourly timer.
            Init();
        }

        public static void StopLog()
        {
            if (inited)
            {
                inited = false;
                rotateTimer.Stop();
            }
        }

        /* 可以创建 log 文件 */
        public static void CreateLogFile(string filename)
        {
            // Both flags are recorded inside the lock and reported through Write after it is
            // released. Write records nothing while inited is false, so reports made during Init
            // are dropped.
            bool rotateDone = false;
            bool accessRuleFailed = false;

            // An existing file is skipped if it or its folder is a junction; a missing file is
            // skipped only if its folder is a junction.
            if (File.Exists(filename))
            {
                string logDir = Path.GetDirectoryName(filename);
                if (NECommonUtil.IsJunctionFile(filename)
                    || NECommonUtil.IsJunctionFolder(logDir))
                {
                    return;
                }
            }
            else
            {
                string logDir = Path.GetDirectoryName(filename);
                if (NECommonUtil.IsJunctionFolder(logDir))
                {
                    return;
                }
            }

            Monitor.Enter(LockObject);
            try
            {
                if (File.Exists(filename))
                {
                    // The limit is 5 × 1024 × 1024 = 5,242,880 bytes, and only a strictly larger
                    // file is rotated.
                    if (new FileInfo(filename).Length > (5 * 1024 * 1024))
                    {
                        DateTime now = DateTime.Now;
                        /*  log.txt 文件大小大于 5M, 做日志切分, 如果此时是主进程， 等到晚上 12 点以后做日志切分；如果此时是登录进程, 立刻做日志切分，
                         *  但是会导致日志中断，大小会超过 5M，采用第一种方法等主进程执行 */
                        if ((!inited) || (inited && (now.Hour >= 0 && now.Hour < 2)))
                        {
                            /*  打包文件名 log.txt.zip */
                            string rotateFileName = filename + ".zip";
                            // Only one archive is kept, because any previous zip is deleted first.
                            // The entry holds the bare file name without its folder.
                            try
                            {
                                if (File.Exists(rotateFileName))
                                {
                                    File.Delete(rotateFileName);
                                }
                                using (ZipArchive zip = ZipFile.Open(rotateFileName, ZipArchiveMode.Create))
                                {
                                    zip.CreateEntryFromFile(filename, Path.GetFileName(filename));
                                }
                            }
                            catch
                            {

                            }
                            finally
                            {
                                // The finally block deletes the original even when zipping failed,
                                // so in that case the oversize log is discarded with no archive.
                                rotateDone = true;
                                File.Delete(filename);
                            }
                        }
                    }
                }

                // Also handles a first run, or a run after ClearLog, by creating the folder and an
                // empty file.
                if (!File.Exists(filename))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(filename));
                    File.Create(filename).Close();

                    // Only a newly created file is passed to NECommonUtil.SetFileAccessRule; a
                    // false result is logged once the lock is released.
                    if (!NECommonUtil.SetFileAccessRule(filename))
                    {
                        accessRuleFailed = true;
                    }
                }
            }
            catch
            {
                return;
            }
            finally
            {
                Monitor.Exit(LockObject);
            }

            if (rotateDone)
            {
                // This message always goes to the debug log, even when the file that was rotated
                // is the diagnostics log.
                Write(LogLevel.Info, FormType.NEUnknown, $"{Path.GetFileName(filename)} log rotate done.");
            }

            if (accessRuleFailed)
            {
                Write(LogLevel.Error, FormType.NEUnknown, "Run as admin, and grant full control to users failed");
            }
        }

        /// <summary>
        /// Serves as both the timer's Tick handler and Init's first step. It does nothing while
        /// MainForm.isExportingLog() returns true, so no file is rotated or recreated during an
        /// export.
        /// </summary>
        public static void CreateLogFile(object sender, EventArgs e)
        {
            if (MainForm.isExportingLog())
            {
                return ;
            }

            CreateLogFile(NECommonUtil.GUI_DEBUG_PATH_STR);
            CreateLogFile(NECommonUtil.GUI_DIAGNOSTICS_PATH_STR);
        }
    }
}
