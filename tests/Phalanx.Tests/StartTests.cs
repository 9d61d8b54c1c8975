/*
 * Drives the program through two starts, with a WinForms timer standing in for the user, and
 * checks the setup, the files written on exit and the log left behind. The first start shows the
 * configuration dialog, which the timer confirms, and must reach the Ready status text. Closing it
 * must then write the ini, statistics and Bayes files. The ini is edited to start minimised and
 * static state is reset as for a new process, so the second start must reach Ready while hidden,
 * appear through the tray menu and never show the dialog again. The timer also counts and closes
 * any "Logging not possible" boxes, and none may appear.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Phalanx.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Reads the status bar label through reflection, since slStatus is a private field of
        /// formMain.
        /// </summary>
        private static string StatusText(formMain frm)
        {
            return TestProgram.Field<ToolStripStatusLabel>(frm, "slStatus").Text;
        }

        [Fact]
        public void FirstStartRunsSetupSecondStartIsReadyAndExitSaves()
        {
            TestProgram prog = new TestProgram();
            int iConfigShown = 0, iErrorShown = 0;

            // the user presses OK in the first-run configuration dialog
            Timer tmr = new Timer { Interval = 100 };
            // The WinForms timer ticks on the UI thread only while messages are pumped, such as
            // inside PumpUntil, and it stays running through both starts.
            tmr.Tick += delegate
            {
                foreach (Form frmBox in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Logging not possible").ToList())
                {
                    iErrorShown++;
                    frmBox.Close();
                }
                formConfig frmConfig = Application.OpenForms.OfType<formConfig>().FirstOrDefault();
                // An absent or hidden dialog is skipped, so only a visible dialog is counted and
                // clicked.
                if (frmConfig == null || !frmConfig.Visible) return;
                iConfigShown++;
                ((Button)frmConfig.Controls.Find("btnOk", true)[0]).PerformClick();
            };
            tmr.Start();

            formMain frm = new formMain();
            frm.Show();
            // The Ready text is fetched through Lang with its German default, so the check matches
            // whichever language was loaded; on failure the assert message shows the last status
            // text.
            Assert.True(TestProgram.PumpUntil(() => StatusText(frm) == Lang.GetStr("Main.slStatus.Ready", "Bereit.")), StatusText(frm));
            Assert.Equal(1, iConfigShown);
            Assert.True(File.Exists(prog.ProgramPath + "Phalanx.cfg"));
            foreach (string sFile in new[] { "Whitelist.txt", "MailingList.txt", "Blacklist.txt", "DnsblServer.lst", "UrlblServer.lst", "UserDef.rules" })
                Assert.True(File.Exists(prog.UserDataPath + sFile), sFile);
            Assert.True(Directory.Exists(prog.UserDataPath + "RuleSets"));

            // Datei > Beenden, once the server thread has settled
            TestProgram.PumpUntil(() => false, 500);
            HlpMain.Settings.ExitNoWarnMsg = true;
            frm.Close();
            TestProgram.PumpUntil(() => frm.IsDisposed);
            Assert.True(File.Exists(prog.UserDataPath + "Phalanx.ini"));
            Assert.True(File.Exists(prog.UserDataPath + "Statistics.xml"));
            Assert.True(File.Exists(prog.UserDataPath + "Bayes" + Path.DirectorySeparatorChar + "Bayes.wdb"));

            // second start, as a new process, minimised to the tray; then tray menu > Show
            string sIni = prog.UserDataPath + "Phalanx.ini";
            // Changes only the StartMinimized value in the saved ini, so the next start opens
            // hidden.
            File.WriteAllText(sIni, File.ReadAllText(sIni).Replace("<StartMinimized>0<", "<StartMinimized>1<"));
            TestProgram.NewProcess();
            frm = new formMain();
            frm.Show();
            Assert.True(TestProgram.PumpUntil(() => StatusText(frm) == Lang.GetStr("Main.slStatus.Ready", "Bereit.")), StatusText(frm));
            Assert.False(frm.Visible);
            TestProgram.Field<ToolStripMenuItem>(frm, "pmnuNotifyShow").PerformClick();
            TestProgram.PumpUntil(() => false, 1000);
            // Stopped only here, so a configuration dialog shown by the second start would still
            // have been counted.
            tmr.Stop();
            Assert.True(frm.Visible);
            Assert.Equal(Lang.GetStr("Main.slStatus.Ready", "Bereit."), StatusText(frm));
            // a connection count update shows the tray icon it showed before, with no new native icon
            System.IntPtr hIcon = TestProgram.Field<NotifyIcon>(frm, "notifyMain").Icon.Handle;
            frm.SetStatus(1, "0", -1);
            Assert.Equal(hIcon, TestProgram.Field<NotifyIcon>(frm, "notifyMain").Icon.Handle);
            Assert.Equal(0, iErrorShown);
            Assert.Equal(1, iConfigShown);
            string sLog;
            // Opened with FileShare.ReadWrite so the read works even if the server log is still
            // open for writing.
            using (StreamReader sr = new StreamReader(new FileStream(prog.UserDataPath + "Logs" + Path.DirectorySeparatorChar + "Server.log", FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                sLog = sr.ReadToEnd();
            Assert.Contains("Phalanx POP3 server started and listen on port", sLog);
            Assert.DoesNotContain("ERROR", sLog);
            // The log keeps entries from both starts, so exactly two startup lines with the
            // current version are expected, one per start.
            Assert.Equal(2, sLog.Split('\n').Count(l => l.Contains("] Phalanx " + HlpMain.Config.AppVersion + " started.")));
            frm.Close();
            TestProgram.PumpUntil(() => frm.IsDisposed);
        }
    }
}
