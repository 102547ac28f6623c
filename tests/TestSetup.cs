using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;
using Xunit.Sdk;

// The program keeps its display settings and the active unit in static fields, so the tests
// run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: MSO1800.Tests.CleanUpAfterEachTest]

namespace MSO1800.Tests
{
    static class Program
    {
        /// <summary>
        /// The main window as the program starts it, without the settings that an earlier run
        /// saved: the program keeps MSO.ini and the .msd settings beside CommonAppDataPath, under
        /// a name joined with a backslash (a folder with MONO_IOMAP=all, part of the name without).
        /// </summary>
        public static frmDSO NewMainWindow()
        {
            string folder = new FileInfo(Application.CommonAppDataPath).DirectoryName;
            foreach (string name in new[] { "MSO.ini", "MSO_Settings.msd", "MSO19B_Settings.msd" })
            {
                File.Delete(Path.Combine(folder, name));
                File.Delete(folder + "\\" + name);
            }
            return new frmDSO();
        }
    }

    /// <summary>
    /// Leaves nothing of a test running into the next one. Without a ThreadException handler Mono
    /// prints an exception thrown in a window's handler and calls Application.Exit, which closes
    /// every open window and leaves a quit message that ends the next modal dialog at once; here
    /// the exception fails the test that caused it. A window disposed without closing (a test that
    /// failed before its Close) keeps the capture timer ticking, and a dialog helper's timer outlives
    /// a dialog that never opened: both are stopped, and windows still open are disposed.
    /// </summary>
    public class CleanUpAfterEachTestAttribute : BeforeAfterTestAttribute
    {
        static Exception HandlerError;

        static CleanUpAfterEachTestAttribute()
        {
            Application.ThreadException += (s, e) => HandlerError = HandlerError ?? e.Exception;
        }

        public override void Before(MethodInfo methodUnderTest)
        {
            HandlerError = null;
        }

        public override void After(MethodInfo methodUnderTest)
        {
            Dialogs.StopAll();
            if (frmDSO.timer1 != null) frmDSO.timer1.Stop();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Dispose();
            Exception e = HandlerError;
            HandlerError = null;
            if (e != null) ExceptionDispatchInfo.Capture(e).Throw();
        }
    }
}
