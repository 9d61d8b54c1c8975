/*
 * End-to-end tests of the filter chain. Setup rebuilds the program and user-data folders as after
 * a first start and writes any extra files the test names. It then reloads configuration,
 * settings, plug-ins and the Bayes database from Bayes.wdb, and sets FilterOrder to the filters
 * under test. Each test calls HlpMain.RefreshData to load lists and rules, sends built messages
 * through Process, and checks score, marks and log lines. Since all of this is static HlpMain
 * state, every test begins with Setup.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Phalanx.Tests
{
    /// <summary>
    /// The filter chain as PhalanxInit builds it from the files in the user-data folder, run on messages through
    /// RuleMgr.ProcessMessage. DNSBL/URLBL names come from tests/Phalanx.Tests/dnsbl.hosts, which tests/run.sh
    /// mounts over /etc/hosts.
    /// </summary>
    public class FilterTests
    {
        /// <summary>
        /// Base64 body of the PNG attached by ImageMessage; the Partsize and ImageSize rows of
        /// RulesScoreAsWritten score against this part.
        /// </summary>
        private const string Png = "iVBORw0KGgoAAAANSUhEUgAAABQAAAAKCAIAAAA7N+mxAAACbUlEQVR42gFiAp39AIK3Du5/GlA5vvB+wjR/Bm7Qj13HUSRH40BDAAJrblRVlKBlaF1kxJgLuNRUSochqZoBrSGetZz2oV728QBaHYMLt84J1rvABOcXXGQ8feywtYDsN7yXEt0uaq65S66NL5+inFooTJ73UhgpzxB5sIDp10ocEPyrakIAQ9M2Vt6+TB7XlkjoVuj5ovWMlfDOSznBW/+tXC37i7ggthGcuo/4h5auWwXygKaM7ZO2soyw0bNY5rqrAEhVZbn0kCjVV9eaig5kUeFccFwV8XNUG0Q4olz3YxLU7rPCJGh5vwCzz47ROr8SmjCXrZa0QtbRve9IUADD9GVELrMAwzemSKbA291z/JX1wsRRhZr+gNQKo537kkn0DD7jfZYURcgG9Yx88hJ9+olPkpb88zwIQJkAkKyXDe2zuEMSAYHpN2EH29r2xfPIZJfuIZsB3ZLxn0lU9P6pTtkYI3WIKyANqtsjz/kZPz5wOESV4ExdAF7TUiJtFjfCJI8dPMxEBd0uofr6tL8cRpZNlHCGIHiCkUR4vujHW0MJrisSLj/oesfs9aU3D8QbTdtyOwAq+2xHwLV4lKqyxcFFt5fduRJuXMogMRIQX2dkFPr2sgDa8Jnbpe7sM2JPUSS/xfBNgjiOUpJ4EPYQsLwAoR4L6fFPPKaV6HpTEWYMdijNup9e77mQIu9Te1lqFtyKA+wf59JWFxGzMCR5+y/xG3wZ/sseGILQ5JwaABNjW85gdyugNyxSJm0I4bf52MBDBp3lcjtHn/cshs6gQ0Ip8X0r232NH/x/GGaSvzIk16DCAJJDDuJJCZJ/LwdaKDowAAAAAElFTkSuQmCC";

        private static string Message(string sFrom, string sSubject, string sBody)
        {
            return "Received: from mx.example.net (mx.example.net [192.0.2.99]) by pop.example.org; Thu, 10 Dec 2026 10:00:00 +0000\r\n" +
                   "From: " + sFrom + "\r\nTo: Alice <alice@example.org>\r\nSubject: " + sSubject + "\r\n" +
                   "Date: Thu, 10 Dec 2026 10:00:00 +0000\r\nMessage-ID: <1@example.net>\r\n\r\n" + sBody + "\r\n";
        }

        private static string ImageMessage()
        {
            // A multipart/mixed message with boundary "b1": first a text part, whose "picture" a
            // Text rule matches, then the PNG in base64.
            return "From: Bob <bob@example.net>\r\nTo: alice@example.org\r\nSubject: picture\r\nMIME-Version: 1.0\r\n" +
                   "Content-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n--b1\r\nContent-Type: text/plain\r\n\r\nsee the picture\r\n" +
                   "--b1\r\nContent-Type: image/png; name=\"p.png\"\r\nContent-Transfer-Encoding: base64\r\n\r\n" + Png + "\r\n--b1--\r\n";
        }

        /// <summary>Program and user-data folders with the default data, as after the first start, plus the given files
        /// (paths relative to the user-data folder; "../../Program/" is the program folder).</summary>
        private static TestProgram Setup(string sFilterOrder, params string[] asFiles)
        {
            TestProgram prog = new TestProgram();
            HlpMain.Config.AppPath = prog.ProgramPath;
            Fnc.InitCrc32();
            HlpMain.LoadConfig(true);
            // The default files are copied first. Caller files are written afterwards with
            // WriteAllText, which overwrites, so a caller can replace a default file.
            foreach (string sFile in Directory.GetFiles(prog.ProgramPath + "Setup" + Path.DirectorySeparatorChar + "Default"))
                File.Copy(sFile, prog.UserDataPath + Path.GetFileName(sFile));
            // asFiles holds pairs of relative path and content, hence the step of two; an odd
            // count throws at asFiles[i + 1]. Folders such as RuleSets/Test are created along the
            // way.
            for (int i = 0; i < asFiles.Length; i += 2)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(prog.UserDataPath + asFiles[i]));
                File.WriteAllText(prog.UserDataPath + asFiles[i], asFiles[i + 1]);
            }
            // The server log is reopened into this test's log folder;
            // MissingExternalListIsLoggedAndOtherListsLoad reads that file.
            HlpMain.SvrLog.Close();
            HlpMain.SvrLog = new Logger('S');
            HlpMain.SvrLog.Start(HlpMain.Config.LogFilePath + "Server.log");
            // LoadSettings is private, so it is called through reflection.
            typeof(HlpMain).GetMethod("LoadSettings", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            HlpMain.Settings.Filter.FilterOrder = sFilterOrder;
            // Switched off so the blacklist tests can expect exactly the 60 given as the last
            // field of the server line.
            HlpMain.Settings.Filter.DNSBL.MinMaxScoreEnabled = false;
            HlpMain.Settings.Filter.URLBL.MinMaxScoreEnabled = false;
            // Plug-ins load after the files are written, so a Plugins.dat passed in is read here.
            HlpMain.Plugins.LoadPlugins();
            HlpMain.BayesDB = new CBayesDB();
            HlpMain.TempBayesDB = new CBayesDB();
            // Must succeed in every test, including the one that leaves Bayes/Bayes.wdb with no
            // bytes.
            Assert.True(HlpMain.BayesDB.LoadDB(HlpMain.Config.BayesPath + "Bayes.wdb"));
            return prog;
        }

        private static RuleMgr.CRuleMgrResult Process(string sMessage, out string sLog)
        {
            RuleMgr rm = new RuleMgr();
            rm.SetStatus += delegate { };
            sLog = "";
            RuleMgr.CRuleMgrResult result;
            Assert.True(rm.ProcessMessage(ref sMessage, false, new ConnectionInfo(), ref sLog, out result));
            // Any "ERROR" in the log fails the test, even when the score is right.
            Assert.DoesNotContain("ERROR", sLog);
            return result;
        }

        [Theory]
        [InlineData("Whitelist.txt", "bob@example.net", "Bob <bob@example.net>", 0, -1, 0)]
        [InlineData("Whitelist.txt", "\"*bobby t*\"", "\"Bobby Tables\" <bob@example.net>", 0, -1, 0)]
        [InlineData("MailingList.txt", "alice@example.org", "Bob <bob@example.net>", 0, -1, 0)]
        [InlineData("Blacklist.txt", "*@example.net", "Bob <bob@example.net>", 100, 1, 0)]
        [InlineData("Blacklist.txt", "@example.net", "Bob <bob@example.net>", 100, 1, 1)]
        [InlineData("Blacklist.txt", "*@example.net", "Bob <bob@example.net>", 100, 1, 2)]
        [InlineData("Blacklist.txt", "example.net", "Bob <bob@example.net>", 0, -1, 0)]
        public void ListsMatchAddressesWildcardsAndNames(string sList, string sEntry, string sFrom, long lScore, int iSpamMark, int iMsgMark)
        {
            Setup("1:WHITE 1:MAILING 1:BLACK", sList, sEntry + "\r\n");
            HlpMain.Settings.Filter.Black.MsgMark = iMsgMark;
            Assert.True(HlpMain.RefreshData());
            string sLog;
            RuleMgr.CRuleMgrResult res = Process(Message(sFrom, "hello", "hello"), out sLog);
            Assert.Equal(lScore, res.Score);
            Assert.Equal(iSpamMark, res.SpamMark);
            Assert.Equal(iMsgMark == 1, res.IgnoreMark);
            Assert.Equal(iMsgMark == 2, res.DeleteMark);
        }

        [Theory]
        [InlineData("contacts.ldif", "dn: cn=Friend\r\nmail: ldif-friend@ldif.example\r\n\r\ndn: cn=Other\r\nmail: other@ldif.example\r\n")]
        [InlineData("friends_extr.txt", "Friend <ldif-friend@ldif.example>; other@ldif.example")]
        public void ExternalImportListsAddEveryAddress(string sFile, string sContent)
        {
            TestProgram prog = Setup("1:WHITE 1:BLACK", "Blacklist.txt", "@ldif.example\r\n", sFile, sContent);
            HlpMain.Settings.Filter.White.Lists = "1|" + prog.UserDataPath + sFile;
            Assert.True(HlpMain.RefreshData());
            string sLog;
            Assert.Equal(0, Process(Message("Friend <ldif-friend@ldif.example>", "hello", "hello"), out sLog).Score);
            Assert.Equal(0, Process(Message("other@ldif.example", "hello", "hello"), out sLog).Score);
        }

        /// <summary>
        /// Worked rows: "Cheap pills" hits R (30) and Sm (20) but not Sc "CHEAP", for 50. The image
        /// message hits Text "picture" (1) and Partsize Ig "100" (40), for 41. The &amp; row totals
        /// 33 although A, B and C match, and the ? row also totals 33 with only B matching. Three
        /// hits of 200 total 400, not 600. IncludeRuleFile adds M (11) to A (5), for 16. The
        /// AddBlackListFile row gets the blacklist's 100.
        /// </summary>
        [Theory]
        [InlineData("", "GTUBE XJS*C4JDBQADN1.NSBN3*2IDNEN*GTUBE-STANDARD-ANTI-UBE-TEST-EMAIL*C.34X", 100)]
        [InlineData("Subject 30 R \"^cheap\\s+pills$\" [R1]\r\nSubject 20 Sm \"CHEAP PILLS\" [S1]\r\nSubject 5 Sc \"CHEAP\" [S2]", "", 50)]
        [InlineData("Partsize 40 I \"10-100000\" [P1]\r\nPartsize 7 Ig \"100000\" [P2]", "", 40)]
        [InlineData("Text 1 S \"picture\" [T]\r\nPartsize 40 Ig \"100\" [P1]", "image", 41)]
        [InlineData("ImageSize 40 Ie \"20x10\" [I1]\r\nImageSize 7 I \"1x1-19x9\" [I2]", "image", 40)]
        [InlineData("& Subject 1 S \"cheap\" [A]\r\nText 33 S \"pills\" [B]\r\n& Subject 1 S \"cheap\" [C]\r\nText 7 S \"nothing\" [D]", "", 33)]
        [InlineData("? Subject 1 S \"nothing\" [A]\r\nText 33 S \"pills\" [B]\r\n? Subject 1 S \"nothing\" [C]\r\nText 7 S \"nothing\" [D]", "", 33)]
        [InlineData("Subject 200 S \"cheap\" [A]\r\nSubject 200 S \"cheap\" [B]\r\nSubject 200 S \"cheap\" [C]", "", 400)]
        [InlineData("Subject -200 S \"cheap\" [A]\r\nSubject -200 S \"cheap\" [B]\r\nSubject -200 S \"cheap\" [C]", "", -400)]
        [InlineData("IncludeRuleFile more.rules\r\nSubject 5 S \"cheap\" [A]", "", 16)]
        [InlineData("AddBlackListFile {0}more.txt", "", 100)]
        [InlineData("RS", "", 11)]
        public void RulesScoreAsWritten(string sRules, string sKind, long lScore)
        {
            string sRoot = Path.Combine(Path.GetTempPath(), "PhalanxTest_" + Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            // "RS" runs the rule set with ID TestSet from RuleSets/Test/RuleSet.xml, whose
            // set.rules gives 11; UserDef.rules is then not in the order.
            string sOrder = sRules == "RS" ? "1:RS_TESTSET" : "1:BLACK 1:RULES";
            // String.Format puts the temporary folder in for {0}, which only the AddBlackListFile
            // row uses.
            Setup(sOrder, "UserDef.rules", String.Format(sRules, sRoot), "more.rules", "Subject 11 S \"cheap\" [M]\r\n",
                "RuleSets/Test/RuleSet.xml", "<Configuration><Info><ID>TestSet</ID><Name>Test</Name></Info><RuleFile>set.rules</RuleFile></Configuration>",
                "RuleSets/Test/set.rules", "Subject 11 S \"cheap\" [M]\r\n");
            Directory.CreateDirectory(sRoot);
            File.WriteAllText(sRoot + "more.txt", "bob@example.net\r\n");
            Assert.True(HlpMain.RefreshData());
            string sLog;
            // "image" sends ImageMessage. "" sends the subject "Cheap pills" with body "cheap
            // pills here". Anything else sends the subject "test" with sKind as the body, such as
            // the GTUBE string.
            string sMessage = sKind == "image" ? ImageMessage() : Message("Bob <bob@example.net>", sKind == "" ? "Cheap pills" : "test", sKind == "" ? "cheap pills here" : sKind);
            Assert.Equal(lScore, Process(sMessage, out sLog).Score);
        }

        /// <summary>
        /// Three spam and three ham bodies, each doubled, go straight into BayesDB, so they need no
        /// merge. The two test messages are auto-learned, and only the merge brings each count to 3
        /// + 1 = 4.
        /// </summary>
        [Fact]
        public void BayesScoresLearnedWordsAndAutoLearns()
        {
            Setup("1:BAYES");
            Assert.True(HlpMain.RefreshData());
            string[] asSpam = { "cheap pills casino winner prize", "casino prize winner cheap offer", "winner cheap pills prize casino" };
            string[] asHam = { "meeting agenda project report monday", "project report meeting notes agenda", "agenda monday meeting project notes" };
            foreach (string s in asSpam)
                Learn(Message("x <x@spam.example>", "offer", s + " " + s), 1);
            foreach (string s in asHam)
                Learn(Message("Bob <bob@example.net>", "project", s + " " + s), -1);

            string sLog;
            Assert.True(Process(Message("y <y@spam.example>", "offer", "casino winner cheap pills prize"), out sLog).Score >= 70, sLog);
            Assert.True(Process(Message("Bob <bob@example.net>", "project", "project meeting agenda report notes"), out sLog).Score <= 30, sLog);

            // the two messages were auto-learned; the idle merge adds them
            Assert.True(HlpMain.BayesDB.UpdateDB(ref HlpMain.TempBayesDB));
            Assert.Equal(4u, HlpMain.BayesDB.SpamMessages);
            Assert.Equal(4u, HlpMain.BayesDB.HamMessages);
        }

        [Fact]
        public void BayesLearnsIntoADatabaseFileOfNoBytes()
        {
            // a save that broke off left the file empty
            Setup("1:BAYES", "Bayes" + Path.DirectorySeparatorChar + "Bayes.wdb", "");
            Learn(Message("x <x@spam.example>", "offer", "cheap pills casino winner prize"), 1);
            // The empty file must not block learning: one spam message is counted.
            Assert.Equal(1u, HlpMain.BayesDB.SpamMessages);
        }

        // as the Bayes correction window learns: straight into the loaded database
        private static void Learn(string sMessage, int iSpamMark)
        {
            MsgParser parser = new MsgParser();
            parser.LoadFromString(sMessage);
            // Callers pass 1 to learn as spam and -1 to learn as ham.
            new CBayesCheck(parser).AddWordsToDB(ref HlpMain.BayesDB, iSpamMark);
        }

        [Theory]
        [InlineData("1:DNSBL", "DnsblServer.lst", "1:dnsbl.test:2000:60", "hello")]
        [InlineData("1:URLBL", "UrlblServer.lst", "1:urlbl.test:2000:60", "see <a href=\"http://www.spamdomain.example/x\">here</a>")]
        [InlineData("1:URLBL", "UrlblServer.lst", "1:urlbl.test:2000:60", "see http://www.notspamdomain.example/ and http://www.spamdomain.example/x")]
        public void BlacklistServersScoreListedSenders(string sOrder, string sFile, string sServer, string sBody)
        {
            Setup(sOrder, sFile, sServer + "\r\n");
            Assert.True(HlpMain.RefreshData());
            string sLog;
            // a host comment before the HELO part of the Received line
            string sMessage = Message("Bob <bob@example.net>", "hello", sBody).Replace("]) by", "]) (HELO mx.example.net) by");
            Assert.Equal(60, Process(sMessage, out sLog).Score);
            Assert.Contains("- listed (127.0.0.2)", sLog);
        }

        [Fact]
        public void DnsblChecksRunTogetherKeepTheirOwnAnswers()
        {
            Setup("1:DNSBL", "DnsblServer.lst", "1:dnsbl.test:2000:60\r\n");
            Assert.True(HlpMain.RefreshData());
            // as concurrent connections scan: a listed sender, one not listed and one in the private 172.16.0.0/12 block
            string[] asIps = { "192.0.2.99", "192.0.2.98", "172.20.1.1" };
            long[] alScores = new long[60];
            string[] asLogs = new string[60];
            System.Threading.Thread[] aThreads = new System.Threading.Thread[60];
            for (int n = 0; n < 60; n++)
            {
                // The for variable is a single shared variable, so each lambda captures its own
                // copy of the index. Each thread writes only its own slots.
                int i = n;
                aThreads[i] = new System.Threading.Thread(() =>
                {
                    string sMessage = Message("Bob <bob@example.net>", "hello", "hello").Replace("192.0.2.99", asIps[i % 3]);
                    alScores[i] = Process(sMessage, out asLogs[i]).Score;
                });
                aThreads[i].Start();
            }
            for (int i = 0; i < 60; i++)
            {
                // Joining before each check makes sure that thread's score and log are written.
                // asLogs[2] belongs to the first thread with the private address.
                aThreads[i].Join();
                Assert.True((i % 3 == 0 ? 60 : 0) == alScores[i], asLogs[i]);
            }
            Assert.Contains("with IP \"172.20.1.1\" - skipping (internal address)", asLogs[2]);
        }

        [Fact]
        public void SamplePluginScoresItsWords()
        {
            string sDll = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test's base folder to the first folder that holds a stubs folder,
            // where the sample's build output lies.
            while (!Directory.Exists(Path.Combine(sDll, "stubs")))
                sDll = Path.GetDirectoryName(sDll.TrimEnd(Path.DirectorySeparatorChar));
            sDll = Path.Combine(sDll, "stubs", "SamplePlugin", "bin", "Debug", "net48", "SamplePlugin.dll");
            // Plugins.dat in the program folder lists the DLL. With no settings file, the sample
            // uses its defaults: score 50 and the words "viagra" and "lottery".
            Setup("1:PLG_SAMPLEWORDFILTER", "../../Program/Plugins.dat", sDll + "\r\n");
            Assert.Equal(1, HlpMain.Plugins.Count);
            Assert.True(HlpMain.RefreshData());
            string sLog;
            Assert.Equal(50, Process(Message("Bob <bob@example.net>", "news", "you won the lottery"), out sLog).Score);
            Assert.Contains("SampleWordFilter: word \"lottery\" found in the body", sLog);
        }

        [Fact]
        public void MissingExternalListIsLoggedAndOtherListsLoad()
        {
            TestProgram prog = Setup("1:WHITE 1:BLACK", "ext.txt", "bob@example.net\r\n");
            HlpMain.Settings.Filter.Black.Lists = "1|" + prog.UserDataPath + "missing.txt\r\n1|" + prog.UserDataPath + "ext.txt";
            HlpMain.Settings.Filter.White.Lists = "1|" + prog.UserDataPath + "missing.txt";
            // RefreshData reports false because a listed file is missing. ext.txt still loads, so
            // bob scores 100 from the blacklist.
            Assert.False(HlpMain.RefreshData());
            string sLog;
            Assert.Equal(100, Process(Message("Bob <bob@example.net>", "hello", "hello"), out sLog).Score);
            // The log is closed before reading. It must name the missing file and count one added
            // external blacklist (A=1).
            HlpMain.SvrLog.Close();
            string sSvrLog = File.ReadAllText(HlpMain.Config.LogFilePath + "Server.log");
            Assert.Contains("ERROR: File \"" + prog.UserDataPath + "missing.txt\" not found.", sSvrLog);
            Assert.Contains("Init: External blacklists added successfully (A=1)", sSvrLog);
        }
    }
}
