/*
 * Stores the command-line arguments in HlpMain, allows only one running instance through a named
 * mutex, and runs the main form. If the mutex already exists, or creating it throws and leaves
 * bCreated false, it shows an error and exits. The mutex is released after the form's message loop
 * ends.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace Phalanx
{
    static class Program
    {
        private static Mutex mutexCreate = null;

        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            HlpMain.CmdLineArgs = args;

            bool bCreated = false;
            try
            {
                // With initiallyOwned set to true, a newly created mutex is owned by this thread.
                // That is why ReleaseMutex at the end must run on the same thread.
                mutexCreate = new Mutex(true, "Phalanx_CreateMutex", out bCreated);
            }
            catch { }

            Application.EnableVisualStyles();

            if (!bCreated)
            {
                MessageBox.Show("One instance of Phalanx is already active." + "\r\nYou can start only one instance at a time.", "Phalanx", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.ExitThread();
                return;
            }

            // This default has to be set before any window is created, which is why it comes
            // before Application.Run.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new formMain());

            mutexCreate.ReleaseMutex();
        }
    }
}
