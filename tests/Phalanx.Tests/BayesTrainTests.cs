using System.IO;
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
            frm.Show();
            Application.DoEvents();
            return frm;
        }

        [Fact]
        public void MarkingAnAutoLearnedHamMessageAsSpamRelearnsIt()
        {
            TestProgram prog = new TestProgram();
            HlpMain.Config.BayesPath = prog.AppDataPath + Path.DirectorySeparatorChar;
            HlpMain.Config.BayesUndoPath = HlpMain.Config.BayesPath + "MessageStore" + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(HlpMain.Config.BayesUndoPath);
            HlpMain.BayesDB = new CBayesDB();
            HlpMain.TempBayesDB = new CBayesDB();
            HlpMain.Rules = new CRules();

            // the undo store is empty: the window opens and shows no message
            using (formBayesTrain frm = OpenBayesTrain())
                Assert.Equal(0, TestProgram.Field<ListView>(frm, "lvMails").VirtualListSize);

            // a message with score 0 is auto-learned as ham and kept in the undo store
            RuleMgr rm = new RuleMgr();
            rm.SetStatus += delegate { };
            string sMessage = "From: Best Deals <winner@cheap.example>\r\nTo: alice@example.com\r\nSubject: You are a winner\r\n\r\nFree casino money, buy now.\r\n";
            string sLog = "";
            RuleMgr.CRuleMgrResult res;
            Assert.True(rm.ProcessMessage(ref sMessage, false, new ConnectionInfo(), ref sLog, out res));
            Assert.Contains("Bayes learned this message as HAM.", sLog);
            HlpMain.BayesDB.UpdateDB(ref HlpMain.TempBayesDB);
            Assert.Equal(new uint[] { 0, 1 }, new[] { HlpMain.BayesDB.SpamMessages, HlpMain.BayesDB.HamMessages });

            using (formBayesTrain frm = OpenBayesTrain())
            {
                ListView lv = TestProgram.Field<ListView>(frm, "lvMails");
                Assert.Equal(1, lv.VirtualListSize);
                lv.SelectedIndices.Add(0);
                TestProgram.Field<ToolStripMenuItem>(frm, "pmnuMailsAsSpam").PerformClick();
                TestProgram.Field<ToolStripMenuItem>(frm, "pmnuMailsSave").PerformClick();
            }
            Assert.Equal(new uint[] { 1, 0 }, new[] { HlpMain.BayesDB.SpamMessages, HlpMain.BayesDB.HamMessages });
            Assert.StartsWith("S\t", File.ReadAllLines(HlpMain.Config.BayesPath + "Bayes.udb")[0].TrimStart('\uFEFF'));
        }
    }
}
