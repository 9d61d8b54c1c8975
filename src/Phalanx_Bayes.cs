/*
 * Turns a parsed message into a list of hashed, counted tokens, then uses that list to score the
 * message against the shared Bayes database, to train or untrain that database, and to keep undo
 * data. The constructor reads the parser twice: first into a tab-separated summary line for the
 * undo log, then into BayesWordList as tokens. SaveUndoInformation writes each token's count and
 * hash to a unique .buw file and appends a line naming it to Bayes.udb. LoadUndoWords later
 * refills the list from such a file, so RemoveWordsFromDB can subtract exactly what AddWordsToDB
 * added. Database and undo-log writes run under HlpMain's lock objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace Phalanx {
  internal class CBayesCheck {
    /// <summary>
    /// AddWordsToDB and RemoveWordsFromDB test only the sign of the mark, so any positive value
    /// trains as spam and any negative as ham; SaveUndoInformation writes S or H only for exactly
    /// these two values and N for anything else.
    /// </summary>
    public const int SPAMMARK_SPAM = 1;
    public const int SPAMMARK_HAM = -1;
    private MsgParser privParser = null;
    private string privRawMessage = "";
    /// <summary>
    /// Tab-separated tail of the Bayes.udb line, starting with a tab: sender, recipient, subject,
    /// current UTC ticks and message date ticks.
    /// </summary>
    private string privUndoOvrLine = "";
    /// <summary>
    /// Shared across instances; -1 means not yet counted, and the BayesUndoCount getter then fills
    /// it from the number of .buw files on disk.
    /// </summary>
    private static int privBayesUndoCount = -1;
    /// <summary>
    /// Word holds the prefixed token (empty after LoadUndoWords), Hash its CRC32, Count its
    /// occurrences in the message, Calc the database spam probability and DFM the distance of Calc
    /// from 0.5.
    /// </summary>
    public class CWordRecord {
      public string Word = "";
      public uint Hash = 0;
      public uint Count = 0;
      public double DFM = 0;
      public double Calc = 0;
    }
    private List<CWordRecord> BayesWordList = new List<CWordRecord>();
    private int privUndoDBCount = 0;
    public int UndoDBCount { get { return privUndoDBCount; } }

    /// <summary>
    /// With a null parser the list stays empty, and the object is only useful after LoadUndoWords
    /// fills it.
    /// </summary>
    public CBayesCheck(MsgParser MP) {
      privParser = MP;
      if (privParser != null) {
        CollectUndoInformation();
        GenerateBayesWordList();
      }
    }

    /// <summary>
    /// Every field is lowercased, so tokens match case-insensitively, and header tokens get a
    /// prefix so "n:smith" hashes apart from a body word "smith". Name, host and organization
    /// tokens must contain a letter, host tokens may be two characters long, and attachment-name
    /// and body tokens are capped at 50 characters.
    /// </summary>
    private bool GenerateBayesWordList() {
      BayesWordList.Clear();
      AddTextToBayesWordList(privParser.GetDataStr("FromName").ToLower(), true, 3, 75, "N:");
      AddTextToBayesWordList(privParser.GetDataStr("ToName").ToLower(), true, 3, 75, "N:");
      AddTextToBayesWordList(privParser.GetDataStr("RcvSenderHost").ToLower(), true, 2, 75, "H:");
      AddTextToBayesWordList(privParser.GetDataStr("Organization").ToLower(), true, 3, 75, "O:");
      AddTextToBayesWordList(privParser.GetDataStr("ContentName").ToLower(), false, 3, 50, "C:");
      AddTextToBayesWordList(privParser.GetDataStr("PartName").ToLower(), false, 3, 50, "C:");
      AddTextToBayesWordList(privParser.GetDataStr("PartFileName").ToLower(), false, 3, 50, "C:");
      AddTextToBayesWordList(privParser.GetDataStr("Subject").ToLower(), false, 3, 75, "");
      AddTextToBayesWordList(privParser.GetDataStr("Bayes_AllTextParts").ToLower(), false, 3, 50, "");
      return true;
    }

    /// <summary>
    /// A missing Date: header leaves the current UTC time, and a parsed date in the future is
    /// clamped back to now.
    /// </summary>
    private bool CollectUndoInformation() {
      privRawMessage = privParser.GetDataStr("RawMessage");
      DateTime DT = DateTime.UtcNow;
      string sMsgDateTime = privParser.GetDataStr("Date:").Trim();
      if (sMsgDateTime.Length > 0) DT = Fnc.Rfc2822DateToDateTimeUtc(sMsgDateTime, DateTime.UtcNow);
      if (DT > DateTime.UtcNow) DT = DateTime.UtcNow;
      // Tries the display name from FromName first, then FromAddr, then the raw From header; the
      // Trim below strips surrounding quotes, brackets and parentheses from whichever was found.
      string sFrom = Fnc.StrPart(privParser.GetDataStr("FromName"), "\"", 1);
      if (sFrom == "") {
        sFrom = Fnc.StrPart(privParser.GetDataStr("FromAddr"), "><", 1);
        if (sFrom == "") sFrom = privParser.GetDataStr("From"); else sFrom = Fnc.StrMid(sFrom, 1);
      }
      sFrom = sFrom.Trim(new char[] { ' ', '\"', '(', '<', '>', ')' });
      string sTo = Fnc.StrPart(privParser.GetDataStr("ToName"), "\"", 1);
      if (sTo == "") {
        sTo = Fnc.StrPart(privParser.GetDataStr("ToAddr"), "><", 1);
        if (sTo == "") sTo = privParser.GetDataStr("To"); else sTo = Fnc.StrMid(sTo, 1);
      }
      sTo = sTo.Trim(new char[] { ' ', '\"', '(', '<', '>', ')' });
      // Tabs inside sender, recipient and subject become spaces because BayesUndoCleanMessageStore
      // finds the file name by tab-separated column position.
      privUndoOvrLine = "\t" + sFrom.Replace('\t', ' ') + "\t" + sTo.Replace('\t', ' ') + "\t" + privParser.GetDataStr("Subject").Replace('\t', ' ') + "\t" + DateTime.UtcNow.Ticks + "\t" + DT.Ticks;
      return true;
    }

    /// <summary>
    /// The words file is written first, and the log line is appended only if that succeeded, so
    /// each new line names a file that existed when it was written. The line holds mark, score and
    /// file name, followed by the summary from CollectUndoInformation. If the append fails, false
    /// is returned and the .buw file stays on disk until cleanup finds it unreferenced.
    /// </summary>
    public bool SaveUndoInformation(int iSpamHam, string sBayesScore) {
      string sMark = "";
      if (iSpamHam == SPAMMARK_SPAM) sMark = "S"; else if (iSpamHam == SPAMMARK_HAM) sMark = "H"; else sMark = "N";
      string sFileName = SaveUndoWords();
      if (sFileName == "") return false;
      System.Threading.Monitor.Enter(HlpMain.LockBayesUndoDB);
      try {
        System.IO.StreamWriter sw = null;
        try {
          sw = new System.IO.StreamWriter(HlpMain.Config.BayesPath + "Bayes.udb", true, Encoding.UTF8);
          sw.WriteLine(sMark + "\t" + sBayesScore + "\t" + sFileName + privUndoOvrLine);
          sw.Close();
        } catch {
          try { if (sw != null) sw.Close(); } catch { }
          return false;
        }
        BayesUndoCount++;
      } finally {
        System.Threading.Monitor.Exit(HlpMain.LockBayesUndoDB);
      }
      return true;
    }

    /// <summary>
    /// Format: one pair of little-endian uint32 values per token, Count then Hash, with no header
    /// and no word text. The name starts with a yyMMddHHmmss timestamp, which cleanup sorts on.
    /// Only the bare file name is returned, because that is what Bayes.udb stores and cleanup
    /// compares; "" signals failure.
    /// </summary>
    private string SaveUndoWords() {
      string sFileName = Fnc.GetUniqueFileName(HlpMain.Config.BayesUndoPath, DateTime.Now.ToString("yyMMddHHmmss") + "_", ".buw");
      if (sFileName == "") return "";
      System.IO.FileStream fsWordsFile = null;
      System.IO.BinaryWriter bw = null;
      try {
        fsWordsFile = new System.IO.FileStream(sFileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write, System.IO.FileShare.None);
        bw = new System.IO.BinaryWriter(fsWordsFile);
        foreach (CWordRecord WR in BayesWordList) {
          bw.Write(WR.Count);
          bw.Write(WR.Hash);
        }
        return Fnc.GetFileName(sFileName);
      } catch {
        return "";
      } finally {
        if (bw != null) bw.Close();
        if (fsWordsFile != null) fsWordsFile.Close();
      }
    }

    /// <summary>
    /// The list is cleared before reading, so the message's own tokens are replaced by the stored
    /// ones, whose Word stays empty. A truncated final pair throws, and false is returned with the
    /// pairs read so far kept in the list.
    /// </summary>
    public bool LoadUndoWords(string sFileName) {
      if (!System.IO.File.Exists(sFileName)) return false;
      System.IO.FileStream fsWordsFile = null;
      System.IO.BinaryReader br = null;
      BayesWordList.Clear();
      try {
        fsWordsFile = new System.IO.FileStream(sFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
        br = new System.IO.BinaryReader(fsWordsFile);
        while (br.BaseStream.Position < br.BaseStream.Length) {
          CWordRecord WR = new CWordRecord();
          WR.Count = br.ReadUInt32();
          WR.Hash = br.ReadUInt32();
          BayesWordList.Add(WR);
        }
        return true;
      } catch {
        return false;
      } finally {
        if (br != null) br.Close();
        if (fsWordsFile != null) fsWordsFile.Close();
      }
    }

    /// <summary>
    /// Matches on the exact prefixed text with a linear search, so a repeated token only raises
    /// Count and keeps one hash.
    /// </summary>
    private void AddWordToWordList(string sWord) {
      int iLen = BayesWordList.Count;
      for (int i = 0; i < iLen; i++) {
        if (BayesWordList[i].Word == sWord) {
          BayesWordList[i].Count++;
          return;
        }
      }
      CWordRecord WR = new CWordRecord();
      WR.Word = sWord;
      WR.Hash = Fnc.CRC32(WR.Word);
      WR.Count = 1;
      BayesWordList.Add(WR);
    }

    /// <summary>
    /// The appended space makes sure the last token is flushed. Each separator character ends a
    /// token, which is trimmed and length-checked before the prefix is added, so the prefix never
    /// counts toward the length. Example with min 3: "hi, john!" gives "hi" (too short, dropped)
    /// and "john" (kept). Runs of separators give empty tokens that fail the minimum length.
    /// </summary>
    public bool AddTextToBayesWordList(string sText, bool bOneLetter, int iMinWordLen, int iMaxWordLen, string sWordPrefix) {
      StringBuilder sbWord = new StringBuilder();
      sText += " ";
      int iLen = sText.Length;
      string sTmp;
      for (int j = 0; j < iLen; j++) {
        if (",;.:_#+*~<>|µ@€^°!\"§$%&¢£¤¥¶·ª©«®¬±¸¹²³º»¼½¾¡¿×…/()=?{[\\]} \0\x1\x2\x3\x4\x5\x6\x7\x8\xB\xC\r\n\t\xA0".IndexOf(sText[j]) > -1) {
          sTmp = sbWord.ToString().Trim(Fnc.WORD_TRIMCHARS);
          if (sTmp.Length >= iMinWordLen && sTmp.Length <= iMaxWordLen) {
            if (bOneLetter) {
              if (Fnc.TextContainWordLetter(sTmp)) {
                AddWordToWordList(sWordPrefix + sTmp);
              }
            } else {
              AddWordToWordList(sWordPrefix + sTmp);
            }
          }
          sbWord.Remove(0, sbWord.Length);
        } else {
          sbWord.Append(sText[j]);
        }
      }
      return true;
    }

    /// <summary>
    /// Record 0 counts trained messages and each token hash gets its Count added. A database
    /// without record 0 and a mark of 0 both return without training. Exceptions are swallowed and
    /// true is always returned. RefreshBayesDBPending is set in the finally block, so it is set
    /// even when nothing changed.
    /// </summary>
    public bool AddWordsToDB(ref CBayesDB DB, int iSpamMark) {
      if (DB.BayesData.Count < 1) return true;
      System.Threading.Monitor.Enter(HlpMain.LockBayesDB);
      try {
        if (iSpamMark > 0) {
          DB.BayesData[0].InSpam++;
        } else if (iSpamMark < 0) {
          DB.BayesData[0].InHam++;
        } else {
          return true;
        }
        bool bIsSpam = iSpamMark > 0;
        foreach (CWordRecord WR in BayesWordList) {
          DB.AddHash(WR.Hash, bIsSpam, WR.Count);
        }
      } catch {

      } finally {
        HlpMain.RefreshBayesDBPending = true;
        System.Threading.Monitor.Exit(HlpMain.LockBayesDB);
      }
      return true;
    }

    /// <summary>
    /// Mirror of AddWordsToDB; it must be given the same mark used for training to cancel it. The
    /// message counter only drops while above zero, and RemoveHash clamps word counts at zero.
    /// </summary>
    public bool RemoveWordsFromDB(ref CBayesDB DB, int iSpamMark) {
      if (DB.BayesData.Count < 1) return true;
      System.Threading.Monitor.Enter(HlpMain.LockBayesDB);
      try {
        if (iSpamMark > 0) {
          if (DB.BayesData[0].InSpam > 0) DB.BayesData[0].InSpam--;
        } else if (iSpamMark < 0) {
          if (DB.BayesData[0].InHam > 0) DB.BayesData[0].InHam--;
        } else {
          return true;
        }
        bool bIsSpam = iSpamMark > 0;
        foreach (CWordRecord WR in BayesWordList) {
          DB.RemoveHash(WR.Hash, bIsSpam, WR.Count);
        }
      } catch {

      } finally {
        HlpMain.RefreshBayesDBPending = true;
        System.Threading.Monitor.Exit(HlpMain.LockBayesDB);
      }
      return true;
    }

    /// <summary>
    /// Count-weighted mean of Calc over words with nonzero DFM, truncated to a percentage. Example:
    /// Calc 0.9 with Count 2 and Calc 0.2 with Count 1 give (1.8 + 0.2) / 3 = 0.667, so 66. A mean
    /// of 0.99 or more becomes 100, and no qualifying word gives 0.
    /// </summary>
    private long CalcSpamScore(List<CWordRecord> WordList) {
      double ac = 0;
      double ad = 0;
      int iLen = WordList.Count;
      for (int i = 0; i < iLen; i++) {
        if (WordList[i].Calc > 0 && WordList[i].DFM > 0) { // Count only real words (CalcSpamPossibility assigns 0.5 for non-match hashes)
          ac += WordList[i].Calc * WordList[i].Count;
          ad += WordList[i].Count;
        }
      }
      if (ac == 0 || ad == 0) {
        return 0;
      } else {
        ac = ac / ad;
        if (ac >= 0.99) ac = 1;
        return (long)System.Math.Truncate(ac * 100);
      }
    }

    /// <summary>
    /// Positive values are too low below the minimum, and zero or negative values are too low above
    /// its negative. DFM is never negative here, so a DFM of 0 is always dropped when the minimum
    /// is positive. Example with minimum 0.1: DFM 0.05 is dropped and 0.3 is kept.
    /// </summary>
    private bool IsLowerMinPriority(double dblValue, double dblMinPriority) {
      if (dblValue > 0) {
        if (dblValue < dblMinPriority) return true;
      } else {
        if (dblValue > -dblMinPriority) return true;
      }
      return false;
    }

    /// <summary>
    /// Scores against HlpMain.BayesDB, not against a database passed in, and writes Calc and DFM
    /// into the shared list items. Returns -1 when fewer than MinWords tokens survive the priority
    /// filter; otherwise returns 0 to 100. MinPriority is divided by 100 and compared with DFM,
    /// which lies between 0 and 0.5.
    /// </summary>
    public long GetScore(out string sBayesWordLog) {
      List<CWordRecord> Words = new List<CWordRecord>();
      sBayesWordLog = "";
      // Calc spam possibility (Probability)
      double ac;
      for (int i = 0; i < BayesWordList.Count; i++) {
        BayesWordList[i].Calc = HlpMain.BayesDB.CalcSpamPossibility(BayesWordList[i].Hash);
        ac = 0.5 - BayesWordList[i].Calc;
        // Word priority (PF)
        if (ac > 0) BayesWordList[i].DFM = ac; else BayesWordList[i].DFM = -ac;
      }
      // Exclude irrelevant words (Develop Filter ... DF)
      double dblMinPriority = HlpMain.Settings.Filter.Bayes.MinPriority / 100d;
      for (int i = BayesWordList.Count - 1; i >= 0; i--) {
        if (IsLowerMinPriority(BayesWordList[i].DFM, dblMinPriority)) continue;
        Words.Add(BayesWordList[i]);
      }
      // Do we have enough words for a valid calculation?
      if (Words.Count < HlpMain.Settings.Filter.Bayes.MinWords) return -1;
      // Develop favorite words (Develop Set ... DS)
      WordComparer wc = new WordComparer("DFM");
      // The sort orders by DFM descending, with ties broken by Calc descending, so the RemoveRange
      // below keeps the MaxWords most decisive tokens.
      Words.Sort(wc);
      if (Words.Count > HlpMain.Settings.Filter.Bayes.MaxWords) Words.RemoveRange(HlpMain.Settings.Filter.Bayes.MaxWords, Words.Count - HlpMain.Settings.Filter.Bayes.MaxWords);
      // Extended word log
      if (HlpMain.Settings.Filter.Bayes.ExtLog) {
        sBayesWordLog = "Bayes words:\r\n";
        for (int i = 0; i < Words.Count; i++) {
          // V is Calc as a percentage, and P is DFM times 200, which maps its 0 to 0.5 range onto
          // 0 to 100. Word is empty for lists loaded by LoadUndoWords.
          sBayesWordLog += "  " + Words[i].Word + " (C=" + Words[i].Count + ", V=" + (System.Math.Round(Words[i].Calc * 100)) + ", P=" + (System.Math.Round(Words[i].DFM * 200)) + ")\r\n";
        }
      }
      // Get final score
      return CalcSpamScore(Words);
    }

    /// <summary>
    /// The field name is compared upper-cased, and an unknown name makes every pair equal. WORD
    /// sorts ascending, while CALC and DFM sort descending; each breaks ties with the other numeric
    /// field, descending.
    /// </summary>
    internal class WordComparer : IComparer<CWordRecord> {
      private string privFieldName = "";
      public WordComparer(string sFieldName) {
        privFieldName = sFieldName.ToUpper();
      }

      public int Compare(CWordRecord x, CWordRecord y) {
        if (privFieldName == "WORD") {
          if (x.Word == y.Word) return y.DFM.CompareTo(x.DFM);
          return x.Word.CompareTo(y.Word);
        } else if (privFieldName == "CALC") {
          if (x.Calc == y.Calc) return y.DFM.CompareTo(x.DFM);
          return y.Calc.CompareTo(x.Calc);
        } else if (privFieldName == "DFM") {
          if (x.DFM == y.DFM) return y.Calc.CompareTo(x.Calc);
          return y.DFM.CompareTo(x.DFM);
        }
        return 0;
      }
    }

    #region Undo function
    /// <summary>
    /// Lazily counted on first read; BayesUndoCleanMessageStore resets the cache to -1 so the next
    /// read recounts from disk.
    /// </summary>
    public static int BayesUndoCount {
      get {
        if (privBayesUndoCount < 0) {
          privBayesUndoCount = GetBayesUndoCount();
        }
        return privBayesUndoCount;
      }
      set {
        privBayesUndoCount = value;
      }
    }

    /// <summary>
    /// Gives 0 when the directory cannot be listed.
    /// </summary>
    private static int GetBayesUndoCount() {
      try {
        return Fnc.GetFiles(HlpMain.Config.BayesUndoPath, "*.buw", System.IO.SearchOption.TopDirectoryOnly).Length;
      } catch {
        return 0;
      }
    }

    /// <summary>
    /// With bDeleteAll, every .buw file is deleted. Otherwise, files not named in Bayes.udb are
    /// removed, then the oldest are removed until UndoCount remain. Sorting by name works as an age
    /// order because names start with a timestamp. Example: 120 files and UndoCount 100 delete the
    /// first 20 sorted names. File.Delete does not throw for a file the first pass already removed.
    /// bIgnoreFileCount skips the early return when the count is within the limit.
    /// </summary>
    public static bool BayesUndoCleanMessageStore(bool bDeleteAll, bool bIgnoreFileCount) {
      if (!System.IO.Directory.Exists(HlpMain.Config.BayesUndoPath)) return true;
      string[] sFileArray = Fnc.GetFiles(HlpMain.Config.BayesUndoPath, "*.buw", System.IO.SearchOption.TopDirectoryOnly);
      if (!bIgnoreFileCount) {
        if (!bDeleteAll) {
          if (sFileArray.Length <= HlpMain.Settings.Filter.Bayes.UndoCount) return true;
        }
      }
      Array.Sort(sFileArray);
      bool bRes = true;
      if (bDeleteAll) {
        for (int i = 0; i < sFileArray.Length; i++) {
          try {
            System.IO.File.Delete(sFileArray[i]);
          } catch {
            bRes = false;
          }
        }
      } else {
        // Delete all words files no longer necessary
        System.IO.StreamReader r = null;
        bool bUdbRead = !System.IO.File.Exists(HlpMain.Config.BayesPath + "Bayes.udb"); // no udb: no word file is referenced
        try {
          r = new System.IO.StreamReader(HlpMain.Config.BayesPath + "Bayes.udb", true); // read udb
        } catch { }
        string sTmpUndoLine;
        string[] sTmpUndoLine2;
        List<string> sFileNameListChecked = new List<string>();
        try {
          while (!r.EndOfStream) {
            sTmpUndoLine = r.ReadLine().Trim();
            // The split is capped at nine parts; a written line has eight fields (mark, score,
            // file, sender, recipient, subject, two tick values).
            sTmpUndoLine2 = sTmpUndoLine.Split(new char[] { '\t' }, 9);
            if (sTmpUndoLine2.Length > 6) { // We have at least 7 dimensions
              sFileNameListChecked.Add(sTmpUndoLine2[2]); // We need it only at position 2 splitted by tab
            }
          }
          // Set only after reading to the end, so a read that fails partway leaves an incomplete
          // name list and no unreferenced file is deleted.
          bUdbRead = true;
        } catch { }
        try {
          if (r != null) r.Close();
        } catch { }
        for (int i = 0; i < sFileArray.Length; i++) {
          if (bUdbRead && sFileNameListChecked.IndexOf(Fnc.GetFileName(sFileArray[i])) < 0) System.IO.File.Delete(sFileArray[i]);
        }
        // Delete most outdated word files (just a few files most of the time)
        for (int i = 0; i < sFileArray.Length - HlpMain.Settings.Filter.Bayes.UndoCount; i++) {
          try {
            System.IO.File.Delete(sFileArray[i]);
          } catch {
            bRes = false;
          }
        }
      }
      privBayesUndoCount = -1;
      return bRes;
    }

    public static bool BayesUndoCleanMessageStore() {
      return BayesUndoCleanMessageStore(false, false);
    }

    /// <summary>
    /// Truncates Bayes.udb to empty and makes sure the undo directory exists. The .buw files stay
    /// until the next cleanup, which then finds them all unreferenced. IdleCheckInProgress is
    /// raised for the duration and cleared in the finally block.
    /// </summary>
    public static bool BayesUndoCleanDB() {
      HlpMain.ThreadPoolServer.IdleCheckInProgress = true;
      System.Threading.Monitor.Enter(HlpMain.LockBayesUndoDB);
      try {
        System.IO.StreamWriter sw = null;
        try {
          System.IO.Directory.CreateDirectory(HlpMain.Config.BayesUndoPath);
          sw = new System.IO.StreamWriter(HlpMain.Config.BayesPath + "Bayes.udb", false, Encoding.UTF8); // wipe udb
          sw.Close();
          return true;
        } catch {
          return false;
        }
      } finally {
        HlpMain.ThreadPoolServer.IdleCheckInProgress = false;
        System.Threading.Monitor.Exit(HlpMain.LockBayesUndoDB);
      }
    }
    #endregion
  }
}
