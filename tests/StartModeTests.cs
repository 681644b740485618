using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using NetExtender.Work;
using Xunit;

namespace NetExtender.Tests
{
    /// <summary>
    /// These tests change process-wide state (the registered copy, Program.MainForm, netlogon mode),
    /// so they run alone.
    /// </summary>
    [CollectionDefinition("StartModes", DisableParallelization = true)]
    public class StartModesCollection { }

    /// <summary>
    /// How Program.Main reads its arguments, and UriHandler's single running copy.
    /// </summary>
    [Collection("StartModes")]
    public class StartModeTests
    {
        private static object Call(string name, params object[] args)
        {
            return typeof(Program).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        [Fact]
        public void FirstCopyRegistersAndASecondCopyShowsItsWindow()
        {
            // No copy may be registered yet, or this test cannot act as the first one.
            Assert.Null(UriHandler.GetHandler());
            Assert.True(UriHandler.Register());
            MainForm form = new MainForm(false, true, false, false);
            // The handler acts on the form held in Program.MainForm, so this form must be set
            // there first.
            typeof(Program).GetProperty("MainForm", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, form);
            form.StopHandleQueryTimer();
            // Reading Handle creates the window handle before the second copy is asked to show the
            // window.
            IntPtr handle = form.Handle;
            Assert.Equal(FormWindowState.Minimized, form.WindowState);

            // Again after the tray's Hide Window.
            for (int i = 0; i < 2; i++)
            {
                Assert.True(UriHandler.GetHandler().ShowMainWindow());
                Stopwatch watch = Stopwatch.StartNew();
                // The window is restored at once and made opaque by its open timer a second later.
                while ((form.WindowState == FormWindowState.Minimized || !form.ShowInTaskbar || form.Opacity < 1) && watch.ElapsedMilliseconds < 5000)
                {
                    // Pump messages so the restore and the open timer run on this thread.
                    Application.DoEvents();
                }
                Assert.Equal(FormWindowState.Normal, form.WindowState);
                Assert.True(form.ShowInTaskbar);
                Assert.Equal(1.0, form.Opacity);
                ((ToolStripMenuItem)typeof(MainForm).GetField("showMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
                Assert.False(form.ShowInTaskbar);
            }
        }

        [Fact]
        public void BackgroundAndScriptCountAnywhereInAnyCase()
        {
            object[] args = { new[] { "-script", "-BACKGROUND" }, false, false };
            // Invoke copies the ref or out results back into args, so args[1] and args[2] hold
            // what CheckParam set.
            Call("CheckParam", args);
            Assert.Equal(new object[] { true, true }, new[] { args[1], args[2] });
            Assert.True((bool)Call("CheckParamValid", "-Background"));
        }

        [Fact]
        public void ToastActivationIsNotAFlag()
        {
            Assert.False((bool)Call("CheckParamValid", "-toastactivated"));
            Assert.True((bool)Call("IsToastActive", "-ToastActivated"));
        }

        [Fact]
        public void NetlogonModeIsKeptOnlyForSystem()
        {
            bool mode = true;
            NetExtenderUtil.SetNetLogonMode(ref mode);
            // Reset the process-wide flag so later tests do not start in netlogon mode.
            NetExtenderUtil.isNetLogon = false;
            // The mode stays true only under the system account.
            Assert.Equal(System.Security.Principal.WindowsIdentity.GetCurrent().IsSystem, mode);
        }
    }
}
