/*
 * Opens the log viewer on a file that Logger has just written and on a file that does not exist,
 * then checks the viewer's virtual list rows and its status text. Each test uses a random name in
 * the temp folder, so runs do not collide.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Phalanx;
using Xunit;

namespace Phalanx.Tests
{
    public class LogViewTests
    {
        [Fact]
        public void LogViewerShowsTheLinesTheLoggerWrote()
        {
            string sFile = Path.Combine(Path.GetTempPath(), "PhalanxTest_" + Path.GetRandomFileName() + ".log");
            Logger log = new Logger('S');
            Assert.True(log.Start(sFile));
            log.WriteLine("Server is listening on 127.0.0.1:110", true);
            log.WriteLine("Client connected", true);
            log.Close();

            using (formLogView frm = new formLogView())
            {
                frm.pubLogFile = sFile;
                frm.pubLogFileType = HlpMain.LogFileType.Server;
                frm.Show();
                // DoEvents handles the window messages that are waiting after Show, before the
                // private list is read by reflection.
                Application.DoEvents();

                ListView lv = (ListView)typeof(formLogView).GetField("lvLog", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frm);
                // Two WriteLine calls give three rows, so the last written line is at index 2.
                Assert.Equal(3, lv.VirtualListSize);
                Assert.Equal("Client connected", lv.Items[2].Text);
            }
            File.Delete(sFile);
        }

        [Fact]
        public void LogViewerWithoutTheLogFileSaysSo()
        {
            using (formLogView frm = new formLogView())
            {
                frm.pubLogFile = Path.Combine(Path.GetTempPath(), "PhalanxTest_" + Path.GetRandomFileName() + ".log");
                frm.Show();
                Application.DoEvents();
                // The expected text comes from Lang.GetStr with the same fallback, so the check
                // holds in whichever language is loaded.
                Assert.Equal(Lang.GetStr("LogView.slState.Error", "Protokoll kann nicht geladen werden."), TestProgram.Field<ToolStripStatusLabel>(frm, "slState").Text);
            }
        }
    }
}
