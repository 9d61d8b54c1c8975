/*
 * Parses one raw mail message into unfolded header lines, body parts and many derived text values,
 * computing each value only on its first request. LoadFromString replaces the message record,
 * splits header from body at the first blank line and unfolds the header. GetDataStr then maps an
 * upper-cased id to a field of that record and fills it through the private parsers, often by
 * first calling GetDataStr for the ids it depends on. A null field means not yet computed, so
 * repeated requests return the cached string. Multi-valued results come back as single strings,
 * mostly quote-separated items or <...> blocks, and connection data from SetConnectionInfo sits in
 * a separate record that survives LoadFromString.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;

namespace Phalanx
{
    /// <summary>
    /// One instance holds one message at a time in privMsg and any connection data in privConInfo;
    /// the nested classes describe a parsed address, a body part and the cached message record.
    /// </summary>
    class MsgParser
    {
        /// <summary>
        /// Loads a new message and prepares only what every later request needs: the raw text, its
        /// length, the raw header and body, and the unfolded header lines. Everything else is
        /// derived lazily by GetDataStr. Returns false when FormatHeader reports a failure by
        /// returning null; the raw fields set before that point stay in place. A null argument
        /// throws at the Length access.
        /// </summary>
        public bool LoadFromString(string sRawMessage)
        {
            //Nachricht-Datensatz initialisieren
            privMsg = null;
            // A fresh Message resets every cache at once: all lazy fields go back to null,
            // PlainPartIdx and HtmlPartIdx to -1 and Priority to its 255 marker, so no value from
            // the previous message can leak into the new one.
            privMsg = new Message();

            //Nachricht(sgröße) ablegen
            privMsg.RawMessage = sRawMessage;
            // The size is the string's character count, not a byte count; GetDataLong returns it
            // for RAWMSGSIZE, and it stays -1 until a message is loaded.
            privMsg.RawMessageSize = sRawMessage.Length;

            //Header und Body aufteilen
            if (!SplitHeaderAndBody(privMsg.RawMessage, out privMsg.RawHeader, out privMsg.RawBody)) return false;

            //Header formatieren
            privMsg.FmtHeaderLines = FormatHeader(privMsg.RawHeader);
            // FormatHeader returns null only from its catch block; an empty header does not lead
            // here, because unfolding it yields an empty array rather than null.
            if (privMsg.FmtHeaderLines == null) return false;

            //ist raus...
            return true;
        }

        /// <summary>
        /// Copies the six values one by one into the parser's own ConnectionInfo instead of keeping
        /// the caller's object, so later changes to that object have no effect here. LoadFromString
        /// does not touch these values, so they stay in place across messages until this is called
        /// again. A null argument throws.
        /// </summary>
        public void SetConnectionInfo(ConnectionInfo ConInfo)
        {
            privConInfo.ClientHost = ConInfo.ClientHost;
            privConInfo.ClientPort = ConInfo.ClientPort;
            privConInfo.Pop3Host = ConInfo.Pop3Host;
            privConInfo.Pop3Port = ConInfo.Pop3Port;
            privConInfo.Pop3User = ConInfo.Pop3User;
            privConInfo.UniqueNumber = ConInfo.UniqueNumber;
        }

        //Daten im string-Format abfragen (die Funktion konvertiert immer in String)
        public string GetDataStr(string sDataId)
        {
            // GetDataStr is the single lookup entry point. Ids are trimmed and upper-cased before
            // the comparison chain, so "ContentType" and "contenttype" both reach the CONTENTTYPE
            // branch, which is why the recursive calls inside may use mixed case. Unknown ids fall
            // through every branch and return "". Most branches follow one pattern: if the cached
            // field is null, compute it, possibly by first requesting the ids it depends on, then
            // return the field.
            sDataId = sDataId.Trim().ToUpper();

            // ###### Source Frame Elemente ######

            //Raw-Message
            if (sDataId == "RAWMESSAGE")
            {
                if (privMsg.RawMessage == null) return "";
                return privMsg.RawMessage;
            }

            //Raw-Header
            else if (sDataId == "RAWHEADER")
            {
                if (privMsg.RawHeader == null) return "";
                return privMsg.RawHeader;
            }

            //Raw-Body
            else if (sDataId == "RAWBODY")
            {
                if (privMsg.RawBody == null) return "";
                return privMsg.RawBody;
            }


            // ###### Header Elemente ######

            //Gesamter Header
            else if (sDataId == "HEADER")
            {
                //RAM-Puffer leer? -> Array in einzelnen String umwandeln
                if (privMsg.FmtHeader == null)
                {
                    if (privMsg.FmtHeaderLines == null) return "";
                    // The joined header is built once and cached in FmtHeader; each unfolded line
                    // is followed by CRLF, so the lines "A: 1" and "B: 2" become "A: 1\r\nB:
                    // 2\r\n". Unlike RECEIVED, this result ends with a line break.
                    privMsg.FmtHeader = String.Join("\r\n", privMsg.FmtHeaderLines) + "\r\n";
                }
                return privMsg.FmtHeader;
            }

            //Received-Zeilen
            else if (sDataId == "RECEIVED")
            {
                //RAM-Puffer leer? -> Array in einzelnen String umwandeln
                if (privMsg.Received == null)
                {
                    // ReceivedLines is shared with PARSE_ONLY_RECEIVEDLINES, so whichever id is
                    // requested first does the header scan once for both.
                    if (privMsg.ReceivedLines == null) privMsg.ReceivedLines = GetReceivedLines();
                    if (privMsg.ReceivedLines == null) return "";
                    // With no Received headers the branch returns "" without caching anything in
                    // Received, so each later request repeats these checks; with lines present
                    // they are joined by CRLF with no trailing break.
                    if (privMsg.ReceivedLines.Length == 0) return "";
                    privMsg.Received = String.Join("\r\n", privMsg.ReceivedLines);
                }
                return privMsg.Received;
            }

            //Received-Zeilen aufschlüsseln
            else if (sDataId == "PARSE_ONLY_RECEIVEDLINES")
            {
                //Datensatz schon erstellt?
                if (privMsg.ParsedReceivedLines == null)
                {
                    if (privMsg.ReceivedLines == null) privMsg.ReceivedLines = GetReceivedLines();
                    // This id exists only to build ParsedReceivedLines and always returns ""; the
                    // RCV ids call it when needed. Each parsed entry is one Received line broken
                    // into nine tab-separated fields in the order from, helo, host, ip, by, with,
                    // id, for, date, which the index arguments of AssignReceivedItems follow.
                    privMsg.ParsedReceivedLines = ParseReceivedLines();
                }
                return "";
            }

            //Received-Infos generieren
            else if (sDataId == "RCVFROM")
            {
                if (privMsg.RcvFrom == null)
                {
                    if (privMsg.ParsedReceivedLines == null) GetDataStr("PARSE_ONLY_RECEIVEDLINES");
                    // Index 0 selects the from field of every parsed line; the same pattern with
                    // indexes 1 to 8 serves the RCV ids below, each cached in its own field.
                    privMsg.RcvFrom = AssignReceivedItems(0);
                }
                return privMsg.RcvFrom;
            }
            else if (sDataId == "RCVHELO")
            {
                if (privMsg.RcvHelo == null)
                {
                    if (privMsg.ParsedReceivedLines == null) GetDataStr("PARSE_ONLY_RECEIVEDLINES");
                    privMsg.RcvHelo = AssignReceivedItems(1);
                }
                return privMsg.RcvHelo;
            }
            else if (sDataId == "RCVHOST")
            {
                if (privMsg.RcvHost == null)
                {
                    if (privMsg.ParsedReceivedLines == null) GetDataStr("PARSE_ONLY_RECEIVEDLINES");
                    privMsg.RcvHost = AssignReceivedItems(2);
                }
                return privMsg.RcvHost;
            }
            else if (sDataId == "RCVIP")
            {
                if (privMsg.RcvIP == null)
                {
                    if (privMsg.ParsedReceivedLines == null) GetDataStr("PARSE_ONLY_RECEIVEDLINES");
                    privMsg.RcvIP = AssignReceivedItems(3);
                }
                return privMsg.RcvIP;
            }
            else if (sDataId == "RCVBY")
            {
                if (privMsg.RcvBy == null)
                {
                    if (privMsg.ParsedReceivedLines == null) GetDataStr("PARSE_ONLY_RECEIVEDLINES");
                    privMsg.RcvBy = AssignReceivedItems(4);
                }
                return privMsg.RcvBy;
            }
            else if (sDataId == "RCVWITH")
            {
                if (privMsg.RcvWith == null)
                {
                    if (privMsg.ParsedReceivedLines == null) GetDataStr("PARSE_ONLY_RECEIVEDLINES");
                    privMsg.RcvWith = AssignReceivedItems(5);
                }
                return privMsg.RcvWith;
            }
            else if (sDataId == "RCVID")
            {
                if (privMsg.RcvId == null)
                {
                    if (privMsg.ParsedReceivedLines == null) GetDataStr("PARSE_ONLY_RECEIVEDLINES");
                    privMsg.RcvId = AssignReceivedItems(6);
                }
                return privMsg.RcvId;
            }
            else if (sDataId == "RCVFOR")
            {
                if (privMsg.RcvFor == null)
                {
                    if (privMsg.ParsedReceivedLines == null) GetDataStr("PARSE_ONLY_RECEIVEDLINES");
                    // For index 7 AssignReceivedItems puts each line's value in angle brackets
                    // instead of following it with a double quote.
                    privMsg.RcvFor = AssignReceivedItems(7);
                }
                return privMsg.RcvFor;
            }
            else if (sDataId == "RCVDATE")
            {
                if (privMsg.RcvDate == null)
                {
                    if (privMsg.ParsedReceivedLines == null) GetDataStr("PARSE_ONLY_RECEIVEDLINES");
                    privMsg.RcvDate = AssignReceivedItems(8);
                }
                return privMsg.RcvDate;
            }
            else if (sDataId == "RCVALLIP")
            {
                if (privMsg.RcvAllIPs == null)
                {
                    if (privMsg.ParsedReceivedLines == null) GetDataStr("PARSE_ONLY_RECEIVEDLINES");
                    // Negative indexes select combined lists instead of one column: -1 every
                    // IP-like value from several columns, -2 every host-like value, -3 only
                    // IP-like values of the ip column, -4 only non-IP values of the host column.
                    privMsg.RcvAllIPs = AssignReceivedItems(-1); //-1 = Spezialprozedur
                }
                return privMsg.RcvAllIPs;
            }
            else if (sDataId == "RCVALLHOST")
            {
                if (privMsg.RcvAllHosts == null)
                {
                    if (privMsg.ParsedReceivedLines == null) GetDataStr("PARSE_ONLY_RECEIVEDLINES");
                    privMsg.RcvAllHosts = AssignReceivedItems(-2); //-2 = Spezialprozedur
                }
                return privMsg.RcvAllHosts;
            }
            else if (sDataId == "RCVSENDERIP")
            {
                if (privMsg.RcvSenderIPs == null)
                {
                    if (privMsg.ParsedReceivedLines == null) GetDataStr("PARSE_ONLY_RECEIVEDLINES");
                    privMsg.RcvSenderIPs = AssignReceivedItems(-3); //-3 = Spezialprozedur
                }
                return privMsg.RcvSenderIPs;
            }
            else if (sDataId == "RCVSENDERHOST")
            {
                if (privMsg.RcvSenderHosts == null)
                {
                    if (privMsg.ParsedReceivedLines == null) GetDataStr("PARSE_ONLY_RECEIVEDLINES");
                    privMsg.RcvSenderHosts = AssignReceivedItems(-4); //-4 = Spezialprozedur
                }
                return privMsg.RcvSenderHosts;
            }

            //Subject-Infos generieren
            else if (sDataId == "RAWSUBJECT")
            {
                // Looks up the first header line starting with "Subject:" in any letter case and
                // keeps the text after the colon, trimmed and still encoded. A missing header
                // yields "", which is non-null and therefore cached as well.
                if (privMsg.RawSubject == null) privMsg.RawSubject = GetSingleHeaderLine("Subject", false, privMsg.FmtHeaderLines);
                return privMsg.RawSubject;
            }
            else if (sDataId == "SUBJECT")
            {
                if (privMsg.Subject == null)
                {
                    if (privMsg.RawSubject == null) GetDataStr("RAWSUBJECT");
                    // The recursive call fills RawSubject if needed; DecodeHeaderLine then
                    // replaces every encoded-word in it. The same raw-then-decoded pair is
                    // repeated below for From, Reply-To, To and Cc.
                    privMsg.Subject = DecodeHeaderLine(privMsg.RawSubject);
                }
                return privMsg.Subject;
            }
            else if (sDataId == "SPAMSUBJ")
            {
                // Built from the decoded subject through Fnc.SpamTextConvert and cached
                // separately, so the decoding runs once even when both SUBJECT and SPAMSUBJ are
                // requested.
                if (privMsg.SpamSubj == null) privMsg.SpamSubj = Fnc.SpamTextConvert(GetDataStr("SUBJECT"), false);
                return privMsg.SpamSubj;
            }

            //From-Infos generieren
            else if (sDataId == "RAWFROM")
            {
                if (privMsg.RawFrom == null) privMsg.RawFrom = GetSingleHeaderLine("From", false, privMsg.FmtHeaderLines);
                return privMsg.RawFrom;
            }
            else if (sDataId == "FROM")
            {
                if (privMsg.From == null)
                {
                    if (privMsg.RawFrom == null) GetDataStr("RAWFROM");
                    privMsg.From = DecodeHeaderLine(privMsg.RawFrom);
                }
                return privMsg.From;
            }

            //ReplyTo-Infos generieren
            else if (sDataId == "RAWREPLYTO")
            {
                if (privMsg.RawReplyTo == null) privMsg.RawReplyTo = GetSingleHeaderLine("Reply-To", false, privMsg.FmtHeaderLines);
                return privMsg.RawReplyTo;
            }
            else if (sDataId == "REPLYTO")
            {
                if (privMsg.ReplyTo == null)
                {
                    if (privMsg.RawReplyTo == null) GetDataStr("RAWREPLYTO");
                    privMsg.ReplyTo = DecodeHeaderLine(privMsg.RawReplyTo);
                }
                return privMsg.ReplyTo;
            }

            //To-Infos generieren
            else if (sDataId == "RAWTO")
            {
                if (privMsg.RawTo == null) privMsg.RawTo = GetSingleHeaderLine("To", false, privMsg.FmtHeaderLines);
                return privMsg.RawTo;
            }
            else if (sDataId == "TO")
            {
                if (privMsg.To == null)
                {
                    if (privMsg.RawTo == null) GetDataStr("RAWTO");
                    privMsg.To = DecodeHeaderLine(privMsg.RawTo);
                }
                return privMsg.To;
            }

            //Cc-Infos generieren
            else if (sDataId == "RAWCC")
            {
                if (privMsg.RawCc == null) privMsg.RawCc = GetSingleHeaderLine("Cc", false, privMsg.FmtHeaderLines);
                return privMsg.RawCc;
            }
            else if (sDataId == "CC")
            {
                if (privMsg.Cc == null)
                {
                    if (privMsg.RawCc == null) GetDataStr("RAWCC");
                    privMsg.Cc = DecodeHeaderLine(privMsg.RawCc);
                }
                return privMsg.Cc;
            }

            //Return-Path generieren
            else if (sDataId == "RETURNPATH")
            {
                // The brackets are added whenever the value neither starts with "<" nor ends with
                // ">", and this test runs on every request; after the first wrap the value starts
                // with "<", so it is never wrapped twice. "x@y" becomes "<x@y>", and a missing
                // header becomes "<>".
                if (privMsg.ReturnPath == null) privMsg.ReturnPath = GetSingleHeaderLine("Return-Path", false, privMsg.FmtHeaderLines);
                //<…> bei Bedarf hinzufügen, damit Adresse im Bayes DB besser kenntlich
                if (!privMsg.ReturnPath.StartsWith("<") && !privMsg.ReturnPath.EndsWith(">")) privMsg.ReturnPath = "<" + privMsg.ReturnPath + ">";
                return privMsg.ReturnPath;
            }

            //From-Headerzeilen aufschlüsseln
            else if (sDataId == "PARSE_ONLY_FROMLIST")
            {
                //Datensatz schon erstellt?
                if (privMsg.FromList == null)
                {
                    if (privMsg.RawFrom == null) GetDataStr("RAWFROM");
                    privMsg.FromList = new List<NameAddrs>();
                    // The list is parsed from the raw, still encoded header so that quoted names
                    // are split before any decoding; ParseAddrList decodes each name on its own.
                    ParseAddrList(privMsg.RawFrom, ref privMsg.FromList);
                }
                return "";
            }

            //From-Infos generieren
            else if (sDataId == "FROMADDR")
            {
                if (privMsg.FromAddrs == null)
                {
                    if (privMsg.FromList == null) GetDataStr("PARSE_ONLY_FROMLIST");
                    // Yields every non-empty address in <...>, concatenated without separators,
                    // for example "<a@b><c@d>".
                    privMsg.FromAddrs = AssignAddrs(privMsg.FromList);
                }
                return privMsg.FromAddrs;
            }
            else if (sDataId == "FROMNAME")
            {
                if (privMsg.FromNames == null)
                {
                    if (privMsg.FromList == null) GetDataStr("PARSE_ONLY_FROMLIST");
                    privMsg.FromNames = AssignNames(privMsg.FromList);
                }
                return privMsg.FromNames;
            }
            else if (sDataId == "FROMRAWNAME")
            {
                if (privMsg.FromRawNames == null)
                {
                    if (privMsg.FromList == null) GetDataStr("PARSE_ONLY_FROMLIST");
                    privMsg.FromRawNames = AssignRawNames(privMsg.FromList);
                }
                return privMsg.FromRawNames;
            }
            else if (sDataId == "FROMNAMEWORD")
            {
                if (privMsg.FromNameWord == null)
                {
                    // Built from the FROMNAME string, which already has double quotes between the
                    // names; the result is cached, so only the first request runs
                    // Fnc.TextToWordString.
                    privMsg.FromNameWord = Fnc.TextToWordString(GetDataStr("FROMNAME"), true, -1, 1, 50);
                }
                return privMsg.FromNameWord;
            }

            //ReplyTo-Headerzeilen aufschlüsseln
            else if (sDataId == "PARSE_ONLY_REPLYTOLIST")
            {
                //Datensatz schon erstellt?
                if (privMsg.ReplyToList == null)
                {
                    if (privMsg.RawReplyTo == null) GetDataStr("RAWREPLYTO");
                    privMsg.ReplyToList = new List<NameAddrs>();
                    ParseAddrList(privMsg.RawReplyTo, ref privMsg.ReplyToList);
                }
                return "";
            }

            //ReplyTo-Infos generieren
            else if (sDataId == "REPLYTOADDR")
            {
                if (privMsg.ReplyToAddrs == null)
                {
                    if (privMsg.ReplyToList == null) GetDataStr("PARSE_ONLY_REPLYTOLIST");
                    privMsg.ReplyToAddrs = AssignAddrs(privMsg.ReplyToList);
                }
                return privMsg.ReplyToAddrs;
            }
            else if (sDataId == "REPLYTONAME")
            {
                if (privMsg.ReplyToNames == null)
                {
                    if (privMsg.ReplyToList == null) GetDataStr("PARSE_ONLY_REPLYTOLIST");
                    privMsg.ReplyToNames = AssignNames(privMsg.ReplyToList);
                }
                return privMsg.ReplyToNames;
            }
            else if (sDataId == "REPLYTORAWNAME")
            {
                if (privMsg.ReplyToRawNames == null)
                {
                    if (privMsg.ReplyToList == null) GetDataStr("PARSE_ONLY_REPLYTOLIST");
                    privMsg.ReplyToRawNames = AssignRawNames(privMsg.ReplyToList);
                }
                return privMsg.ReplyToRawNames;
            }

            //To- und Cc-Headerzeilen aufschlüsseln
            else if (sDataId == "PARSE_ONLY_TOLIST")
            {
                //Datensatz schon erstellt?
                if (privMsg.ToList == null)
                {
                    if (privMsg.RawTo == null) GetDataStr("RAWTO");
                    if (privMsg.RawCc == null) GetDataStr("RAWCC");
                    privMsg.ToList = new List<NameAddrs>();
                    // To and Cc are joined with a comma so ParseAddrList treats them as one list;
                    // when both are empty the combined text is ", ", which produces no entries
                    // because no element contains an @.
                    ParseAddrList(privMsg.RawTo + ", " + privMsg.RawCc, ref privMsg.ToList);
                }
                return "";
            }

            //To- und Cc-Infos generieren
            else if (sDataId == "TOADDR")
            {
                if (privMsg.ToAddrs == null)
                {
                    if (privMsg.ToList == null) GetDataStr("PARSE_ONLY_TOLIST");
                    privMsg.ToAddrs = AssignAddrs(privMsg.ToList);
                }
                return privMsg.ToAddrs;
            }
            else if (sDataId == "TONAME")
            {
                if (privMsg.ToNames == null)
                {
                    if (privMsg.ToList == null) GetDataStr("PARSE_ONLY_TOLIST");
                    privMsg.ToNames = AssignNames(privMsg.ToList);
                }
                return privMsg.ToNames;
            }
            else if (sDataId == "TORAWNAME")
            {
                if (privMsg.ToRawNames == null)
                {
                    if (privMsg.ToList == null) GetDataStr("PARSE_ONLY_TOLIST");
                    privMsg.ToRawNames = AssignRawNames(privMsg.ToList);
                }
                return privMsg.ToRawNames;
            }

            //Priorität generieren
            else if (sDataId == "PRIORITY")
            {
                // 255 marks the priority as not yet parsed; ParsePriority returns a single digit
                // from X-Priority, 1 to 5 from a keyword, or the default 3 passed here, so after
                // the first request the marker is gone.
                if (privMsg.Priority == 255) privMsg.Priority = ParsePriority(3);
                return privMsg.Priority.ToString();
            }

            //Mailer generieren
            else if (sDataId == "MAILER")
            {
                if (privMsg.Mailer == null)
                {
                    privMsg.Mailer = GetSingleHeaderLine("X-Mailer", false, privMsg.FmtHeaderLines);
                    // User-Agent is consulted only when X-Mailer is absent or empty, and whichever
                    // value results, even "", is cached.
                    if (privMsg.Mailer == "") privMsg.Mailer = GetSingleHeaderLine("User-Agent", false, privMsg.FmtHeaderLines);
                }
                return privMsg.Mailer;
            }

            //Organization generieren
            else if (sDataId == "ORGANIZATION")
            {
                // Organization is decoded straight from its header line; there is no separate raw
                // field for it.
                if (privMsg.Organization == null) privMsg.Organization = DecodeHeaderLine(GetSingleHeaderLine("Organization", false, privMsg.FmtHeaderLines));
                return privMsg.Organization;
            }

            //MessageId generieren
            else if (sDataId == "MSGID")
            {
                // The name comparison ignores case, so a "Message-ID:" header matches as well.
                if (privMsg.MsgId == null) privMsg.MsgId = GetSingleHeaderLine("Message-Id", false, privMsg.FmtHeaderLines);
                return privMsg.MsgId;
            }

            //References generieren
            else if (sDataId == "REFERENCES")
            {
                if (privMsg.References == null) privMsg.References = GetSingleHeaderLine("References", false, privMsg.FmtHeaderLines);
                return privMsg.References;
            }

            //InReplyTo generieren
            else if (sDataId == "INREPLYTO")
            {
                if (privMsg.InReplyTo == null) privMsg.InReplyTo = GetSingleHeaderLine("In-Reply-To", false, privMsg.FmtHeaderLines);
                return privMsg.InReplyTo;
            }

            //DeliveredTo generieren
            else if (sDataId == "DELIVEREDTO")
            {
                if (privMsg.DeliveredTo == null) privMsg.DeliveredTo = GetSingleHeaderLine("Delivered-To", false, privMsg.FmtHeaderLines);
                return privMsg.DeliveredTo;
            }

            //Content-Type generieren
            else if (sDataId == "PARSEDCONTENTTYPELINE")
            {
                // ParseContentType turns the header into newline-delimited elements, for example
                // text/plain; charset="utf-8" becomes "\ntext/plain\ncharset=utf-8\n", and the
                // CONTENT ids below read from this cached string. Without a Content-Type header
                // the string is "\n\n" and every element comes back "".
                if (privMsg.ParsedContentTypeLine == null) privMsg.ParsedContentTypeLine = ParseContentType(GetSingleHeaderLine("Content-Type", false, privMsg.FmtHeaderLines));
                return privMsg.ParsedContentTypeLine;
            }

            //Content-Type Headerdaten generieren
            else if (sDataId == "CONTENTTYPE")
            {
                if (privMsg.ContentType == null)
                {
                    if (privMsg.ParsedContentTypeLine == null) GetDataStr("PARSEDCONTENTTYPELINE");
                    // An empty element name returns the first element, the media type itself, such
                    // as "text/plain".
                    privMsg.ContentType = GetContentTypePart("", privMsg.ParsedContentTypeLine);
                }
                return privMsg.ContentType;
            }
            else if (sDataId == "CONTENTTYPETYPE")
            {
                if (privMsg.ContentTypeType == null)
                {
                    if (privMsg.ParsedContentTypeLine == null) GetDataStr("PARSEDCONTENTTYPELINE");
                    // Reads the parameter named type=, not the media type, which CONTENTTYPE
                    // returns.
                    privMsg.ContentTypeType = GetContentTypePart("type", privMsg.ParsedContentTypeLine);
                }
                return privMsg.ContentTypeType;
            }
            else if (sDataId == "CONTENTCHARSET")
            {
                if (privMsg.ContentCharset == null)
                {
                    if (privMsg.ParsedContentTypeLine == null) GetDataStr("PARSEDCONTENTTYPELINE");
                    privMsg.ContentCharset = GetContentTypePart("charset", privMsg.ParsedContentTypeLine);
                }
                return privMsg.ContentCharset;
            }
            else if (sDataId == "CONTENTBOUNDARY")
            {
                if (privMsg.ContentBoundary == null)
                {
                    if (privMsg.ParsedContentTypeLine == null) GetDataStr("PARSEDCONTENTTYPELINE");
                    privMsg.ContentBoundary = GetContentTypePart("boundary", privMsg.ParsedContentTypeLine);
                }
                return privMsg.ContentBoundary;
            }
            else if (sDataId == "CONTENTFORMAT")
            {
                if (privMsg.ContentFormat == null)
                {
                    if (privMsg.ParsedContentTypeLine == null) GetDataStr("PARSEDCONTENTTYPELINE");
                    privMsg.ContentFormat = GetContentTypePart("format", privMsg.ParsedContentTypeLine);
                }
                return privMsg.ContentFormat;
            }
            else if (sDataId == "CONTENTREPLYTYPE")
            {
                if (privMsg.ContentReplyType == null)
                {
                    if (privMsg.ParsedContentTypeLine == null) GetDataStr("PARSEDCONTENTTYPELINE");
                    privMsg.ContentReplyType = GetContentTypePart("reply-type", privMsg.ParsedContentTypeLine);
                }
                return privMsg.ContentReplyType;
            }
            else if (sDataId == "CONTENTNAME")
            {
                if (privMsg.ContentName == null)
                {
                    if (privMsg.ParsedContentTypeLine == null) GetDataStr("PARSEDCONTENTTYPELINE");
                    privMsg.ContentName = GetContentTypePart("name", privMsg.ParsedContentTypeLine);
                }
                return privMsg.ContentName;
            }

            //Content-Encoding generieren
            else if (sDataId == "CONTENTENCODING")
            {
                // Lower-cased before caching, so "Base64" is stored as "base64"; a missing header
                // gives "".
                if (privMsg.ContentEncoding == null) privMsg.ContentEncoding = GetSingleHeaderLine("Content-Transfer-Encoding", false, privMsg.FmtHeaderLines).ToLower();
                return privMsg.ContentEncoding;
            }

            //Body-Einträge aufschlüsseln
            else if (sDataId == "PARSE_ONLY_PARTLIST")
            {
                //Datensatz schon erstellt?
                if (privMsg.PartList == null)
                {
                    //neue, leere Liste erstellen
                    privMsg.PartList = new List<MsgPart>();

                    // These calls make sure every message-level value ParseMessageParts needs is
                    // cached before the call below reads the fields directly; the mixed-case ids
                    // work because GetDataStr upper-cases them.
                    if (privMsg.ContentType == null) GetDataStr("ContentType");
                    if (privMsg.ContentTypeType == null) GetDataStr("ContentTypeType");
                    if (privMsg.ContentCharset == null) GetDataStr("ContentCharset");
                    if (privMsg.ContentEncoding == null) GetDataStr("ContentEncoding");
                    if (privMsg.ContentBoundary == null) GetDataStr("ContentBoundary");

                    // Besides filling PartList, ParseMessageParts and ParsePart set PlainPartIdx
                    // and HtmlPartIdx, which PLAINPART and HTMLPART rely on, so those indexes only
                    // mean something after this has run.
                    ParseMessageParts(privMsg.RawBody, privMsg.ContentType, privMsg.ContentTypeType, privMsg.ContentCharset, privMsg.ContentEncoding, privMsg.ContentBoundary, ref privMsg.PartList);
                }
                return "";
            }

            //Raw Plain-Text generieren
            else if (sDataId == "RAWPLAINPART")
            {
                if (privMsg.PartList == null) GetDataStr("PARSE_ONLY_PARTLIST");
                // -1 means no text/plain part was found; otherwise the stored index points into
                // PartList.
                if (privMsg.PlainPartIdx == -1) return "";
                else return privMsg.PartList[privMsg.PlainPartIdx].RawBody;
            }

            //Decoded Plain-Text generieren
            else if (sDataId == "PLAINPART")
            {
                if (privMsg.PartList == null) GetDataStr("PARSE_ONLY_PARTLIST");
                if (privMsg.PlainPartIdx == -1) return "";
                else
                {
                    // The decoded body is stored in the part itself; parts are created with Body
                    // set to null, which marks them as not yet decoded, and DecodeBody uses the
                    // part's own encoding and charset.
                    if (privMsg.PartList[privMsg.PlainPartIdx].Body == null) privMsg.PartList[privMsg.PlainPartIdx].Body = DecodeBody(privMsg.PartList[privMsg.PlainPartIdx].RawBody, privMsg.PartList[privMsg.PlainPartIdx].ContentEncoding, privMsg.PartList[privMsg.PlainPartIdx].ContentCharset);
                    return privMsg.PartList[privMsg.PlainPartIdx].Body;
                }
            }

            //Spam-Text generieren
            else if (sDataId == "SPAMPLAIN")
            {
                if (privMsg.SpamPlain == null) privMsg.SpamPlain = Fnc.SpamTextConvert(GetDataStr("PLAINPART"), false);
                return privMsg.SpamPlain;
            }

            //Subj+Plain generieren
            else if (sDataId == "SUBJPLAIN")
            {
                // Not cached: each call rebuilds the string from the cached subject and plain
                // part, separated by CRLF.
                return GetDataStr("SUBJECT") + "\r\n" + GetDataStr("PLAINPART");
            }

            //Spam-Subj+Plain generieren
            else if (sDataId == "SPAMSUBJPLAIN")
            {
                // No separator is put between the converted subject and the converted plain text.
                return GetDataStr("SPAMSUBJ") + GetDataStr("SPAMPLAIN");
            }

            //Raw HTML generieren
            else if (sDataId == "RAWHTMLPART")
            {
                if (privMsg.PartList == null) GetDataStr("PARSE_ONLY_PARTLIST");
                if (privMsg.HtmlPartIdx == -1) return "";
                else return privMsg.PartList[privMsg.HtmlPartIdx].RawBody;
            }

            //Decoded HTML generieren
            else if (sDataId == "HTMLPART")
            {
                if (privMsg.PartList == null) GetDataStr("PARSE_ONLY_PARTLIST");
                if (privMsg.HtmlPartIdx == -1) return "";
                else
                {
                    if (privMsg.PartList[privMsg.HtmlPartIdx].Body == null) privMsg.PartList[privMsg.HtmlPartIdx].Body = DecodeBody(privMsg.PartList[privMsg.HtmlPartIdx].RawBody, privMsg.PartList[privMsg.HtmlPartIdx].ContentEncoding, privMsg.PartList[privMsg.HtmlPartIdx].ContentCharset);
                    return privMsg.PartList[privMsg.HtmlPartIdx].Body;
                }
            }

            //Decoded Plain + HTML generieren
            else if (sDataId == "TEXTPART")
            {
                // Joins the decoded plain and HTML bodies with CRLF; either may be "" when
                // missing, leaving only the separator.
                return GetDataStr("PLAINPART") + "\r\n" + GetDataStr("HTMLPART");
            }

            //Raw Plain + HTML generieren
            else if (sDataId == "RAWTEXTPART")
            {
                return GetDataStr("RAWPLAINPART") + "\r\n" + GetDataStr("RAWHTMLPART");
            }

            //HTML-Text generieren
            else if (sDataId == "HTMLTEXT")
            {
                // The text form of the HTML part is cached apart from the decoded HTML, so TEXT,
                // SPAMTEXT and SUBJTEXT reuse one conversion.
                if (privMsg.HtmlText == null) privMsg.HtmlText = Fnc.HtmlToText(GetDataStr("HTMLPART"));
                return privMsg.HtmlText;
            }

            //Text generieren
            else if (sDataId == "TEXT")
            {
                return GetDataStr("PLAINPART") + "\r\n" + GetDataStr("HTMLTEXT");
            }

            //Spam-Text generieren
            else if (sDataId == "SPAMTEXT")
            {
                // SpamText reuses the cached SpamPlain and converts the HTML text the same way,
                // joining the two without a separator.
                if (privMsg.SpamText == null) privMsg.SpamText = GetDataStr("SPAMPLAIN") + Fnc.SpamTextConvert(GetDataStr("HTMLTEXT"), false);
                return privMsg.SpamText;
            }

            //Subj + Text generieren
            else if (sDataId == "SUBJTEXT")
            {
                return GetDataStr("SUBJECT") + "\r\n" + GetDataStr("PLAINPART") + "\r\n" + GetDataStr("HTMLTEXT");
            }

            //Spam-Subj + Text generieren
            else if (sDataId == "SPAMSUBJTEXT")
            {
                return GetDataStr("SPAMSUBJ") + GetDataStr("SPAMTEXT");
            }

            //Subj-Word generieren
            else if (sDataId == "SUBJWORD")
            {
                // Word strings are cached per message; SUBJTEXTWORD just concatenates the two
                // cached results.
                if (privMsg.SubjWord == null) privMsg.SubjWord = Fnc.TextToWordString(GetDataStr("SUBJECT"), false, -1, 2, 50);
                return privMsg.SubjWord;
            }

            //Text-Word generieren
            else if (sDataId == "TEXTWORD")
            {
                if (privMsg.TextWord == null) privMsg.TextWord = Fnc.TextToWordString(GetDataStr("TEXT"), false, -1, 2, 50);
                return privMsg.TextWord;
            }

            //Subj+Text-Word generieren
            else if (sDataId == "SUBJTEXTWORD")
            {
                return GetDataStr("SUBJWORD") + GetDataStr("TEXTWORD");
            }

            //Raw-Part-Header generieren
            else if (sDataId == "RAWPARTHEADER")
            {
                if (privMsg.RawPartHeaders == null)
                {
                    if (privMsg.PartList == null) GetDataStr("PARSE_ONLY_PARTLIST");

                    privMsg.RawPartHeaders = "";
                    for (int i = 0; i < privMsg.PartList.Count; i++)
                    {
                        // Every part's raw header is followed by CRLF; the trim below removes
                        // leading and trailing whitespace, including the empty header of a
                        // single-part message, and one closing CRLF is added, so a message without
                        // part headers gives "\r\n".
                        privMsg.RawPartHeaders += privMsg.PartList[i].RawHeader + "\r\n";
                    }
                    privMsg.RawPartHeaders = privMsg.RawPartHeaders.Trim() + "\r\n";
                }
                return privMsg.RawPartHeaders;
            }

            //Part-Header generieren
            else if (sDataId == "PARTHEADER")
            {
                if (privMsg.PartHeaders == null)
                {
                    if (privMsg.PartList == null) GetDataStr("PARSE_ONLY_PARTLIST");

                    privMsg.PartHeaders = "";
                    for (int i = 0; i < privMsg.PartList.Count; i++)
                    {
                        if (privMsg.FmtHeaderLines == null) continue;
                        // Parts are separated by a blank line and the final trim leaves one
                        // closing CRLF. A single-part message has an empty header array, so it
                        // adds only the separator, which the trim removes.
                        privMsg.PartHeaders += String.Join("\r\n", privMsg.PartList[i].FmtHeaderLines) + "\r\n\r\n";
                    }
                    privMsg.PartHeaders = privMsg.PartHeaders.Trim() + "\r\n";
                }
                return privMsg.PartHeaders;
            }

            //Part-Types generieren
            else if (sDataId == "PARTTYPE")
            {
                if (privMsg.PartTypes == null)
                {
                    if (privMsg.PartList == null) GetDataStr("PARSE_ONLY_PARTLIST");
                    // AssignPartItems takes the named MsgPart field from each part; parts with an
                    // empty value are skipped, so positions in the result do not map to part
                    // indexes.
                    privMsg.PartTypes = AssignPartItems("ContentType");
                }
                return privMsg.PartTypes;
            }

            //Part-Charsets generieren
            else if (sDataId == "PARTCHARSET")
            {
                if (privMsg.PartCharsets == null)
                {
                    if (privMsg.PartList == null) GetDataStr("PARSE_ONLY_PARTLIST");
                    privMsg.PartCharsets = AssignPartItems("ContentCharset");
                }
                return privMsg.PartCharsets;
            }

            //Part-Boundaries generieren
            else if (sDataId == "PARTBOUNDARY")
            {
                if (privMsg.PartBoundaries == null)
                {
                    if (privMsg.PartList == null) GetDataStr("PARSE_ONLY_PARTLIST");
                    privMsg.PartBoundaries = AssignPartItems("ContentBoundary");
                }
                return privMsg.PartBoundaries;
            }

            //Part-Encodings generieren
            else if (sDataId == "PARTENCODING")
            {
                if (privMsg.PartEncodings == null)
                {
                    if (privMsg.PartList == null) GetDataStr("PARSE_ONLY_PARTLIST");
                    privMsg.PartEncodings = AssignPartItems("ContentEncoding");
                }
                return privMsg.PartEncodings;
            }

            //Part-Format generieren
            else if (sDataId == "PARTFORMAT")
            {
                if (privMsg.PartFormats == null)
                {
                    if (privMsg.PartList == null) GetDataStr("PARSE_ONLY_PARTLIST");
                    privMsg.PartFormats = AssignPartItems("ContentFormat");
                }
                return privMsg.PartFormats;
            }

            //Part-Names generieren
            else if (sDataId == "PARTNAME")
            {
                if (privMsg.PartNames == null)
                {
                    if (privMsg.PartList == null) GetDataStr("PARSE_ONLY_PARTLIST");
                    privMsg.PartNames = AssignPartItems("ContentName");
                }
                return privMsg.PartNames;
            }

            //Part-Dispositions generieren
            else if (sDataId == "PARTDISPOSITION")
            {
                if (privMsg.PartDispositions == null)
                {
                    if (privMsg.PartList == null) GetDataStr("PARSE_ONLY_PARTLIST");
                    privMsg.PartDispositions = AssignPartItems("ContentDisposition");
                }
                return privMsg.PartDispositions;
            }

            //Part-FileNames generieren
            else if (sDataId == "PARTFILENAME")
            {
                if (privMsg.PartFileNames == null)
                {
                    if (privMsg.PartList == null) GetDataStr("PARSE_ONLY_PARTLIST");
                    privMsg.PartFileNames = AssignPartItems("ContentFileName");
                }
                return privMsg.PartFileNames;
            }

            //Part-IDs generieren
            else if (sDataId == "PARTID")
            {
                if (privMsg.PartIds == null)
                {
                    if (privMsg.PartList == null) GetDataStr("PARSE_ONLY_PARTLIST");
                    privMsg.PartIds = AssignPartItems("ContentId");
                }
                return privMsg.PartIds;
            }

            //Mail-Adressen generieren
            else if (sDataId == "MAILADDR")
            {
                if (privMsg.MailAddrs == null)
                {
                    // Addresses are taken from the decoded plain and HTML bodies together; MAILDOM
                    // below reads this result as a sequence of <...> blocks.
                    privMsg.MailAddrs = Fnc.ExtractEMailAddrs(GetDataStr("TEXTPART"));
                }
                return privMsg.MailAddrs;
            }

            //Mail-Domainnamen generieren
            else if (sDataId == "MAILDOM")
            {
                if (privMsg.MailDoms == null)
                {
                    // Domains are derived from the cached address list instead of searching the
                    // text again.
                    privMsg.MailDoms = GetMailDomListFromMailAddrList(GetDataStr("MAILADDR"));
                }
                return privMsg.MailDoms;
            }

            //Web-Adressen generieren
            else if (sDataId == "RAWWEBADDR")
            {
                if (privMsg.RawWebAddrs == null)
                {
                    privMsg.RawWebAddrs = Fnc.ExtractWebAddrs(GetDataStr("TEXTPART"));
                }
                return privMsg.RawWebAddrs;
            }

            //HTML-Decoded Web-Adressen generieren
            else if (sDataId == "WEBADDR")
            {
                if (privMsg.WebAddrs == null)
                {
                    // URL-decoding runs over the whole CRLF-separated list in one call; WEBDIR
                    // splits the decoded result on CRLF as well.
                    privMsg.WebAddrs = HttpUtility.UrlDecode(GetDataStr("RAWWEBADDR"));
                }
                return privMsg.WebAddrs;
            }

            //Web-Domainnamen generieren
            else if (sDataId == "WEBDOM")
            {
                if (privMsg.WebDoms == null)
                {
                    // Domains are taken from the raw addresses, not from the URL-decoded ones.
                    privMsg.WebDoms = ExtractWebDomainsFromAddrs(GetDataStr("RAWWEBADDR"));
                }
                return privMsg.WebDoms;
            }

            //RAW-Web-Verzeichnisse generieren
            else if (sDataId == "RAWWEBDIR")
            {
                if (privMsg.RawWebDirs == null)
                {
                    privMsg.RawWebDirs = ExtractWebDirectoriesFromAddrs(GetDataStr("RAWWEBADDR"));
                }
                return privMsg.RawWebDirs;
            }

            //HTML-Decoded-Web-Verzeichnisse
            else if (sDataId == "WEBDIR")
            {
                if (privMsg.WebDirs == null)
                {
                    privMsg.WebDirs = ExtractWebDirectoriesFromAddrs(GetDataStr("WEBADDR"));
                }
                return privMsg.WebDirs;
            }


            // ###### quick-switch Elemente ######

            //Text-Abschnitte von Content-Type "text/.." generieren
            else if (sDataId == "BAYES_ALLTEXTPARTS")
            {
                // Not cached: every call walks all parts and concatenates the decoded text of each
                // part whose type starts with "text/", each followed by CRLF. Bodies decoded here
                // are stored in the parts, so later PLAINPART or HTMLPART requests reuse them.
                string sResult = "";

                if (privMsg.PartList == null) GetDataStr("PARSE_ONLY_PARTLIST");
                for (int i = 0; i < privMsg.PartList.Count; i++)
                {
                    if (privMsg.PartList[i].ContentType.StartsWith("text/", StringComparison.OrdinalIgnoreCase))
                    {
                        if (privMsg.PartList[i].Body == null) privMsg.PartList[i].Body = DecodeBody(privMsg.PartList[i].RawBody, privMsg.PartList[i].ContentEncoding, privMsg.PartList[i].ContentCharset);
                        // * HTML-Kommentare werden entfernt (Spammer tarnen Wörter indem sie HTML-Kommentare einbauen)
                        // * alle HTML-Tags werden entfernt (zum Lernen)
                        if (privMsg.PartList[i].ContentType.Equals("text/html", StringComparison.OrdinalIgnoreCase))
                        {
                            // HTML bodies are entity-decoded with HttpUtility.HtmlDecode before
                            // Fnc.HtmlToText runs, so text written as entities is turned into
                            // plain characters first.
                            sResult += Fnc.HtmlToText(HttpUtility.HtmlDecode(privMsg.PartList[i].Body)) + "\r\n";
                        }

                        else
                        {
                            sResult += privMsg.PartList[i].Body + "\r\n";
                        }
                    }
                }
                return sResult;
            }

            //Connection-Info
            else if (sDataId == "CI_CLIENTHOST")
            {
                return privConInfo.ClientHost;
            }
            else if (sDataId == "CI_CLIENTPORT")
            {
                // -1 is the unset marker for ports and the unique number; it is reported as ""
                // here, while GetDataLong returns it as -1.
                if (privConInfo.ClientPort != -1) return privConInfo.ClientPort.ToString();
                else return "";
            }
            else if (sDataId == "CI_POP3HOST")
            {
                return privConInfo.Pop3Host;
            }
            else if (sDataId == "CI_POP3PORT")
            {
                if (privConInfo.Pop3Port != -1) return privConInfo.Pop3Port.ToString();
                else return "";
            }
            else if (sDataId == "CI_POP3USER")
            {
                return privConInfo.Pop3User;
            }
            else if (sDataId == "CI_UNIQUE")
            {
                if (privConInfo.UniqueNumber != -1) return privConInfo.UniqueNumber.ToString();
                else return "";
            }

            //beliebigen Header auslesen
            else if (Fnc.StrRight(sDataId, 1) == ":")
            {
                // Any id ending in a colon reads that header directly, e.g. "x-spam:" becomes a
                // lookup for "X-SPAM"; the upper-casing does no harm because GetSingleHeaderLine
                // compares names case-insensitively. Only the first matching line is returned,
                // undecoded.
                return GetSingleHeaderLine(Fnc.StrLeft(sDataId, sDataId.Length - 1), false, privMsg.FmtHeaderLines);
            }

            //beliebigen Header auslesen -> dekodiert
            else if (Fnc.StrRight(sDataId, 1) == "~")
            {
                // A trailing tilde does the same lookup but also decodes encoded-words in the
                // value.
                return DecodeHeaderLine(GetSingleHeaderLine(Fnc.StrLeft(sDataId, sDataId.Length - 1), false, privMsg.FmtHeaderLines));
            }

            //Kein passendes Datenelement gefunden
            return "";
        }//function GetDataStr

        //Daten im Long-Format abfragen (die Funktion konvertiert immer in Long)
        public long GetDataLong(string sDataId)
        {
            // Numeric counterpart of GetDataStr for the few integer values; ids are normalised the
            // same way, and unknown ids yield -1, the same value GetDataStr treats as unset.
            sDataId = sDataId.Trim().ToUpper();

            //fallweise Message-Size
            if (sDataId == "RAWMSGSIZE")
            {
                return privMsg.RawMessageSize;
            }

            //Connection-Info
            else if (sDataId == "CI_CLIENTPORT")
            {
                return privConInfo.ClientPort;
            }
            else if (sDataId == "CI_POP3PORT")
            {
                return privConInfo.Pop3Port;
            }
            else if (sDataId == "CI_UNIQUE")
            {
                return privConInfo.UniqueNumber;
            }

            return -1;
        } //function GetDataLong

        //im Falle von multi-part Daten das interne Array zurückgeben (GetDataStr gibt dann normale Daten zurück falls multi-part)
        public List<MsgPart> GetMsgPartList()
        {
            // Makes sure the part list exists, then decodes every part's body so callers receive
            // complete parts. The returned object is the cached list itself, so changes the caller
            // makes are seen by later GetDataStr calls.
            if (privMsg.PartList == null)
            {
                GetDataStr("PARSE_ONLY_PARTLIST");
            }
            DecodeAllParts();
            return privMsg.PartList;
        }


        //kann von außen aufgerufen werden, um die Zeile eines bestimmten Headers zurückgeben zu bekommen.
        //sHeader = z.B. "Subject", "From", "Cc", "Received" -> ohne Doppelpunkt
        //bDecoded = ist der Header kodiert, soll er hier vor der Rückgabe noch dekodiert werden (mit true wird dekodiert)
        //saFmtHeader = der formatierte Header, aus dem der Header gefiltert werden soll (Groß-/Klein-Schreibung wird beim Header ignoriert)
        public string GetSingleHeaderLine(string sHeader, bool bDecoded, string[] saFmtHeader)
        {
            // Scans the lines in order and returns the value of the first one whose name matches
            // case-insensitively with the colon right after it: "subject: Hi" with sHeader
            // "Subject" gives "Hi". "Subject : Hi" does not match, and "To" does not match
            // "To-Do:", since the colon is part of the prefix. A null array or no match gives "".
            if (saFmtHeader == null) return "";
            for (int i = 0; i < saFmtHeader.Length; i++)
            {
                if (saFmtHeader[i].StartsWith(sHeader + ":", StringComparison.OrdinalIgnoreCase))
                {
                    if (bDecoded)
                    {
                        return DecodeHeaderLine(saFmtHeader[i].Substring(sHeader.Length + 1).Trim());
                    }
                    else
                    {
                        return saFmtHeader[i].Substring(sHeader.Length + 1).Trim();
                    }
                }
            }
            return "";
        }


        //Header und Body aufteilen
        //übergeben wird eine Original-Nachricht
        //zurückgegeben wird der unveränderte Header (mit abschließendem Zeilenvorschub) und der evtl. vorhandene Body
        private bool SplitHeaderAndBody(string sRawMessage, out string sRawHeader, out string sRawBody)
        {
            // Splits at the first CRLF CRLF. For "A: 1\r\n\r\nhi" the separator is at 4, the
            // header keeps the first six characters "A: 1\r\n" and the body starts at 8 with "hi".
            // Without a blank line the whole text is the header, trimmed at the end and given one
            // CRLF, and the body is "". Every path returns true.
            sRawHeader = null;
            sRawBody = null;

            //Trenner zwischen Header und Body suchen
            int iCharPos = sRawMessage.IndexOf("\r\n\r\n");

            //Teiler nicht gefunden:
            if (iCharPos < 0)
            {
                sRawHeader = sRawMessage.TrimEnd() + "\r\n"; //Zeilenvorschub und Whitespace abhacken und Original-Problem-Header zurückgeben
                sRawBody = "";
                return true;
            }

            //Teiler gefunden
            sRawHeader = Fnc.StrLeft(sRawMessage, iCharPos + 2); //Header zurückgeben
            sRawBody = Fnc.StrMid(sRawMessage, iCharPos + 4); //Body gefunden -> zurückgeben

            //alles eingerichtet
            return true;
        } //function SplitHeaderAndBody


        //Funktion für den Header (glättet bzw. fügt umgebrochene Header-Zeilen zusammen und erstellt ein Array mit den Header-Zeilen)
        //übergeben wird der rohe Header
        //zurückgegeben wird ein Array mit dem formatierten Header
        private string[] FormatHeader(string sRawHeader)
        {
            // Unfolds header continuation lines into single logical lines and returns them as an
            // array. Empty lines are dropped by the split, a line starting with whitespace is
            // appended to the previous logical line, and any other line starts a new one. Any
            // exception turns into a null result, which LoadFromString reports as failure.
            try
            {
                string[] saHeaderLines = sRawHeader.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries); //Line-Break-String -> Header-String-Array
                string sFormattedHeader = "";

                //Array loopen, WICHTIG: die "= ?" und das "? ="-Kombinationen bleiben vom LineBreak unberührt, alles "freie" wird zusammengefügt
                for (int i = 0; i < saHeaderLines.Length; i++)
                {
                    if (Regex.IsMatch(saHeaderLines[i], @"^[\s\t]")) //Zeile fängt mit whitespace an und soll mit der Zeile davor zusammengefügt werden
                    {
                        // Continuations are normally joined with one space, but when the text so
                        // far ends with "?=" and the next line starts with "=?", they are glued
                        // directly, so two adjacent encoded-words split across lines become
                        // "...?==?..." with nothing between them.
                        if (Fnc.StrRight(sFormattedHeader, 2) != "?=" || Fnc.StrLeft(saHeaderLines[i].TrimStart(), 2) != "=?") sFormattedHeader += " "; //zwischen den zwei Zeilen noch ein Leerzeichen einfügen, ausser es handelt sich um ein Umbruch innerhalb der Codierungszeichen "?=" und "=?"
                        // Both branches pass the trimmed line through Fnc.MultiCharReplace with
                        // CR, LF and tab as the character set and a space as replacement, then
                        // trim again.
                        sFormattedHeader += Fnc.MultiCharReplace(saHeaderLines[i].Trim(), "\r\n\t", ' ').Trim();
                    }
                    else //Zeile ist neu
                    {
                        // Each new header line is preceded by CRLF, so the built string starts
                        // with a separator; the final split uses RemoveEmptyEntries, which
                        // discards that leading empty element.
                        sFormattedHeader += "\r\n" + Fnc.MultiCharReplace(saHeaderLines[i].Trim(), "\r\n\t", ' ').Trim();
                    }
                }
                // One element per logical header line results; for example "Subject: a" followed
                // by "\tb" becomes the single element "Subject: a b".
                return sFormattedHeader.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries); //der formatierte Headerstring wird in ein Array gesplittet
            }
            catch
            {
                return null;
            }
        } //Funktion FormatHeader

        //Alle Received-Zeilen aus dem Header aussortieren
        private string[] GetReceivedLines()
        {
            // Returns null only when the header was never formatted; otherwise an array, empty
            // when there are no Received headers. Only lines beginning with "Received: ", space
            // included, are collected, and Fnc.StrMid from position 10, the length of that prefix,
            // keeps what follows.
            if (privMsg.FmtHeaderLines == null) return null;
            string[] saResult = new string[0];

            try
            {
                //Alle Received-Zeilen in ein Array filtern, je Headerzeile ein Array-Element
                int iCounter = 0;
                for (int i = 0; i < privMsg.FmtHeaderLines.Length; i++)
                {
                    if (privMsg.FmtHeaderLines[i].StartsWith("Received: ", StringComparison.OrdinalIgnoreCase))
                    {
                        // The array grows by one element per match, keeping the order in which the
                        // lines appear in the header.
                        Array.Resize(ref saResult, iCounter + 1);
                        saResult[iCounter] = Fnc.StrMid(privMsg.FmtHeaderLines[i], 10);
                        iCounter++;
                    }
                }
            }
            catch { }

            return saResult;
        } //Funtion GetReceivedLines

        //Funktion zum Decodieren von Header-Zeilen (Von, An, Betreff)
        private string DecodeHeaderLine(string sOriginalLine)
        {
            // Decodes encoded-words of the form =?charset?method?text?= in place, one per loop
            // pass, and returns the line with each handled word replaced. Null or empty input
            // gives "". A method other than Q or B stops the work and returns the line as it
            // stands, with words handled earlier already decoded.
            if (String.IsNullOrEmpty(sOriginalLine)) return "";

            Match match = Regex.Match(sOriginalLine, @"=\?(.+?)\?(.+?)\?(.*?)\?=(.*)");
            while (match.Groups.Count == 5)
            {
                int iBeginPos, iStartPos, iSearchPos, iEndPos;
                int iEncodedLength;
                string sDecodedLine, sCharset, sEncMethod, sToDecode;

                // Positions are found with IndexOf, apart from the regex, so the word handled is
                // the first "=?" in the line. For "a =?utf-8?q?b_c?= d" the start is 2, the
                // charset becomes "UTF-8", the method "Q", the text "b_c", and the closing "?=" is
                // at 15.
                iStartPos = sOriginalLine.IndexOf("=?");
                if (iStartPos < 0) return sOriginalLine; //nicht kodiert
                iSearchPos = sOriginalLine.IndexOf("?", iStartPos + 2);
                if (iSearchPos < 0) return sOriginalLine; //nicht kodiert
                sCharset = sOriginalLine.Substring(iStartPos + 2, iSearchPos - iStartPos - 2).ToUpper();
                iBeginPos = iStartPos;

                iStartPos = iSearchPos + 1;
                iSearchPos = sOriginalLine.IndexOf("?", iStartPos);
                sEncMethod = sOriginalLine.Substring(iStartPos, iSearchPos - iStartPos).ToUpper();

                iStartPos = iSearchPos + 1;
                iSearchPos = sOriginalLine.IndexOf("?=", iStartPos);
                sToDecode = sOriginalLine.Substring(iStartPos, iSearchPos - iStartPos);
                iEndPos = iSearchPos;

                if (sEncMethod == "Q")
                {
                    // In the Q form an underscore stands for a space, so "b_c" reaches
                    // Fnc.DecodeQP as "b c" along with the charset.
                    sDecodedLine = Fnc.DecodeQP(sToDecode.Replace('_', ' '), sCharset);
                }
                else if (sEncMethod == "B")
                {
                    sDecodedLine = Fnc.DecodeBase64(sToDecode, sCharset);
                }
                else
                {
                    return sOriginalLine; //nicht unterstütztes Encoding
                }


                //Länge des kodierten Bereichs errechnen
                iEncodedLength = iEndPos - iBeginPos + 2;

                //im Ausgangsstring den entsprechenden Bereich auswechseln
                sOriginalLine = sOriginalLine.Remove(iBeginPos, iEncodedLength);
                // Together with the removal above, this swaps the span from "=?" through the
                // closing "?=" (15 - 2 + 2 = 15 characters in the example, exactly
                // "=?utf-8?q?b_c?=") for the decoded text at the same position; the pattern is
                // then searched again on the changed line.
                sOriginalLine = sOriginalLine.Insert(iBeginPos, sDecodedLine);

                //neuerlicher Suchrun
                match = Regex.Match(sOriginalLine, @"=\?(.+?)\?(.+?)\?(.*?)\?=(.*)");
            }

            return sOriginalLine;
        } //Funktion DecodeHeaderLine

        //Priorität ermitteln
        private byte ParsePriority(byte btDefPriority)
        {
            // Returns the X-Priority value when its first character is a digit, e.g. "2 (High)"
            // gives 2. Otherwise the lower-cased X-Priority text is joined with Importance,
            // Priority and X-MSMail-Priority, each after a "#", and searched for keywords:
            // "Importance: High" gives "#high##" and so 2. "very high" and "very low" are tested
            // before "high" and "low", so "very low" gives 5, not 4. With no keyword the default
            // is returned.
            byte btReturnValue = 255;

            //fängt X-Priority-Header an?
            string sTmpStr = GetSingleHeaderLine("X-Priority", false, privMsg.FmtHeaderLines).ToLower();
            if (sTmpStr.Length > 0)
            {
                //wenn 1.Zeichen Zahl enthält diese heranziehen
                try { btReturnValue = Convert.ToByte(Fnc.StrLeft(sTmpStr, 1)); }
                catch { }
            }

            //ist X-Priority negativ?
            if (btReturnValue == 255)
            {
                //restlichen Werte checken
                sTmpStr += "#" + GetSingleHeaderLine("Importance", false, privMsg.FmtHeaderLines).ToLower();
                sTmpStr += "#" + GetSingleHeaderLine("Priority", false, privMsg.FmtHeaderLines).ToLower();
                sTmpStr += "#" + GetSingleHeaderLine("X-MSMail-Priority", false, privMsg.FmtHeaderLines).ToLower();

                if (sTmpStr == "##") return btDefPriority;
                else if (sTmpStr.IndexOf("very high") > -1) return 1;
                else if (sTmpStr.IndexOf("urgent") > -1) return 1;
                else if (sTmpStr.IndexOf("very low") > -1) return 5;
                else if (sTmpStr.IndexOf("high") > -1) return 2;
                else if (sTmpStr.IndexOf("low") > -1) return 4;
                else if (sTmpStr.IndexOf("normal") > -1) return 3;
                return btDefPriority;
            }

            return btReturnValue;
        } //Funktion ParsePriority

        //Parsen der Content-Type-Header-Zeile, bzw. gleichgestellter Zeilen wie Content-Disposition
        //übergeben wird eine normale Headerzeile
        //zurückgegeben wird die form. Headerzeile (Anführungszeichen entfernt, ungequotete Leerzeichen und Tabs entfernt, Zeilenumbruch nach jedem Attribut wird eingefügt)
        public static string ParseContentType(string sHeaderLine)
        {
            // Turns a Content-Type or Content-Disposition value into newline-separated elements. A
            // double quote is dropped and toggles a mode in which every character is copied as is;
            // outside quotes a semicolon becomes '\n' and spaces and tabs are dropped. attachment;
            // filename="my file.txt" gives "\nattachment\nfilename=my file.txt\n". The newlines
            // added at both ends let GetContentTypePart find the first and last elements with the
            // same search. A null argument throws.
            StringBuilder sbBuild = new StringBuilder(sHeaderLine.Length);
            Boolean bIgnore = false; //Zeichen zwischen Quotes nicht auswerten

            for (int i = 0; i < sHeaderLine.Length; i++)
            {
                if (sHeaderLine[i] == '"') //Anführungszeichen
                {
                    bIgnore = !bIgnore; //Ignore-Modus toggeln
                    continue;
                }
                else if (bIgnore) //im Ignore-Modus kein weiteres Zeichenanalysieren, sondern direkt das entsprechende Zeichen an String hängen
                {
                    sbBuild.Append(sHeaderLine[i]);
                    continue;
                }
                else if (sHeaderLine[i] == ';') //ungequotetes ";" -> Ersatz durch Zeilenumbruch
                {
                    sbBuild.Append('\n');
                    continue;
                }
                else if (sHeaderLine[i] == ' ') continue; //ungequotetes Leerzeichen -> durch nichts ersetzen
                else if (sHeaderLine[i] == '\t') continue; //ungequotetes Tabulator -> durch nichts ersetzen
                //else -> ungequotetes normales Zeichen -> an string hängen
                sbBuild.Append(sHeaderLine[i]);
            }
            return '\n' + sbBuild.ToString() + '\n'; //von beiden Seiten in String einschließen, damit thematische Suche auch mit erstem bzw. letztem Element nach "\n" suchen kann
        } //Funktion ParseContentType

        //aus der geparsten Headerzeile (ParseContentType liefert diese) den entsprechenden Teil auslesen
        public static string GetContentTypePart(string sPartName, string sParsedHeaderLine)
        {
            // Reads one element from a string built by ParseContentType. An empty name returns the
            // text between the leading '\n' and the next one. For a name it searches
            // case-insensitively for '\n' + name + '=', skips those name.Length + 2 characters and
            // reads up to the next '\n': in "\ntext/plain\ncharset=utf-8\n" the match is at 11,
            // the value runs from 20 to 25, giving "utf-8". Requiring the '\n' keeps "name" from
            // matching inside "filename=". A missing element gives "".
            int iStartPos;
            int iEndPos;

            if (sPartName == "")
            {
                iStartPos = sParsedHeaderLine.IndexOf('\n', 1); //das erste Element ist der "Haupt-Content-Type", haben wir ihn nicht bekommen gibt's kein erstes Element -> sofort raus
                if (iStartPos < 0) return "";
                else return Fnc.StrMid(sParsedHeaderLine, 1, iStartPos - 1);
            }
            else
            {
                iStartPos = sParsedHeaderLine.IndexOf('\n' + sPartName + '=', StringComparison.OrdinalIgnoreCase);
                if (iStartPos < 0) return "";
                iStartPos += sPartName.Length + 2;
                iEndPos = sParsedHeaderLine.IndexOf('\n', iStartPos);
                if (iEndPos < 0) return "";
                return Fnc.StrMid(sParsedHeaderLine, iStartPos, iEndPos - iStartPos);
            }

        } //Funktion GetContentTypePart

        //übergibt die Header-Element-Inhalte (From, Reply-To, To, CC) und liefert ein Liste mit
        //strukturierten Daten je Teilnehmer (Raw-Name, Name, Address)
        //als Rückgabe wird true/false zurückgegeben
        public bool ParseAddrList(string sAddrs, ref List<NameAddrs> AddrList)
        {
            // Splits an address header value into entries of raw name, decoded name and address by
            // first rewriting the text into a marked form. Outside quoted parts a comma becomes
            // '\n', the entry separator, '@' becomes '\t', and '<' and '>' become '\r', field
            // edges; a double quote, apostrophe or '(' opens a quoted part copied unchanged until
            // its closing character, both edges marked with '\r'. A null sAddrs throws before
            // anything else; a null list returns false, otherwise the list is cleared first and
            // true is returned.
            StringBuilder sbChanged = new StringBuilder(sAddrs.Length);
            Char cMode = '\t';
            Boolean bJustMade = false; //Sonderbehandlung bei "user@"
            Boolean bNeedSpace = false; //wenn ein Mode beendet wurde und der nächste Mode noch "frei" ist wird der Ausgangsheader um ein Leerzeichen erweitert um Trennung gewährleisten zu können

            if (AddrList == null) return false;
            AddrList.Clear();

            //ersetzen der Modifier durch ASCII 0
            sAddrs = sAddrs.Replace("\\\"", "\x0");
            // Escaped and doubled quotes and apostrophes are swapped for control characters before
            // the scan so they cannot open or close a quoted part, and are turned back into plain
            // quote characters after it.
            sAddrs = sAddrs.Replace("\"\"", "\x0");
            sAddrs = sAddrs.Replace("\\'", "\x1");
            sAddrs = sAddrs.Replace("''", "\x1");

            for (int i = 0; i < sAddrs.Length; i++)
            {
                // A quote character opens a quoted part only while bJustMade is false, which holds
                // at the start and after a separator or whitespace; after a word character or '@'
                // it is true, so the apostrophe in o'brien@x stays literal text.
                if (cMode == '\t' && !bJustMade) //noch keine Stimmung aufgekommen
                    if (sAddrs[i] == '"' || sAddrs[i] == '\'' || sAddrs[i] == '(') //auf Getuschel/Streit eingehen
                    {
                        if (!bNeedSpace) //nur wenn auf derselben Zeile -> Trenner vorhanden bzw. in letztem Durchlauf kein Name entstanden
                        {
                            cMode = sAddrs[i]; //Stimmung festhalten
                            sbChanged.Append('\r');
                            bNeedSpace = true;
                            bJustMade = true;
                            continue; //keine weitere Veränderungen
                        }
                    }

                // A quoted part ends only at its own closing character, ')' for '(', so a comma,
                // '@' or '<' inside it is copied unchanged and neither splits the entry nor marks
                // an address; "a@b" <c@d> therefore yields the address c@d with the raw name a@b.
                if ((cMode == '"' && sAddrs[i] == '"') || (cMode == '\'' && sAddrs[i] == '\'') || (cMode == '(' && sAddrs[i] == ')')) //Stimmung ist nun voll beim aktuellen Schritt
                {
                    cMode = '\t'; //wir sind wieder voll normal drauf
                    sbChanged.Append('\r');
                    bNeedSpace = false;
                    bJustMade = false;
                }
                else if (cMode == '\t') //normale Stimmung im aktuellen aber noch nicht im nächsten Schritt
                {
                    if (sAddrs[i] == ',')
                    {
                        sbChanged.Append("\n");
                        bNeedSpace = false;
                        bJustMade = false;
                    }
                    else if (sAddrs[i] == '@')
                    {
                        sbChanged.Append('\t');
                        bNeedSpace = false;
                        bJustMade = true;
                    }
                    else if (sAddrs[i] == '<' || sAddrs[i] == '>')
                    {
                        sbChanged.Append('\r');
                        bNeedSpace = false;
                        bJustMade = false;
                    }
                    else
                    {
                        sbChanged.Append(sAddrs[i]);
                        bNeedSpace = false;
                        bJustMade = "<@>, ".IndexOf(sAddrs[i]) == -1;
                    }
                }
                else //es gibt zusätzliche Stimmung - der Zustand wird nicht verändert
                {
                    sbChanged.Append(sAddrs[i]);
                }
            }

            //retournieren der ASCII 0 in " und ' bei den Modifiern
            sbChanged = sbChanged.Replace("\x0", "\"");
            sbChanged = sbChanged.Replace("\x1", "'");

            //Adressen-Gruppen werden nun in Header-Elemente zerlegt
            string[] saAddrs = sbChanged.ToString().Split('\n');
            //jedes Element in <Namenszusatz \t-name@-Domain-Zusatz \r>-Format bringen und an Schemablatt hängen (Adressen können keine anderen Tabs haben)
            foreach (string eachAddr in saAddrs)
            {
                string sAddr;
                string sRawName;
                string sCurrAddr;

                sAddr = '\r' + eachAddr + '\r';

                //"@" am Ende muss ein "\t" aufweisen und von "\r" gefolt werden
                int iLastAtPos = sAddr.LastIndexOf('\t');
                // Entries without a marked '@', such as a label without an address or the empty
                // element after a trailing comma, are skipped rather than added with an empty
                // address.
                if (iLastAtPos == -1) continue;
                int iStartMailPos = sAddr.LastIndexOf('\r', iLastAtPos);
                int iEndMailPos = sAddr.IndexOf('\r', iLastAtPos);
                if (iStartMailPos == -1 || iEndMailPos == -1) continue; //"@" nicht gefunden oder am Anfang oder Ende

                //wenn alles passt alle Adressen-Teile entsprechend aufsplitten
                sCurrAddr = sAddr.Substring(iStartMailPos, iEndMailPos - iStartMailPos).Replace('\t', '@').Trim();
                sRawName = sAddr.Remove(iStartMailPos, iEndMailPos - iStartMailPos).Trim();
                sRawName = sRawName.Replace("\r", "");

                //entstandene Eintragdaten in Liste einfügen
                NameAddrs NewAddr = new NameAddrs();
                NewAddr.Address = sCurrAddr;
                NewAddr.RawName = sRawName;
                // Name holds the raw name after encoded-word decoding; RawName keeps the undecoded
                // text, which FROMRAWNAME and its counterparts return.
                NewAddr.Name = DecodeHeaderLine(sRawName);
                AddrList.Add(NewAddr);
            }

            return true;
        } //Funktion ParseAddrList

        //Ausgabefunktion für geparste "Adresse" aus List
        private string AssignAddrs(List<NameAddrs> List)
        {
            // Addresses are concatenated as <...> blocks with no separator, skipping empty ones;
            // no entries or a null list give "".
            if (List == null) return "";
            string sReturnStr = "";
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].Address.Length == 0) continue;
                sReturnStr += "<" + List[i].Address + ">"; //Adressenteile werden in <...> eingeschlossen zurückgegeben
            }
            return sReturnStr;
        } //Funktion AssignAddrs

        //Ausgabefunktion für geparsten "Namen" aus List
        private string AssignRawNames(List<NameAddrs> List)
        {
            // The result starts with a double quote and every non-empty name is followed by one,
            // so names "A" and "B" give "\"A\"B\""; if nothing was appended the lone quote is
            // dropped and "" is returned. AssignNames below builds the same form from the decoded
            // names.
            if (List == null) return "";
            string sReturnStr = "\"";
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].RawName.Length == 0) continue;
                sReturnStr += List[i].RawName + '\"'; //Namensteile werden in "..." eingeschlossen zurückgegeben
            }
            if (sReturnStr.Length == 1) sReturnStr = "";
            return sReturnStr;
        } //Funktion AssignRawNames

        //Ausgabefunktion für decodierten "Namen" aus List
        private string AssignNames(List<NameAddrs> List)
        {
            if (List == null) return "";
            string sReturnStr = "\"";
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].Name.Length == 0) continue;
                sReturnStr += List[i].Name + '\"'; //Namensteile werden in "..." eingeschlossen zurückgegeben
            }
            if (sReturnStr.Length == 1) sReturnStr = "";
            return sReturnStr;
        } //Funktion AssignNames



        //Array aufschlüsseln
        private bool ParseMessageParts(string sRawBody, string sType, string sTypeType, string sCharset, string sEncoding, string sBoundary, ref List<MsgPart> MsgPartList)
        {
            // Builds the part list for the whole body. A missing content type counts as
            // text/plain. Only a multipart type with a boundary is split by ParsePart; any other
            // body, including multipart without a boundary, becomes one part carrying the
            // message-level type, charset, encoding and boundary, an empty header and the
            // undecoded body. Always returns true.
            if (sType == "") sType = "text/plain";

            //bei mehreren Nachrichtenbestandteilen alles ordentlich teilen
            if (sType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && sBoundary != "")
            {
                // The boundary is lower-cased here, but ParsePart searches case-insensitively, so
                // it still matches the boundary lines in their original casing.
                ParsePart(sRawBody, sBoundary.ToLower(), ref MsgPartList); //das ganze Geraffel trennen und in ein globales Array stopfen
            }
            else //es gibt überhaupt keine Trennzeichen -> die Nachricht besteht aus einem einzigen Teil
            {
                MsgPart MsgPart = new MsgPart();
                MsgPart.ContentType = sType;
                MsgPart.ContentCharset = sCharset;
                MsgPart.ContentEncoding = sEncoding;
                MsgPart.ContentBoundary = sBoundary;

                MsgPart.RawHeader = "";
                // Formatting an empty header yields an empty array, not null, so code joining part
                // header lines gets no text for this part.
                MsgPart.FmtHeaderLines = FormatHeader(MsgPart.RawHeader);
                MsgPart.RawBody = sRawBody;
                MsgPart.Body = null;

                // With a single part the index set below is Count - 1, which is 0, and only when
                // the type is text/plain or text/html in any letter case; other types leave both
                // indexes at -1.
                MsgPartList.Add(MsgPart);

                //Plain/Html-Richtwert für Textdaten ermitteln
                if (sType.Equals("text/plain", StringComparison.OrdinalIgnoreCase)) privMsg.PlainPartIdx = MsgPartList.Count - 1;
                if (sType.Equals("text/html", StringComparison.OrdinalIgnoreCase)) privMsg.HtmlPartIdx = MsgPartList.Count - 1;
            }

            //neu entstandener Datensatz
            return true;
        } //Funktion ParseMessageParts

        //Funktion zum Auftrennen der Attachments (mit Berücksichtigung von bei den Attachments enthaltende sub-Attachments)
        private void ParsePart(string sRawData, string sBoundary, ref List<MsgPart> MsgPartList)
        {
            // Splits multipart data into leaf parts in document order without recursion, using a
            // stack of pending tuples of data, boundary and start offset. Each leaf part is
            // appended to MsgPartList with values read from its Content-Type, Content-Disposition,
            // Content-ID and Content-Transfer-Encoding headers; a nested multipart part is not
            // added itself, its body is pushed for splitting with its own boundary.
            int iStartPoint = 0;
            int iEndPoint = 0;
            string sMsg, sRawMsgHeader, sRawMsgData, sPartType;
            string[] saFmtMsgHeader;
            string sDevideLine, sEndLine;

            //noch abzuarbeitende Multiparts (Daten, Boundary, Suchposition) - Sub-Attachments werden vor dem Rest des übergeordneten Teils bearbeitet
            Stack<Tuple<string, string, int>> stPending = new Stack<Tuple<string, string, int>>();

            //den ersten Zeilenvorschub fehlt noch am Anfang->ergänzen!
            stPending.Push(Tuple.Create("\r\n" + sRawData + "\r\n", sBoundary, 0));

            // Each pop resumes one piece of data at its saved offset. A nested part's content is
            // pushed after its parent's continuation, so it is handled first: for
            // mixed(alternative(plain, html), attachment) the list order is plain, html,
            // attachment.
            while (stPending.Count > 0)
            {
            Tuple<string, string, int> tCurrent = stPending.Pop();
            sRawData = tCurrent.Item1;
            sBoundary = tCurrent.Item2;
            iStartPoint = tCurrent.Item3;

            //der Boundary-Textkörper ist oben und unten immer umschlossen von Zeilenvorschüben -> die jeweils letzte Zeile wird von der vorhergehenden umschlossen!
            sDevideLine = "\r\n--" + sBoundary + "\r\n";
            // The data was wrapped in CRLF when pushed, so even the first boundary line matches
            // the divider with its leading "\r\n", and a closing line at the very end matches too.
            sEndLine = "\r\n--" + sBoundary + "--\r\n";

            //Loop Anfang - iStartPoint ist noch != -1
            while (iStartPoint > -1)
            {
                //ersten Trenner suchen
                iStartPoint = sRawData.IndexOf(sDevideLine, iStartPoint, StringComparison.OrdinalIgnoreCase);

                //es gibt keine weiteren Attachments
                if (iStartPoint == -1) break;


                //Auftrennen der Multiparts bzw. Attachments
                //Ende bestimmen
                iEndPoint = sRawData.IndexOf(sDevideLine, iStartPoint + 1, StringComparison.OrdinalIgnoreCase);
                // A part ends at the next divider, else at the closing line, else at the end of
                // the data, so a body without its closing boundary still yields its last part.
                if (iEndPoint == -1) iEndPoint = sRawData.IndexOf(sEndLine, iStartPoint + 1, StringComparison.OrdinalIgnoreCase);
                // The part text starts right after the divider and stops at iEndPoint, so the CRLF
                // before the next boundary belongs to that boundary, not to the content. With
                // boundary b the divider is 7 characters; with it at 0 and the next at 30, the
                // part is the 23 characters from 7.
                if (iEndPoint == -1) iEndPoint = sRawData.Length;


                //akutelle(s) Attachment(s)
                sMsg = Fnc.StrMid(sRawData, iStartPoint + sDevideLine.Length, iEndPoint - iStartPoint - sDevideLine.Length);

                MsgPart MsgPart = new MsgPart();

                //Multipart in Header und Data auftrennen und formatieren
                if (!SplitHeaderAndBody(sMsg, out sRawMsgHeader, out sRawMsgData)) continue;
                // As with the whole message, the part's header ends at its first blank line; a
                // part without one is all header and has an empty body.
                saFmtMsgHeader = FormatHeader(sRawMsgHeader);
                if (saFmtMsgHeader == null) continue;

                //Boundary und Content-Type aus Multipart-Informationen lesen
                sPartType = ParseContentType(GetSingleHeaderLine("Content-Type", false, saFmtMsgHeader));
                MsgPart.ContentType = GetContentTypePart("", sPartType);
                MsgPart.ContentBoundary = GetContentTypePart("boundary", sPartType);

                //Multi-Multipart/Sub-Attachments in einem Attachment
                if (MsgPart.ContentType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && MsgPart.ContentBoundary != "")
                {
                    //übergeordneten Teil nach dem Sub-Attachment fortsetzen
                    stPending.Push(Tuple.Create(sRawData, sBoundary, iEndPoint));
                    //den ersten Zeilenvorschub fehlt noch am Anfang->ergänzen!
                    stPending.Push(Tuple.Create("\r\n" + sRawMsgData + "\r\n", MsgPart.ContentBoundary, 0));
                    // Leaving the loop here abandons the rest of the current data for now; it
                    // resumes from the pushed continuation at iEndPoint once the nested content
                    // has been split.
                    break;
                }

                else
                {
                    // Parameters come from the same parsed Content-Type string; the transfer
                    // encoding is kept as written, not lower-cased, and DecodeBody lower-cases it
                    // when decoding.
                    MsgPart.ContentCharset = GetContentTypePart("charset", sPartType);
                    MsgPart.ContentFormat = GetContentTypePart("format", sPartType);
                    MsgPart.ContentName = GetContentTypePart("name", sPartType);

                    MsgPart.ContentEncoding = GetSingleHeaderLine("Content-Transfer-Encoding", false, saFmtMsgHeader);

                    //Content-Disposition generieren
                    sPartType = ParseContentType(GetSingleHeaderLine("Content-Disposition", false, saFmtMsgHeader));
                    // Content-Disposition is parsed with the same routine, so attachment;
                    // filename="a.txt" gives the disposition "attachment" and the file name
                    // "a.txt".
                    MsgPart.ContentDisposition = GetContentTypePart("", sPartType);
                    MsgPart.ContentFileName = GetContentTypePart("filename", sPartType);
                    MsgPart.ContentId = GetSingleHeaderLine("Content-ID", false, saFmtMsgHeader);

                    MsgPart.RawHeader = sRawMsgHeader;
                    MsgPart.FmtHeaderLines = saFmtMsgHeader;
                    MsgPart.RawBody = sRawMsgData;
                    MsgPart.Body = null;

                    // The -1 checks below keep the first text/plain and the first text/html part
                    // found; later parts of those types do not replace them.
                    MsgPartList.Add(MsgPart); //Dateninhalte zu Liste hinzufügen


                    //Plain/Html-Richtwert für Textdaten ermitteln
                    if (privMsg.PlainPartIdx == -1 && MsgPart.ContentType.Equals("text/plain", StringComparison.OrdinalIgnoreCase)) privMsg.PlainPartIdx = MsgPartList.Count - 1;
                    if (privMsg.HtmlPartIdx == -1 && MsgPart.ContentType.Equals("text/html", StringComparison.OrdinalIgnoreCase)) privMsg.HtmlPartIdx = MsgPartList.Count - 1;
                }

                //weiter gehts
                iStartPoint = iEndPoint;
            }
            }
        } //Funktion ParsePart

        //Alle MultiParts decodieren
        private void DecodeAllParts()
        {
            // Decodes each part whose Body is still null and stores the result in that part, so
            // parts decoded by earlier requests are not decoded again.
            for (int i = 0; i < privMsg.PartList.Count; i++)
            {
                if (privMsg.PartList[i].Body == null)
                {
                    privMsg.PartList[i].Body = DecodeBody(privMsg.PartList[i].RawBody, privMsg.PartList[i].ContentEncoding, privMsg.PartList[i].ContentCharset);
                }
            }
        } //Funktion DecodeAllParts

        /// <summary>
        /// Chooses the decoding from the lower-cased transfer encoding: quoted-printable and base64
        /// go to the matching Fnc decoder with the charset, 7bit returns the data unchanged, and
        /// 8bit as well as any other or empty value go through Fnc.ChangeCharset with the charset.
        /// A null encoding throws at ToLower.
        /// </summary>
        public static string DecodeBody(string sData, string sEncoding, string sCharset)
        {
            sEncoding = sEncoding.ToLower();

            //Quoted-Printable
            if (sEncoding == "quoted-printable")
            {
                return Fnc.DecodeQP(sData, sCharset);
            }

            //Base-64
            else if (sEncoding == "base64")
            {
                return Fnc.DecodeBase64(sData, sCharset);
            }

            //7bit (keine weiteres Codieren von sonderzeichen vorhanden)
            else if (sEncoding == "7bit")
            {
                return sData;
            }

            //8bit
            else if (sEncoding == "8bit")
            {
                return Fnc.ChangeCharset(sData, sCharset); //mit Charset solls decodiert werden
            }

            //unbekannt -> Encoding ignorieren (-> also auch neutralisieren mit ChangeCharset)
            else
            {
                return Fnc.ChangeCharset(sData, sCharset); //keine Decodierung der Bytes und interpretieren mit richtigem Charset
            }
        } //Funktion DecodeBody

        //interne Funktion zum Retournieren von bestimmten Paramertern für die geparsten Daten
        private string AssignPartItems(string sItemName)
        {
            // Collects the named field of every part in the same quote form as the name lists,
            // e.g. "\"text/plain\"text/html\"", skipping empty values and returning "" when none
            // are left.
            string sReturnStr = "\"";
            string sCurrField = "";

            for (int i = 0; i < privMsg.PartList.Count; i++)
            {
                //welches Feld soll ausgegeben werden? Feldinhalt holen
                if (sItemName == "ContentType") sCurrField = privMsg.PartList[i].ContentType;
                else if (sItemName == "ContentCharset") sCurrField = privMsg.PartList[i].ContentCharset;
                else if (sItemName == "ContentBoundary") sCurrField = privMsg.PartList[i].ContentBoundary;
                else if (sItemName == "ContentEncoding") sCurrField = privMsg.PartList[i].ContentEncoding;
                else if (sItemName == "ContentFormat") sCurrField = privMsg.PartList[i].ContentFormat;
                else if (sItemName == "ContentName") sCurrField = privMsg.PartList[i].ContentName;
                else if (sItemName == "ContentDisposition") sCurrField = privMsg.PartList[i].ContentDisposition;
                else if (sItemName == "ContentFileName") sCurrField = privMsg.PartList[i].ContentFileName;
                else if (sItemName == "ContentId") sCurrField = privMsg.PartList[i].ContentId;

                if (sCurrField.Length == 0) continue;
                sReturnStr += sCurrField + '\"';
            }
            if (sReturnStr.Length == 1) sReturnStr = "";
            return sReturnStr;
        } //Funktion AssignPartItems

        //Alle Empfangs-Zeilen in einzelne Bestandteile zerlegen und in Array ablegen (tab-getrennt)
        public string[] ParseReceivedLines()
        {
            // Breaks each Received line into nine fields and returns one tab-joined string per
            // line, in the order of ReceivedLines. Keywords are cut out of a working copy as they
            // are read, so later searches see less text. For "from A (B [C]) by D with E id F for
            // <G>; H" the fields from, helo, host, ip, by, with, id, for and date are "A", "",
            // "B", "C", "D", "E", "F", "<G>" and "H".
            string[] saRetArr = new string[privMsg.ReceivedLines.Length];
            if (privMsg.ReceivedLines == null) return saRetArr;
            if (privMsg.ReceivedLines.Length == 0) return saRetArr;

            Array.Copy(privMsg.ReceivedLines, saRetArr, privMsg.ReceivedLines.Length);
            for (int i = 0; i < privMsg.ReceivedLines.Length; i++)
            {
                string rcvTmp;
                int iStartPos;
                int iEndPos;

                string rcvFrom = "";
                string rcvHelo = "";
                string rcvHost = "";
                string rcvIP = "";
                string rcvBy = "";
                string rcvWith = "";
                string rcvId = "";
                string rcvFor = "";
                string rcvDate = "";



                //Original-Zeile holen
                rcvTmp = privMsg.ReceivedLines[i];


                //for, from, with, by und id bestimmen -> tauchen nicht in Klammer auf

                //ev. vorhandenes Datum etc. abhacken
                iStartPos = rcvTmp.LastIndexOf(';');
                if (iStartPos > -1)
                {
                    // Everything after the last semicolon is the date; a space is appended to the
                    // rest so that the last keyword value, such as the word after " for ", still
                    // ends at a space.
                    rcvDate = Fnc.StrMid(rcvTmp, iStartPos + 1).Trim();
                    rcvTmp = Fnc.StrLeft(rcvTmp, iStartPos) + ' '; //Leerzeichen anhängen für Wortendlogik!
                }

                //von qmail-Rücksendeleitung ausgehend?
                if (rcvTmp.StartsWith("(qmail", StringComparison.OrdinalIgnoreCase)) //(qmail 3799 invoked from network)
                {
                    // A line starting with "(qmail" only sets the by field to "qmail"; no other
                    // field is searched.
                    rcvBy = "qmail";
                }
                else
                {
                    //"from" suchen
                    if (rcvTmp.StartsWith("from ", StringComparison.OrdinalIgnoreCase))
                    {
                        // The from value is the single word after "from ", and the removal takes
                        // the word and its trailing space, so the working copy then starts with
                        // whatever followed.
                        iEndPos = rcvTmp.IndexOf(' ', 5);
                        if (iEndPos > -1)
                        {
                            rcvFrom = Fnc.StrMid(rcvTmp, 5, iEndPos - 5);
                            rcvTmp = rcvTmp.Remove(0, iEndPos + 1);
                        }
                    }

                    //"for" suchen
                    iStartPos = rcvTmp.IndexOf(" for ", StringComparison.OrdinalIgnoreCase);
                    if (iStartPos > -1)
                    {
                        iEndPos = rcvTmp.IndexOf(' ', iStartPos + 5);
                        if (iEndPos > -1)
                        {
                            rcvFor = Fnc.StrMid(rcvTmp, iStartPos + 5, iEndPos - iStartPos - 5);
                            // Only the keyword and its value are removed, from the leading space
                            // up to the ending space, so the space before the next keyword stays
                            // and " id " and " with " can still be found.
                            rcvTmp = rcvTmp.Remove(iStartPos, iEndPos - iStartPos);
                        }
                    }

                    //"id" suchen
                    iStartPos = rcvTmp.IndexOf(" id ", StringComparison.OrdinalIgnoreCase);
                    if (iStartPos > -1)
                    {
                        iEndPos = rcvTmp.IndexOf(' ', iStartPos + 4);
                        if (iEndPos > -1)
                        {
                            rcvId = Fnc.StrMid(rcvTmp, iStartPos + 4, iEndPos - iStartPos - 4);
                            rcvTmp = rcvTmp.Remove(iStartPos, iEndPos - iStartPos);
                        }
                    }

                    //"with" suchen
                    iStartPos = rcvTmp.IndexOf(" with ", StringComparison.OrdinalIgnoreCase);
                    if (iStartPos > -1)
                    {
                        iEndPos = rcvTmp.IndexOf(' ', iStartPos + 6);
                        if (iEndPos > -1)
                        {
                            rcvWith = Fnc.StrMid(rcvTmp, iStartPos + 6, iEndPos - iStartPos - 6);
                            rcvTmp = rcvTmp.Remove(iStartPos, iEndPos - iStartPos);
                        }
                    }

                    //"by" suchen
                    iStartPos = rcvTmp.IndexOf(" by ", StringComparison.OrdinalIgnoreCase);
                    if (iStartPos > -1)
                    {
                        iEndPos = rcvTmp.IndexOf(' ', iStartPos + 4);
                        if (iEndPos > -1)
                        {
                            rcvBy = Fnc.StrMid(rcvTmp, iStartPos + 4, iEndPos - iStartPos - 4);
                            // Unlike the other keywords, everything from " by " to the end is cut
                            // off, so the HELO and host searches that follow see only the text
                            // before "by".
                            rcvTmp = rcvTmp.Remove(iStartPos);
                        }
                    }

                    //"HELO" suchen
                    iStartPos = rcvTmp.IndexOf("(HELO", StringComparison.OrdinalIgnoreCase);
                    if (iStartPos == -1) iStartPos = rcvTmp.IndexOf("(EHLO", StringComparison.OrdinalIgnoreCase);
                    if (iStartPos > -1)
                    {
                        iEndPos = rcvTmp.IndexOf(")", iStartPos);
                        if (iEndPos > 1)
                        {
                            // The offset 6 skips "(HELO " or "(EHLO " with its space; square
                            // brackets around the name are stripped, so "(HELO [x])" gives "x",
                            // and the whole parenthesised group is removed.
                            rcvHelo = Fnc.StrMid(rcvTmp, iStartPos + 6, iEndPos - iStartPos - 6);
                            if (rcvHelo.Length > 1) //auf fragliches [..] kontrollieren
                            {
                                if (Fnc.StrLeft(rcvHelo, 1) == "[") rcvHelo = Fnc.StrMid(rcvHelo, 1);
                                if (Fnc.StrRight(rcvHelo, 1) == "]") rcvHelo = Fnc.StrMid(rcvHelo, 0, rcvHelo.Length - 1);
                            }
                            rcvHelo = rcvHelo.Trim();
                            rcvTmp = rcvTmp.Remove(iStartPos, iEndPos - iStartPos + 1); //einschließlich /)/ löschen
                        }
                    }

                    //evtl. noch restliche Host-Infos abgreifen bzw. hier die ReturnHost aus in Klammer gesetzter Info extrahieren
                    {
                        // The first remaining '(' starts the host, read up to the next
                        // parenthesis, space, square bracket or semicolon; in the example "(B
                        // [C])" gives host "B", and only "(B" is removed, leaving " [C])".
                        iStartPos = rcvTmp.IndexOf('(');
                        if (iStartPos > -1)
                        {
                            iEndPos = rcvTmp.IndexOfAny(new char[] { '(', ')', ' ', '[', ']', ';' }, iStartPos + 1);
                            if (iEndPos >= iStartPos + 1)
                            {
                                rcvHost = Fnc.StrMid(rcvTmp, iStartPos + 1, iEndPos - iStartPos - 1);
                                rcvTmp = rcvTmp.Remove(iStartPos, iEndPos - iStartPos); //alles in Klammer löschen
                            }
                        }

                        //ansonsten vielleicht über [...] den ReturnHost extrahieren
                        iStartPos = rcvTmp.IndexOfAny(new char[] { '(', '[' });
                        // The next '(' or '[' starts the ip field, read up to the same delimiters;
                        // in the example the remaining " [C])" gives "C".
                        if (iStartPos > -1)
                        {
                            iEndPos = rcvTmp.IndexOfAny(new char[] { '(', ')', ' ', '[', ']', ';' }, iStartPos + 1);
                            if (iEndPos >= iStartPos + 1)
                            {
                                rcvIP = Fnc.StrMid(rcvTmp, iStartPos + 1, iEndPos - iStartPos - 1);
                                rcvTmp = rcvTmp.Remove(iStartPos, iEndPos - iStartPos); //alles in Klammer löschen
                            }
                        }
                    }
                }

                //wenn in Host enthaltene IPs isoliert werden können -> "Host:IP" daraus bilden
                if (rcvHost != "" && rcvIP == "")
                {
                    // Values Fnc.IsIPAddress accepts are moved into the ip field while it is still
                    // empty: first from the host field, then from the from field, and last from a
                    // bracketed from value such as "[n]", whose brackets are stripped first. The
                    // field they came from is cleared.
                    if (Fnc.IsIPAddress(rcvHost))
                    {
                        rcvIP = rcvHost;
                        rcvHost = ""; //host auf "" setzen, da es sich um eine IP handelt, wenn nicht sowieso vorhanden
                    }
                }
                if (rcvFrom != "" && rcvIP == "")
                {
                    if (Fnc.IsIPAddress(rcvFrom))
                    {
                        rcvIP = rcvFrom;
                        rcvFrom = ""; //from auf "" setzen, da es sich um eine IP handelt, wenn nicht sowieso vorhanden
                    }
                }
                if (Fnc.StrLeft(rcvFrom, 1) == "[" && Fnc.StrRight(rcvFrom, 1) == "]" && rcvIP == "") //von "[11.22.33.44]" nach "11.22.33.44" umwandeln
                {
                    if (Fnc.IsIPAddress(Fnc.StrMid(rcvFrom, 1, rcvFrom.Length - 2)))
                    {
                        rcvIP = Fnc.StrMid(rcvFrom, 1, rcvFrom.Length - 2);
                        rcvFrom = ""; //from auf "" setzen, da es sich um eine IP handelt, wenn nicht sowieso vorhanden
                    }
                }

                //Array erstellen
                Array.Resize(ref saRetArr, i + 1);
                // The fields are always joined with exactly eight tabs, giving nine fields even
                // when some are empty; AssignReceivedItems counts on that.
                saRetArr[i] = rcvFrom + '\t' + rcvHelo + '\t' + rcvHost + '\t' + rcvIP + '\t' + rcvBy + '\t' + rcvWith + '\t' + rcvId + '\t' + rcvFor + '\t' + rcvDate;
            }

            return saRetArr;
        } //Funktion ParseReceivedLines

        //bestimmten Header-Part zurückgeben (keine Decodierung der Umlaute etc. - die Daten sind ja roh!)
        private string AssignReceivedItems(int iItemIdx)
        {
            // Builds one string from the parsed Received fields. A non-negative index returns that
            // column for every line, each value followed by a double quote even when empty, so
            // positions match the lines: two lines where only the first has "A" give "\"A\"\"".
            // Negative indexes collect IP-like or host-like values from several columns. Lines
            // that do not split into exactly nine fields are skipped.
            if (privMsg.ParsedReceivedLines == null) return ""; //sollte nicht eintreten
            string sReturnStr = "\"";

            string[] saSplitted;
            string sSingleIP;
            if (iItemIdx < 0)
            {
                if (iItemIdx == -1) //alle IP-Adressen zurückgeben, double-check ob IP
                {
                    for (int i = 0; i < privMsg.ParsedReceivedLines.Length; i++)
                    {
                        saSplitted = privMsg.ParsedReceivedLines[i].Split(new char[] { '\t' }, 10);
                        if (saSplitted.Length != 9) continue;

                        //aus dem from-Feld
                        if (saSplitted[0].Length > 0) if (Fnc.IsIPAddress(saSplitted[0])) sReturnStr += saSplitted[0] + '\"';
                        //aus dem helo-Feld
                        if (saSplitted[1].Length > 0)
                        {
                            sSingleIP = saSplitted[1];
                            // Helo values may be wrapped in question marks or square brackets;
                            // both wrappers are stripped before the IP test, and the bare value is
                            // what gets added.
                            if (sSingleIP.StartsWith("?") && sSingleIP.EndsWith("?")) sSingleIP = Fnc.StrMid(sSingleIP, 1, sSingleIP.Length - 2);
                            if (sSingleIP.StartsWith("[") && sSingleIP.EndsWith("]")) sSingleIP = Fnc.StrMid(sSingleIP, 1, sSingleIP.Length - 2);
                            if (Fnc.IsIPAddress(sSingleIP)) sReturnStr += sSingleIP + '\"';
                        }
                        //aus dem host-Feld
                        if (saSplitted[2].Length > 0) if (Fnc.IsIPAddress(saSplitted[2])) sReturnStr += saSplitted[2] + '\"';
                        //aus dem ip-Feld
                        if (saSplitted[3].Length > 0) sReturnStr += saSplitted[3] + '\"';
                    }
                }
                else if (iItemIdx == -2) //alle Host-Namen zurückgeben, double-check ob Host
                {
                    for (int i = 0; i < privMsg.ParsedReceivedLines.Length; i++)
                    {
                        saSplitted = privMsg.ParsedReceivedLines[i].Split(new char[] { '\t' }, 10);
                        if (saSplitted.Length != 9) continue;

                        //aus dem from-Feld
                        if (saSplitted[0].Length > 0) if (!Fnc.IsIPAddress(saSplitted[0])) sReturnStr += saSplitted[0] + '\"';
                        //aus dem helo-Feld
                        if (saSplitted[1].Length > 0)
                        {
                            sSingleIP = saSplitted[1];
                            if (sSingleIP.StartsWith("?") && sSingleIP.EndsWith("?")) sSingleIP = Fnc.StrMid(sSingleIP, 1, sSingleIP.Length - 2);
                            if (sSingleIP.StartsWith("[") && sSingleIP.EndsWith("]")) sSingleIP = Fnc.StrMid(sSingleIP, 1, sSingleIP.Length - 2);
                            if (!Fnc.IsIPAddress(sSingleIP)) sReturnStr += sSingleIP + '\"';
                        }
                        //aus dem host-Feld
                        if (saSplitted[2].Length > 0) if (!Fnc.IsIPAddress(saSplitted[2])) sReturnStr += saSplitted[2] + '\"';
                        //aus dem by-Feld
                        if (saSplitted[4].Length > 0) if (!Fnc.IsIPAddress(saSplitted[4])) sReturnStr += saSplitted[4] + '\"';
                    }
                }
                else if (iItemIdx == -3) //Sender-IP-Adressen zurückgeben
                {
                    for (int i = 0; i < privMsg.ParsedReceivedLines.Length; i++)
                    {
                        saSplitted = privMsg.ParsedReceivedLines[i].Split(new char[] { '\t' }, 10);
                        if (saSplitted.Length != 9) continue;

                        if (saSplitted[3].Length > 0) if (Fnc.IsIPAddress(saSplitted[3])) sReturnStr += saSplitted[3] + '\"'; //ip-Feld
                    }
                }
                else if (iItemIdx == -4) //Sender-Hostnamen zurückgeben
                {
                    for (int i = 0; i < privMsg.ParsedReceivedLines.Length; i++)
                    {
                        saSplitted = privMsg.ParsedReceivedLines[i].Split(new char[] { '\t' }, 10);
                        if (saSplitted.Length != 9) continue;

                        if (saSplitted[2].Length > 0) if (!Fnc.IsIPAddress(saSplitted[2])) sReturnStr += saSplitted[2] + '\"'; //host-Feld
                    }
                }
            }
            else //einzelnes Feld ausgeben
            {
                // For index 7 the string starts with "<" and each value is followed by "><", so
                // values x and y give "<x><y><"; the trailing "<" is cut at the end of the method,
                // leaving "<x><y>".
                if (iItemIdx == 7) sReturnStr = "<"; //für RcvFor soll der Block in <> gesetzt werden (gemäß Sendmail)
                for (int i = 0; i < privMsg.ParsedReceivedLines.Length; i++)
                {
                    saSplitted = privMsg.ParsedReceivedLines[i].Split(new char[] { '\t' }, 10);
                    if (saSplitted.Length != 9) continue;
                    if (iItemIdx == 7) sReturnStr += saSplitted[iItemIdx] + "><";
                    else sReturnStr += saSplitted[iItemIdx] + '\"';
                }
            }
            // When nothing was appended the string is still only its opening character, a quote or
            // "<", and becomes "".
            if (sReturnStr.Length == 1) sReturnStr = ""; //nichts gefunden? -> leer zurückgeben

            //bei RcvFor das überzählige "<" am Ende abhacken
            if (Fnc.StrRight(sReturnStr, 1) == "<") sReturnStr = Fnc.StrLeft(sReturnStr, sReturnStr.Length - 1);
            return sReturnStr;
        } //Funktion AssignReceivedItems

        //Funktion zum Retournieren der Mail-Domänen aus vorher erstellter Adressen-Liste
        private string GetMailDomListFromMailAddrList(string sMailAddrList)
        {
            int iStartPos;
            string Result = "\"";

            sMailAddrList = Fnc.StrMid(sMailAddrList, 1, sMailAddrList.Length - 2);
            string[] SubParts = sMailAddrList.Split(new string[] { "><" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string SubPart in SubParts)
            {
                iStartPos = SubPart.IndexOf('@');
                if (iStartPos == -1) continue;
                Result += Fnc.StrMid(SubPart, iStartPos + 1) + '\"';
            }
            if (Result.Length == 1) Result = "";
            return Result;
        } //Funktion GetMailDomListFromMailAddrList

        //Funktion zum Retournieren der Web-Domains aus Web-Liste
        private string ExtractWebDomainsFromAddrs(string sWebAddrs)
        {
            // Splits the CRLF-separated address list and adds Fnc.ExtractDomain's result for each
            // entry in quote form; an empty list gives "".
            string Result = "\"";
            string[] SubParts = sWebAddrs.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string SubPart in SubParts)
            {
                Result += Fnc.ExtractDomain(SubPart) + '\"';
            }
            if (Result.Length == 1) Result = "";
            return Result;
        } //Funktion ExtractWebDomainsFromAddrs

        //Funktion zum Retournieren der Web-Directories aus Web-Liste
        private string ExtractWebDirectoriesFromAddrs(string sWebAddrs)
        {
            // For each CRLF-separated address, keeps the text from the position equal to the
            // length of Fnc.ExtractHostName's result. The list starts with CRLF and every kept
            // remainder is followed by CRLF; with no addresses the result is "".
            string Result = "\r\n";
            string[] SubParts = sWebAddrs.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            string CutDomain;
            foreach (string SubPart in SubParts)
            {
                CutDomain = Fnc.ExtractHostName(SubPart, true);
                Result += Fnc.StrMid(SubPart, CutDomain.Length) + "\r\n";
            }
            if (Result.Length == 2) Result = "";
            return Result;
        } //Funktion ExtractWebDirectoriesFromAddrs

        //Arrays
        private Message privMsg = new Message();
        /// <summary>
        /// privMsg is replaced on every LoadFromString, while privConInfo is created once and
        /// changed only by SetConnectionInfo.
        /// </summary>
        private ConnectionInfo privConInfo = new ConnectionInfo();


        // struct für geparste Nachrichten
        public class NameAddrs
        {
            /// <summary>
            /// RawName is the display text as written, Name the same after encoded-word decoding,
            /// Address the text around the '@'; all start as "" so callers can test Length without
            /// null checks.
            /// </summary>
            public string RawName = "";
            public string Name = "";
            public string Address = "";
        }

        // struct für multi-Part Nachrichten
        public class MsgPart
        {
            /// <summary>
            /// Each of these values is "" when the part has no such header or parameter, which
            /// AssignPartItems treats as absent.
            /// </summary>
            public string ContentType = "";
            public string ContentCharset = "";
            public string ContentBoundary = "";
            public string ContentEncoding = "";
            public string ContentFormat = "";
            public string ContentName = "";
            public string ContentDisposition = "";
            public string ContentFileName = "";
            public string ContentId = "";
            public string RawHeader = "";
            public string[] FmtHeaderLines = null;
            public string RawBody = "";
            /// <summary>
            /// Body defaults to "", but the parser sets it to null on every new part to mark it as
            /// not yet decoded; decoded text replaces the null on demand.
            /// </summary>
            public string Body = "";
        }


        //Struktur für bestimmte Message
        private class Message
        {
            //Source-Frame Objekte
            public string RawMessage = "";
            /// <summary>
            /// -1 until a message is loaded.
            /// </summary>
            public int RawMessageSize = -1;
            public string RawHeader = "";
            public string RawBody = "";
            public string[] FmtHeaderLines = null;
            /// <summary>
            /// For the lazily built fields below, null means not computed yet, while "" is a
            /// computed empty result that is cached like any other.
            /// </summary>
            public string FmtHeader = null;

            //Received Objekte
            public string[] ReceivedLines = null;
            /// <summary>
            /// Entries are the tab-joined nine-field strings produced by ParseReceivedLines.
            /// </summary>
            public string[] ParsedReceivedLines = null;
            public string Received = null;

            public string RcvFrom = null;
            public string RcvHelo = null;
            public string RcvHost = null;
            public string RcvIP = null;
            public string RcvBy = null;
            public string RcvWith = null;
            public string RcvId = null;
            public string RcvFor = null;
            public string RcvDate = null;

            public string RcvAllIPs = null;
            public string RcvAllHosts = null;
            public string RcvSenderIPs = null;
            public string RcvSenderHosts = null;

            //Header Objekte
            public string RawSubject = null;
            public string Subject = null;
            public string SpamSubj = null;

            public string RawFrom = null;
            public string From = null;

            public string RawReplyTo = null;
            public string ReplyTo = null;

            public string RawTo = null;
            public string To = null;

            public string RawCc = null;
            public string Cc = null;

            public string ReturnPath = null;

            //geteilte Addresse von "From"
            public List<NameAddrs> FromList = null;
            public string FromAddrs = null;
            public string FromNames = null;
            public string FromRawNames = null;

            //geteilte Addresse von "ReplyTo"
            public List<NameAddrs> ReplyToList = null;
            public string ReplyToAddrs = null;
            public string ReplyToNames = null;
            public string ReplyToRawNames = null;

            //geteilte Addresse von "To" und "Cc"
            public List<NameAddrs> ToList = null;
            public string ToAddrs = null;
            public string ToNames = null;
            public string ToRawNames = null;

            /// <summary>
            /// 255 is the not-yet-parsed marker, since a byte cannot be null.
            /// </summary>
            public byte Priority = 255;

            public string Mailer = null;
            public string Organization = null;

            public string MsgId = null;
            public string References = null;
            public string InReplyTo = null;
            public string DeliveredTo = null;

            /// <summary>
            /// Holds the newline-framed form, with '\n' at both ends and between elements.
            /// </summary>
            public string ParsedContentTypeLine = null; //ParseContentType liefert diesen String zurück
            public string ContentType = null;
            public string ContentTypeType = null;
            public string ContentCharset = null;
            public string ContentBoundary = null;
            public string ContentEncoding = null;
            public string ContentFormat = null; //flowed etc.
            public string ContentReplyType = null;
            public string ContentName = null;

            //Body Objekte

            public List<MsgPart> PartList = null; //hier die einzelnen Teile des Body-Containers sichern (falls multipart)
            /// <summary>
            /// Index into PartList of the first text/plain part; -1 when none was found or the list
            /// is not built yet. HtmlPartIdx does the same for text/html.
            /// </summary>
            public int PlainPartIdx = -1; //-1: für "kein"
            public int HtmlPartIdx = -1; //-1: für "kein"
            public string HtmlText = null;

            public string SpamPlain = null;
            public string SpamText = null;

            public string SubjWord = null; //Words mit mind 2 Zeichen
            public string TextWord = null;
            public string FromNameWord = null; //Words mit mind 1 Zeichen

            public string RawPartHeaders = null;
            public string PartHeaders = null;
            public string PartTypes = null;
            public string PartCharsets = null;
            public string PartBoundaries = null;
            public string PartEncodings = null;
            public string PartFormats = null;
            public string PartNames = null;
            public string PartDispositions = null;
            public string PartFileNames = null;
            public string PartIds = null;

            public string MailAddrs = null;
            public string MailDoms = null;
            public string RawWebAddrs = null;
            public string WebAddrs = null;
            public string WebDoms = null;
            public string RawWebDirs = null;
            public string WebDirs = null;
        }

    } //class MsgParser
} //namespace Phalanx
