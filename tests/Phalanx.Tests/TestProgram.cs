/*
 * Builds a separate program folder and AppData folder for each test and resets the program's
 * static state, so each test behaves like a first start. The constructor copies the test output
 * folder, points APPDATA and the current directory at the copies, then calls NewProcess.
 * NewProcess can be called again mid-test to simulate a restart. PumpUntil and Field let tests
 * wait on the WinForms message loop and read private form fields. Tests run one at a time, since
 * they share environment variables, the current directory and static state.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Phalanx.Tests
{
    /// <summary>
    /// A fresh program folder (Phalanx.exe and its shipped data) and a fresh %APPDATA%, as a first start sees them.
    /// </summary>
    internal class TestProgram
    {
        /// <summary>
        /// Ends with a directory separator, so file names can be appended directly.
        /// </summary>
        public readonly string ProgramPath;
        public readonly string AppDataPath;

        public TestProgram()
        {
            // A random folder name under the temp path keeps each test's files apart from those of
            // every other test.
            string sRoot = Path.Combine(Path.GetTempPath(), "PhalanxTest_" + Path.GetRandomFileName());
            ProgramPath = Path.Combine(sRoot, "Program") + Path.DirectorySeparatorChar;
            AppDataPath = Path.Combine(sRoot, "AppData");
            // Copies the test output folder, so the program finds its shipped files next to
            // itself; CopyDir leaves out folders named runner.
            CopyDir(AppDomain.CurrentDomain.BaseDirectory, ProgramPath);
            Directory.CreateDirectory(AppDataPath);
            // Redirects APPDATA to the fresh folder; UserDataPath expects the program's user data
            // under its Phalanx subfolder.
            Environment.SetEnvironmentVariable("APPDATA", AppDataPath);
            Directory.SetCurrentDirectory(ProgramPath);
            NewProcess();
        }

        /// <summary>The static state a new process of the program starts with: no window listens, empty Bayes DBs.</summary>
        public static void NewProcess()
        {
            HlpMain.CmdLineArgs = new string[0];
            // Both SetStatus delegates are replaced with empty ones, so status calls made after an
            // earlier form is gone reach no window.
            typeof(HlpMain).GetField("SetStatus", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, (HlpMain.SetStatusDelegate)delegate { });
            typeof(TPoolSvr).GetField("SetStatus", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(HlpMain.ThreadPoolServer, (TPoolSvr.SetStatusDelegate)delegate { });
            HlpMain.BayesDB = new CBayesDB();
            HlpMain.TempBayesDB = new CBayesDB();
        }

        public string UserDataPath { get { return Path.Combine(AppDataPath, "Phalanx") + Path.DirectorySeparatorChar; } }

        private static void CopyDir(string sFrom, string sTo)
        {
            Directory.CreateDirectory(sTo);
            foreach (string sFile in Directory.GetFiles(sFrom))
                File.Copy(sFile, Path.Combine(sTo, Path.GetFileName(sFile)));
            foreach (string sDir in Directory.GetDirectories(sFrom))
                if (Path.GetFileName(sDir) != "runner")
                    CopyDir(sDir, Path.Combine(sTo, Path.GetFileName(sDir)));
        }

        /// <summary>A TCP port on 127.0.0.1 that nothing listens on.</summary>
        public static int FreePort()
        {
            // Port 0 lets the system choose an unused port, which is read back and then released.
            System.Net.Sockets.TcpListener tl = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            tl.Start();
            int iPort = ((System.Net.IPEndPoint)tl.LocalEndpoint).Port;
            tl.Stop();
            return iPort;
        }

        /// <summary>Runs the message loop until the condition holds or the time is up.</summary>
        public static bool PumpUntil(Func<bool> fnDone, int iMilliseconds = 10000)
        {
            DateTime dtEnd = DateTime.Now.AddMilliseconds(iMilliseconds);
            // The condition is checked before pumping, so one that already holds returns at once;
            // the 20 ms sleep keeps the loop from spinning.
            while (!fnDone() && DateTime.Now < dtEnd)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // Evaluated once more, so a condition that became true right at the deadline still
            // counts.
            return fnDone();
        }

        public static T Field<T>(object oObject, string sName)
        {
            // Only instance non-public fields are searched; a wrong name makes GetField return
            // null and the call throw.
            return (T)oObject.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oObject);
        }
    }
}
