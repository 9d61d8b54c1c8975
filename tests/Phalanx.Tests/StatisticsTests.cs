/*
 * Checks formStatistics against the contents of Message.log in a fresh program folder. The first
 * test writes one message entry through Logger, opens the form, and waits until it has parsed that
 * entry into its private hit list and blacklist-server list, which are read by reflection. The
 * second test writes no message entries, waits for the zero-hit count, and checks that a search
 * with Shift held shows exactly one not-found box, which a timer closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Phalanx;
using Xunit;

namespace Phalanx.Tests
{
    public class StatisticsTests
    {
        [Fact]
        public void HitListAndBlacklistServersComeFromTheMessageLog()
        {
            TestProgram prog = new TestProgram();
            // Points the log folder at the fresh AppData, so the form reads only the log written
            // below; the trailing separator is needed because file names are appended directly.
            HlpMain.Config.LogFilePath = prog.AppDataPath + Path.DirectorySeparatorChar;
            // a message entry as Connection and RuleMgr write it
            Logger log = new Logger('M');
            Assert.True(log.Start(HlpMain.Config.LogFilePath + "Message.log"));
            log.WriteLine("\r\n=== MESSAGE [2026-01-01 10:00:00.000] (127.0.0.1:50000) ===\r\n" +
                "Match: Simple rule \"Winner\" [Subject] (Winner in the subject), score: 60.\r\n" +
                "URLBL-Check: by urlbl.test with domain \"cheap.example\" - not listed. Time: 4 ms.\r\n" +
                "DNSBL-Check: by dnsbl.test with IP \"198.51.100.7\" - listed (127.0.0.2). Time: 2 ms.\r\n" +
                "Match: Intern rule \"DNSBL\" [DNSBL] (DNSBL: dnsbl.test), score: 100.\r\n" +
                "Final score: 160 (SPAM), rules matched: 2, scan time: 00:00:00.0100000.", false);
            log.Close();

            using (formStatistics frm = new formStatistics())
            {
                frm.Show();
                List<formStatistics.CBLStatRec> bl = TestProgram.Field<List<formStatistics.CBLStatRec>>(frm, "privDnsblUrlblList");
                // The lists fill after Show returns, so this pumps until both blacklist servers
                // appear; the list object is fetched once and checked again on each pass.
                Assert.True(TestProgram.PumpUntil(() => bl.Count == 2));
                List<formStatistics.CHitStatRec> hits = TestProgram.Field<List<formStatistics.CHitStatRec>>(frm, "privHitList");
                // Hit names are the text in parentheses on each Match line, so the two matches
                // give these two entries.
                Assert.Equal(new[] { "DNSBL: dnsbl.test", "Winner in the subject" }, hits.ConvertAll(h => h.Rule).ToArray());
                formStatistics.CBLStatRec dnsbl = bl.Find(b => b.Server == "dnsbl.test");
                formStatistics.CBLStatRec urlbl = bl.Find(b => b.Server == "urlbl.test");
                // The DNSBL line gives type 1, one query, one hit because it says listed, and 2 ms
                // from its Time field; the URLBL line gives type 2, one query, no hit because it
                // says not listed, and 4 ms.
                Assert.Equal(new[] { 1, 1, 1, 2 }, new[] { dnsbl.ServerType, dnsbl.Queries, dnsbl.Hits, (int)dnsbl.Time });
                Assert.Equal(new[] { 2, 1, 0, 4 }, new[] { urlbl.ServerType, urlbl.Queries, urlbl.Hits, (int)urlbl.Time });
            }
        }

        [Fact]
        public void BackwardSearchWithNoHitsSaysNotFound()
        {
            TestProgram prog = new TestProgram();
            HlpMain.Config.LogFilePath = prog.AppDataPath + Path.DirectorySeparatorChar;
            string sTitle = Lang.GetStr("Statistics.MsgSearchNoHitTitle", "Suchen");
            int iNotFound = 0;
            Timer tmr = new Timer { Interval = 100 };
            tmr.Tick += delegate
            {
                foreach (Form frmBox in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Text == sTitle).ToList())
                {
                    iNotFound++;
                    frmBox.Close();
                }
            };

            using (formStatistics frm = new formStatistics())
            {
                frm.Show();
                // No message entries were written for this test, so the hit count label settles at
                // a text that begins with 0.
                Assert.True(TestProgram.PumpUntil(() => TestProgram.Field<Label>(frm, "lblHitsText").Text.StartsWith("0 ")));
                TestProgram.Field<TabControl>(frm, "tcStat").SelectedIndex = 1;
                TestProgram.Field<TextBox>(frm, "txtSearch").Text = "Winner";
                // Shift held, as Mono's X11 keyboard records it for Control.ModifierKeys
                object kb = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                byte[] keys = (byte[])kb.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(kb);
                // Started just before the click, so it can close the not-found box while the click
                // is still being handled.
                tmr.Start();
                // Cleared in finally, so a failing click does not leave Shift marked as held for
                // later tests.
                keys[(int)Keys.ShiftKey] = 0x80;
                try { TestProgram.Field<Button>(frm, "btnSearch").PerformClick(); }
                finally { keys[(int)Keys.ShiftKey] = 0; tmr.Stop(); }
            }
            // Checked after the form is disposed: the search must have shown the not-found box
            // exactly once.
            Assert.Equal(1, iNotFound);
        }
    }
}
