using System;
using System.IO;            //  access to files
using System.Net.Sockets;
using System.Text;          //  StringBuilder, for log functions

namespace Phalanx
{
	//<summary>
	//  A simple client for the POP3 protocol.
	//  
	//  Supported are:
	//    - Normal Login (with method USER/PASS)
	//    - Login as APOP (with method AUTH/APOP)
	//      Normal Login is executed, if APOP-Login fails.
	//    - Transfer Messages (RETR/TOP)
	//    - Starting and stopping of a connection
	//    - Logging of the network traffic into the global PopLog attribute of HlpMain class
	//
	//  Pipelining is not supported.
	//</summary>
	//
	//<remarks>
	//  I have used the RFC 1939.
	//</remarks>
	//
	internal class Pop3Client
	{
		private Socket privSocket;
		private byte[] privReceiveBuffer = new byte[8192];

		private string privHostName = "localhost";
		private int privPort = 110;
		private string privTimeStamp = "";
		private bool privLoggedInAsAPOP = false;

		//<summary>
		//  Connects to the POP3 server
		//</summary>
		public bool Connect (string sHostName, int iPort, out string sServerMessage)
		{
			sServerMessage = "";
			// Closes any earlier socket before replacing it, so calling Connect twice does not
			// leave the first connection open.
			if (privSocket != null) privSocket.Close ();
			privSocket = new Socket (AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
			try {
				privSocket.Connect (sHostName,iPort);
				privHostName = sHostName;
				privPort = iPort;
				HlpMain.PopLog.WriteLine ("Connection to " + sHostName + ", port " + iPort.ToString () + " etablished.");
				// A missing or unreadable greeting is ignored: Connect still returns true, with an
				// empty timestamp, so APOP will not be tried.
				try {
					sServerMessage = ReceiveSingleLine ().Trim ();
					// The APOP timestamp is taken from the last '<' in the greeting and cleared
					// unless it ends with '>'. For example, "+OK ready <12.34@host>" keeps
					// "<12.34@host>".
					int iFinder = sServerMessage.LastIndexOf ('<');
					if (iFinder > -1) {
						privTimeStamp = Fnc.StrMid (sServerMessage,iFinder);
						if (Fnc.StrRight (privTimeStamp,1) != ">") privTimeStamp = "";
					}
				} catch {
				}
				return true;
			} catch {
				HlpMain.PopLog.WriteLine ("Connection to " + sHostName + ", port " + iPort.ToString () + " failed.");
				return false;
			}
		}

		//<summary>
		//  Does the client still have a connetion to the POP3 server?
		//</summary>
		public bool Connected ()
		{
			if (privSocket == null) return false;
			return privSocket.Connected;
		}

		//<summary>
		//  Closes the connection to the POP3 Server.
		//</summary>
		public bool Disconnect ()
		{
			if (privSocket == null) return true;
			if (!privSocket.Connected) return true;
			// QUIT is sent without reading the server's reply before the socket is shut down.
			SendLine ("QUIT");
			try {
				if (privSocket.Connected) privSocket.Disconnect(true);
				if (privSocket != null) privSocket.Close();
			} catch {
				HlpMain.PopLog.WriteLine ("ERROR: Error while closing connection to " + privHostName + ", port " + privPort.ToString () + ".");
				return false;
			}
			HlpMain.PopLog.WriteLine ("Connection to " + privHostName + ", port " + privPort.ToString () + " closed.");
			return true;
		}

		//<summary>
		//  Does the POP3 server support APOP?
		//</summary>
		public bool IsAPOPAvail ()
		{
			if (!SendLine ("AUTH")) return false;
			string sServerMessage = ReceiveMultiLine ();
			if (sServerMessage == null) return false;
			// If AUTH is refused, APOP is still offered whenever the greeting carried a timestamp.
			if (!sServerMessage.StartsWith ("+OK")) return privTimeStamp != "";
			//  Is CRAM-MD5 in the auth-list?
			if (sServerMessage.IndexOf ("CRAM-MD5",StringComparison.OrdinalIgnoreCase) > -1) {
				//  yes
				return true;
			} else {
				//  no, but the timestamp in the greeting offers APOP
				return privTimeStamp != "";
			}
		}

		//<summary>
		//  Just like Login (Normal or APOP, if bUseAPOP is true)
		//</summary>
		public bool Login (string sUsername,string sPassword,bool bUseAPOP,out string sServerMessage)
		{
			sServerMessage = "";
			if (privSocket == null) return false;
			if (!privSocket.Connected) return false;
			privLoggedInAsAPOP = false;
			// APOP needs the greeting timestamp. IsAPOPAvail costs one extra AUTH round trip
			// before the APOP command.
			if (bUseAPOP && privTimeStamp != "") bUseAPOP = IsAPOPAvail ();
			if (bUseAPOP && privTimeStamp != "") {
				//  Login as APOP:
				string sDigest = Fnc.MD5String (privTimeStamp + sPassword).ToLower ();
				if (!SendLine ("APOP " + sUsername + " " + sDigest)) return false;
				string sServerMessage2 = ReceiveSingleLine ();
				if (sServerMessage2 == null) return false;
				if (!sServerMessage2.StartsWith ("+OK")) {
					//  Login as APOP does'nt work - try NORMAL:
					return Login (sUsername,sPassword,false,out sServerMessage);
				}
				privLoggedInAsAPOP = true;
			} else {
				//  NORMAL Login:
				if (!SendLine ("USER " + sUsername)) return false;
				string sServerMessage2 = ReceiveSingleLine ();
				if (sServerMessage2 == null) return false;
				if (!sServerMessage2.StartsWith ("+OK")) {
					sServerMessage = sServerMessage2.Trim ();
					return false;
				}
				if (!SendLine ("PASS " + sPassword)) return false;
				sServerMessage2 = ReceiveSingleLine ();
				if (sServerMessage2 == null) return false;
				if (!sServerMessage2.StartsWith ("+OK")) {
					sServerMessage = sServerMessage2.Trim ();
					return false;
				}
			}
			return true;
		}

		//<summary>
		//  Did the login as APOP succeed?
		//</summary>
		public bool LoggedInAsAPOP
		{
			get {
				return privLoggedInAsAPOP;
			}
		}

		//<summary>
		//  Gets the Information about the number of Messages and the total size
		//  of all Messages.
		//</summary>
		public bool Stat (out long iMsgCount,out long iTotalSize)
		{
			iMsgCount = 0;
			iTotalSize = 0;
			if (privSocket == null) return false;
			if (!privSocket.Connected) return false;
			if (!SendLine ("STAT")) return false;
			string sStatus = ReceiveSingleLine ();
			if (sStatus == null) return false;
			if (!sStatus.StartsWith ("+OK")) return false;
			//  sStatus will be something like +OK X Y
			//  Seperator can be both tab or space:
			sStatus = sStatus.Substring (3).Trim ();
			string sSeparators = " \t";
			string[] aParts = sStatus.Split (sSeparators.ToCharArray (),3);
			if (aParts.Length < 2) return false;
			try {
				iMsgCount = Convert.ToInt64 (aParts[0]);
			} catch {
				return false;
			}
			try {
				iTotalSize = Convert.ToInt64 (aParts[1]);
			} catch {
			}
			return true;
		}
		
		//<summary>
		//  Gets a message, identified by iMessage. 
		//</summary>
		public bool RetrieveMessage (long iMessage,out string sMessage)
		{
			return GetMessage (iMessage,-1,out sMessage);
		}

		//<summary>
		//  Gets the top iLines of a mesage, identified by iMessage.
		//</summary>
		public bool RetrieveTopLines (long iMessage,long iLines,out string sLines)
		{
			return GetMessage (iMessage,iLines,out sLines);
		}

		//<summary>
		//  Gets the header of a message, identified by iMessage.
		//  This function is based on RetrieveTopLines (iMessage,1).
		//</summary>
		public bool RetrieveHeader (long iMessage,out string sHeader)
		{
			// TOP with one line returns the header plus the first body line. Cutting at the last
			// blank line keeps the CRLF that ends the final header line.
			if (!GetMessage (iMessage,1,out sHeader)) return false;
			//  Delete everything behind the empty line that ends the header:
			int iPos2 = sHeader.LastIndexOf ("\r\n\r\n");
			if (iPos2 > 0) sHeader = sHeader.Substring (0,iPos2 + 2);
			return true;
		}

		//<summary>
		//  Gets a message or the top part of a message from the POP3 server.
		//  iLines is the count of lines to transfer, -1 for the entire message.
		//</summary>
		private bool GetMessage (long iMessage,long iLines,out string sMessage)
		{
			sMessage = "";
			if (privSocket == null) return false;
			if (!privSocket.Connected) return false;
			// Any iLines of 0 or less, including -1, sends RETR, so "TOP n 0" is never sent.
			if (iLines > 0) {
				if (!SendLine ("TOP " + iMessage.ToString () + " " + iLines.ToString ())) return false;
			} else {
				if (!SendLine ("RETR " + iMessage.ToString ())) return false;
			}
			sMessage = ReceiveMultiLine ();
			if (sMessage == null) return false;
			if (!sMessage.StartsWith ("+OK")) return false;
			//  Delete first line:
			int iPos = sMessage.IndexOf ("\r\n");
			// Removes the "+OK ..." status line. TrimStart with an empty array trims leading
			// whitespace.
			if (iPos > 0) sMessage = sMessage.Substring (iPos + 2).TrimStart (new char[0]);
			//  Delete last Line of Data transfer:
			int iPos2 = sMessage.LastIndexOf ("\r\n.");
			// The last "\r\n." is the start of the ".\r\n" terminator line, so everything from
			// there on is dropped.
			if (iPos2 > 0) sMessage = sMessage.Substring (0,iPos2);
			//  Remove the dot that the server put before lines starting with a dot:
			sMessage = ("\r\n" + sMessage).Replace ("\r\n..","\r\n.").Substring (2);
			return true;
		}

		//<summary>
		//  Sends sLine to the POP3 server.
		//</summary>
		public bool SendLine (string sLine)
		{
			if (privSocket == null) return false;
			if (!privSocket.Connected) return false;
			//  Hide password in the log:
			if (sLine.StartsWith ("PASS ",StringComparison.OrdinalIgnoreCase)) {
				HlpMain.PopLog.WriteLine ("> PASS ... (password hidden).");
			} else if (sLine.StartsWith ("APOP ",StringComparison.OrdinalIgnoreCase)) {
				//  only hide the md5-digest
				int iLast = sLine.LastIndexOf (' ');
				if (iLast > -1) {
					HlpMain.PopLog.WriteLine ("> " + Fnc.StrLeft (sLine,iLast) + " ... (password hidden).");
				} else {
					HlpMain.PopLog.WriteLine ("> APOP ... (password hidden).");
				}
			} else {
				HlpMain.PopLog.WriteLine ("> " + sLine);
			}
			try {
				// Code page 1252 is used for both sending and receiving, so every byte maps to
				// exactly one char.
				byte[] buff = Encoding.GetEncoding(1252).GetBytes (sLine + "\r\n");
				privSocket.Send (buff,0,buff.Length,SocketFlags.None);
				return true;
			} catch {
				return false;
			}
		}

		//<summary>
		//  Receives one or more bytes from the POP3 server; This method is used for
		//  line-for-line transfer (e.g. Login).
		//</summary>
		private string ReceiveLine ()
		{
			if (privSocket == null) return null;
			if (!privSocket.Connected) return null;
			int iBytes = 1;
			string sMessage = "";
			try {
				// Reads until the accumulated text ends with CRLF. One read can contain several
				// lines, so the result may hold more than one line. Zero bytes or any exception
				// gives null.
				while (iBytes > 0) {
					iBytes = privSocket.Receive (privReceiveBuffer,privReceiveBuffer.Length,SocketFlags.None);
					if (iBytes == 0) {
						//  connection lost
						return null;
					}
					else if (iBytes > 0) {
						sMessage += Encoding.GetEncoding(1252).GetString (privReceiveBuffer,0,iBytes);
					} else {
						//  connection lost
						return null;
					}
					if (sMessage.EndsWith ("\r\n")) {
						break;
					}
				}
				return sMessage;
			} catch {
				//  Connection lost
				return null;
			}
		}

		//<summary>
		//  Does the same as above, receives a singel line, but adds a log
		//  entry for the line received.
		//</summary>
		public string ReceiveSingleLine ()
		{
			string sLine = ReceiveLine ();
			if (sLine == null) return null;
			if (sLine.EndsWith ("\r\n")) sLine = Fnc.StrLeft (sLine,sLine.Length - 2);
			int iPos = sLine.IndexOf ("\r\n");
			// Only the first line is logged when the read returned several lines.
			if (iPos > -1) HlpMain.PopLog.WriteLine ("< " + Fnc.StrLeft (sLine,iPos));
			else HlpMain.PopLog.WriteLine ("< " + sLine);
			return sLine;
		}

		//<summary>
		//  Receives multiple lines. This method is used for big data transfer,
		//  e.g. retrieving the content of a message.
		//</summary>
		public string ReceiveMultiLine ()
		{
			/* TCP is a stream protocol. Data will be send in one or more
			   packages. This makes it necessary to analyse the data received
			   during every operation. Mails do not only use newlines for
			   line-breaking, they are located in the header, too. */
			if (privSocket == null) return null;
			if (!privSocket.Connected) return null;
			string sLine = "";
			System.Text.StringBuilder sResult = new System.Text.StringBuilder ();
			while (true) {
				sLine = ReceiveLine ();
				if (sLine == null) return null;
				// A "-ERR" reply has no terminator line, so reading stops at once when it arrives
				// first.
				if (sResult.Length == 0 && sLine.StartsWith ("-ERR")) {
					//  Error: nothing followed
					sResult.Append (sLine);
					break;
				} else {
					sResult.Append (sLine);
					// The terminator is checked on the whole buffer rather than on each read, so
					// "\r\n.\r\n" is still found when it is split across reads. At least 5 chars
					// are needed before the check.
					if ((sResult.Length >= 5) &&
					    (sResult[sResult.Length - 5] == '\r' &&
					     sResult[sResult.Length - 4] == '\n' &&
					     sResult[sResult.Length - 3] == '.' &&
					     sResult[sResult.Length - 2] == '\r' &&
					     sResult[sResult.Length - 1] == '\n')) {
						break;
					}
				}
			}
			string sMessage = sResult.ToString ();
			//  Add log entry for start of servermessage:
			int iPos = sMessage.IndexOf ("\r\n");
			if (iPos > -1) HlpMain.PopLog.WriteLine ("< " + Fnc.StrLeft (sMessage,iPos));
			else HlpMain.PopLog.WriteLine ("< " + sMessage);
			return sMessage;
		}
	}
}
