/*
 * Talks POP3 over TLS. Connect opens the socket, checks the server certificate, reads the greeting
 * and keeps any APOP timestamp from it. Login authenticates with APOP or with USER and PASS, and
 * then Stat and the Retrieve methods send commands and parse the replies. Each command goes
 * through SendLine, which logs it to HlpMain.PopLog with passwords hidden. Replies come in through
 * ReceiveLine, wrapped by ReceiveSingleLine or ReceiveMultiLine. Methods return false or null
 * rather than throwing when there is no connection or I/O fails. Calls must follow POP3 order:
 * Connect, then Login, then the transaction commands, then Disconnect.
 */
using System;
using System.Net.Sockets;
using System.Net.Security;
using System.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Phalanx
{
    internal class Pop3ClientSSL
    {
        /// <summary>
        /// This one buffer is reused by every ReceiveLine call, which decodes each chunk into a
        /// string straight away.
        /// </summary>
        private byte[] privReceiveBuffer = new byte[8192];
        private TcpClient privTCPClient = null;
        private SslStream privSSLStream = null;
        private string privHostName = "localhost";
        private int privPort = 995;
        /// <summary>
        /// This holds the angle-bracketed token from the greeting, or an empty string. APOP is only
        /// tried when it is not empty.
        /// </summary>
        private string privTimeStamp = "";
        private bool privLoggedInAsAPOP = false;

        public Pop3ClientSSL()
        {
        }

        /// <summary>
        /// Only certificates with no policy errors are accepted. Any error is logged and makes
        /// AuthenticateAsClient throw an AuthenticationException.
        /// </summary>
        private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
                return true;

            HlpMain.PopLog.WriteLine("Certificate error: " + sslPolicyErrors);

            // Do not allow this client to communicate with unauthenticated servers.
            return false;
        }

        public bool Connect(string sHostName, int iPort, out string sServerMessage)
        {
            sServerMessage = "";
            try
            {
                // Any earlier TcpClient is closed before a new one replaces it.
                if (this.privTCPClient != null)
                {
                    this.privTCPClient.Close();
                }

                this.privTCPClient = new TcpClient(sHostName, iPort);
                this.privSSLStream = new SslStream(this.privTCPClient.GetStream(), false, new RemoteCertificateValidationCallback(ValidateServerCertificate), null);
                
                try
                {
                    // The host name passed here is the name the server certificate is checked
                    // against.
                    this.privSSLStream.AuthenticateAsClient(sHostName);
                }
                catch(AuthenticationException e)
                {
                    HlpMain.PopLog.WriteLine("Authentication at " + sHostName + ", port " + iPort.ToString() + " failed (" + e.Message + " (" + e.InnerException.Message + ")).");
                    this.privTCPClient.Close();
                    return false;
                }

                this.privHostName = sHostName;
                this.privPort = iPort;

                HlpMain.PopLog.WriteLine("Connection to " + sHostName + ", port " + iPort.ToString() + " etablished.");

                try
                {
                    // If the read fails, ReceiveSingleLine returns null and Trim throws. The empty
                    // catch absorbs that, so Connect still returns true with an empty message.
                    sServerMessage = this.ReceiveSingleLine().Trim();
                    int idx = sServerMessage.LastIndexOf('<');

                    if (idx > -1)
                    {
                        // The timestamp runs from the last '<' to the end of the greeting and is
                        // kept only if it ends with '>'. For "+OK ready <a.b@h>" it is "<a.b@h>".
                        this.privTimeStamp = Fnc.StrMid(sServerMessage, idx);
                        if (Fnc.StrRight(privTimeStamp, 1) != ">")
                            this.privTimeStamp = "";
                    }
                }
                catch // Some servers doesn't welcome with a message!
                { }

                return true;
            }
            catch
            {
                HlpMain.PopLog.WriteLine("Connection to " + sHostName + ", port " + iPort.ToString() + " failed."); 
                return false;
            }
        }                

        public bool Connected()
        {
            if (this.privTCPClient == null)
            {
                return false;
            }

            return this.privTCPClient.Connected;
        }

        /// <summary>
        /// This returns true when there is nothing to close. It does not read the reply to QUIT and
        /// ignores whether sending QUIT succeeded.
        /// </summary>
        public bool Disconnect()
        {
            if (this.privTCPClient == null)
            {
                return true;
            }

            if (this.privSSLStream == null)
                return true;

            if (!this.privTCPClient.Connected)
            {
                return true;
            }

            this.SendLine("QUIT");

            try
            {
                if (this.privTCPClient != null)
                {
                    this.privTCPClient.Close();
                }
            }
            catch
            {
                HlpMain.PopLog.WriteLine("ERROR: Error while closing connection to " + this.privHostName + ", port " + this.privPort.ToString() + ".");
                return false;
            }

            HlpMain.PopLog.WriteLine("Connection to " + this.privHostName + ", port " + this.privPort.ToString() + " closed.");

            return true;
        }

        /// <summary>
        /// This sends AUTH and reads a multi-line reply. A "-ERR" reply ends after one line and
        /// falls back to whether the greeting had a timestamp. An "+OK" list containing CRAM-MD5,
        /// in any case, returns true.
        /// </summary>
        public bool IsAPOPAvail()
        {
            if (!this.SendLine("AUTH"))
                return false;

            string sBuffer = this.ReceiveMultiLine();
            if (sBuffer == null)
                return false;

            if (!sBuffer.StartsWith("+OK"))
                return this.privTimeStamp != "";

            // Check AuthMode is CRAM-MD5, else the timestamp in the greeting offers APOP
            if (sBuffer.IndexOf("CRAM-MD5", StringComparison.OrdinalIgnoreCase)>-1)
                return true;
            else
                return this.privTimeStamp != "";
        }

        public bool Login(string sUsername, string sPassword, bool bUseAPOP, out string sServerMessage)
        {
            sServerMessage = "";

            if (privTCPClient == null)
                return false;

            if (privSSLStream == null)
                return false;

            if (!privTCPClient.Connected)
                return false;

            this.privLoggedInAsAPOP = false;

            // IsAPOPAvail is only asked when a timestamp exists, so a caller's APOP request
            // without one goes straight to USER/PASS.
            if (bUseAPOP && this.privTimeStamp != "")
            {
                bUseAPOP = IsAPOPAvail();
            }

            string sBuffer;

            if (bUseAPOP && (this.privTimeStamp != ""))
            {
                // The APOP digest is the MD5 of the timestamp followed by the password, sent as
                // lowercase hex.
                string sSecret = Fnc.MD5String(this.privTimeStamp + sPassword).ToLower();
                if (!this.SendLine("APOP " + sUsername + " " + sSecret)) return false;

                sBuffer = this.ReceiveSingleLine();
                if (sBuffer == null)
                    return false;

                if (!sBuffer.StartsWith("+OK"))
                {
                    // Invalid APOP password? Try plaintext.
                    return Login(sUsername, sPassword, false, out sServerMessage);
                }

                this.privLoggedInAsAPOP = true;
            }
            else
            {
                if (!this.SendLine("USER " + sUsername)) return false;

                sBuffer = this.ReceiveSingleLine();
                if (sBuffer == null)
                    return false;
                if (!sBuffer.StartsWith("+OK"))
                {
                    // The server's rejection text is passed back to the caller through
                    // sServerMessage.
                    sServerMessage = sBuffer.Trim();
                    return false;
                }

                if (!this.SendLine("PASS " + sPassword)) return false;

                sBuffer = this.ReceiveSingleLine();
                if (sBuffer == null)
                    return false;
                if (!sBuffer.StartsWith("+OK"))
                {
                    sServerMessage = sBuffer.Trim();
                    return false;
                }
            }

            return true;
        }

        public bool LoggedInAsAPOP
        {
            get
            {
                return this.privLoggedInAsAPOP;
            }
        }

        public bool Stat(out long iMsgCount, out long iTotalSize)
        {
            iMsgCount = 0;
            iTotalSize = 0;

            if (privTCPClient == null)
                return false;

            if (privSSLStream == null)
                return false;

            if (!privTCPClient.Connected)
                return false;

            if (!this.SendLine("STAT"))
                return false;

            string sBuffer = this.ReceiveSingleLine();
            if (sBuffer == null)
                return false;

            if (!sBuffer.StartsWith("+OK"))
                return false;

            // A reply of "+OK 3 4200" becomes "3 4200", which gives a count of 3 and a size of
            // 4200. The split allows at most 3 parts, so any trailing text stays in the third
            // part.
            sBuffer = sBuffer.Substring(3).Trim();
            string sSpacer = " \t";
            string[] aStats = sBuffer.Split(sSpacer.ToCharArray(), 3);
            if (aStats.Length < 2)
                return false;
            try
            {
                // A count that does not parse fails the call. A size that does not parse is left
                // at 0 and the call still returns true.
                iMsgCount = Convert.ToInt64(aStats[0]);
            }
            catch
            {
                return false;
            }
            try
            {
                iTotalSize = Convert.ToInt64(aStats[1]);
            }
            catch
            { }

            return true;
        }

        public bool RetrieveMessage(long iMessage, out string sMessage)
        {
            // Passing -1 lines makes GetMessage send RETR and not TOP.
            return this.GetMessage(iMessage, -1, out sMessage);
        }

        public bool RetrieveTopLines(long iMessage, long iLines, out string sLines)
        {
            return this.GetMessage(iMessage, iLines, out sLines);
        }

        public bool RetrieveHeader(long iMessage, out string sHeader)
        {
            if (!this.GetMessage(iMessage, 1, out sHeader))
                return false;

            int idx = sHeader.IndexOf("\r\n");
            if (idx > 0)
                sHeader = sHeader.Substring(idx + 2).TrimStart();

            // This cuts at the last blank line, keeping the CRLF that ends the final header line
            // and dropping the body line that TOP returned.
            idx = sHeader.LastIndexOf("\r\n\r\n");
            if (idx > 0)
                sHeader = sHeader.Substring(0, idx + 2);

            return true;
        }

        private bool GetMessage(long iMessage, long iLines, out string sMessage)
        {
            sMessage = "";

            if (privTCPClient == null)
                return false;

            if (privSSLStream == null)
                return false;

            if (!privTCPClient.Connected)
                return false;

            // A line count of 0 or less sends RETR for the whole message.
            if (iLines > 0)
            {
                if (!this.SendLine("TOP " + iMessage.ToString() + " " + iLines.ToString()))
                    return false;
            }
            else
            {
                if (!this.SendLine("RETR " + iMessage.ToString()))
                    return false;
            }

            sMessage = this.ReceiveMultiLine();
            if (sMessage == null)
                return false;

            if (!sMessage.StartsWith("+OK"))
                return false;

            // This removes the status line from the start of the reply.
            int idx = sMessage.IndexOf("\r\n");
            if (idx > 0)
                sMessage = sMessage.Substring(idx + 2).TrimStart();

            // The last CRLF followed by a dot is the end-of-message marker, so everything from it
            // on is removed.
            idx = sMessage.LastIndexOf("\r\n.");
            if (idx > 0)
                sMessage = sMessage.Substring(0, idx);

            // Remove the dot that the server put before lines starting with a dot
            sMessage = ("\r\n" + sMessage).Replace("\r\n..", "\r\n.").Substring(2);

            return true;
        }

        public bool SendLine(string sLine)
        {
            if (privTCPClient == null)
                return false;

            if (privSSLStream == null)
                return false;

            if (!privTCPClient.Connected)
                return false;

            if (sLine.StartsWith("PASS ", StringComparison.OrdinalIgnoreCase))
            {
                HlpMain.PopLog.WriteLine("> PASS ... (password hidden).");
            }
            else if (sLine.StartsWith("APOP ", StringComparison.OrdinalIgnoreCase))
            {
                int idx = sLine.LastIndexOf(' ');
                if (idx > -1)
                {
                    // The log keeps the text up to the last space, so the digest at the end is
                    // never written.
                    HlpMain.PopLog.WriteLine("> " + Fnc.StrLeft(sLine, idx) + " ... (password hidden).");
                }
                else
                {
                    HlpMain.PopLog.WriteLine("> APOP ... (password hidden).");
                }                
            }
            else
            {
                HlpMain.PopLog.WriteLine("> " + sLine);
            }
            
            try
            {
                // Commands are sent as code page 1252 bytes with CRLF added, and the stream is
                // flushed so the server receives the command at once.
                this.privSSLStream.Write(Encoding.GetEncoding(1252).GetBytes(sLine + "\r\n"));
                this.privSSLStream.Flush();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// This reads chunks until the text collected so far ends with CRLF. One result can hold
        /// several lines if they arrive together. A read of 0 bytes, meaning the peer closed the
        /// connection, or any exception returns null.
        /// </summary>
        private string ReceiveLine()
        {
            if (this.privTCPClient == null)
            {
                return null;
            }

            if (this.privSSLStream == null)
                return null;

            if (!this.privTCPClient.Connected)
            {
                return null;
            }

            // Read data from the remote device.
            int iBytesRead = 1;
            string sResult = "";
            try
            {
                while (iBytesRead > 0)
                {
                    iBytesRead = this.privSSLStream.Read(this.privReceiveBuffer, 0, this.privReceiveBuffer.Length);
                    if (iBytesRead > 0)
                    {
                        sResult += Encoding.GetEncoding(1252).GetString(this.privReceiveBuffer, 0, iBytesRead);
                    }
                    else
                    {
                        return null;
                    }
                    if (sResult.EndsWith("\r\n"))
                    {
                        break;
                    }
                }

                return sResult;
            }
            catch
            {
                return null;
            }
        }

        public string ReceiveSingleLine()
        {
            string sBuffer = this.ReceiveLine();
            if (sBuffer == null)
                return null;
                        
            // Only one trailing CRLF is removed. Any lines after the first stay in the result, but
            // only the first one is logged.
            if (sBuffer.EndsWith("\r\n"))
                sBuffer = Fnc.StrLeft(sBuffer, sBuffer.Length - 2);
                        
            int iEolPos = sBuffer.IndexOf("\r\n");
            if (iEolPos > -1)
                HlpMain.PopLog.WriteLine("< " + Fnc.StrLeft(sBuffer, iEolPos));
            else
                HlpMain.PopLog.WriteLine("< " + sBuffer);

            return sBuffer;
        }
        
        /// <summary>
        /// This collects ReceiveLine results until the text ends with CRLF, a dot and CRLF. If the
        /// first chunk starts with "-ERR", it stops at once.
        /// </summary>
        public string ReceiveMultiLine()
        {
            if (this.privTCPClient == null)
            {
                return null;
            }

            if (this.privSSLStream == null)
                return null;

            if (!this.privTCPClient.Connected)
            {
                return null;
            }

            string sBuffer = "";
            System.Text.StringBuilder sResult = new System.Text.StringBuilder();
            while (true)
            {
                sBuffer = this.ReceiveLine();
                if (sBuffer == null)
                    return null;

                // We received a simple error message?
                if ((sResult.Length == 0) && sBuffer.StartsWith("-ERR"))
                {
                    sResult.Append(sBuffer);
                    break;
                }
                else
                {
                    sResult.Append(sBuffer);
                }

                // The end check reads five characters back, so shorter text just keeps reading. A
                // bare "+OK" with CRLF is exactly five characters and does not match the marker.
                if (sResult.Length < 5)
                {
                    continue;
                }

                // Stop reading when last line is ".\r\n".
                if ((sResult[sResult.Length - 5] == '\r') &&
                    (sResult[sResult.Length - 4] == '\n') &&
                    (sResult[sResult.Length - 3] == '.') &&
                    (sResult[sResult.Length - 2] == '\r') &&
                    (sResult[sResult.Length - 1] == '\n'))
                {
                    break;
                }
            }

            string sResult2 = sResult.ToString();
            // Only the first line, the status line, is logged, which keeps message bodies out of
            // the log.
            int iEolPos = sResult2.IndexOf("\r\n");
            if (iEolPos > -1)
                HlpMain.PopLog.WriteLine("< " + Fnc.StrLeft(sResult2, iEolPos));
            else 
                HlpMain.PopLog.WriteLine("< " + sResult2);

            return sResult2;
        }
    }
}
