/*
 * Drives the real main window and its settings dialog with WinForms timers. StartProgram writes a
 * minimal Phalanx.ini, shows formMain and clicks OK on the formConfig dialog until the status
 * reads ready. ShowSettings invokes the menu handler, which blocks in the dialog's modal loop
 * while a timer runs the given steps in order; each step returns true once it has acted. Handler,
 * InServerEditor, Click and Answer build those steps for private handlers, the server editor and
 * message boxes. The tests check that OK applies and saves settings, and how Bayes learning and
 * cleaning change the database.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Phalanx.Tests
{
    /// <summary>
    /// Extras > Einstellungen in the started program: the dialog is driven by a timer while it is shown modally.
    /// </summary>
    public class SettingsTests
    {
        private static formMain StartProgram(TestProgram prog, int iPort)
        {
            Directory.CreateDirectory(prog.UserDataPath);
            // Only the server port is set, so the program listens on a free port that the test
            // chooses.
            File.WriteAllText(prog.UserDataPath + "Phalanx.ini", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<Settings><Pop3Server><Port>" + iPort + "</Port></Pop3Server></Settings>");
            Timer tmr = new Timer { Interval = 100 };
            // Click returns false while no formConfig is shown, so the ticks before and after that
            // dialog do nothing.
            tmr.Tick += delegate { Click(Application.OpenForms.OfType<formConfig>().FirstOrDefault(), "btnOk"); };
            tmr.Start();
            formMain frm = new formMain();
            frm.Show();
            // The status is compared with the localized ready text and its fallback. The timer is
            // stopped only after startup has finished.
            Assert.True(TestProgram.PumpUntil(() => TestProgram.Field<ToolStripStatusLabel>(frm, "slStatus").Text == Lang.GetStr("Main.slStatus.Ready", "Bereit.")));
            tmr.Stop();
            return frm;
        }

        /// <summary>
        /// Returns false when the form is missing, hidden or has its button disabled, so the step
        /// is tried again on the next tick. Find searches nested controls, and [0] throws if no
        /// control has that name.
        /// </summary>
        private static bool Click(Form frm, string sButton)
        {
            if (frm == null || !frm.Visible) return false;
            Button btn = (Button)frm.Controls.Find(sButton, true)[0];
            if (!btn.Enabled) return false;
            btn.PerformClick();
            return true;
        }

        /// <summary>Answers the next message box or folder dialog of Mono's Windows Forms with the given button.</summary>
        internal static bool Answer(string sButton)
        {
            // ToArray copies the list because a click can close a form and change OpenForms during
            // the loop.
            foreach (Form frm in Application.OpenForms.Cast<Form>().ToArray())
            {
                // The program's own windows are skipped, so only a message box or folder dialog is
                // answered, using its first button with matching text.
                if (!frm.Visible || frm is formMain || frm is formSettings) continue;
                Button btn = AllControls(frm).OfType<Button>().FirstOrDefault(b => b.Text == sButton);
                if (btn == null) continue;
                btn.PerformClick();
                return true;
            }
            return false;
        }

        private static Control[] AllControls(Control c)
        {
            // Builds a depth-first list in which each control is followed by all of its
            // descendants.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x))).ToArray();
        }

        /// <summary>Opens Extras > Einstellungen and runs the steps, one per timer tick once it is ready, until the dialog closes.</summary>
        private static void ShowSettings(formMain frm, params Func<formSettings, bool>[] steps)
        {
            // i is the index of the next step. It moves on only when a step returns true, so a
            // step that is not ready yet runs again 100 ms later.
            int i = 0;
            DateTime dtEnd = DateTime.Now.AddSeconds(30);
            Timer tmr = new Timer { Interval = 100 };
            tmr.Tick += delegate
            {
                if (DateTime.Now > dtEnd)
                {
                    // a step never came: close the dialogs so that the test fails instead of hanging
                    Application.OpenForms.Cast<Form>().LastOrDefault(x => !(x is formMain))?.Close();
                    return;
                }
                formSettings frmSettings = Application.OpenForms.OfType<formSettings>().FirstOrDefault();
                if (frmSettings != null && frmSettings.Visible && i < steps.Length && steps[i](frmSettings)) i++;
            };
            tmr.Start();
            // Invoke returns only when the modal dialog closes, so the timer ticks inside its
            // message loop. Afterwards every step must have run; six steps leave i at 6.
            typeof(formMain).GetMethod("mnuExtrasSettings_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, new object[] { frm, EventArgs.Empty });
            tmr.Stop();
            Assert.Equal(steps.Length, i);
        }

        private static Func<formSettings, bool> Handler(string sName)
        {
            return frm =>
            {
                MethodInfo mi = typeof(formSettings).GetMethod(sName, BindingFlags.Instance | BindingFlags.NonPublic);
                // BeginInvoke queues the handler instead of calling it, because the handler may
                // open a modal editor or message box that would block this tick. The step counts
                // as done at once.
                frm.BeginInvoke((MethodInvoker)delegate { mi.Invoke(frm, new object[] { frm, EventArgs.Empty }); });
                return true;
            };
        }

        private static Func<formSettings, bool> InServerEditor(Action<formDnsUrlBLEdit> fnEdit)
        {
            return frm =>
            {
                // The editor may not be open yet when the tick comes; returning false makes the
                // step run again.
                formDnsUrlBLEdit frmEdit = Application.OpenForms.OfType<formDnsUrlBLEdit>().FirstOrDefault();
                if (frmEdit == null || !frmEdit.Visible) return false;
                fnEdit(frmEdit);
                return Click(frmEdit, "btnOk");
            };
        }

        [Fact]
        public void OkSavesThePagesAndTheRunningProgramUsesThem()
        {
            TestProgram prog = new TestProgram();
            int iNewPort = TestProgram.FreePort();
            formMain frm = StartProgram(prog, TestProgram.FreePort());

            ShowSettings(frm,
                f =>
                {
                    // The first step changes values on two pages and selects the DNSBL node in the
                    // options tree before the add and edit handlers run.
                    TestProgram.Field<NumericUpDown>(f, "nudServerPort").Value = iNewPort;
                    TestProgram.Field<NumericUpDown>(f, "nudScoreSpam").Value = 20;
                    TreeView tvOpt = TestProgram.Field<TreeView>(f, "tvOpt");
                    tvOpt.SelectedNode = tvOpt.Nodes.Find("tnDNSBL", true)[0];
                    return true;
                },
                Handler("pmnuDnsblAdd_Click"),
                InServerEditor(e => TestProgram.Field<TextBox>(e, "txtServer").Text = "dnsbl.test.example"),
                Handler("pmnuDnsblEdit_Click"),
                InServerEditor(e =>
                {
                    // The edit dialog shows the server added two steps earlier; rbScore and
                    // nudScore then give it a score of 7.
                    Assert.Equal("dnsbl.test.example", TestProgram.Field<TextBox>(e, "txtServer").Text);
                    TestProgram.Field<RadioButton>(e, "rbScore").Checked = true;
                    TestProgram.Field<NumericUpDown>(e, "nudScore").Value = 7;
                }),
                f => Click(f, "btnOk"));

            // applied: the server listens on the new port, the filters read the server list back from DnsblServer.lst
            Assert.Contains("listen on port " + iNewPort, File.ReadAllText(prog.UserDataPath + "Logs" + Path.DirectorySeparatorChar + "Server.log"));
            // Connecting to the new port shows that the running server took it.
            using (TcpClient client = new TcpClient("127.0.0.1", iNewPort))
            {
                // the server reports the connection to the main window, so the window's loop keeps running meanwhile
                System.Threading.Tasks.Task<string> greeting = System.Threading.Tasks.Task.Run(() => new StreamReader(client.GetStream()).ReadLine());
                Assert.True(TestProgram.PumpUntil(() => greeting.IsCompleted));
                Assert.StartsWith("+OK", greeting.Result);
            }
            Assert.Equal(20, HlpMain.Settings.AntiSpam.SpamScore);
            // Exactly one DNSBL server exists, the one added and then edited in the dialog.
            CBLServer server = Assert.Single(HlpMain.DNSBL);
            Assert.Equal("dnsbl.test.example", server.Server);
            Assert.Equal(7, server.Score);

            // ExitNoWarnMsg lets Close go through without a prompt. The ini is read only once the
            // form is disposed.
            HlpMain.Settings.ExitNoWarnMsg = true;
            frm.Close();
            TestProgram.PumpUntil(() => frm.IsDisposed);
            string sIni = File.ReadAllText(prog.UserDataPath + "Phalanx.ini");
            Assert.Contains("<Port>" + iNewPort + "</Port>", sIni);
            Assert.Contains("<SpamScore>20</SpamScore>", sIni);
        }

        [Fact]
        public void BayesLearnsFromAFolderAndCleanKeepsTheCounts()
        {
            TestProgram prog = new TestProgram();
            formMain frm = StartProgram(prog, TestProgram.FreePort());
            string sDir = Path.Combine(prog.AppDataPath, "Spam");
            Directory.CreateDirectory(sDir);
            for (int i = 1; i <= 2; i++)
                File.WriteAllText(Path.Combine(sDir, i + ".eml"), "From: winner@cheap-pills.example\r\nSubject: Free casino money " + i + "\r\n\r\nBuy cheap viagra now!\r\n");
            // The learn handler is pointed at this folder, and the two Answer("OK") steps confirm
            // the dialogs that follow it.
            HlpMain.Settings.Filter.Bayes.LearnLastSpamDir = sDir;

            // learn spam from the folder, then OK merges into the database
            ShowSettings(frm,
                Handler("btnBayesLearnSpam_Click"),
                f => Answer("OK"),
                f => Answer("OK"),
                f => Click(f, "btnOk"));
            // Record 0 holds the counts, here InSpam 2 for the two learned messages. More than
            // five records means words were stored as well.
            Assert.Equal(2u, HlpMain.BayesDB.BayesData[0].InSpam);
            Assert.True(HlpMain.BayesDB.BayesData.Count > 5);

            // clean with a minimum the young database does not reach: the words go, record 0 with the counts stays
            ShowSettings(frm,
                f => { TestProgram.Field<NumericUpDown>(f, "nudBayesMinWordCount").Value = TestProgram.Field<NumericUpDown>(f, "nudBayesMinWordCount").Maximum; return true; },
                Handler("btnBayesClean_Click"),
                f => Answer("Yes"),
                f => Click(f, "btnOk"));
            // Only record 0 is left, and it still counts both spam messages.
            CBayesDB.CDBRecord rec = Assert.Single(HlpMain.BayesDB.BayesData);
            Assert.Equal(2u, rec.InSpam);

            HlpMain.Settings.ExitNoWarnMsg = true;
            frm.Close();
            TestProgram.PumpUntil(() => frm.IsDisposed);
            Assert.True(frm.IsDisposed);
        }
    }
}
