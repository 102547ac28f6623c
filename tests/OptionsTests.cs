/*
 * Runs the program as its own mono process with start options and checks the file it saves on
 * exit. The test first saves a settings file from an in-process window with the volts/div knob at
 * 5, then starts the program with LOADFILE, GO, EXITAFTERCAPTURE and SAVEFILEBEFOREEXIT. It
 * expects exit code 0, the same VDiv line in the exit file, and captured logic data that changes
 * across the record.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace MSO1800.Tests
{
    public class OptionsTests : IClassFixture<UnitStandIn>
    {
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "mso-option-tests");

        // frmDSO_Load reads the options through Environment.GetCommandLineArgs, so the program is
        // started as a user starts it, with the unit's stand-in plugged in (the test host's
        // LD_PRELOAD and MONO_REGISTRY_PATH pass on to it).
        static int RunProgram(params string[] options)
        {
            // Only the assembly path is quoted; each option is joined to its value with no
            // separator and the options are joined by spaces, so a path containing a space would
            // split into two arguments.
            var psi = new ProcessStartInfo("mono", "\"" + typeof(frmDSO).Assembly.Location + "\" " + string.Join(" ", options))
            { UseShellExecute = false };
            using (var p = Process.Start(psi))
            {
                // After 90 s the process is killed and -1 is returned, so a program that never
                // exits fails the exit-code assertion instead of hanging the run.
                if (!p.WaitForExit(90000))
                {
                    p.Kill();
                    return -1;
                }
                return p.ExitCode;
            }
        }

        [Fact]
        public void LoadFileGoExitAfterCaptureAndSaveFileBeforeExit()
        {
            Directory.CreateDirectory(Dir);
            string load = Path.Combine(Dir, "start.msd"), saved = Path.Combine(Dir, "exit.msd");
            // Deleting the exit file first stops a file left by an earlier run from passing the
            // assertions.
            File.Delete(saved);
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                ((KnobControl.KnobControl)typeof(frmDSO).GetField("knobVDiv", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Value = 5;
                typeof(frmDSO).GetMethod("FileSaveBody", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { load, ".msd", false });
                form.Close();
            }
            string vDiv = File.ReadLines(load).First(l => l.StartsWith("VDiv(mv)="));

            Assert.Equal(0, RunProgram("NOLOGWARN", "LOADFILE" + load, "GO", "EXITAFTERCAPTURE", "SAVEFILEBEFOREEXIT" + saved));

            string[] lines = File.ReadAllLines(saved);
            Assert.Contains(vDiv, lines);
            // The stand-in's counting logic lines were captured.
            int row = System.Array.FindIndex(lines, l => l == "[Data]") + 2;
            Assert.NotEqual(lines[row + 100].Split(',')[3], lines[row + 900].Split(',')[3]);
        }
    }
}
