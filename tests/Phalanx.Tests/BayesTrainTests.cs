/*
 * Tests the Bayes correction window against the undo store. Messages are auto-learned as ham
 * through RuleMgr, which records them in Bayes.udb and keeps a word file per message under
 * MessageStore. The tests then drive formBayesTrain's private list view and menu items through
 * TestProgram.Field and answer its message boxes from a timer. They check the message counters of
 * HlpMain.BayesDB and the undo lines. All of this state lives in static HlpMain fields, so most
 * tests start with NewUndoStore.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Phalanx;
using Xunit;

namespace Phalanx.Tests
{
    public class BayesTrainTests
    {
        private static formBayesTrain OpenBayesTrain()
        {
            formBayesTrain frm = new formBayesTrain();
            // DoEvents lets queued window messages be handled before the test reads the window's
            // controls.
            frm.Show();
            Application.DoEvents();
            return frm;
        }

        /// <summary>An empty undo store in a new program folder, with empty Bayes databases and no user rules.</summary>
        private static void NewUndoStore()
        {
            TestProgram prog = new TestProgram();
            // Both paths end with a separator, because the undo folder, the word files and
            // Bayes.udb are built by appending names to them.
            HlpMain.Config.BayesPath = prog.AppDataPath + Path.DirectorySeparatorChar;
            HlpMain.Config.BayesUndoPath = HlpMain.Config.BayesPath + "MessageStore" + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(HlpMain.Config.BayesUndoPath);
            HlpMain.BayesDB = new CBayesDB();
            HlpMain.TempBayesDB = new CBayesDB();
            // With no user rules nothing scores, so each auto-learned message gets score 0.
            HlpMain.Rules = new CRules();
        }

        /// <summary>A message with score 0 is auto-learned as ham and kept in the undo store; the idle merge adds it.</summary>
        private static void AutoLearnAsHam(string sSubject)
        {
            RuleMgr rm = new RuleMgr();
            rm.SetStatus += delegate { };
            string sMessage = "From: Best Deals <winner@cheap.example>\r\nTo: alice@example.com\r\nSubject: " + sSubject + "\r\n\r\nFree casino money, buy now.\r\n";
            string sLog = "";
            RuleMgr.CRuleMgrResult res;
            Assert.True(rm.ProcessMessage(ref sMessage, false, new ConnectionInfo(), ref sLog, out res));
            Assert.Contains("Bayes learned this message as HAM.", sLog);
            // Auto-learning writes to TempBayesDB, and only this merge makes the message count in
            // BayesDB. That is why the first test sees 0 spam and 1 ham only after this call.
            HlpMain.BayesDB.UpdateDB(ref HlpMain.TempBayesDB);
        }

        /// <summary>Runs the action and answers each message box it shows with the first of the buttons the box has.</summary>
        private static List<string> AnswerBoxes(Action fnAction, params string[] asButtons)
        {
            // A WinForms timer ticks on the UI thread, so it keeps firing while fnAction is
            // blocked inside a modal box. Each tick takes the newest visible open form that is not
            // the Bayes window. It tries the given button names in order until
            // SettingsTests.Answer accepts one, then records that form's title, so the list holds
            // one title per answered box. The timer is disposed as soon as fnAction returns.
            List<string> lsTitles = new List<string>();
            using (System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer { Interval = 100 })
            {
                tmr.Tick += delegate
                {
                    Form frmBox = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !(f is formBayesTrain));
                    if (frmBox != null && asButtons.Any(SettingsTests.Answer)) lsTitles.Add(frmBox.Text);
                };
                tmr.Start();
                fnAction();
            }
            return lsTitles;
        }

        private static string[] UndoLines()
        {
            // Lines are tab-separated. The tests read field 0 as the kind ("S" after relearning as
            // spam) and field 2 as the word file name under BayesUndoPath. A leading U+FEFF is
            // stripped so the first line's kind compares as written.
            return File.ReadAllLines(HlpMain.Config.BayesPath + "Bayes.udb").Select(s => s.TrimStart('\uFEFF')).ToArray();
        }

        /// <summary>
        /// The counters move from 0 spam and 1 ham to 1 spam and 0 ham only once the change is
        /// saved; the undo record then starts with "S".
        /// </summary>
        [Fact]
        public void MarkingAnAutoLearnedHamMessageAsSpamRelearnsIt()
        {
            NewUndoStore();

            // the undo store is empty: the window opens and shows no message
            using (formBayesTrain frm = OpenBayesTrain())
                Assert.Equal(0, TestProgram.Field<ListView>(frm, "lvMails").VirtualListSize);

            AutoLearnAsHam("You are a winner");
            Assert.Equal(new uint[] { 0, 1 }, new[] { HlpMain.BayesDB.SpamMessages, HlpMain.BayesDB.HamMessages });

            using (formBayesTrain frm = OpenBayesTrain())
            {
                ListView lv = TestProgram.Field<ListView>(frm, "lvMails");
                Assert.Equal(1, lv.VirtualListSize);
                // On a virtual list only the index is selected, and PerformClick runs the menu
                // handler just as a click would.
                lv.SelectedIndices.Add(0);
                TestProgram.Field<ToolStripMenuItem>(frm, "pmnuMailsAsSpam").PerformClick();
                TestProgram.Field<ToolStripMenuItem>(frm, "pmnuMailsSave").PerformClick();
            }
            Assert.Equal(new uint[] { 1, 0 }, new[] { HlpMain.BayesDB.SpamMessages, HlpMain.BayesDB.HamMessages });
            Assert.StartsWith("S\t", UndoLines()[0]);
        }

        /// <summary>
        /// Two ham messages (0 spam, 2 ham) are marked as spam, and the word file of one is gone.
        /// Saving shows one error box and relearns only the other message (1 spam, 1 ham). The
        /// failed message remains an unsaved change, so closing asks to save, and the test answers
        /// No.
        /// </summary>
        [Fact]
        public void SavingRelearnsTheOtherMessagesWhenOneWordFileIsGone()
        {
            NewUndoStore();
            AutoLearnAsHam("You are a winner");
            AutoLearnAsHam("Claim your prize");
            using (formBayesTrain frm = OpenBayesTrain())
            {
                // the clean-up of the message store removes the word file of the newest message, listed first
                File.Delete(HlpMain.Config.BayesUndoPath + UndoLines()[1].Split('\t')[2]);
                ListView lv = TestProgram.Field<ListView>(frm, "lvMails");
                lv.SelectedIndices.Add(0);
                lv.SelectedIndices.Add(1);
                TestProgram.Field<ToolStripMenuItem>(frm, "pmnuMailsAsSpam").PerformClick();
                Assert.Equal(new[] { Lang.GetStr("BayesTrain.MsgSaveChangesErrTitle", "Änderungen übernehmen") },
                    AnswerBoxes(TestProgram.Field<ToolStripMenuItem>(frm, "pmnuMailsSave").PerformClick, "OK"));
                Assert.Equal(new uint[] { 1, 1 }, new[] { HlpMain.BayesDB.SpamMessages, HlpMain.BayesDB.HamMessages });
                Assert.Equal(new[] { "S", "S" }, UndoLines().Select(s => s.Split('\t')[0]));

                // the message not relearned is still a change to save
                Assert.Equal(new[] { Lang.GetStr("BayesTrain.MsgSaveChangesTitle", "Änderungen Speichern") }, AnswerBoxes(frm.Close, "No"));
            }
        }

        [Fact]
        public void ConfirmingWhileAConnectionIsOpenKeepsTheCorrection()
        {
            // The test connects to the proxy's port and reads its "+OK" greeting, so a session is
            // open while the commands run.
            Pop3ProxyTests.Proxy proxy = new Pop3ProxyTests.Proxy();
            try
            {
                HlpMain.Rules = new CRules();
                AutoLearnAsHam("You are a winner");
                string sWordFile = HlpMain.Config.BayesUndoPath + UndoLines()[0].Split('\t')[2];
                using (formBayesTrain frm = OpenBayesTrain())
                {
                    ListView lv = TestProgram.Field<ListView>(frm, "lvMails");
                    using (TcpClient client = new TcpClient("127.0.0.1", proxy.Port))
                    {
                        Assert.StartsWith("+OK", new StreamReader(client.GetStream()).ReadLine());
                        lv.SelectedIndices.Add(0);
                        TestProgram.Field<ToolStripMenuItem>(frm, "pmnuMailsAsSpam").PerformClick();
                        foreach (string sConfirm in new[] { "pmnuMailsRemove", "pmnuMailsRemoveAll" })
                        {
                            // Yes, then the warning that connections are open and the error are answered with OK
                            Assert.Equal(3, AnswerBoxes(TestProgram.Field<ToolStripMenuItem>(frm, sConfirm).PerformClick, "Yes", "OK").Count);
                            // The entry and its word file must survive both the Remove and the
                            // Remove All command.
                            Assert.Equal(1, lv.VirtualListSize);
                            Assert.True(File.Exists(sWordFile));
                        }
                    }
                    // the session's end runs the idle check; the window saves once it is over
                    Assert.True(TestProgram.PumpUntil(() => Connection.GetConnectionCount() == 0));
                    // The condition never holds, so this only pumps messages for the full limit of
                    // 300. The next call then waits until IdleCheckInProgress is false, and only
                    // after that is the correction saved, giving 1 spam and 0 ham.
                    TestProgram.PumpUntil(() => false, 300);
                    Assert.True(TestProgram.PumpUntil(() => !HlpMain.ThreadPoolServer.IdleCheckInProgress));
                    TestProgram.Field<ToolStripMenuItem>(frm, "pmnuMailsSave").PerformClick();
                }
                Assert.Equal(new uint[] { 1, 0 }, new[] { HlpMain.BayesDB.SpamMessages, HlpMain.BayesDB.HamMessages });
            }
            finally
            {
                proxy.Dispose();
            }
        }

        [Fact]
        public void CleaningTheUndoDatabaseWaitsForAnUndoRecordBeingWritten()
        {
            NewUndoStore();
            object oLock = HlpMain.LockBayesUndoDB;
            Task<bool> tClean;
            // a session thread appending an undo record holds the lock, as CBayesCheck.SaveUndoInformation does
            Monitor.Enter(oLock);
            try
            {
                tClean = Task.Run(() => CBayesCheck.BayesUndoCleanDB());
                Assert.False(tClean.Wait(500));
            }
            finally
            {
                Monitor.Exit(oLock);
            }
            // Result waits for the clean-up to finish once the lock is released. The lock object
            // must still be the same afterwards; threads holding the old reference would otherwise
            // not exclude each other.
            Assert.True(tClean.Result);
            Assert.Same(oLock, HlpMain.LockBayesUndoDB);
        }
    }
}
