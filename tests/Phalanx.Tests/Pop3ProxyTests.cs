/*
 * Runs POP3 sessions end to end through one Phalanx instance that the Proxy fixture starts for the
 * whole class. A raw TCP client logs in with user strings of the form host:user:port plus optional
 * flags. The replies are checked for the login mode, the added filter headers, the spam subject
 * mark, passed-on server errors and byte-exact 8-bit, dot-stuffed bodies. The fixture builds a
 * fresh user data folder and a Phalanx.ini before PhalanxInit, and its Dispose waits for the
 * sessions and the idle check to end. The last test calls the program's Pop3Client and
 * Pop3ClientSSL directly against the server ports taken from the environment.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Phalanx.Tests
{
    /// <summary>
    /// Phalanx, started by HlpMain.PhalanxInit on a free port, between a POP3 client and the dovecot stand-in
    /// that tests/run.sh starts (ports in DOVECOT_POP3_PORT/DOVECOT_POP3S_PORT).
    /// </summary>
    public class Pop3ProxyTests : IClassFixture<Pop3ProxyTests.Proxy>
    {
        /// <summary>
        /// Code page 28591 maps each byte to the char of the same value, so commands and stored
        /// messages round-trip byte for byte, and this matches ReadLine's cast from byte to char.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        /// <summary>
        /// Read once from the environment and placed as the port part of the user strings below.
        /// </summary>
        private static readonly string Pop3Port = Environment.GetEnvironmentVariable("DOVECOT_POP3_PORT");
        private static readonly string Pop3sPort = Environment.GetEnvironmentVariable("DOVECOT_POP3S_PORT");
        private readonly Proxy privProxy;

        public class Proxy : IDisposable
        {
            /// <summary>
            /// The port Phalanx's POP3 server listens on; it is written into Phalanx.ini below.
            /// </summary>
            public readonly int Port;

            public Proxy()
            {
                // user data as the first-run dialog leaves it, plus a Phalanx.ini with a free port and subject marks
                TestProgram prog = new TestProgram();
                // The paths are saved and loaded back before anything reads or fills the user data
                // folder.
                HlpMain.Config.AppPath = prog.ProgramPath;
                HlpMain.Config.UserDataPath = prog.UserDataPath;
                HlpMain.SaveConfig();
                HlpMain.LoadConfig(true);
                // File.Copy without overwrite throws when the target exists, so the user data
                // folder must start out empty.
                foreach (string sFile in Directory.GetFiles(Path.Combine(prog.ProgramPath, "Setup", "Default")))
                    File.Copy(sFile, prog.UserDataPath + Path.GetFileName(sFile));

                Port = TestProgram.FreePort();
                XmlAppSettings ini = new XmlAppSettings();
                ini.CreateRootNode("Settings");
                ini.SetValue("Pop3Server.Port", Port);
                ini.SetValue("Headers.AddSubjStart", true);
                ini.SaveToFile(prog.UserDataPath + "Phalanx.ini");

                // If PhalanxInit returns false, the fixture fails and so does every test in the
                // class.
                Assert.True(HlpMain.PhalanxInit());
            }

            // the loggers stay open: the last session's thread may still be writing; its idle check must end
            // before the next test changes the paths
            public void Dispose()
            {
                // Stopping comes first so that no new session starts while the wait for open
                // connections runs.
                HlpMain.ThreadPoolServer.Stop();
                TestProgram.PumpUntil(() => Connection.GetConnectionCount() == 0);
                // The pause lets a session that just ended reach its idle check, so the flag is
                // not read before that check has begun.
                System.Threading.Thread.Sleep(200);
                TestProgram.PumpUntil(() => !HlpMain.ThreadPoolServer.IdleCheckInProgress);
            }
        }

        public Pop3ProxyTests(Proxy proxy)
        {
            privProxy = proxy;
        }

        /// <summary>A mail client's side of one connection to Phalanx.</summary>
        private class Client : IDisposable
        {
            private TcpClient privTcp;
            private readonly Stream privStream;

            public Client(int iPort, string sUser, string sPassword)
            {
                // Connecting is retried while events are pumped, because the server may not accept
                // yet. After that, both the greeting and the reply to USER must be +OK, and the
                // reply to PASS is kept unchecked for the test to look at.
                Assert.True(TestProgram.PumpUntil(() => { try { privTcp = new TcpClient("127.0.0.1", iPort); return true; } catch { return false; } }));
                privStream = privTcp.GetStream();
                Assert.StartsWith("+OK", ReadLine());
                Assert.StartsWith("+OK", Cmd("USER " + sUser));
                LoginReply = Cmd("PASS " + sPassword);
            }

            public readonly string LoginReply;

            /// <summary>
            /// Reads one byte at a time up to CRLF, so nothing after the line is taken from the
            /// stream. End of stream throws with the partial line as its message, and the CRLF is
            /// cut from the result.
            /// </summary>
            public string ReadLine()
            {
                StringBuilder sb = new StringBuilder();
                while (!sb.ToString().EndsWith("\r\n"))
                {
                    int i = privStream.ReadByte();
                    if (i < 0) throw new EndOfStreamException(sb.ToString());
                    sb.Append((char)i);
                }
                return sb.ToString(0, sb.Length - 2);
            }

            /// <summary>Sends a command; a multi-line reply comes back whole, status line and terminator included.</summary>
            public string Cmd(string sCommand, bool bMultiLine = false)
            {
                byte[] bt = Latin1.GetBytes(sCommand + "\r\n");
                privStream.Write(bt, 0, bt.Length);
                // ReadLine strips the CRLF, so it is added back here. A -ERR reply is never read
                // as multi-line, so the loop does not wait for a terminator the server will not
                // send.
                string sReply = ReadLine() + "\r\n";
                if (bMultiLine && sReply.StartsWith("+OK"))
                    while (!sReply.EndsWith("\r\n.\r\n"))
                        sReply += ReadLine() + "\r\n";
                return sReply;
            }

            public void Dispose()
            {
                // The QUIT reply is read before closing, so the server ends the session itself.
                Cmd("QUIT");
                privTcp.Close();
            }
        }

        [Fact]
        public void SessionLogsInFiltersRetrAndPassesServerErrorsOn()
        {
            // The user string names the server, the account and the server port. The wrong
            // password gets the server's -ERR passed back, and a second PASS on the same
            // connection then logs in.
            using (Client c = new Client(privProxy.Port, "127.0.0.1:alice:" + Pop3Port, "wrong"))
            {
                Assert.StartsWith("-ERR Phalanx: POP3 server sends [-ERR ", c.LoginReply);
                Assert.Equal("+OK Phalanx: Connected and logged in successfully with PLAIN.\r\n", c.Cmd("PASS secret"));

                string sMessage = c.Cmd("RETR 1", true);
                Assert.Contains("\r\nX-Phalanx-Score: ", sMessage);
                Assert.Contains("\r\nSubject: Minutes of Tuesday's meeting\r\n", sMessage);

                // Message numbers that do not exist come back as -ERR, and NOOP then shows the
                // session is still usable.
                Assert.StartsWith("-ERR ", c.Cmd("RETR 99"));
                Assert.StartsWith("-ERR ", c.Cmd("TOP 99 0"));
                Assert.StartsWith("+OK", c.Cmd("NOOP"));
            }
        }

        /// <summary>
        /// {0} and {1} take the plain and SSL ports. The flags after the port (S, +A, -A) and the
        /// UseAPOP setting together choose the login. For example, -A with UseAPOP on still gives
        /// PLAIN, and S alone with UseAPOP on gives APOP over SSL.
        /// </summary>
        [Theory]
        [InlineData("127.0.0.1:alice:{0}", false, "with PLAIN.")]
        [InlineData("127.0.0.1:alice:{0}:+A", false, "with APOP.")]
        [InlineData("127.0.0.1:alice:{0}:-A", true, "with PLAIN.")]
        [InlineData("localhost:alice:{1}:S", false, "with PLAIN over SSL/TSL.")]
        [InlineData("localhost:alice:{1}:S", true, "with APOP over SSL/TSL.")]
        [InlineData("localhost:alice:{1}:S+A", false, "with APOP over SSL/TSL.")]
        public void UserStringFlagsChooseTheLogin(string sUser, bool bUseAPOP, string sLogin)
        {
            HlpMain.Settings.Pop3Client.UseAPOP = bUseAPOP;
            // UseAPOP is a global setting, so it is reset even when an assertion fails; the other
            // tests expect PLAIN.
            try
            {
                using (Client c = new Client(privProxy.Port, string.Format(sUser, Pop3Port, Pop3sPort), "secret"))
                {
                    Assert.Equal("+OK Phalanx: Connected and logged in successfully " + sLogin + "\r\n", c.LoginReply);
                    // "+OK 4" shows that alice's four-message mailbox is reached through the
                    // proxy.
                    Assert.StartsWith("+OK 4 ", c.Cmd("STAT"));
                }
            }
            finally { HlpMain.Settings.Pop3Client.UseAPOP = false; }
        }

        /// <summary>
        /// Subject is placed first, last, or folded over two lines before another header. In each
        /// case exactly one Subject line must remain and carry the mark that Headers.AddSubjStart
        /// from the fixture's ini turns on.
        /// </summary>
        [Theory]
        [InlineData("Subject: Hi\nFrom: a@example.org\n")]
        [InlineData("From: a@example.org\nSubject: Hi\n")]
        [InlineData("From: a@example.org\nSubject: Hi\n there\nTo: b@example.org\n")]
        public void SpamSubjectIsMarkedOnceWhereverItStands(string sHeader)
        {
            // delivered into bob's maildir, fetched through Phalanx
            string sMaildir = Path.Combine(Environment.GetEnvironmentVariable("DOVECOT_RUNDIR"), "mail", "bob");
            // The file is written into tmp and then moved into new, the maildir way of delivering,
            // so the server never sees a half-written message. The random suffix keeps the names
            // of the three cases apart.
            File.WriteAllText(Path.Combine(sMaildir, "tmp", "gtube"), sHeader + "\nXJS*C4JDBQADN1.NSBN3*2IDNEN*GTUBE-STANDARD-ANTI-UBE-TEST-EMAIL*C.34X\n");
            File.Move(Path.Combine(sMaildir, "tmp", "gtube"), Path.Combine(sMaildir, "new", "1800000000.gtube" + Path.GetRandomFileName()));

            using (Client c = new Client(privProxy.Port, "127.0.0.1:bob:" + Pop3Port, "hunter2"))
            {
                // Bob's mailbox holds four messages beforehand, so the new one is number 5. DELE
                // takes effect at QUIT, so the next case again finds its message at 5.
                string sMessage = c.Cmd("RETR 5", true);
                Assert.StartsWith("+OK", c.Cmd("DELE 5"));
                Assert.Contains("\r\nX-Phalanx-Mark: SPAM\r\n", sMessage);
                // Multiline makes ^ match at each line start, so a duplicated Subject header would
                // give two matches. A folded continuation line starts with a space and is not
                // counted.
                Assert.Single(Regex.Matches(sMessage, "^Subject:", RegexOptions.Multiline));
                Assert.Contains("\r\nSubject: *** SPAM *** Hi", sMessage);
            }
        }

        /// <summary>The stand-in's message 3 (8-bit, lines starting with a dot) with the line ends POP3 sends.</summary>
        private static string StoredMessage3()
        {
            // Climbs five folders up from the test binaries to the server's mail file. Reading it
            // as Latin1 keeps every 8-bit byte, and LF becomes CRLF as POP3 sends it.
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..",
                "stubs", "dovecot", "mail", "3-latin1-dots.eml"), Latin1).Replace("\n", "\r\n");
        }

        [Fact]
        public void EightBitDotStuffedMessageArrivesAsStoredPlusTheHeaders()
        {
            string sStored = StoredMessage3();

            using (Client c = new Client(privProxy.Port, "127.0.0.1:alice:" + Pop3Port, "secret"))
            {
                string sReply = c.Cmd("RETR 3", true);
                // Group 1 is the octet count. Group 2 holds one or more X-Phalanx- headers, each
                // with optional continuation lines indented by two spaces. Group 3 is everything
                // up to the final dot line, which Singleline lets span line breaks.
                Match m = Regex.Match(sReply, @"^\+OK (\d+) octets\r\n((?:X-Phalanx-[^\r]*\r\n(?:  [^\r]*\r\n)*)+)(.*)\.\r\n$", RegexOptions.Singleline);
                Assert.True(m.Success, sReply);
                // On the wire every line that starts with a dot gets a second dot, so the body
                // must equal the stored text stuffed the same way.
                Assert.Equal(sStored.Replace("\r\n.", "\r\n.."), m.Groups[3].Value);
                // The octet count covers the added headers and the stuffed body but not the status
                // line or the terminator. Since each char is one byte in Latin1, string lengths
                // stand for octets.
                Assert.Equal(m.Groups[2].Length + m.Groups[3].Length, int.Parse(m.Groups[1].Value));
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Pop3ClientsRetrieveTheMessageAsStored(bool bSSL)
        {
            string sServerMessage, sMessage;
            Pop3Client pop3 = new Pop3Client();
            Pop3ClientSSL pop3s = new Pop3ClientSSL();

            Assert.False(bSSL ? pop3s.Connected() : pop3.Connected());
            Assert.True(bSSL ? pop3s.Connect("localhost", int.Parse(Pop3sPort), out sServerMessage) : pop3.Connect("127.0.0.1", int.Parse(Pop3Port), out sServerMessage));
            Assert.True(bSSL ? pop3s.Login("alice", "secret", false, out sServerMessage) : pop3.Login("alice", "secret", false, out sServerMessage));
            Assert.True(bSSL ? pop3s.RetrieveMessage(3, out sMessage) : pop3.RetrieveMessage(3, out sMessage));
            // The result comes without its final CRLF and with dot-stuffing undone, so adding CRLF
            // gives back the stored file exactly.
            Assert.Equal(StoredMessage3(), sMessage + "\r\n");
            Assert.True(bSSL ? pop3s.Disconnect() : pop3.Disconnect());
        }
    }
}
