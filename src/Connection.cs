/*
 * Runs one client session of a POP3 relay that sits between a mail client and an upstream POP3
 * server. HandleConnection checks the client's IP address and sends a greeting. It then reads
 * CRLF-terminated lines and passes each one to HandleCommand. USER records the upstream host,
 * user, port and flags, and PASS connects and logs in through either the plain or the SSL client.
 * After that, most commands are forwarded verbatim and the upstream reply is relayed. TOP and RETR
 * instead remove the upstream framing, run the text through ScanMessage (rule scan, added headers,
 * subject tags) and re-frame it with a new octet count. Statistics are updated under
 * HlpMain.LockStatistics, and the connection counters are static and shared by every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Phalanx
{
    /// <summary>
    /// Each instance serves one accepted client socket. The caller must assign privSocket before
    /// HandleConnection runs, and the instance fields then carry the session from USER through PASS
    /// to the forwarded commands.
    /// </summary>
    class Connection
    {
        /// <summary>
        /// Status callback. HandleConnection raises it with label 1 and the active connection
        /// count, and ScanMessage hands the same handler to RuleMgr. The event is raised without a
        /// subscriber check, so a handler must be attached before HandleConnection is called.
        /// </summary>
        public delegate void SetStatusDelegate(byte btLabelId, string sText, int iIcon);
        public event SetStatusDelegate SetStatus;

        public TcpListener privListener = null;
        /// <summary>
        /// Client socket supplied by the caller. HandleConnection returns at once when it is null,
        /// and closes it when the session ends.
        /// </summary>
        public Socket privSocket = null;
        private EndPoint privClientAddr = null;
        private string privClientAddrStr = "";

        // POP3 client & connection
        private Pop3Client privPOP3 = new Pop3Client();
        /// <summary>
        /// Both upstream clients are created per connection. privPop3UseSSL decides which of them
        /// every forwarded command, the login and the final disconnect use.
        /// </summary>
        private Pop3ClientSSL privPOP3SSL = new Pop3ClientSSL();
        private string privPop3Host = "";
        /// <summary>
        /// Default plain POP3 port. ParseUserString overwrites it on every USER command, with 995
        /// when SSL is requested without an explicit port.
        /// </summary>
        private int privPop3Port = 110;
        private string privPop3User = "";
        /// <summary>
        /// Starts from the global setting, read when the instance is constructed. A "+A" or "-A"
        /// flag in a USER string overrides it for the rest of the session, and it is not reset by a
        /// later USER without a flag.
        /// </summary>
        private bool privPop3UseAPOP = HlpMain.Settings.Pop3Client.UseAPOP;
        private bool privPop3UseSSL = false;
        /// <summary>
        /// Set only after a successful upstream login. Every forwarding handler refuses to talk to
        /// the upstream server until it is true.
        /// </summary>
        private bool privPop3LoggedIn = false;

        // static counter for unique number
        private static Int32 privConnections = 0;
        /// <summary>
        /// Both counters are static and shared by all connections, which is why HandleConnection
        /// changes them with Interlocked. privUniqueNumber only grows; ScanMessage copies it into
        /// ConnectionInfo and RETR uses it in the synthesized Message-ID.
        /// </summary>
        private static Int64 privUniqueNumber = 0;

        // data buffer for receive and send data
        private byte[] privReceiveBuffer = new byte[1024];

        // headers received
        private Hashtable privHeaderReceived = new Hashtable();

        // Public - Get number of active connections
        public static int GetConnectionCount()
        {
            // Reads the shared counter without a lock or Interlocked, so the value may be a moment
            // out of date.
            return privConnections;
        }

        // Public - Process new connection received on socket
        public void HandleConnection(Object state)
        {
            // bExit becomes true when a handler asks to end the session, after QUIT or a lost
            // upstream reply.
            bool bExit = false;
            string sLine = "";
            StringBuilder sb = new StringBuilder("");

            // Check passed socket

            if (privSocket == null)
                return;

            // Get client address

            privClientAddr = privSocket.RemoteEndPoint;
            // The address string is captured once, so logging after the socket is closed still has
            // it.
            privClientAddrStr = privClientAddr.ToString();

            // Update unique number and connections

            Interlocked.Increment(ref privUniqueNumber);
            // The counters go up before the IP check, so rejected connections are also counted
            // until the cleanup below decrements them again.
            Interlocked.Increment(ref privConnections);

            // Send status to control

            SetStatus(1, privConnections.ToString(), HlpMain.StateIcon.None);

            // Check if POP3 server access is allowed

            bool bAllowPop3Server = false;
            string sClientHost = Fnc.StrPart(privClientAddrStr, ":", 1);

            if (HlpMain.LicPro && HlpMain.Settings.Pop3Server.AllowFromIPs)
            {
                foreach (string sAllowPop3ServerIP in HlpMain.Settings.Pop3Server.AllowFromIPList)
                {
                    // Each list entry is matched through Fnc.IsIPInRange, and the first hit stops
                    // the search.
                    if (Fnc.IsIPInRange(sClientHost, sAllowPop3ServerIP))
                    {
                        bAllowPop3Server = true;
                        break;
                    }
                }
            }
            else
            {
                // Allow localhost only by default
                bAllowPop3Server = (sClientHost == "127.0.0.1");
            }

            // Any exception in the greeting or the command loop is swallowed here, so the upstream
            // disconnect, socket close and counter update below still run for every session.
            try
            {
                if (bAllowPop3Server)
                {
                    // Log

                    HlpMain.SvrLog.WriteLine(
                        "Connection from " + privClientAddrStr
                        + " accepted. "
                        + privConnections.ToString()
                        + " active connections.");

                    // Send welcome message to client

                    SendLine("+OK Phalanx POP3 server.");

                    // receive loop
                    while (true)
                    {
                        // Read next line from socket
                        sLine = ReceiveLine();

                        // Error or timeout
                        if (sLine == null)
                        {
                            // ReceiveLine returns null on a socket exception or on a zero-byte
                            // read (peer closed), and both end the loop.
                            HlpMain.SvrLog.WriteLine("Connection closed by " + privClientAddrStr + ".");
                            break;
                        }

                        // Trim buffer
                        sLine = sLine.Trim();
                        // Ignore empty lines
                        if (sLine == "")
                            continue;

                        // Protect password in log
                        if (sLine.StartsWith("PASS ", StringComparison.OrdinalIgnoreCase))
                        {
                            // Only the first five characters ("PASS ") reach the server log, so
                            // the password itself is never written.
                            HlpMain.SvrLog.WriteLine(privClientAddrStr + " > " + Fnc.StrLeft(sLine, 5) + "... (password hidden)");
                        }
                        else
                        {
                            HlpMain.SvrLog.WriteLine(privClientAddrStr + " > " + sLine);
                        }

                        // Parse and handle command
                        bExit = HandleCommand(sLine);

                        // Should connection be terminated?
                        if (bExit)
                            break;

                        // Check socket
                        if (!privSocket.Connected)
                            break;
                    }
                }
                else
                {
                    // Log

                    HlpMain.SvrLog.WriteLine(
                        "Connection from " + privClientAddrStr
                        + " not accepted."
                    );

                    // Send error message to client

                    SendLine("-ERR Phalanx POP3 server is licensed for local users only.");
                }
            }

            catch
            {
            }

            // Disconnect POP3 client

            try
            {
                // The upstream client is disconnected whether or not it ever connected. After QUIT
                // this is a second Disconnect call; any exception from it is swallowed.
                if (privPop3UseSSL)
                    privPOP3SSL.Disconnect();
                else
                    privPOP3.Disconnect();
            }

            catch
            {
            }

            // Close client socket

            try
            {
                // Close is wrapped in try/catch because the socket may already be unusable after
                // an error.
                privSocket.Close();
            }

            catch
            {
            }

            // Update connection counter
            Interlocked.Decrement(ref privConnections);
            // Clamps the shared counter so the status display never shows a negative count.
            if (privConnections < 0) privConnections = 0;

            // Send status to control
            SetStatus(1, privConnections.ToString(), HlpMain.StateIcon.None);

            // Log
            HlpMain.SvrLog.WriteLine(
                "Connection to " + privClientAddrStr
                + " closed. "
                + privConnections.ToString()
                + " active connections.");

            // When the last session closes, the idle check in HlpMain runs with the flags shown.
            if (privConnections == 0)
                HlpMain.CheckIdleStatus(true, true, false);
        }


        // Parse and handle command
        private bool HandleCommand(string sCommand)
        {
            // Matching uses an uppercase copy, but handlers receive the trimmed original, so the
            // host, user, password and forwarded commands keep their case. Commands that take no
            // argument must match exactly, while argument forms need a trailing space. For
            // example, "list 2" becomes "LIST 2", matches "LIST " and is forwarded upstream as
            // "list 2". A handler returning true ends the session.
            sCommand = sCommand.Trim();
            string sCommandUC = sCommand.ToUpper();

            // HELP
            if ((sCommandUC == "HELP"))
            {
                return HandleCommand_HELP();
            }

            // QUIT
            else if ((sCommandUC == "QUIT"))
            {
                return HandleCommand_QUIT();
            }

            // USER host:username[:port]
            else if ((sCommandUC.StartsWith("USER ")))
            {
                return HandleCommand_USER(sCommand);
            }

            // PASS
            else if ((sCommandUC.StartsWith("PASS ")))
            {
                return HandleCommand_PASS(sCommand);
            }

            // STAT
            else if ((sCommandUC == "STAT"))
            {
                return HandleCommand_STAT(sCommand);
            }

            // CAPA
            else if ((sCommandUC == "CAPA"))
            {
                return HandleCommand_CAPA(sCommand);
            }

            // LIST
            else if ((sCommandUC == "LIST"))
            {
                return HandleCommand_LIST(sCommand);
            }

            // LIST [msg]
            else if ((sCommandUC.StartsWith("LIST ")))
            {
                return HandleCommand_LISTnumber(sCommand);
            }

            // UIDL
            else if ((sCommandUC == "UIDL"))
            {
                return HandleCommand_UIDL(sCommand);
            }

            // UIDL [msg]
            else if ((sCommandUC.StartsWith("UIDL ")))
            {
                return HandleCommand_UIDLnumber(sCommand);
            }

            // RSET
            else if ((sCommandUC == "RSET"))
            {
                return HandleCommand_RSET(sCommand);
            }

            // NOOP
            else if ((sCommandUC == "NOOP"))
            {
                return HandleCommand_NOOP(sCommand);
            }

            // DELE msg
            else if ((sCommandUC.StartsWith("DELE ")))
            {
                return HandleCommand_DELE(sCommand);
            }

            // TOP msg lines
            else if ((sCommandUC.StartsWith("TOP ")))
            {
                RuleMgr.CRuleMgrResult Result;
                string sHeader;

                // A client TOP asks HandleCommand_TOP to send the reply itself (bSendHeader true),
                // so the scan result and header outputs are discarded here.
                return HandleCommand_TOP(sCommand, out Result, true, out sHeader);
            }

            // RETR msg
            else if ((sCommandUC.StartsWith("RETR ")))
            {
                return HandleCommand_RETR(sCommand);
            }


            // COMMAND NOT IMPLEMENTED
            else
            {
                // Reached by every unmatched line, including bare "USER" or "PASS" without a space
                // and argument.
                SendLine("-ERR Phalanx: Command not implemented.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Command not implemented.");
                return false;
            }
        }

        // HELP
        private bool HandleCommand_HELP()
        {
            string sReply;

            // Builds a multi-line reply whose last line is a lone "." once SendLine appends the
            // final CRLF.
            sReply = "+OK Phalanx: Implemented commands:\r\n";
            sReply += "    DELE number\r\n";
            sReply += "    HELP\r\n";
            sReply += "    LIST [number]\r\n";
            sReply += "    NOOP\r\n";
            sReply += "    PASS password\r\n";
            sReply += "    QUIT\r\n";
            sReply += "    RETR number\r\n";
            sReply += "    RSET\r\n";
            sReply += "    STAT\r\n";
            sReply += "    TOP number lines\r\n";
            sReply += "    UIDL [number]\r\n";
            sReply += "    USER host:username[:port][:+/-A]\r\n";
            sReply += ".";

            // Send and log reply
            SendLine(sReply);
            HlpMain.SvrLog.WriteLine(privClientAddrStr + " < +OK Phalanx: Implemented commands");

            return false;
        }

        // QUIT
        private bool HandleCommand_QUIT()
        {
            // Close POP3 connection

            if (privPop3UseSSL)
                privPOP3SSL.Disconnect();
            else
                privPOP3.Disconnect();

            // Send reply

            SendLine("+OK Phalanx: Goodbye.");

            // Log reply

            HlpMain.SvrLog.WriteLine(privClientAddrStr + " < +OK Phalanx: Goodbye.");

            // QUIT is answered locally after the upstream disconnect, and returning true ends the
            // receive loop.
            return true;
        }

        // USER host:username[:port]
        private bool HandleCommand_USER(string sCommand)
        {
            string sMessage = "";

            // Parse user, host, port
            if (!ParseUserString(Fnc.StrMid(sCommand, 5), out privPop3Host, out privPop3Port, out privPop3User, out sMessage))
            {
                SendLine(sMessage);
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < " + sMessage + ".");

                return false;
            }

            // Send reply

            SendLine("+OK Phalanx: Authentication required for user \"" + privPop3User + "\".");

            // Log reply
            HlpMain.SvrLog.WriteLine(privClientAddrStr + " < +OK Phalanx: Authentication required for user \"" + privPop3User + "\".");

            // A successful USER only records the target. No upstream connection is made until
            // PASS, and privPop3LoggedIn is left unchanged.
            return false;
        }

        // PASS password
        private bool HandleCommand_PASS(string sCommand)
        {
            string sMessage = "";

            // Check if username was supplied prior to PASS
            if (privPop3Host == "" || privPop3User == "")
            {
                SendLine("-ERR Phalanx: No user selected.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: No user selected.");
                return false;
            }

            // POP3

            string sPassword;

            // Both branches follow the same steps (connect, log in, set the flag, report the
            // method) and differ only in which client they use and the wording of the reply.
            if (privPop3UseSSL)
            {
                // Connect to pop3 server

                if (!privPOP3SSL.Connect(privPop3Host, privPop3Port, out sMessage))
                {
                    // An empty message means the connect failed without any reply text from the
                    // upstream server, so a generic host/port error is sent instead.
                    if (sMessage == "")
                    {
                        SendLine("-ERR Phalanx: Unable to connect to \"" + privPop3Host + "\", port " + privPop3Port.ToString() + ".");
                        HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to connect to \"" + privPop3Host + "\", port " + privPop3Port.ToString() + ".");
                    }
                    else
                    {
                        SendLine("-ERR Phalanx: POP3 server sends [" + sMessage + "].");
                        HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: POP3 server sends [" + sMessage + "].");
                    }

                    return false;
                }

                // Login on pop3 server

                sPassword = Fnc.StrMid(sCommand, 5);

                // The password is passed to the upstream Login together with the session's APOP
                // choice, and the upstream error text is relayed when Login fails.
                if (!privPOP3SSL.Login(privPop3User, sPassword, privPop3UseAPOP, out sMessage))
                {
                    SendLine("-ERR Phalanx: POP3 server sends [" + sMessage + "].");
                    HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: POP3 server sends [" + sMessage + "].");

                    return false;
                }

                // Set flag

                privPop3LoggedIn = true;

                // Get login method

                if (privPOP3SSL.LoggedInAsAPOP)
                    sMessage = " with APOP over SSL/TSL";
                else
                    sMessage = " with PLAIN over SSL/TSL";

                // Send client segment

                SendLine("+OK Phalanx: Connected and logged in successfully" + sMessage + ".");

                // Log segment

                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < +OK Phalanx: Connected and logged in successfully" + sMessage + ".");

                // Every PASS outcome returns false, so a failed login leaves the session open for
                // another attempt.
                return false;
            }
            else
            {
                // Connect to pop3 server

                if (!privPOP3.Connect(privPop3Host, privPop3Port, out sMessage))
                {
                    if (sMessage == "")
                    {
                        SendLine("-ERR Phalanx: Unable to connect to \"" + privPop3Host + "\", port " + privPop3Port.ToString() + ".");
                        HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to connect to \"" + privPop3Host + "\", port " + privPop3Port.ToString() + ".");
                    }
                    else
                    {
                        SendLine("-ERR Phalanx: POP3 server sends [" + sMessage + "].");
                        HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: POP3 server sends [" + sMessage + "].");
                    }

                    return false;
                }

                // Login on pop3 server

                sPassword = Fnc.StrMid(sCommand, 5);

                if (!privPOP3.Login(privPop3User, sPassword, privPop3UseAPOP, out sMessage))
                {
                    SendLine("-ERR Phalanx: POP3 server sends [" + sMessage + "].");
                    HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: POP3 server sends [" + sMessage + "].");

                    return false;
                }

                // Set flag

                privPop3LoggedIn = true;

                // Get login method

                if (privPOP3.LoggedInAsAPOP)
                    sMessage = " with APOP";
                else
                    sMessage = " with PLAIN";

                // Send client segment

                SendLine("+OK Phalanx: Connected and logged in successfully" + sMessage + ".");

                // Log segment

                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < +OK Phalanx: Connected and logged in successfully" + sMessage + ".");

                return false;
            }
        }

        // STAT
        private bool HandleCommand_STAT(string sCommand)
        {
            // Pattern shared by the single-line forwarders. Refuse before login, send the original
            // command upstream, read one reply line and relay it trimmed. A missing reply (null)
            // returns true and ends the session.
            string sReply = "";

            if (!privPop3LoggedIn)
            {
                SendLine("-ERR Phalanx: Authentication required.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Authentication required.");

                return false;
            }

            // Send command and get reply
            if (privPop3UseSSL)
            {
                privPOP3SSL.SendLine(sCommand);
                sReply = privPOP3SSL.ReceiveSingleLine();
            }
            else
            {
                privPOP3.SendLine(sCommand);
                sReply = privPOP3.ReceiveSingleLine();
            }

            if (sReply == null)
            {
                SendLine("-ERR Phalanx: Unable to receive server reply.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to receive server reply.");

                return true;
            }

            // Send reply
            SendLine(sReply.Trim());
            HlpMain.SvrLog.WriteLine(privClientAddrStr + " < " + sReply.Trim());

            return false;
        }

        // CAPA
        private bool HandleCommand_CAPA(string sCommand)
        {
            // CAPA expects a multi-line upstream reply. Trimming removes the CRLF after the final
            // ".", and SendLine adds exactly one back as the terminator.
            string sReply = "";

            if (!privPop3LoggedIn)
            {
                SendLine("-ERR Phalanx: Authentication required.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Authentication required.");

                return false;
            }

            // Send command and get reply
            if (privPop3UseSSL)
            {
                privPOP3SSL.SendLine(sCommand);
                sReply = privPOP3SSL.ReceiveMultiLine();
            }
            else
            {
                privPOP3.SendLine(sCommand);
                sReply = privPOP3.ReceiveMultiLine();
            }

            if (sReply == null)
            {
                SendLine("-ERR Phalanx: Unable to receive server reply.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to receive server reply.");

                return true;
            }

            // Send reply
            SendLine(sReply.Trim());
            HlpMain.SvrLog.WriteLine(privClientAddrStr + " < " + sReply.Trim());

            return false;
        }

        // LIST
        private bool HandleCommand_LIST(string sCommand)
        {
            string sReply = "";

            if (!privPop3LoggedIn)
            {
                SendLine("-ERR Phalanx: Authentication required.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Authentication required.");

                return false;
            }

            // Send command and get reply
            if (privPop3UseSSL)
            {
                privPOP3SSL.SendLine(sCommand);
                sReply = privPOP3SSL.ReceiveMultiLine();
            }
            else
            {
                privPOP3.SendLine(sCommand);
                sReply = privPOP3.ReceiveMultiLine();
            }

            // Unlike the other forwarders, a missing reply to the bare LIST returns false, so the
            // session stays open.
            if (sReply == null)
            {
                SendLine("-ERR Phalanx: Unable to receive server reply.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to receive server reply.");

                return false;
            }

            // Send reply
            SendLine(sReply.Trim());
            // Only the word LIST is logged, not the whole multi-line listing.
            HlpMain.SvrLog.WriteLine(privClientAddrStr + " < LIST");

            return false;
        }

        // LIST [msg]
        private bool HandleCommand_LISTnumber(string sCommand)
        {
            // With a message number the upstream answers in a single line, so ReceiveSingleLine is
            // used instead of ReceiveMultiLine.
            string sReply = "";

            if (!privPop3LoggedIn)
            {
                SendLine("-ERR Phalanx: Authentication required.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Authentication required.");

                return false;
            }

            // Send command and get reply
            if (privPop3UseSSL)
            {
                privPOP3SSL.SendLine(sCommand);
                sReply = privPOP3SSL.ReceiveSingleLine();
            }
            else
            {
                privPOP3.SendLine(sCommand);
                sReply = privPOP3.ReceiveSingleLine();
            }

            if (sReply == null)
            {
                SendLine("-ERR Phalanx: Unable to receive server reply.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to receive server reply.");

                return true;
            }

            // Send reply
            SendLine(sReply.Trim());
            HlpMain.SvrLog.WriteLine(privClientAddrStr + " < " + sReply.Trim());

            return false;
        }
        
        // UIDL
        private bool HandleCommand_UIDL(string sCommand)
        {
            // The complete UIDL listing is read as one multi-line reply and relayed as it is,
            // apart from trimming.
            string sReply = "";

            if (!privPop3LoggedIn)
            {
                SendLine("-ERR Phalanx: Authentication required.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Authentication required.");

                return false;
            }

            // Send command and get reply
            if (privPop3UseSSL)
            {
                privPOP3SSL.SendLine(sCommand);
                sReply = privPOP3SSL.ReceiveMultiLine();
            }
            else
            {
                privPOP3.SendLine(sCommand);
                sReply = privPOP3.ReceiveMultiLine();
            }

            if (sReply == null)
            {
                SendLine("-ERR Phalanx: Unable to receive server reply.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to receive server reply.");

                return true;
            }

            // Send reply
            SendLine(sReply.Trim());
            HlpMain.SvrLog.WriteLine(privClientAddrStr + " < UIDL");

            return false;
        }

        // UIDL [msg]
        private bool HandleCommand_UIDLnumber(string sCommand)
        {
            // With a message number the upstream answers in a single line.
            string sReply = "";

            if (!privPop3LoggedIn)
            {
                SendLine("-ERR Phalanx: Authentication required.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Authentication required.");

                return false;
            }

            // Send command and get reply
            if (privPop3UseSSL)
            {
                privPOP3SSL.SendLine(sCommand);
                sReply = privPOP3SSL.ReceiveSingleLine();
            }
            else
            {
                privPOP3.SendLine(sCommand);
                sReply = privPOP3.ReceiveSingleLine();
            }

            if (sReply == null)
            {
                SendLine("-ERR Phalanx: Unable to receive server reply.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to receive server reply.");

                return true;
            }

            // Send reply
            SendLine(sReply.Trim());
            HlpMain.SvrLog.WriteLine(privClientAddrStr + " < " + sReply.Trim());

            return false;
        }

        // RSET
        private bool HandleCommand_RSET(string sCommand)
        {
            // RSET is forwarded upstream only. The local privHeaderReceived marks are kept.
            string sReply = "";

            if (!privPop3LoggedIn)
            {
                SendLine("-ERR Phalanx: Authentication required.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to receive server reply.");

                return false;
            }

            // Send command and get reply
            if (privPop3UseSSL)
            {
                privPOP3SSL.SendLine(sCommand);
                sReply = privPOP3SSL.ReceiveSingleLine();
            }
            else
            {
                privPOP3.SendLine(sCommand);
                sReply = privPOP3.ReceiveSingleLine();
            }

            if (sReply == null)
            {
                SendLine("-ERR Phalanx: Unable to receive server reply.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to receive server reply.");

                return true;
            }

            // Send reply
            SendLine(sReply.Trim());
            HlpMain.SvrLog.WriteLine(privClientAddrStr + " < " + sReply.Trim());

            return false;
        }

        // NOOP
        private bool HandleCommand_NOOP(string sCommand)
        {
            // NOOP is not answered locally; it travels to the upstream server like the other
            // commands.
            string sReply = "";

            if (!privPop3LoggedIn)
            {
                SendLine("-ERR Phalanx: Authentication required.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to receive server reply.");

                return false;
            }

            // Send command and get reply
            if (privPop3UseSSL)
            {
                privPOP3SSL.SendLine(sCommand);
                sReply = privPOP3SSL.ReceiveSingleLine();
            }
            else
            {
                privPOP3.SendLine(sCommand);
                sReply = privPOP3.ReceiveSingleLine();
            }

            if (sReply == null)
            {
                SendLine("-ERR Phalanx: Unable to receive server reply.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to receive server reply.");

                return true;
            }

            // Send reply
            SendLine(sReply.Trim());
            HlpMain.SvrLog.WriteLine(privClientAddrStr + " < " + sReply.Trim());

            return false;
        }

        // DELE msg
        private bool HandleCommand_DELE(string sCommand)
        {
            // Message numbers are the upstream server's own, so DELE is passed through unchanged.
            string sReply = "";

            if (!privPop3LoggedIn)
            {
                SendLine("-ERR Phalanx: Authentication required.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to receive server reply.");

                return false;
            }

            // Send command and get reply
            if (privPop3UseSSL)
            {
                privPOP3SSL.SendLine(sCommand);
                sReply = privPOP3SSL.ReceiveSingleLine();
            }
            else
            {
                privPOP3.SendLine(sCommand);
                sReply = privPOP3.ReceiveSingleLine();
            }

            if (sReply == null)
            {
                SendLine("-ERR Phalanx: Unable to receive server reply.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to receive server reply.");

                return true;
            }

            // Send reply
            SendLine(sReply.Trim());
            HlpMain.SvrLog.WriteLine(privClientAddrStr + " < " + sReply.Trim());

            return false;
        }

        // TOP msg lines
        private bool HandleCommand_TOP(string sCommand, out RuleMgr.CRuleMgrResult Result, bool bSendHeader, out string sHeader)
        {
            // The out parameters are set first, so every early return leaves RETR with a default
            // Result and an empty header.
            Result = new RuleMgr.CRuleMgrResult();
            sHeader = "";
            string sReply = "";

            if (!privPop3LoggedIn)
            {
                SendLine("-ERR Phalanx: Authentication required.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to receive server reply.");

                return false;
            }

            // Send command and get reply
            if (privPop3UseSSL)
            {
                privPOP3SSL.SendLine(sCommand);
                sReply = privPOP3SSL.ReceiveMultiLine();
            }
            else
            {
                privPOP3.SendLine(sCommand);
                sReply = privPOP3.ReceiveMultiLine();
            }

            // A lost upstream reply returns true, and RETR passes that on to end the session.
            if (sReply == null)
            {
                SendLine("-ERR Phalanx: Unable to receive server reply.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to receive server reply.");

                return true;
            }

            // Pass server error on to client
            if (sReply.StartsWith("-ERR"))
            {
                if (bSendHeader)
                {
                    SendLine(sReply.Trim());
                    HlpMain.SvrLog.WriteLine(privClientAddrStr + " < " + sReply.Trim());
                }
                return false;
            }

            // Parses the message number, which keys privHeaderReceived. A value that is not a
            // number stays 0. For example, "TOP 3 0" gives iNumber 3 and iLines 0.
            string sParam = Fnc.StrMid(sCommand, 4).Trim();

            // Get numbers from command
            string[] sParts = sParam.Split(new char[] { ' ' }, 3);
            int iNumber = 0;
            int iLines = 0;
            int iTmp = 0;

            if (sParts.Length > 0)
            {
                if (Int32.TryParse(sParts[0], out iTmp))
                {
                    iNumber = iTmp;
                }

                if (sParts.Length > 1)
                {
                    if (Int32.TryParse(sParts[1], out iTmp))
                    {
                        iLines = iTmp;
                    }
                }
            }

            // Remove result line from server reply
            int i = sReply.IndexOf("\r\n");
            // Drops the upstream status line. For "+OK 120 octets\r\nFrom: a\r\n..." the text
            // after the first CRLF is kept and leading whitespace is trimmed. When i is 0 or -1
            // the reply is left whole.
            if (i > 0)
                sReply = sReply.Substring(i + 2).TrimStart();

            // Remove trailing .<CRLF>
            int j = sReply.LastIndexOf("\r\n.\r\n");
            // Cuts the terminating ".\r\n" but keeps the CRLF before it. For example,
            // "A\r\nB\r\n.\r\n" becomes "A\r\nB\r\n". Dot-stuffed lines are not unstuffed, so they
            // stay stuffed when the text is re-sent.
            if (j > 0)
                sReply = sReply.Substring(0, j + 2);

            // Make sure reply ends with <CRLF>
            if (!sReply.EndsWith("\r\n"))
                sReply += "\r\n";

            // Scan and remove message parts if filtering enabled
            if (HlpMain.Settings.Filter.Enabled)
            {
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " Partial message filtering started.");
                // ScanMessage rewrites sReply in place (prepended headers, subject tags) and fills
                // Result with the rule outcome.
                ScanMessage(ref sReply, true, out Result);
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " Partial message filtering finished.");

                // mark header received
                if (!privHeaderReceived.ContainsKey(iNumber))
                {
                    // Records that this message number has been scanned by header, so a later RETR
                    // skips fetching its header first. The mark is set only while filtering is
                    // enabled.
                    privHeaderReceived.Add(iNumber, null);
                }
            }

            // Make sure reply ends with <CRLF>
            if (!sReply.EndsWith("\r\n"))
                sReply += "\r\n";


            // Send reply to client

            if (bSendHeader)
            {
                // Send reply
                SendLine("+OK " + sReply.Length.ToString() + " octets\r\n" + sReply + ".");

                // The octet count is the string length. With code page 1252 each character encodes
                // to one byte, so it matches the bytes sent before the closing ".".
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < +OK " + sReply.Length.ToString() + " octets");
            }
            else
            {
                // Return header
                sHeader = sReply;
            }

            // Every path after the login check returns false except a lost upstream reply.
            return false;
        }

        // RETR msg
        private bool HandleCommand_RETR(string sCommand)
        {
            // Result is filled only by the internal TOP call or by ScanMessage, and is read only
            // on those paths.
            RuleMgr.CRuleMgrResult Result;
            string sReply = "";

            if (!privPop3LoggedIn)
            {
                SendLine("-ERR Phalanx: Authentication required.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to receive server reply.");

                return false;
            }

            // Parses the message number the same way as TOP, for example "RETR 7" gives iNumber 7.
            // The number is used to look up the header mark.
            string sParam = Fnc.StrMid(sCommand, 5).Trim();

            // Get numbers from command
            string[] sParts = sParam.Split(new char[] { ' ' }, 3);
            int iNumber = 0;
            int iLines = 0;
            int iTmp = 0;

            if (sParts.Length > 0)
            {
                if (Int32.TryParse(sParts[0], out iTmp))
                {
                    iNumber = iTmp;
                }

                if (sParts.Length > 1)
                {
                    if (Int32.TryParse(sParts[1], out iTmp))
                    {
                        iLines = iTmp;
                    }
                }
            }

            string sHeader;

            // Header-first mode needs filtering and RequestHeaderBeforeMessage to be on, and the
            // message must not have been header-scanned yet. It fetches "TOP n 0" silently
            // (bSendHeader false) and lets the rules decide whether the body is fetched at all. A
            // true return from that TOP means the upstream reply was lost, so the session ends.
            if (HlpMain.Settings.Filter.Enabled)
            {
                if (HlpMain.Settings.Pop3Server.RequestHeaderBeforeMessage)
                {
                    if (!privHeaderReceived.ContainsKey(iNumber))
                    {
                        HlpMain.SvrLog.WriteLine(privClientAddrStr + " Receiving message header first.");
                        if (HandleCommand_TOP("TOP " + iNumber.ToString() + " 0", out Result, false, out sHeader))
                            return true;

                        // When the header scan marks the message for deletion, the body is never
                        // requested from upstream. The client gets a locally built plain-text
                        // notice in its place, with the scanned header inserted through the {0}
                        // placeholder.
                        if (Result.DeleteMark == true)
                        {
                            sReply = "";
                            sReply += "To: \"" + privPop3User + "\" <noreply@localhost.local>\r\n";
                            sReply += "From: \"Phalanx\" <noreply@localhost.local>\r\n";
                            sReply += "Subject: " + Lang.GetStr("NotifyMsg.Delete.Subject", "Phalanx Benachrichtigung: Nachricht GELÖSCHT") + "\r\n";
                            // The Message-ID combines the current UTC time to the second with the
                            // shared unique counter.
                            sReply += "Message-ID: <" + DateTime.UtcNow.ToString("yyyyMMddHHmmss") + "." + privUniqueNumber.ToString() + "@phalanx.localhost.local>\r\n";
                            sReply += "MIME-Version: 1.0\r\n";
                            sReply += "Content-Type: text/plain; charset=iso-8859-1\r\n";
                            sReply += "Content-Transfer-Encoding: 8bit\r\n";
                            sReply += "\r\n";
                            sReply += Lang.GetStr("NotifyMsg.Delete.Content", "Phalanx hat nur die Kopfzeilen dieser Nachricht abgerufen und gefiltert.\\wDiese Nachricht wurde als SPAM eingestuft und zum Löschen markiert.\\wDer Nachrichtentext bzw. der Inhalt der Nachricht wurde nicht vom Mailserver abgerufen.\\w\\w----- Kopfzeilen -----\\w\\w{0}", sHeader);

                            // The built text has no trailing CRLF, so "\r\n." closes it. The octet
                            // count covers the text before that CRLF.
                            SendLine("+OK " + sReply.Length.ToString() + " octets\r\n" + sReply + "\r\n.");

                            HlpMain.SvrLog.WriteLine(privClientAddrStr + " < +OK " + sReply.Length.ToString() + " octets");

                            // If the header was not marked for deletion, execution falls through
                            // to a full RETR. The number is now in privHeaderReceived, so a
                            // repeated RETR skips the header step.
                            return false;
                        }
                    }
                }
            }

            // Send command and get reply
            if (privPop3UseSSL)
            {
                // The original RETR line goes upstream unchanged, and the whole message is read as
                // one multi-line reply.
                privPOP3SSL.SendLine(sCommand);
                sReply = privPOP3SSL.ReceiveMultiLine();
            }
            else
            {
                privPOP3.SendLine(sCommand);
                sReply = privPOP3.ReceiveMultiLine();
            }

            if (sReply == null)
            {
                SendLine("-ERR Phalanx: Unable to receive server reply.");
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < -ERR Phalanx: Unable to receive server reply.");

                return true;
            }

            // Pass server error on to client
            if (sReply.StartsWith("-ERR"))
            {
                // On the full retrieval path an upstream error is always relayed to the client.
                SendLine(sReply.Trim());
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " < " + sReply.Trim());
                return false;
            }

            // Remove result line from server reply
            int i = sReply.IndexOf("\r\n");
            // Same framing removal as in TOP: drop the status line and keep everything after the
            // first CRLF.
            if (i > 0)
                sReply = sReply.Substring(i + 2).TrimStart();

            // Remove trailing .<CRLF>
            int j = sReply.LastIndexOf("\r\n.\r\n");
            // Cuts the final ".\r\n" and keeps the last line's CRLF.
            if (j > 0)
                sReply = sReply.Substring(0, j + 2);

            // Make sure reply ends with <CRLF>
            if (!sReply.EndsWith("\r\n"))
                sReply += "\r\n";

            // Scan and remove message parts if filtering enabled
            if (HlpMain.Settings.Filter.Enabled)
            {
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " Message filtering started.");
                // A full scan (bIsTOP false) counts toward message statistics rather than header
                // statistics.
                ScanMessage(ref sReply, false, out Result);
                HlpMain.SvrLog.WriteLine(privClientAddrStr + " Message filtering finished.");
            }

            // Make sure reply ends with <CRLF>
            if (!sReply.EndsWith("\r\n"))
                sReply += "\r\n";

            // Send reply to client
            SendLine("+OK " + sReply.Length.ToString() + " octets\r\n" + sReply + ".");

            // Re-framed like TOP, with "+OK <length> octets", the message text and a lone "."
            // terminator.
            HlpMain.SvrLog.WriteLine(privClientAddrStr + " < +OK " + sReply.Length.ToString() + " octets");

            return false;
        }

        // Receive line from socket
        public string ReceiveLine()
        {
            // Accumulates receives of up to 1024 bytes, decoding each chunk as code page 1252,
            // until the collected text ends with CRLF. Only the end of the text is checked, so a
            // line split across several packets is joined correctly.
            int i = 1;
            string sReceivedData = "";

            while (i > 0)
            {
                try
                {
                    // Receive blocks until data arrives. Any socket exception is reported as null,
                    // the same as a closed connection.
                    i = privSocket.Receive(privReceiveBuffer, privReceiveBuffer.Length, SocketFlags.None);
                }
                catch
                {
                    return null;
                }

                // Decode
                if (i > 0)
                {
                    sReceivedData += Encoding.GetEncoding(1252).GetString(privReceiveBuffer, 0, i);
                }

                // End of stream
                else
                {
                    // A zero-byte receive means the peer closed its side.
                    return null;
                }

                // Quit if line completed
                if (sReceivedData.EndsWith("\r\n"))
                {
                    // Remove <CRLF>
                    sReceivedData = Fnc.StrLeft(sReceivedData, sReceivedData.Length - 2);
                    // Strips the final CRLF, so "STAT\r\n" becomes "STAT".
                    break;
                }
            }

            // Return
            return sReceivedData;
        }

        // Send line to socket
        public bool SendLine(string sLine)
        {
            // Check socket

            if (privSocket == null)
                return false;

            // Connected reflects the socket's state as of its last operation, so a dead peer may
            // only be detected when Send throws.
            if (!privSocket.Connected)
                return false;

            // Send line
            try
            {
                // Appends exactly one CRLF and encodes as code page 1252. Multi-line replies
                // therefore pass their inner CRLFs through unchanged and need no terminator of
                // their own.
                byte[] btData = Encoding.GetEncoding(1252).GetBytes(sLine + "\r\n");

                privSocket.Send(btData, 0, btData.Length, SocketFlags.None);

                return true;
            }

            catch
            {
                // Send failures are reported only by the return value, which the handlers ignore.
                return false;
            }
        }

        // USER host:username[:port]
        private bool ParseUserString(string sUserString, out string sHost, out int iPort, out string sUsername, out string sServerMessage)
        {
            // The defaults are set before any check, so every failure path leaves host and user
            // empty or partly filled, port 110 and an error text in sServerMessage.
            sHost = "";
            iPort = 110;
            sUsername = "";
            sServerMessage = "";

            // SPLIT

            string[] sParts;

            // Splits into at most five parts, and two to four are accepted. "srv:u1" gives port
            // 110 with no SSL. "srv:u1:2000:+A" gives port 2000 with APOP. "srv:u1::S" gives SSL
            // on port 995. "a:b:c:d:e" is rejected. A user name therefore cannot contain ':'.
            sParts = sUserString.Split(new char[] { ':' }, 5);

            if (sParts.Length < 2 || sParts.Length > 4)
            {
                sServerMessage = "-ERR Phalanx: Invalid user string (please send \"USER host:username[:port]\").";
                return false;
            }

            sHost = sParts[0];
            sUsername = sParts[1];

            if (sParts.Length > 2)
            {
                try
                {
                    // An empty port field keeps 110. A non-numeric or overflowing value makes
                    // Convert.ToInt32 throw, and that is turned into the port error.
                    if (sParts[2] != "")
                        iPort = Convert.ToInt32(sParts[2]);
                }

                catch
                {
                    sServerMessage = "-ERR Phalanx: Invalid port number.";
                    return false;
                }
            }

            // SSL is cleared on every USER and set again only by an "S" in the fourth field. APOP
            // changes only when a flag is present.
            privPop3UseSSL = false;
            if (sParts.Length > 3)
            {
                string sPart4UC = sParts[3].ToUpper();

                // The flags are matched as substrings of the uppercased field, and "+A" is tested
                // first. "-A" therefore applies only when "+A" is absent, and "+AS" sets both APOP
                // and SSL.
                if (sPart4UC.IndexOf("+A") > -1)
                {
                    privPop3UseAPOP = true;
                }

                else if (sPart4UC.IndexOf("-A") > -1)
                {
                    privPop3UseAPOP = false;
                }

                if (sPart4UC.IndexOf("S") > -1)
                {
                    privPop3UseSSL = true;
                    // sParts[2] exists here because there are more than three parts. An empty port
                    // field together with SSL selects 995, while an explicit port is kept.
                    if (sParts[2] == "")
                        iPort = 995;
                }
            }

            // SUCCESS

            return true;
        }

        // Scan message with rules and add result headers
        private bool ScanMessage(ref string sMessage, bool bIsTOP, out RuleMgr.CRuleMgrResult Result)
        {
            // Scan
            Result = new RuleMgr.CRuleMgrResult();
            // A new RuleMgr is built for each scan, and its status events go to this connection's
            // SetStatus handler.
            RuleMgr RuleMgr = new RuleMgr();
            RuleMgr.SetStatus += new RuleMgr.SetStatusDelegate(SetStatus);

            // Prepare variables
            string sMessageTestLog = "";
            string sHeadersModified = "";

            // Prepare connection info
            ConnectionInfo ConnInfo = new ConnectionInfo();
            ConnInfo.ClientHost = Fnc.StrPart(privClientAddrStr, ":", 1);

            // Get client port
            try
            {
                // The port is the second ':'-separated part of the client address. If it cannot be
                // converted, -1 is stored instead.
                ConnInfo.ClientPort = Convert.ToInt32(Fnc.StrPart(privClientAddrStr, ":", 2));
            }

            catch
            {
                ConnInfo.ClientPort = -1;
            }

            ConnInfo.Pop3Host = privPop3Host;
            ConnInfo.Pop3Port = privPop3Port;
            ConnInfo.Pop3User = privPop3User;
            // ConnInfo gives the rules the client address, the upstream target and the shared
            // unique counter as read now.
            ConnInfo.UniqueNumber = privUniqueNumber;

            // Wait for exclusive access
            Monitor.Enter(HlpMain.LockStatistics);
            // Totals are counted under HlpMain.LockStatistics. The catch swallows any exception,
            // so Monitor.Exit below is always reached.
            try
            {
                if (bIsTOP)
                {
                    HlpMain.Statistics.Headers.Total++;
                }
                else
                {
                    HlpMain.Statistics.Messages.Total++;
                }
            }

            catch
            {
            }

            // Release exclusive access
            Monitor.Exit(HlpMain.LockStatistics);

            // Get message type
            string sBodyOrHeader = "";

            // The tag is empty for full messages, so only header scans are labelled HEADER in the
            // message log.
            if (bIsTOP)
                sBodyOrHeader = "HEADER";

            // Log header with time, IP and unique number
            sMessageTestLog += "\r\n=== MESSAGE " + sBodyOrHeader + " [" + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff") + "] (" + privClientAddrStr + ") ===\r\n";

            // Scan
            bool Result_General;
            // ProcessMessage may change the message text, appends its trace to the log text and
            // replaces Result. A false return only adds a note to the log; header decoration below
            // still runs with whatever Result holds.
            Result_General = RuleMgr.ProcessMessage(ref sMessage, bIsTOP, ConnInfo, ref sMessageTestLog, out Result);
            if (Result_General == false)
            {
                sMessageTestLog += "Parse error - scanning aborted.\r\n";
            }

            // Write log

            HlpMain.MsgLog.WriteLine(sMessageTestLog.TrimEnd(), false);

            // SPAM marking (-1 = not spam, 1 = spam)

            // Increase spam/ham count
            Monitor.Enter(HlpMain.LockStatistics);

            // Only the ham and spam marks are counted. Any other SpamMark value increments neither
            // counter.
            try
            {
                if (bIsTOP)
                {
                    if (Result.SpamMark == CBayesCheck.SPAMMARK_HAM)
                        HlpMain.Statistics.Headers.Ham++;
                    else if (Result.SpamMark == CBayesCheck.SPAMMARK_SPAM)
                        HlpMain.Statistics.Headers.Spam++;
                }
                else
                {
                    if (Result.SpamMark == CBayesCheck.SPAMMARK_HAM)
                        HlpMain.Statistics.Messages.Ham++;
                    else if (Result.SpamMark == CBayesCheck.SPAMMARK_SPAM)
                        HlpMain.Statistics.Messages.Spam++;
                }
            }

            catch
            {
            }

            Monitor.Exit(HlpMain.LockStatistics);

            // Add spam test headers

            if (HlpMain.Settings.Headers.AddSpamCheckerVer)
            {
                // Each optional header is collected in sHeadersModified and prepended to the
                // message as one block at the end.
                sHeadersModified += "X-Spam-Checker-Version: Phalanx " + HlpMain.Config.AppVersion + "\r\n";
            }

            if (HlpMain.Settings.Headers.AddScore)
            {
                sHeadersModified += "X-Phalanx-Score: " + Result.Score.ToString() + "\r\n";
            }

            // HAM is written only when AddSpamMark is on, while SPAM is always written and any
            // other mark gives NONE. For example, a ham mark with AddSpamMark off fails all three
            // tests and adds no mark header.
            if (Result.SpamMark == CBayesCheck.SPAMMARK_HAM && HlpMain.Settings.Headers.AddSpamMark)
            {
                sHeadersModified += "X-Phalanx-Mark: HAM\r\n";
            }

            else if (Result.SpamMark == CBayesCheck.SPAMMARK_SPAM)
            {
                sHeadersModified += "X-Phalanx-Mark: SPAM\r\n";
            }

            else if (Result.SpamMark != CBayesCheck.SPAMMARK_HAM)
            {
                sHeadersModified += "X-Phalanx-Mark: NONE\r\n";
            }

            // Delete marked
            if (Result.DeleteMark && HlpMain.Settings.Headers.AddDelete)
            {
                // The DELETE header and the deleted statistic both depend on the AddDelete
                // setting, so with the setting off neither is recorded.
                sHeadersModified += "X-Phalanx-Action: DELETE\r\n";

                Monitor.Enter(HlpMain.LockStatistics);
                if (bIsTOP)
                    HlpMain.Statistics.Headers.Deleted++;
                else
                    HlpMain.Statistics.Messages.Deleted++;
                Monitor.Exit(HlpMain.LockStatistics);
            }

            // Ignore marked
            if (Result.IgnoreMark && HlpMain.Settings.Headers.AddIgnore)
            {
                // IGNORE works the same way: the header and the ignored count both depend on
                // AddIgnore.
                sHeadersModified += "X-Phalanx-Action: IGNORE\r\n";

                Monitor.Enter(HlpMain.LockStatistics);
                if (bIsTOP)
                    HlpMain.Statistics.Headers.Ignored++;
                else
                    HlpMain.Statistics.Messages.Ignored++;
                Monitor.Exit(HlpMain.LockStatistics);
            }

            // Matched rules
            if (HlpMain.Settings.Headers.AddMatchedRules)
            {
                // Remove LFs
                Result.MatchedRules = Result.MatchedRules.Replace("\n", ", ");

                // Wrap to new line
                Result.MatchedRules = string.Join("\r\n  ", Fnc.Wrap(Result.MatchedRules, 78)).TrimStart();

                // Add matched rules to headers
                if (Result.MatchedRules != "")
                {
                    // Newlines in the rule list become ", ". The list is wrapped at 78 columns and
                    // joined with CRLF plus two spaces, so each continuation line starts with
                    // whitespace and stays part of the same folded header. Nothing is added when
                    // no rules matched.
                    sHeadersModified += "X-Phalanx-Rules: " + Result.MatchedCount.ToString() + " rules matched:\r\n  " + Result.MatchedRules + "\r\n";
                }
            }

            // Subject changes apply only to messages marked as spam.
            if (Result.SpamMark == CBayesCheck.SPAMMARK_SPAM)
            {
                // Records that a new Subject header was created, so the rule tag below does not
                // add a second one.
                bool bSubjectWasAdded = false;
                string sMessageHeaderChk = "";

                // Decorate Subject
                if (HlpMain.Settings.Headers.AddSubjStart || HlpMain.Settings.Headers.AddSubjEnd)
                {
                    // The header block ends at the first blank line. With no blank line, as in a
                    // header-only TOP reply, the whole text is treated as header, and i is the
                    // header length.
                    int i = sMessage.IndexOf("\r\n\r\n");
                    if (i == -1)
                    {
                        i = sMessage.Length;
                        sMessageHeaderChk = sMessage;
                    }
                    else
                    {
                        sMessageHeaderChk = Fnc.StrLeft(sMessage, i);
                    }

                    // The leading CRLF lets a Subject on the very first line be found too. The
                    // search ignores case, but the regex below needs whitespace after the colon.
                    int iPos = ("\r\n" + sMessageHeaderChk).IndexOf("\r\nSubject:", StringComparison.OrdinalIgnoreCase);
                    // With an existing Subject, the regex rewrites its value inside the header
                    // block. The lazy (.+?) runs until CRLF plus a non-space character or the end,
                    // so folded lines stay in $2, and $3 restores the consumed character.
                    // "Subject: Hi\r\nTo: x" with start text "[SPAM] " becomes "Subject: [SPAM]
                    // Hi\r\nTo: x". The rewritten block then replaces the first i characters of
                    // the message.
                    if (iPos > -1 && iPos < i)
                    {
                        // Compose new subject
                        string sSubjStart = "";
                        string sSubjEnd = "";

                        if (HlpMain.Settings.Headers.AddSubjStart)
                            sSubjStart = HlpMain.Settings.Headers.AddSubjStartText;

                        if (HlpMain.Settings.Headers.AddSubjEnd)
                            sSubjEnd = HlpMain.Settings.Headers.AddSubjEndText;

                        // Replace subject in headers
                        sMessageHeaderChk = Regex.Replace(sMessageHeaderChk, @"(^|\r\n)Subject:\s(.+?)(\r\n\S|\r\n\z|\z)", "$1Subject: " + sSubjStart + "$2" + sSubjEnd + "$3", RegexOptions.IgnoreCase | RegexOptions.Singleline);

                        // Remove original message headers from message because they are already included in sMessageHeaderChk
                        sMessage = sMessage.Remove(0, i);

                        // Prepend modified headers
                        sMessage = sMessage.Insert(0, sMessageHeaderChk);
                    }
                    else if (iPos == -1 && iPos < i)
                    {
                        // Without a Subject, a new one holding only the configured texts is added
                        // to the prepended headers. For example, a start text of "[SPAM] " gives
                        // "Subject: [SPAM] \r\n".
                        sHeadersModified += "Subject: ";
                        if (HlpMain.Settings.Headers.AddSubjStart)
                            sHeadersModified += HlpMain.Settings.Headers.AddSubjStartText;
                        if (HlpMain.Settings.Headers.AddSubjEnd)
                            sHeadersModified += HlpMain.Settings.Headers.AddSubjEndText;
                        sHeadersModified += "\r\n";
                        bSubjectWasAdded = true;
                    }
                }

                // Add DELETE or IGNORE to Subject
                if ((Result.DeleteMark && HlpMain.Settings.Headers.AddSubjDelete) || (Result.IgnoreMark && HlpMain.Settings.Headers.AddSubjIgnore))
                {
                    // Recomputes the header block, because the first pass may have changed its
                    // length.
                    int i = sMessage.IndexOf("\r\n\r\n");
                    if (i == -1)
                    {
                        i = sMessage.Length;
                        sMessageHeaderChk = sMessage;
                    }
                    else
                    {
                        sMessageHeaderChk = Fnc.StrLeft(sMessage, i);
                    }

                    int iPos = ("\r\n" + sMessageHeaderChk).IndexOf("\r\nSubject:", StringComparison.OrdinalIgnoreCase);
                    // The rule name in brackets goes after the existing value, so "Subject: [SPAM]
                    // Hi" becomes "Subject: [SPAM] Hi [rulename]" through the same regex and
                    // header-block swap.
                    if (iPos > -1 && iPos < i)
                    {
                        // Compose new subject
                        string sSubjInfo = " [" + Result.DeleteIgnoreRule + "]";

                        // Replace subject in headers
                        sMessageHeaderChk = Regex.Replace(sMessageHeaderChk, @"(^|\r\n)Subject:\s(.+?)(\r\n\S|\r\n\z|\z)", "$1Subject: $2" + sSubjInfo + "$3", RegexOptions.IgnoreCase | RegexOptions.Singleline);

                        // Remove original message headers from message because they are already included in sMessageHeaderChk
                        sMessage = sMessage.Remove(0, i);

                        // Prepend modified headers
                        sMessage = sMessage.Insert(0, sMessageHeaderChk);
                    }
                    else if (iPos == -1 && iPos < i)
                    {
                        // Adding [DELETE RULE] or [IGNORE RULE] to Subject
                        if (!bSubjectWasAdded)
                        {
                            // This applies only when the first pass did not already create a
                            // Subject. In that case the rule tag is not added anywhere.
                            sHeadersModified += "Subject: ";
                            sHeadersModified += "[" + Result.DeleteIgnoreRule + "]";
                            sHeadersModified += "\r\n";
                        }
                    }
                }
            }

            // Add modified headers
            AddMessageHeaders(sHeadersModified, ref sMessage);

            // Always returns true. The outcome reaches the caller through the ref message and
            // Result.
            return true;
        }

        // Add headers
        private bool AddMessageHeaders(string sHeaders, ref string sMessage)
        {
            // Every collected header line ends in CRLF, so the block sits directly in front of the
            // message's first original header. An empty block leaves the message unchanged.
            sMessage = sHeaders + sMessage;

            return true;
        }

    }
}
