/*
 * Provides static helpers for text, files, hashing, IP addresses, DNS lookups, mail-header dates
 * and spam-oriented word extraction. The class keeps two pieces of static state. CRC32Table must
 * be filled by InitCrc32 before CRC32 gives CRC-32 values. SubDomainList is loaded by
 * LoadSubDomainList and read by ExtractDomain to decide whether a registrable domain has three
 * labels. Helpers build on one another: IsIPAddress gates IPStrToLong, which feeds IsIPInRange and
 * the CIDR helpers, and GetBlackListResult uses GetIPByHostNameAsync and its callback. Most
 * methods catch failures and return a sentinel such as "", -1, false or a caller-supplied default
 * instead of throwing.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Web;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace Phalanx
{
    class Fnc
    {
        /// <summary>
        /// Characters stripped from both ends of each extracted word, so quoted or hyphen-wrapped
        /// words such as 'free' or -free- reduce to free while inner apostrophes and hyphens stay.
        /// </summary>
        public static char[] WORD_TRIMCHARS = "-'".ToCharArray();

        /// <summary>
        /// Digit set that IsHexString tests each character against; both letter cases are accepted.
        /// </summary>
        private const string HEX_DIGITS = "0123456789ABCDEFabcdef";
        /// <summary>
        /// Lower-cased second-level suffixes read by LoadSubDomainList; ExtractDomain returns three
        /// labels instead of two when a host's last two labels appear here. It starts empty, so
        /// until it is loaded ExtractDomain returns two labels for every host with three or more
        /// labels.
        /// </summary>
        private static List<string> SubDomainList = new List<string>(25);
        /// <summary>
        /// Lookup table for the byte-at-a-time CRC-32; all entries stay zero until InitCrc32 runs.
        /// </summary>
        private static uint[] CRC32Table = new uint[256];
        /// <summary>
        /// Characters that SpamTextConvert replaces; each character is mapped by its index to the
        /// character at the same index in STC_NewChars.
        /// </summary>
        private const string STC_OldChars = "áâàãåæ4@äªç©¢éêèë€íîìï1!¦:;[]|l!t£ñ0ðóôòõöøúûùüµýÿ¥þ$ß®²³\t\n\u00A0";
        /// <summary>
        /// Replacement characters for STC_OldChars, read by the same index; keep both strings
        /// aligned when editing either one.
        /// </summary>
        private const string STC_NewChars = "aaaaaaaaaaccceeeeeiiiiiiiiiiiiiiiinoooooooouuuuuyyypsbr23   ";
        /// <summary>
        /// Characters that SpamTextConvert drops outright; this set is checked before STC_OldChars,
        /// so a character in both would be deleted.
        /// </summary>
        private const string STC_DelChars = ",.-_<>#+*~´'`\"§%&\\/()=?^°{}\0\x01\x02\x03\x04\x05\x06\x07\x08\x0B\x0C\r";
        /// <summary>
        /// Separators that end a word in TextToWordString and AddTextToWordList; any character not
        /// listed here, including '-' and apostrophes, becomes part of a word.
        /// </summary>
        public const string WORD_DELIMS = ",;.:_#+*~<>|µ@€^°!\"§$%&¢£¤¥¶·ª©«®¬±¸¹²³º»¼½¾¡¿×…/()=?{[\\]} \0\x01\x02\x03\x04\x05\x06\x07\x08\x0B\x0C\r\n\t\u00A0";
        /// <summary>
        /// Only ASCII letters count as word letters for TextContainWordLetter, so a word made only
        /// of accented letters or digits fails the one-letter test.
        /// </summary>
        public const string WORD_LETTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";

        /// <summary>
        /// Expands system environment variables first, then replaces the application-path token
        /// with the configured application path without its trailing separator. For example, with
        /// an application path of C:\App\, the input %PHALANX_APPPATH%\data becomes C:\App\data, so
        /// the separator is not doubled.
        /// </summary>
        public static string ExpandEnvVars(string sPath)
        {
            sPath = Environment.ExpandEnvironmentVariables(sPath);
            string path = HlpMain.Config.AppPath;
            // Trims a single trailing separator so the token can be followed by its own separator
            // in the input.
            if (StrRight(path, 1) == Path.DirectorySeparatorChar.ToString())
                path = StrLeft(path, path.Length - 1);
            sPath = sPath.Replace("%PHALANX_APPPATH%", path);
            return sPath;
        }

        /// <summary>
        /// Fills CRC32Table with the reflected table for the standard CRC-32 polynomial. Each entry
        /// i is i shifted right eight times, XORing the polynomial in whenever the dropped low bit
        /// was 1. It must run once before any CRC32 call.
        /// </summary>
        public static void InitCrc32()
        {
            uint pol = 0xEDB88320;
            uint crc = 0;
            for (uint i = 0; i < CRC32Table.Length; i++)
            {
                crc = i;
                for (int j = 8; j > 0; j--)
                {
                    if ((crc & 1) == 1)
                    {
                        crc = (crc >> 1) ^ pol;
                    }
                    else
                    {
                        crc >>= 1;
                    }
                }
                CRC32Table[i] = crc;
            }
        }

        /// <summary>
        /// Computes the standard CRC-32 over the text's code page 1252 bytes, using an initial
        /// value of all ones and a final inversion. The check string "123456789" gives 0xCBF43926
        /// once InitCrc32 has run. Characters outside code page 1252 are converted by that encoding
        /// before hashing, so different Unicode strings can share a checksum.
        /// </summary>
        public static uint CRC32(string sText)
        {
            byte[] buf = Encoding.GetEncoding(1252).GetBytes(sText);

            uint ulCRCCheckSum = 0xFFFFFFFF;
            for (int i = 0; i < buf.Length; i++)
            {
                // Combines the low byte of the running value with the next input byte to pick the
                // table entry; the running value is then shifted right one byte and XORed with
                // that entry.
                byte index = (byte)((ulCRCCheckSum & 255) ^ buf[i]);
                ulCRCCheckSum = (ulCRCCheckSum >> 8) ^ CRC32Table[index];
            }
            return ~ulCRCCheckSum;
        }

        /// <summary>
        /// Replaces the list's contents with the file's lines and creates the list if the caller
        /// passed null. A false result leaves the list cleared, or holding the lines read before
        /// the failure.
        /// </summary>
        public static bool LoadTextFileToStringList(string sFileName, ref List<string> StringList, bool bTrimLines, bool bAddEmptyLines)
        {
            if (StringList == null)
                StringList = new List<string>();

            StringList.Clear();
            return AddTextFileToStringList(sFileName, ref StringList, bTrimLines, bAddEmptyLines);
        }

        /// <summary>
        /// Appends the file's lines to the list and returns false if the file does not exist or
        /// reading throws. Lines added before a read error remain in the list. The file is opened
        /// with read, write and delete sharing so that files still open in other processes can be
        /// read. The reader detects a byte order mark before falling back to UTF-8.
        /// </summary>
        public static bool AddTextFileToStringList(string sFileName, ref List<string> StringList, bool bTrimLines, bool bAddEmptyLines)
        {
            if (StringList == null)
                StringList = new List<string>();

            if (!File.Exists(sFileName))
                return false;

            try
            {
                FileStream fs = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                StreamReader sr = new StreamReader(fs, Encoding.UTF8, true);
                while (!sr.EndOfStream)
                {
                    string l = sr.ReadLine();
                    if (bTrimLines)
                        l = l.Trim();
                    // The emptiness test uses the trimmed text even when bTrimLines is false, so
                    // with bAddEmptyLines off, whitespace-only lines are dropped while other lines
                    // keep their spaces.
                    if (!bAddEmptyLines && l.Trim().Length == 0)
                        continue;

                    StringList.Add(l);
                }
                sr.Close();
                fs.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the whole file as UTF-8, or as the encoding given by a byte order mark.
        /// </summary>
        public static string LoadTextFile(string sFileName)
        {
            return LoadTextFile(sFileName, Encoding.UTF8);
        }

        /// <summary>
        /// Returns the whole file as one string, or "" on any failure, so a missing file cannot be
        /// told apart from an empty one. A byte order mark in the file overrides encEncoding
        /// because detection is switched on.
        /// </summary>
        public static string LoadTextFile(string sFileName, Encoding encEncoding)
        {
            FileStream fs;
            StreamReader sr;
            string sFileText = "";

            try
            {
                fs = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                sr = new StreamReader(fs, encEncoding, true);
                sFileText = sr.ReadToEnd();
                sr.Close();
                fs.Close();
                return sFileText;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Overwrites the file, or creates it, with the text in UTF-8. The writer created from
        /// Encoding.UTF8 emits a byte order mark. Returns false if opening or writing throws.
        /// </summary>
        public static bool SaveTextFile(string sFileName, string sText)
        {
            StreamWriter sw;
            try
            {
                sw = new StreamWriter(sFileName, false, Encoding.UTF8);
                sw.Write(sText);
                sw.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the MD5 digest of the text's code page 1252 bytes as 32 uppercase hex digits
        /// with the dashes of BitConverter removed.
        /// </summary>
        public static string MD5String(string sData)
        {
            byte[] buf = Encoding.GetEncoding(1252).GetBytes(sData);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] md5Result = md5.ComputeHash(buf);
            return BitConverter.ToString(md5Result).Replace("-", "").ToUpper();
        }

        /// <summary>
        /// Reloads SubDomainList from a code page 1252 file, one suffix per line, trimmed and
        /// lower-cased, skipping blank lines. The list is cleared first, so a missing file leaves
        /// it empty and a read error leaves only the lines read so far.
        /// </summary>
        public static bool LoadSubDomainList(string sFileName)
        {
            SubDomainList.Clear();
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(sFileName, Encoding.GetEncoding(1252));
            }
            catch
            {
                return false;
            }
            try
            {
                while (!sr.EndOfStream)
                {
                    string ln = sr.ReadLine().Trim().ToLower();
                    if (ln.Length > 0)
                        SubDomainList.Add(ln);
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
        }

        /// <summary>
        /// Splits text into lines shorter than maxLength characters, keeping HTML tags whole and
        /// not counting them toward the length. Newlines, carriage returns and tabs become spaces,
        /// and a space is added after each '&lt;' and '&gt;' so tags split into separate words. A
        /// word longer than the limit gets a line of its own. Trace with maxLength 10 and "aa bb cc
        /// dd": " aa" (length 3), " aa bb" (6), " aa bb cc" (9), then 9+3 is not below 10, so " aa
        /// bb cc" is emitted and "dd" starts the next line. The first line keeps a leading space.
        /// </summary>
        public static string[] Wrap(string text, int maxLength)
        {
            text = text.Replace("\n", " ");
            text = text.Replace("\r", " ");
            text = text.Replace(">", @"> ");
            text = text.Replace("<", @"< ");
            text = text.Replace("\t", " ");

            string[] words = text.Split(new char[] { ' ' });

            int currentLength = 0;
            // Capacity hint only; the list grows as needed. maxLength must not be zero here.
            ArrayList wrapped = new ArrayList(text.Length / maxLength);
            string curString = "";
            bool bHtmlTag = false;
            foreach (string word in words)
            {
                if (word.Length > 0)
                {
                    // A word that starts with '<' opens tag mode. Because a space was inserted
                    // after '<', a tag such as <a href=x> arrives as "<", "a" and "href=x>", and
                    // every one of these words is joined to the current line until a word
                    // containing '>' closes the mode.
                    if (word.Substring(0, 1) == "<")
                        bHtmlTag = true;

                    if (bHtmlTag)
                    {
                        // Build HTML Tag as own unsplittable word
                        if (curString.EndsWith("."))
                        {
                            // Attach url tag to last word -- avoid URL wrapping
                            curString += word;
                        }
                        else
                            curString = curString + " " + word;
                        if (word.IndexOf(">") > -1)
                            bHtmlTag = false;
                    }
                    else
                    {
                        // Adds one to the length for the joining space and requires the total to
                        // stay strictly below maxLength.
                        if (currentLength + word.Length + 1 < maxLength)
                        {
                            curString = curString + " " + word;
                            currentLength += (word.Length + 1);
                        }
                        else
                        {
                            wrapped.Add(curString);
                            curString = word;
                            currentLength = word.Length;
                        }
                    }
                }
            }

            // Flushes the last partial line; an input with no words gives an empty array.
            if (curString != "")
                wrapped.Add(curString);

            string[] sLines = new string[wrapped.Count];
            wrapped.CopyTo(sLines, 0);
            return sLines;
        }

        /// <summary>
        /// Returns the first space-separated word with surrounding punctuation trimmed, for example
        /// "  Hello, world" gives "Hello". When the text has no non-space word, the input is
        /// returned unchanged, spaces included.
        /// </summary>
        public static string GetFirstWord(string sText)
        {
            string[] sWords = sText.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (sWords.Length == 0)
                return sText;
            return sWords[0].Trim(new char[] { ' ', ',', '.', '!', '?', ';', ':' });
        }

        /// <summary>
        /// Only the single preceding character is checked for the escape, so a char after a doubled
        /// escape still counts as escaped. For example, searching "a\,b,c" for ',' with escape '\'
        /// from 0 skips the comma at 2 and returns 4. A start index at or past the end gives -1.
        /// </summary>
        public static int NextIndexOfCharEx(string sString, char chChar, int iStartIndex, char chEscape)
        {
            // Function searches in a string for a char. If char is escaped it is skipped.
            // Returns the index of the char not escaped if found. Return -1 if not found or error.
            int iRet = -1;
            if (sString == "")
                return -1;

            if (iStartIndex < 0)
                iStartIndex = 0;

            for (int n = iStartIndex; n < sString.Length; n++)
            {
                if (sString[n] == chChar)
                {
                    if (n == 0 || sString[n - 1] != chEscape)
                    {
                        iRet = n;
                        break;
                    }
                }
            }
            return iRet;
        }

        /// <summary>
        /// Searches backward from iStartIndex, or from the last character when iStartIndex is
        /// negative. Searching "a\,b,c" for ',' from 3 finds the comma at 2, which is escaped, then
        /// reaches the start and returns -1. A start index must not exceed the last valid index.
        /// </summary>
        public static int PrevIndexOfCharEx(string sString, char chChar, int iStartIndex, char chEscape)
        {
            // Function searches in a string for a char. If char is escaped it is skipped.
            // Returns the index of the char not escaped if found. Return -1 if not found or error.
            int iRet = -1;
            if (sString == "")
                return -1;

            if (iStartIndex < 0)
                iStartIndex = sString.Length - 1;

            for (int n = iStartIndex; n > -1; n--)
            {
                if (sString[n] == chChar)
                {
                    if (n == 0 || sString[n - 1] != chEscape)
                    {
                        iRet = n;
                        break;
                    }
                }
            }
            return iRet;
        }

        /// <summary>
        /// Accepts only four dot-separated parts of one to three characters, each converting to a
        /// number from 0 to 255. Splitting into at most five parts makes "1.2.3.4.5" give five
        /// parts and fail. Host names, IPv6 and CIDR text all fail.
        /// </summary>
        public static bool IsIPAddress(string sHostIP)
        {
            // quadrupel decimal check
            string[] sIP = sHostIP.Split(new char[] { '.' }, 5);
            if (sIP.Length != 4)
                return false;

            int i;

            for (int n = 0; n < 4; n++)
            {
                if (sIP[n].Length < 1 || sIP[n].Length > 3)
                    return false;

                try
                {
                    // A part that does not convert, such as "a1", throws and is treated as not an
                    // address. Negative values that do convert, such as "-1", are rejected by the
                    // range check below.
                    i = Convert.ToInt16(sIP[n]);
                }
                catch
                {
                    return false;
                }

                if (i < 0 || i > 255)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Synchronously resolves the name and returns the first address in the list, which may be
        /// IPv4 or IPv6, or "" when nothing resolves or resolution throws.
        /// </summary>
        public static string GetIPByHostName(string sHostName)
        {
            try
            {
                IPHostEntry hostEntry = Dns.GetHostEntry(sHostName);
                if (hostEntry.AddressList.Length > 0)
                    return hostEntry.AddressList[0].ToString();
                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Clamps the length to the string, so StrLeft("abc", 5) returns "abc"; a negative length
        /// still throws.
        /// </summary>
        public static string StrLeft(string sString, int iLength)
        {
            // Returns iLength chars from left side of sString
            if (iLength > sString.Length)
                iLength = sString.Length;
            return sString.Substring(0, iLength);
        }

        /// <summary>
        /// Clamps the length so the slice ends at the string's end. A start equal to the length
        /// yields "" through Substring, and a start past the end also returns "". StrMid("abcdef",
        /// 4, 10) returns "ef".
        /// </summary>
        public static string StrMid(string sString, int iStart, int iLength)
        {
            // Returns from sString iLength chars from iStart position
            if (iStart > sString.Length)
                return "";

            if (iStart + iLength > sString.Length)
                iLength = sString.Length - iStart;

            return sString.Substring(iStart, iLength);
        }

        /// <summary>
        /// Passing the full length as the count relies on the clamping above to return everything
        /// from iStart to the end.
        /// </summary>
        public static string StrMid(string sString, int iStart)
        {
            return StrMid(sString, iStart, sString.Length);
        }

        /// <summary>
        /// Clamps the length, so StrRight("ab", 3) returns "ab" and StrRight("", 1) returns "",
        /// which AddPathSlash relies on.
        /// </summary>
        public static string StrRight(string sString, int iLength)
        {
            // Returns iLength chars from right side of sString
            if (iLength > sString.Length)
                iLength = sString.Length;
            return sString.Substring(sString.Length - iLength);
        }

        /// <summary>
        /// Replaces every occurrence of each character in sFromChars with chToChar, one pass per
        /// character. For example, ("a-b_c", "-_", ' ') gives "a b c".
        /// </summary>
        public static string MultiCharReplace(string sString, string sFromChars, char chToChar)
        {
            for (int i = 0; i < sFromChars.Length; i++)
            {
                sString = sString.Replace(sFromChars[i], chToChar);
            }
            return sString;
        }

        /// <summary>
        /// Returns true for an empty string, because no character fails the check.
        /// </summary>
        public static bool IsHexString(string sValue)
        {
            for (int n = 0; n < sValue.Length; n++)
            {
                if (HEX_DIGITS.IndexOf(sValue[n]) == -1)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Decodes quoted-printable text. Each "=XY" becomes the byte 0xXY, the bytes are decoded
        /// with the named charset, and the default encoding is used when the charset is unknown.
        /// For example, "caf=E9" with iso-8859-1 gives the bytes 63 61 66 E9, which decode to café.
        /// An '=' not followed by two hex digits, or too close to the end, is kept as a literal
        /// '='.
        /// </summary>
        public static string DecodeQP(string sEncodedText, string sCharset)
        {
            // Some dirty encoded mails are broken and remove \r\n with softbreak (=\r\n)
            // Remove these to get a valid decode
            sEncodedText = sEncodedText.Replace("=\r\n", "");

            Encoding encoding;
            try
            {
                encoding = Encoding.GetEncoding(sCharset);
            }
            catch
            {
                encoding = Encoding.Default;
            }

            // Turning the text into ASCII bytes replaces any non-ASCII character with '?'. The
            // output buffer can be as long as the input because decoding never produces more bytes
            // than it reads.
            byte[] bInput = Encoding.ASCII.GetBytes(sEncodedText);
            byte[] bOutput = new byte[bInput.Length];

            int iHexIndex = 0;
            // An '=' at index i needs i+1 and i+2 to exist, which holds only while i is less than
            // Length-2; later '=' signs are copied unchanged.
            int iBounds = bInput.Length - 2;
            string sHex;

            for (int i = 0; i < bInput.Length; i++)
            {
                if (bInput[i] == (byte)'=')
                {
                    if (i < iBounds)
                    {
                        sHex = encoding.GetString(bInput, i + 1, 2);
                        try
                        {
                            bOutput[iHexIndex] = Convert.ToByte(sHex, 16);
                            // Skips the two hex digits already consumed; the loop's own increment
                            // moves past the '='.
                            i += 2;
                        }
                        catch
                        {
                            bOutput[iHexIndex] = bInput[i];
                        }
                    }
                    else
                    {
                        bOutput[iHexIndex] = bInput[i];
                    }
                }
                else
                {
                    bOutput[iHexIndex] = bInput[i];
                }
                iHexIndex++;
            }
            return encoding.GetString(bOutput, 0, iHexIndex);
        }

        /// <summary>
        /// Decodes Base64 into text with the named charset, falling back to code page 1252 when the
        /// charset is unknown. Any failure, such as invalid Base64, returns the input unchanged, so
        /// the caller cannot tell decoded text from undecoded text.
        /// </summary>
        public static string DecodeBase64(string sData, string sCharset)
        {
            try
            {
                Encoding encoding;
                try
                {
                    encoding = Encoding.GetEncoding(sCharset);
                }
                catch
                {
                    encoding = Encoding.GetEncoding(1252);
                }

                Decoder uniDecoder = encoding.GetDecoder();

                byte[] bIn = Convert.FromBase64String(sData);
                int charCount = uniDecoder.GetCharCount(bIn, 0, bIn.Length);
                char[] decodeChar = new char[charCount];
                uniDecoder.GetChars(bIn, 0, bIn.Length, decodeChar, 0);
                return new String(decodeChar);
            }
            catch
            {
                return sData;
            }
        }

        /// <summary>
        /// Re-reads a string that was decoded with the system default code page: it turns the
        /// string back into default-encoding bytes and decodes those bytes with the named charset,
        /// or the default when the charset is unknown. If the charsets are the same, the text comes
        /// back as it was. Any failure returns the input.
        /// </summary>
        public static string ChangeCharset(string sData, string sCharset)
        {
            try
            {
                Encoding encoding;
                try
                {
                    encoding = Encoding.GetEncoding(sCharset);
                }
                catch
                {
                    encoding = Encoding.Default;
                }

                byte[] buf = Encoding.Default.GetBytes(sData);
                return encoding.GetString(buf);
            }
            catch
            {
                return sData.ToString();
            }
        }

        /// <summary>
        /// Parses an RFC 2822 style date and shifts it by its zone, returning dtDefault on any
        /// parse failure. For "Tue, 15 Nov 1994 08:12:31 +0200", the weekday is dropped, the text
        /// splits at its last space into "15 Nov 1994 08:12:31" and "+0200", and two hours are
        /// subtracted, giving 06:12:31. The date part is parsed by Convert.ToDateTime with the
        /// current culture's rules.
        /// </summary>
        public static DateTime Rfc2822DateToDateTimeUtc(string sDateString, DateTime dtDefault)
        {
            DateTime dtRetDate;

            string dateString = sDateString.Trim();
            try
            {
                // Remove weekday
                if (StrMid(dateString, 3, 1) == ",")
                {
                    dateString = StrMid(dateString, 4).TrimStart();
                }

                // The zone is everything after the last space, so a date without a trailing zone
                // makes its time field the zone, and that field matches no case below.
                int pos = dateString.LastIndexOf(" ");
                if (pos < 1)
                    return dtDefault;

                string datePart = StrLeft(dateString, pos).TrimEnd();
                string zonePart = StrMid(dateString, pos + 1).TrimStart();

                dtRetDate = Convert.ToDateTime(datePart);

                // The pattern is not anchored, so any text containing a sign followed by four
                // digits takes this branch. The hours and minutes are still read from fixed
                // positions 1 to 4.
                if (Regex.IsMatch(zonePart, @"[+\-][\d]{4}"))
                {
                    try
                    {
                        // Hours above 13 are rejected. If hour or minute conversion throws, the
                        // empty catch below leaves the date unshifted rather than returning
                        // dtDefault.
                        int hour = Convert.ToInt16(zonePart.Substring(1, 2));
                        if (hour > 13)
                            return dtDefault;
                        int min = Convert.ToInt16(zonePart.Substring(3, 2));
                        if (min > 59)
                            return dtDefault;
                        if (zonePart.Substring(0, 1) == "+")
                        {
                            dtRetDate = dtRetDate.AddHours(-hour);
                            dtRetDate = dtRetDate.AddMinutes(-min);
                        }
                        else if (zonePart.Substring(0, 1) == "-")
                        {
                            dtRetDate = dtRetDate.AddHours(hour);
                            dtRetDate = dtRetDate.AddMinutes(min);
                        }
                        else
                        {
                            return dtDefault;
                        }
                    }
                    catch { }
                }
                else
                {
                    //military time zone
                    switch (zonePart.ToUpper())
                    {
                        #region military time zone
                        case "A": dtRetDate = dtRetDate.AddHours(1); break;
                        case "B": dtRetDate = dtRetDate.AddHours(2); break;
                        case "C": dtRetDate = dtRetDate.AddHours(3); break;
                        case "D": dtRetDate = dtRetDate.AddHours(4); break;
                        case "E": dtRetDate = dtRetDate.AddHours(5); break;
                        case "F": dtRetDate = dtRetDate.AddHours(6); break;
                        case "G": dtRetDate = dtRetDate.AddHours(7); break;
                        case "H": dtRetDate = dtRetDate.AddHours(8); break;
                        case "I": dtRetDate = dtRetDate.AddHours(9); break;
                        case "K": dtRetDate = dtRetDate.AddHours(10); break;
                        case "L": dtRetDate = dtRetDate.AddHours(11); break;
                        case "M": dtRetDate = dtRetDate.AddHours(12); break;
                        case "N": dtRetDate = dtRetDate.AddHours(-1); break;
                        case "O": dtRetDate = dtRetDate.AddHours(-2); break;
                        case "P": dtRetDate = dtRetDate.AddHours(-3); break;
                        case "Q": dtRetDate = dtRetDate.AddHours(-4); break;
                        case "R": dtRetDate = dtRetDate.AddHours(-5); break;
                        case "S": dtRetDate = dtRetDate.AddHours(-6); break;
                        case "T": dtRetDate = dtRetDate.AddHours(-7); break;
                        case "U": dtRetDate = dtRetDate.AddHours(-8); break;
                        case "V": dtRetDate = dtRetDate.AddHours(-9); break;
                        case "W": dtRetDate = dtRetDate.AddHours(-10); break;
                        case "X": dtRetDate = dtRetDate.AddHours(-11); break;
                        case "Y": dtRetDate = dtRetDate.AddHours(-12); break;
                        case "Z": break;
                        case "UT": break;
                        case "GMT": break;
                        case "UTC": break;
                        case "BST": dtRetDate = dtRetDate.AddHours(-1); break;
                        case "CET": dtRetDate = dtRetDate.AddHours(-1); break;
                        case "MET": dtRetDate = dtRetDate.AddHours(-1); break;
                        case "MEZ": dtRetDate = dtRetDate.AddHours(-1); break;
                        case "MEWT": dtRetDate = dtRetDate.AddHours(-1); break;
                        case "SWT": dtRetDate = dtRetDate.AddHours(-1); break;
                        case "FWT": dtRetDate = dtRetDate.AddHours(-1); break;
                        case "CEST": dtRetDate = dtRetDate.AddHours(-2); break;
                        case "EET": dtRetDate = dtRetDate.AddHours(-2); break;
                        case "MESZ": dtRetDate = dtRetDate.AddHours(-2); break;
                        case "MEST": dtRetDate = dtRetDate.AddHours(-2); break;
                        case "USZL": dtRetDate = dtRetDate.AddHours(-2); break;
                        case "FST": dtRetDate = dtRetDate.AddHours(-2); break;
                        case "BA.T": dtRetDate = dtRetDate.AddHours(-3); break;
                        case "BT": dtRetDate = dtRetDate.AddHours(-3); break;
                        case "USZ2": dtRetDate = dtRetDate.AddHours(-3); break;
                        case "IT": dtRetDate = dtRetDate.AddHours(-3).AddMinutes(-30); break;
                        case "USZ3": dtRetDate = dtRetDate.AddHours(-4); break;
                        case "USZ4": dtRetDate = dtRetDate.AddHours(-5); break;
                        case "IST": dtRetDate = dtRetDate.AddHours(-5).AddMinutes(-30); break;
                        case "USZ5": dtRetDate = dtRetDate.AddHours(-6); break;
                        case "NST": dtRetDate = dtRetDate.AddHours(-6).AddMinutes(-30); break;
                        case "SST": dtRetDate = dtRetDate.AddHours(-7); break;
                        case "WAST": dtRetDate = dtRetDate.AddHours(-7); break;
                        case "JT": dtRetDate = dtRetDate.AddHours(-7).AddMinutes(-30); break;
                        case "CCT": dtRetDate = dtRetDate.AddHours(-8); break;
                        case "HST": dtRetDate = dtRetDate.AddHours(-8); break;
                        case "USZ7": dtRetDate = dtRetDate.AddHours(-8); break;
                        case "WST": dtRetDate = dtRetDate.AddHours(-8); break;
                        case "WADT": dtRetDate = dtRetDate.AddHours(-8); break;
                        case "WEST": dtRetDate = dtRetDate.AddHours(-8); break;
                        case "KST": dtRetDate = dtRetDate.AddHours(-9); break;
                        case "USZ8": dtRetDate = dtRetDate.AddHours(-9); break;
                        case "JST": dtRetDate = dtRetDate.AddHours(-9); break;
                        case "SAST": dtRetDate = dtRetDate.AddHours(-9).AddMinutes(-30); break;
                        case "AEST": dtRetDate = dtRetDate.AddHours(-10); break;
                        case "GST": dtRetDate = dtRetDate.AddHours(-10); break;
                        case "USZ9": dtRetDate = dtRetDate.AddHours(-10); break;
                        case "JDT": dtRetDate = dtRetDate.AddHours(-10); break;
                        case "EAST": dtRetDate = dtRetDate.AddHours(-10); break;
                        case "CADT": dtRetDate = dtRetDate.AddHours(-10).AddMinutes(-30); break;
                        case "SADT": dtRetDate = dtRetDate.AddHours(-10).AddMinutes(-30); break;
                        case "USZ10": dtRetDate = dtRetDate.AddHours(-11); break;
                        case "AEDT": dtRetDate = dtRetDate.AddHours(-11); break;
                        case "NZT": dtRetDate = dtRetDate.AddHours(-12); break;
                        case "NZST": dtRetDate = dtRetDate.AddHours(-12); break;
                        case "IDLE": dtRetDate = dtRetDate.AddHours(-12); break;
                        case "NZDT": dtRetDate = dtRetDate.AddHours(-13); break;
                        case "WAT": dtRetDate = dtRetDate.AddHours(1); break;
                        case "AT": dtRetDate = dtRetDate.AddHours(2); break;
                        case "ADT": dtRetDate = dtRetDate.AddHours(3); break;
                        case "BZT2": dtRetDate = dtRetDate.AddHours(3); break;
                        case "AST": dtRetDate = dtRetDate.AddHours(4); break;
                        case "EDT": dtRetDate = dtRetDate.AddHours(4); break;
                        case "EWT": dtRetDate = dtRetDate.AddHours(4); break;
                        case "EST": dtRetDate = dtRetDate.AddHours(5); break;
                        case "CDT": dtRetDate = dtRetDate.AddHours(5); break;
                        case "CWT": dtRetDate = dtRetDate.AddHours(5); break;
                        case "CST": dtRetDate = dtRetDate.AddHours(6); break;
                        case "MDT": dtRetDate = dtRetDate.AddHours(6); break;
                        case "MWT": dtRetDate = dtRetDate.AddHours(6); break;
                        case "MST": dtRetDate = dtRetDate.AddHours(7); break;
                        case "PWT": dtRetDate = dtRetDate.AddHours(7); break;
                        case "PDT": dtRetDate = dtRetDate.AddHours(7); break;
                        case "AHDT": dtRetDate = dtRetDate.AddHours(8); break;
                        case "PST": dtRetDate = dtRetDate.AddHours(8); break;
                        case "YST": dtRetDate = dtRetDate.AddHours(9); break;
                        case "AKST": dtRetDate = dtRetDate.AddHours(9); break;
                        case "HDT": dtRetDate = dtRetDate.AddHours(9); break;
                        case "AHST": dtRetDate = dtRetDate.AddHours(10); break;
                        case "BDT": dtRetDate = dtRetDate.AddHours(10); break;
                        case "CAT": dtRetDate = dtRetDate.AddHours(10); break;
                        case "BE.T": dtRetDate = dtRetDate.AddHours(11); break;
                        case "NT": dtRetDate = dtRetDate.AddHours(11); break;
                        case "IDL": dtRetDate = dtRetDate.AddHours(12); break;
                        case "IDLW": dtRetDate = dtRetDate.AddHours(12); break;

                        #endregion
                    }
                }
            }
            catch
            {
                return dtDefault;
            }
            return dtRetDate;
        }

        /// <summary>
        /// Appends the platform directory separator unless the path already ends with one. An empty
        /// path becomes just the separator.
        /// </summary>
        public static string AddPathSlash(string sPath)
        {
            if (StrRight(sPath, 1) != Path.DirectorySeparatorChar.ToString())
                return (sPath + Path.DirectorySeparatorChar);
            else
                return sPath;
        }

        /// <summary>
        /// CreateDirectory also creates missing parent directories and succeeds when the directory
        /// already exists, so false means the path could not be created or was not valid.
        /// </summary>
        public static bool EnsurePathExists(string sPath)
        {
            try
            {
                Directory.CreateDirectory(sPath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Normalizes text for spam-word matching. It lowercases the text, rebuilds letters drawn
        /// with slashes and parentheses, drops the characters in STC_DelChars, maps look-alike
        /// characters through the two STC tables, and collapses runs of the same output character.
        /// With bNoAddSpace false, the result is wrapped in single spaces, so "F-R-E-E" becomes "
        /// fre ". Null or empty input gives "" with no padding.
        /// </summary>
        public static string SpamTextConvert(string sText, bool bNoAddSpace)
        {
            if (sText == null)
                return "";
            if (sText.Length == 0)
                return "";

            try
            {
                int ix;
                char lastChar = '\0';

                sText = sText.ToLower();

                // special char replacements
                sText = sText.Replace("\\/\\/", "w"); // w
                sText = sText.Replace("/\\/\\", "m"); // m
                sText = sText.Replace("\\/", "v");  // v
                sText = sText.Replace("()", "o"); // o

                StringBuilder sb = new StringBuilder(sText.Length);
                if (!bNoAddSpace)
                    sb.Append(' ');

                for (int i = 0; i < sText.Length; i++)
                {

                    if (STC_DelChars.IndexOf(sText[i]) > -1)
                    {
                        // delete special chars
                    }
                    else
                    {
                        // convert special chars
                        ix = STC_OldChars.IndexOf(sText[i]);
                        if (ix > -1)
                        {
                            // lastChar tracks the last character appended, not the last one read,
                            // so deleted characters do not break a run. For example, "o.o"
                            // collapses to "o". Mapped characters that land on the same output
                            // also merge.
                            if (STC_NewChars[ix] != lastChar)
                            {
                                sb.Append(STC_NewChars[ix]);
                                lastChar = STC_NewChars[ix];
                            }
                        }
                        else
                        {
                            // just copy all other chars
                            if (sText[i] != lastChar)
                            {
                                //remove all double chars
                                sb.Append(sText[i]);
                                lastChar = sText[i];
                            }
                        }
                    }
                }
                if (!bNoAddSpace)
                    sb.Append(' ');
                return sb.ToString();
            }
            catch
            {
                // On failure, returns the text after lowercasing and the slash replacements,
                // without the per-character pass.
                return sText;
            }
        }

        public static bool IsPrivateIP(string sIP)
        {
            string[] sRanges = new string[] { "10.", "127.", "169.254.", "172.31.", "191.255.", "192.0.0.", "192.168.", "223.255.255." };
            foreach (string sRange in sRanges)
            {
                if (sIP.StartsWith(sRange))
                    return true;
            }
            return Regex.IsMatch(sIP, @"^172\.(1[6-9]|2\d|30)\.");
        }

        public static bool IsIPInRange(string sIP, string sRange)
        {
            try
            {
                // convert reference IP to a long
                long lIP = IPStrToLong(sIP);

                long lStartIP, lEndIP;

                // Splitting into at most three parts makes "a-b-c" yield three parts, so it falls
                // through to the other forms instead of being read as a range.
                string[] Range = sRange.Split(new char[] { '-' }, 3);
                if (Range.Length == 2)
                {
                    lStartIP = IPStrToLong(Range[0].Trim());
                    lEndIP = IPStrToLong(Range[1].Trim());
                }
                else if (sRange.IndexOf('/') > 6)
                {
                    lStartIP = IPRangeFirstIPLong(sRange);
                    lEndIP = IPRangeLastIPLong(sRange);
                }
                else
                {
                    return (lIP == IPStrToLong(sRange.Trim()));
                }

                // compare with lower and upper range
                return (lIP >= lStartIP && lIP <= lEndIP);
            }
            catch
            {
                // IP not in valid format
                return false;
            }
        }

        public static long IPStrToLong(string sIP)
        {
            if (!IsIPAddress(sIP))
                return -1;
            try
            {
                IPAddress objIP = IPAddress.Parse(sIP);
                byte[] bytes = objIP.GetAddressBytes();
                // The shift is done on an int, so octets of 128 and above produce a negative int;
                // the cast to uint restores the unsigned value before it is added to the long.
                long iLongIP = (uint)(bytes[0] << 24);
                iLongIP += (uint)(bytes[1] << 16);
                iLongIP += (uint)(bytes[2] << 8);
                iLongIP += (uint)(bytes[3]);
                return iLongIP;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Splits the value into four octets by taking the top byte, subtracting its shifted value,
        /// and repeating. For example, 3232235786 yields 192, 168, 1 and 10.
        /// </summary>
        public static string IPUIntToStr(uint iIP)
        {
            uint iIP1 = (iIP) >> 24;
            iIP -= (iIP1 << 24);
            uint iIP2 = (iIP) >> 16;
            iIP -= (iIP2 << 16);
            uint iIP3 = (iIP) >> 8;
            iIP -= (iIP3 << 8);
            uint iIP4 = (iIP);

            return iIP1.ToString() + "." + iIP2.ToString() + "." + iIP3.ToString() + "." + iIP4.ToString();
        }

        /// <summary>
        /// Returns the address before the '/', converted by IPStrToLong, or -1 when the text has no
        /// '/' or that address is invalid. The prefix length is not applied.
        /// </summary>
        public static long IPRangeFirstIPLong(string sIPRange)
        {
            // Returns the first IP of a cidr-like IP range as long
            int iPos = sIPRange.IndexOf('/');
            if (iPos == -1)
                return -1;
            else
                return IPStrToLong(Fnc.StrLeft(sIPRange, iPos));
        }

        /// <summary>
        /// Returns the text before the '/' unvalidated and unmasked, or "" when there is no '/'.
        /// </summary>
        public static string IPRangeFirstIPStr(string sIPRange)
        {
            // Returns the first IP of a cidr-like IP range as string
            int iPos = sIPRange.IndexOf('/');
            if (iPos == -1)
                return "";
            else
                return Fnc.StrLeft(sIPRange, iPos);
        }

        public static long IPRangeLastIPLong(string sIPRange)
        {
            // Returns the last IP of a cidr-like IP range as long
            int iPos = sIPRange.IndexOf('/');
            if (iPos == -1)
                return -1;
            else
            {
                long iStartIP = IPStrToLong(Fnc.StrLeft(sIPRange, iPos));
                if (iStartIP < 0)
                    return -1;

                UInt32 iPrefix = 0;
                try
                {
                    iPrefix = Convert.ToUInt32(Fnc.StrMid(sIPRange, iPos + 1));
                }
                catch
                {
                    return -1;
                }

                if (iPrefix > 31)
                    return iStartIP; // no subnet
                else if (iPrefix < 1)
                    return 4294967295;
                else
                    return unchecked((uint)iStartIP + (0xFFFFFFFF >> (int)iPrefix));
            }
        }

        public static string IPRangeLastIPStr(string sIPRange)
        {
            // Returns the last IP of a cidr-like IP range as string
            return IPUIntToStr((uint)IPRangeLastIPLong(sIPRange));
        }

        public static string ExtractEMailAddrs(string sText, bool bUniqueOnly)
        {
            string rx = "\r\n";
            string pattern = @"[a-z\d\.\-_]+@[a-z\d\.\-_]+";
            try
            {
                MatchCollection mc = Regex.Matches(sText, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);

                foreach (Match m in mc)
                {
                    if (bUniqueOnly)
                    {
                        // make sure we don't have the email address already in the list of matches
                        if (rx.IndexOf("<" + m.Value + ">", StringComparison.OrdinalIgnoreCase) == -1)
                            rx = rx + "<" + m.Value + ">";
                    }
                    else
                    {
                        rx = rx + "<" + m.Value + ">";
                    }
                }
            }
            catch
            {
            }
            // A length of 2 means only the initial "\r\n" is present, so no address was found.
            if (rx.Length == 2)
                rx = "";
            return rx;
        }

        public static string ExtractEMailAddrs(string sText)
        {
            return ExtractEMailAddrs(sText, false);
        }

        public static string ExtractWebAddrs(string sText)
        {
            string rx = "\r\n";
            string pattern = @"(https?://|(https?://)?www)[a-z\d\.\-/_%=&\?]+\.[a-z\d\.\-/_%=&\?]+[a-z\d\-/_]";

            try
            {
                MatchCollection mc = Regex.Matches(sText, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                foreach (Match m in mc)
                {
                    rx = rx + m.Value + "\r\n";
                }
            }
            catch
            {
            }

            if (rx.Length == 2)
                rx = "";

            return rx;
        }

        /// <summary>
        /// Resolves a name with a timeout in milliseconds and returns null on timeout, "" when
        /// resolution failed or returned no address, and otherwise the first address. Each call
        /// creates its own HostLookup and passes it as the async state, so the callback and this
        /// method share only that object.
        /// </summary>
        public static string GetIPByHostNameAsync(string sHostName, int iTimeout)
        {
            // each look-up has its own event and result: a late callback of a timed-out look-up touches only its own
            HostLookup Lookup = new HostLookup();
            IAsyncResult a = Dns.BeginGetHostEntry(sHostName, new AsyncCallback(GetHostEntryCallback), Lookup);
            // Waiting on the event returns true only after GetHostEntryCallback has stored the
            // result and signalled; reading HostEntry before that would see an unfinished value.
            if (!Lookup.ManualReset.WaitOne(iTimeout, true))
                return null;

            if (Lookup.HostEntry == null)
                return "";

            if (Lookup.HostEntry.AddressList.Length > 0)
                return Lookup.HostEntry.AddressList[0].ToString();
            return "";
        }

        /// <summary>
        /// Per-lookup state: the callback writes HostEntry, or null on failure, before setting
        /// ManualReset, and the waiting caller reads HostEntry only after the event is set.
        /// </summary>
        private class HostLookup
        {
            public ManualResetEvent ManualReset = new ManualResetEvent(false);
            public IPHostEntry HostEntry;
        }
        /// <summary>
        /// Completes the lookup started in GetIPByHostNameAsync. Failures are stored as a null
        /// entry. The event is set whether the lookup succeeded or failed, so a waiting caller is
        /// released in both cases.
        /// </summary>
        private static void GetHostEntryCallback(IAsyncResult ar)
        {
            HostLookup Lookup = (HostLookup)ar.AsyncState;
            try
            {
                Lookup.HostEntry = Dns.EndGetHostEntry(ar);
            }
            catch
            {
                Lookup.HostEntry = null;
            }
            Lookup.ManualReset.Set();
        }

        public static string GetBlackListResult(string sDomainIP, string sDNServer, int iTimeout)
        {
            // change ip to dns wildcard format
            // e.g. 1.2.3.4 -> 4.3.2.1
            if (IsIPAddress(sDomainIP))
            {
                string[] dotAddr = sDomainIP.Split('.');
                if (dotAddr.Length != 4)
                    return "";
                // revert ip and add dns wildcard server name
                sDomainIP = dotAddr[3] + "." + dotAddr[2] + "." + dotAddr[1] + "." + dotAddr[0];
            }

            // get ip of host from blacklist
            string sResult = GetIPByHostNameAsync(sDomainIP + "." + sDNServer, iTimeout);
            if (sResult == null)
                sResult = "TIMEOUT";
            return sResult;
        }

        /// <summary>
        /// Returns the 1-based iPart-th piece of the string. The split is limited to iPart+1
        /// pieces, so everything after the wanted piece stays in one final element. For example,
        /// ("a;b;c;d", ";", 2) splits into "a", "b" and "c;d" and returns "b". Returns "" when
        /// there are fewer pieces; iPart must be at least 1.
        /// </summary>
        public static string StrPart(string sString, string sDelim, int iPart, StringSplitOptions SplitOption)
        {
            string[] split = sString.Split(new string[] { sDelim }, iPart + 1, SplitOption);
            if (split.Length >= iPart)
                return split[iPart - 1];
            else
                return "";
        }

        /// <summary>
        /// Drops empty pieces by default, so ("a;;b", ";", 2) returns "b", not "".
        /// </summary>
        public static string StrPart(string sString, string sDelim, int iPart)
        {
            return StrPart(sString, sDelim, iPart, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string ExtractDomain(string sHostName)
        {
            string[] HostParts;
            string sTopLevel, sSecondLevel, sThirdLevel;

            // Strip http:// at beginning of hostName
            int iPos = sHostName.IndexOf("://");
            if (iPos > -1)
                sHostName = sHostName.Remove(0, iPos + 3);
            // Removes leading slashes as well, so protocol-relative input such as "//host/path"
            // still reduces to host.
            sHostName = sHostName.TrimStart(new char[] { '/' });

            // Strip /path.html and ?param=... at the end of hostName
            iPos = sHostName.IndexOf('/');
            if (iPos > -1)
                sHostName = StrLeft(sHostName, iPos);
            iPos = sHostName.IndexOf('?');
            if (iPos > -1)
                sHostName = StrLeft(sHostName, iPos);

            // When an ip address is given return it
            if (IsIPAddress(sHostName))
                return sHostName;

            // extract domain
            HostParts = sHostName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            if (HostParts.Length < 3)
                return sHostName;

            sTopLevel = HostParts[HostParts.Length - 1];
            sSecondLevel = HostParts[HostParts.Length - 2] + "." + sTopLevel;
            sThirdLevel = HostParts[HostParts.Length - 3] + "." + sSecondLevel;

            if (SubDomainList == null)
                return sSecondLevel;

            // SubDomainList holds lower-case entries, so the lookup lower-cases the candidate
            // suffix, making the match case-insensitive; the returned domain keeps the input's
            // case.
            if (SubDomainList.IndexOf(sSecondLevel.ToLower()) > -1)
                return sThirdLevel;
            else
                return sSecondLevel;
        }

        public static string ExtractHostName(string sHostName, bool bIncludeProto)
        {
            // extract protocol from URL
            string sProtocol = "";
            int iPos = sHostName.IndexOf("://");
            if (iPos > -1)
            {
                sProtocol = StrLeft(sHostName, iPos);
                sHostName = sHostName.Remove(0, iPos + 3);
            }

            // Strip http:// at beginning of hostName
            sHostName = sHostName.TrimStart(new char[] { '/' });

            // Strip /path.html and ?param=... at the end of hostName
            iPos = sHostName.IndexOf('/');
            if (iPos > -1)
                sHostName = StrLeft(sHostName, iPos);
            iPos = sHostName.IndexOf('?');
            if (iPos > -1)
                sHostName = StrLeft(sHostName, iPos);

            // add protocol
            if (bIncludeProto)
            {
                return sProtocol + "://" + sHostName;
            }
            else
            {
                return sHostName;
            }
        }

        /// <summary>
        /// Counts non-blank text runs between a '&gt;' and the next '&lt;' whose length lies from
        /// iMin to iMax, and stops early once iBreakAt is reached. Out-of-range settings fall back
        /// to 1, 4 and 10. For "&lt;a&gt;ab&lt;/a&gt;&lt;b&gt;xyz&lt;/b&gt;" with the defaults,
        /// "ab" (length 2) and "xyz" (length 3) count, while the empty gap between "&lt;/a&gt;" and
        /// "&lt;b&gt;" does not, giving 2.
        /// </summary>
        public static int GetInBracketsCount(string sHtmlCode, int iMin, int iMax, int iBreakAt)
        {
            int iLinkCount = 0;
            if (iMin < 1 || iMin > 99)
                iMin = 1;
            if (iMax < 1 || iMax > 99)
                iMax = 4;
            if (iBreakAt < 1 || iBreakAt > 999)
                iBreakAt = 10;

            int gt = sHtmlCode.IndexOf('>');
            if (gt < 0)
                return 0;
            int lt = sHtmlCode.IndexOf('<', gt);
            if (lt < 0)
                return 0;

            while (gt > -1 && lt > -1)
            {
                if ((lt - gt - 1) >= iMin && (lt - gt - 1) <= iMax)
                {
                    // text between '>' and '<'
                    if (StrMid(sHtmlCode, gt + 1, lt - gt - 1).Trim().Length > 0)
                        iLinkCount++;
                }

                if (iLinkCount >= iBreakAt)
                    return iLinkCount;

                // Continues from just past the last '<'. When no '>' remains, gt becomes -1 and
                // the loop condition ends the scan even though the following search restarts from
                // the start of the string.
                gt = sHtmlCode.IndexOf('>', lt + 1);
                lt = sHtmlCode.IndexOf('<', gt + 1);
            }
            return iLinkCount;
        }

        /// <summary>
        /// Turns HTML into plain text. Paragraph and line-break tags become line breaks, other tags
        /// are removed, runs of whitespace collapse to one space, the ends are trimmed, and
        /// entities are decoded. For example, "&lt;p&gt;a  &lt;b&gt;b&lt;/b&gt;&lt;/p&gt;" gives
        /// "\r\na b\r\n", because the \x01 markers are not whitespace and survive Trim.
        /// </summary>
        public static string HtmlToText(string sHTML)
        {
            // Line breaks are first turned into the \x01 marker, because real newlines would be
            // collapsed into spaces by the loop below; the marker becomes "\r\n" only after
            // collapsing.
            sHTML = sHTML.Replace("<br />", "\x01");
            sHTML = sHTML.Replace("<BR />", "\x01");
            sHTML = sHTML.Replace("<br>", "\x01");
            sHTML = sHTML.Replace("<BR>", "\x01");
            sHTML = sHTML.Replace("<p>", "\x01");
            sHTML = sHTML.Replace("<P>", "\x01");
            // A paragraph tag with attributes keeps its '<', so the rest of the tag is still
            // skipped as markup after the marker is emitted.
            sHTML = sHTML.Replace("<p ", "\x01<");
            sHTML = sHTML.Replace("<P ", "\x01<");
            sHTML = sHTML.Replace("</p>", "\x01");
            sHTML = sHTML.Replace("</P>", "\x01");

            StringBuilder Sb = new StringBuilder(sHTML.Length);
            bool bTag = false;
            bool bSpace = false;

            for (int i = 0; i < sHTML.Length; i++)
            {
                if (sHTML[i] == '<')
                {
                    // Tag start
                    bTag = true;
                    continue;
                }

                if (sHTML[i] == '>')
                {
                    // Tag end
                    bTag = false;
                    continue;
                }

                if (bTag)
                    continue;

                if (sHTML[i] == '\r')
                    continue;

                if (sHTML[i] == '\n' || sHTML[i] == '\t' || sHTML[i] == ' ')
                {
                    if (bTag)
                        continue;
                    if (!bSpace)
                        Sb.Append(' ');
                    bSpace = true;
                    continue;
                }

                Sb.Append(sHTML[i]);
                bSpace = false;
            }
            string ret = Sb.ToString().Trim();
            ret = ret.Replace("\x01", "\r\n");
            // Entities are decoded last, so text such as "&lt;b&gt;" comes out as "<b>" rather
            // than being removed as a tag.
            ret = HttpUtility.HtmlDecode(ret);
            return ret;
        }

        /// <summary>
        /// Joins the accepted words of the text into one string, each preceded by a space, with a
        /// trailing space added when any word was kept, so the result looks like " w1 w2 ". A word
        /// is kept when its length, after trimming WORD_TRIMCHARS, lies from iMinWordLen to
        /// iMaxWordLen. With bOneLetter, it must also contain an ASCII letter. For "It's -new- 42"
        /// with lengths 2 to 10 and bOneLetter, the result is " It's new ". A minimum of 0 lets
        /// empty words between adjacent delimiters through as extra spaces.
        /// </summary>
        public static string TextToWordString(string sText, bool bOneLetter, int iMaxWords, int iMinWordLen, int iMaxWordLen)
        {
            StringBuilder sbWord = new StringBuilder();
            StringBuilder sb = new StringBuilder();

            // A limit below 1 is replaced by a very large cap, which in practice means no limit.
            if (iMaxWords < 1)
                iMaxWords = 999999;

            int wCount = 0;
            // The added space acts as a final delimiter, so the last word is flushed inside the
            // loop.
            sText += " ";
            for (int i = 0; i < sText.Length; i++)
            {
                if (WORD_DELIMS.IndexOf(sText[i]) > -1)
                {
                    // word complete - store it
                    string sWord = sbWord.ToString().Trim(WORD_TRIMCHARS);
                    if (sWord.Length >= iMinWordLen && sWord.Length <= iMaxWordLen)
                    {
                        if (bOneLetter)
                        {
                            if (TextContainWordLetter(sWord))
                            {
                                sb.Append(" " + sWord);
                                wCount++;
                            }
                        }
                        else
                        {
                            sb.Append(" " + sWord);
                            wCount++;
                        }
                    }
                    if (wCount >= iMaxWords)
                        break;
                    sbWord.Remove(0, sbWord.Length);
                }
                else
                {
                    sbWord.Append(sText[i]);
                }
            }

            if (sb.Length > 0)
                sb.Append(" ");

            return sb.ToString();
        }

        /// <summary>
        /// Appends accepted words, each with sWordPrefix, to the list. The length limits apply to
        /// the word without the prefix. The word cap compares against the list's total count,
        /// including entries present before the call. The result is always true.
        /// </summary>
        public static bool AddTextToWordList(string sText, ref List<string> WordList, 
            bool bOneLetter, int iMaxWords, int iMinWordLen, int iMaxWordLen, string sWordPrefix)
        {
            StringBuilder sbWord = new StringBuilder();

            if (iMaxWords < 1)
                iMaxWords = 999999;

            sText += " ";
            for (int i = 0; i < sText.Length; i++)
            {
                if (WORD_DELIMS.IndexOf(sText[i]) > -1)
                {
                    // word complete - store it
                    string sWord = sbWord.ToString().Trim(WORD_TRIMCHARS);
                    if (sWord.Length >= iMinWordLen && sWord.Length <= iMaxWordLen)
                    {
                        if (bOneLetter)
                        {
                            if (TextContainWordLetter(sWord))
                            {
                                WordList.Add(sWordPrefix + sWord);
                            }
                        }
                        else
                        {
                            WordList.Add(sWordPrefix + sWord);
                        }
                    }
                    // Because the cap counts existing entries, a list already holding iMaxWords
                    // items gets at most one more word, added before the first check stops the
                    // loop.
                    if (WordList.Count >= iMaxWords)
                        return true;
                    sbWord.Remove(0, sbWord.Length);
                }
                else
                {
                    sbWord.Append(sText[i]);
                }
            }

            return true;
        }

        /// <summary>
        /// Clears the list before filling it, so the word cap counts only words from this text.
        /// </summary>
        public static bool TextToWordList(string sText, ref List<string> WordList,
            bool bOneLetter, int iMaxWords, int iMinWordLen, int iMaxWordLen, string sWordPrefix)
        {
            WordList.Clear();
            return AddTextToWordList(sText, ref WordList, bOneLetter, iMaxWords, iMinWordLen, iMaxWordLen, sWordPrefix);
        }

        /// <summary>
        /// Returns true at the first ASCII letter; digits, punctuation and non-ASCII letters do not
        /// count.
        /// </summary>
        public static bool TextContainWordLetter(string sText)
        {
            // check if sText contains any word letter
            for (int i = 0; i < sText.Length; i++)
            {
                if (WORD_LETTERS.IndexOf(sText[i]) > -1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns -1, 0 or 1 for ascending order, with the signs swapped when bDesc is true.
        /// </summary>
        public static int CompareNumber(int iA, int iB, bool bDesc)
        {
            if (iA < iB)
            {
                // In SortItems.a is less than b if it should appear BEFORE b.
                // In other words, if the sort order is alphabetical, "alpha" 
                // is less than "beta".
                if (bDesc)
                    return 1;
                else
                    return -1;
            }
            else if (iA > iB)
            {
                // In SortItems.a is greater than b if it should appear AFTER b.
                // In other words, if the sort order is alphabetical, "beta" 
                // is greater than "alpha".
                if (bDesc)
                    return -1;
                else
                    return 1;
            }
            else
            {
                // In SortItems.a and b are equivalent if neither is less
                // than the other. Note that "less than" and "equivalent to"
                // are not the same thing. For example, if the sort order
                // is case-insensitive, "Alpha" and "alpha" are equivalent,
                // but "Alpha" is not less than "alpha". If we don't have
                // a preference for the order of two objects, we should
                // return 0 to indicate that the two objects are equivalent.
                return 0;
            }
        }


        /// <summary>
        /// Same ordering as the int overload, for 64-bit values.
        /// </summary>
        public static int CompareNumber(long iA, long iB, bool bDesc)
        {
            if (iA < iB)
            {
                // In SortItems.a is less than b if it should appear BEFORE b.
                // In other words, if the sort order is alphabetical, "alpha" 
                // is less than "beta".
                if (bDesc)
                    return 1;
                else
                    return -1;
            }
            else if (iA > iB)
            {
                // In SortItems.a is greater than b if it should appear AFTER b.
                // In other words, if the sort order is alphabetical, "beta" 
                // is greater than "alpha".
                if (bDesc)
                    return -1;
                else
                    return 1;
            }
            else
            {
                // In SortItems.a and b are equivalent if neither is less
                // than the other. Note that "less than" and "equivalent to"
                // are not the same thing. For example, if the sort order
                // is case-insensitive, "Alpha" and "alpha" are equivalent,
                // but "Alpha" is not less than "alpha". If we don't have
                // a preference for the order of two objects, we should
                // return 0 to indicate that the two objects are equivalent.
                return 0;
            }
        }

        /// <summary>
        /// Same ordering for doubles; NaN is neither less nor greater than anything, so it compares
        /// equal to every value and returns 0.
        /// </summary>
        public static int CompareNumber(double iA, double iB, bool bDesc)
        {
            if (iA < iB)
            {
                // In SortItems.a is less than b if it should appear BEFORE b.
                // In other words, if the sort order is alphabetical, "alpha" 
                // is less than "beta".
                if (bDesc)
                    return 1;
                else
                    return -1;
            }
            else if (iA > iB)
            {
                // In SortItems.a is greater than b if it should appear AFTER b.
                // In other words, if the sort order is alphabetical, "beta" 
                // is greater than "alpha".
                if (bDesc)
                    return -1;
                else
                    return 1;
            }
            else
            {
                // In SortItems.a and b are equivalent if neither is less
                // than the other. Note that "less than" and "equivalent to"
                // are not the same thing. For example, if the sort order
                // is case-insensitive, "Alpha" and "alpha" are equivalent,
                // but "Alpha" is not less than "alpha". If we don't have
                // a preference for the order of two objects, we should
                // return 0 to indicate that the two objects are equivalent.
                return 0;
            }
        }

        /// <summary>
        /// Returns iDefault for blank text or text that does not convert to a 32-bit integer. For
        /// example, " 42 " gives 42, while "4.2" or a value beyond Int32 gives the default.
        /// </summary>
        public static int StrToIntDef(string sValue, int iDefault)
        {
            Int32 iRet = iDefault;
            sValue = sValue.Trim();
            if (sValue.Length == 0)
                return iRet;

            try
            {
                iRet = Convert.ToInt32(sValue);
            }
            catch
            {
                iRet = iDefault;
            }
            return iRet;
        }

        /// <summary>
        /// Same as StrToIntDef but converts to a 64-bit value, so "5000000000" parses instead of
        /// falling back to iDefault.
        /// </summary>
        public static long StrToLongDef(string sValue, long iDefault)
        {
            Int64 iRet = iDefault;
            sValue = sValue.Trim();
            if (sValue.Length == 0)
                return iRet;

            try
            {
                iRet = Convert.ToInt64(sValue);
            }
            catch
            {
                iRet = iDefault;
            }
            return iRet;
        }

        /// <summary>
        /// Returns the name part of the path, or "" when FileInfo rejects the path; the file does
        /// not need to exist.
        /// </summary>
        public static string GetFileName(string sFile)
        {
            try
            {
                FileInfo fi = new FileInfo(sFile);
                return fi.Name;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the directory part with a trailing separator. A path with no directory part, or
        /// one FileInfo rejects, gives "".
        /// </summary>
        public static string GetFilePath(string sFile)
        {
            try
            {
                FileInfo fi = new FileInfo(sFile);
                return AddPathSlash(fi.DirectoryName);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Builds sPath + sPrefix + n + sExt with the smallest n from 1 upward whose file does not
        /// exist. If mail-1.eml exists but mail-2.eml does not, it returns the path to mail-2.eml.
        /// The file is not created here, and the result is "" when the directory does not exist.
        /// </summary>
        public static string GetUniqueFileName(string sPath, string sPrefix, string sExt)
        {
            // returns file with name-i.ext in path so that it doesn't exists
            sPath = AddPathSlash(sPath);
            if (!Directory.Exists(sPath))
                return "";
            Int32 n = 1;
            string sRet = sPrefix + n.ToString() + sExt;
            while (File.Exists(sPath + sRet))
            {
                n++;
                sRet = sPrefix + n.ToString() + sExt;
            }
            return sPath + sRet;
        }

        /// <summary>
        /// Returns the first *.lic file in the top directory in the order the listing gives, or ""
        /// when there is none. Errors from listing the directory, such as a missing directory, are
        /// not caught here.
        /// </summary>
        public static string GetFirstLicenseFile(string sDirectory)
        {
            string[] sFiles = GetFiles(sDirectory, "*.lic", SearchOption.TopDirectoryOnly);
            if (sFiles.Length > 0)
                return sFiles[0];
            else
                return "";
        }

        /// <summary>
        /// Turns each pair of hex digits into a byte and decodes the bytes with the default code
        /// page. Text of fewer than two characters or of odd length gives "". A non-hex pair throws
        /// from the byte conversion.
        /// </summary>
        public static string HexStrToStr(string sHexString)
        {
            int iLen = sHexString.Length;
            if (iLen < 2)
                return "";

            if (iLen % 2 != 0)
                return "";

            byte[] bTemp = new byte[iLen / 2];
            for (int i = 0; i < iLen; i += 2)
            {
                bTemp[i / 2] = Convert.ToByte(sHexString.Substring(i, 2), 16);
            }
            return Encoding.Default.GetString(bTemp);
        }

        /// <summary>
        /// Encodes the text with the default code page and writes two uppercase hex digits per
        /// byte. The "0" prefix followed by taking the rightmost two characters pads small values,
        /// so byte 10 becomes "0A" and 'A' (0x41) becomes "41".
        /// </summary>
        public static string StrToHexStr(string sString)
        {
            byte[] bTemp = Encoding.Default.GetBytes(sString);
            int iLen = bTemp.Length;
            StringBuilder Sb = new StringBuilder(iLen * 2);
            for (int i = 0; i < iLen; i++)
            {
                Sb.Append(StrRight("0" + Convert.ToByte(bTemp[i]).ToString("X"), 2));
            }
            return Sb.ToString();
        }

        /// <summary>
        /// Returns the SHA-1 digest as 40 uppercase hex digits. The bytes come from the default
        /// code page rather than code page 1252 as in MD5String, so for non-ASCII text the two
        /// hashes are computed over different bytes on systems where the two code pages differ.
        /// </summary>
        public static string SHA1String(string sData)
        {
            byte[] buf = Encoding.Default.GetBytes(sData);
            SHA1 sha1md5 = new SHA1CryptoServiceProvider();
            byte[] md5Result = sha1md5.ComputeHash(buf);
            return BitConverter.ToString(md5Result).Replace("-", "").ToUpper();
        }

        /// <summary>
        /// Reports whether an argument written as -name, --name or /name equals sOption. Arguments
        /// without one of these prefixes are ignored. For example, "--Verbose" matches "verbose"
        /// when the comparison is not case-sensitive.
        /// </summary>
        public static bool OptionExists(string[] args, string sOption, bool bCaseSensitive)
        {
            foreach (string arg in args)
            {
                if (arg.Length < 1)
                    continue;

                string cmp;
                if (arg[0] == '-')
                {
                    // A lone "-" becomes an empty name, and the extra check strips a second dash
                    // only when one is present.
                    cmp = arg.Substring(1);
                    if (arg.Length > 1)
                    {
                        if (arg[1] == '-')
                            cmp = arg.Substring(2);
                    }
                }
                else if (arg[0] == '/')
                {
                    cmp = arg.Substring(1);
                }
                else
                {
                    continue;
                }

                if (bCaseSensitive)
                {
                    if (cmp == sOption)
                        return true;
                }
                else
                {
                    if (cmp.ToLower() == sOption.ToLower())
                        return true;
                }
            }
            return false;
        }

        public static bool OptionExists(string[] args, string sOption)
        {
            return OptionExists(args, sOption, false);
        }

        /// <summary>
        /// Lists files with the system mask search, then keeps only names the whole mask matches,
        /// case-insensitively, from start to end. "*.lic" becomes ^.*\.lic$, so names the system
        /// search lets through with a longer extension are dropped. Each '?' becomes .?, matching
        /// zero or one character. A missing directory throws from the listing.
        /// </summary>
        public static string[] GetFiles(string sPath, string sFileMask, SearchOption soSearchOption)
        {
            // Handle DOS like filter ? and * with RegEx
            string[] files = new string[0];
            files = Directory.GetFiles(sPath, sFileMask, soSearchOption);
            if (files.Length == 0)
                return files;

            sFileMask = sFileMask.Replace(".", @"\.");
            sFileMask = sFileMask.Replace("*", ".*");
            sFileMask = sFileMask.Replace("?", ".?");
            sFileMask = "^" + sFileMask + "$";

            Regex regExFilter = new Regex(sFileMask, System.Text.RegularExpressions.RegexOptions.Compiled
                | System.Text.RegularExpressions.RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
            ArrayList alResult = new ArrayList();
            foreach (string file in files)
                if (regExFilter.IsMatch(GetFileName(file)))
                    alResult.Add(file);

            return (string[])alResult.ToArray(typeof(string));
        }
    }
}
