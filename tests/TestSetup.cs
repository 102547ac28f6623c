using System.IO;
using System.Windows.Forms;
using Xunit;

// The program keeps its display settings and the active unit in static fields, so the tests
// run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
}
