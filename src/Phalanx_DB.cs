/*
 * Holds word statistics as a flat list of hash, spam-count and ham-count records. Record 0 is a
 * summary whose counts are the numbers of trained spam and ham messages; every other record is a
 * token hash. Lookups scan linearly from index 1, so record 0 is never matched as a word.
 * CalcSpamPossibility normalizes a word's counts by the message totals and clamps the result
 * between thresholds that widen as more messages are trained. LoadDB and SaveDB store each record
 * as three little-endian uint32 values, record 0 first.
 */
namespace Phalanx {
  internal class CBayesDB {
    public System.Collections.Generic.List<CDBRecord> BayesData = new System.Collections.Generic.List<CDBRecord>();
    /// <summary>
    /// Recomputed only by the constructor, LoadDB and UpdateDB, so AddHash and RemoveHash leave the
    /// thresholds from the last of those calls.
    /// </summary>
    private double ThresholdMin;
    private double ThresholdMax;
    public CBayesDB() {
      CBayesDB.CDBRecord tmpDBRecord = new CBayesDB.CDBRecord();
      tmpDBRecord.Hash = 0;
      tmpDBRecord.InSpam = 0;
      tmpDBRecord.InHam = 0;
      BayesData.Add(tmpDBRecord);
      UpdateThreshold();
    }

    /// <summary>
    /// Each tenfold growth in trained ham or spam moves the bound one decimal closer to 0 or 1.
    /// Example: 500 ham gives ThresholdMin 0.0001, and 50 spam gives ThresholdMax 0.999.
    /// </summary>
    private void UpdateThreshold() {
      if (BayesData.Count < 1) return;
      if (BayesData[0].InHam < 100) ThresholdMin = 0.001;
      else if (BayesData[0].InHam < 1000) ThresholdMin = 0.0001;
      else if (BayesData[0].InHam < 10000) ThresholdMin = 0.00001;
      else ThresholdMin = 0.000001;
      if (BayesData[0].InSpam < 100) ThresholdMax = 0.999;
      else if (BayesData[0].InSpam < 1000) ThresholdMax = 0.9999;
      else if (BayesData[0].InSpam < 10000) ThresholdMax = 0.99999;
      else ThresholdMax = 0.999999;
    }

    public uint SpamMessages {
      get {
        if (BayesData.Count > 0) return BayesData[0].InSpam;
        return 0;
      }
    }

    public uint HamMessages {
      get {
        if (BayesData.Count > 0) return BayesData[0].InHam;
        return 0;
      }
    }

    /// <summary>
    /// An unknown hash gets a new record with iCount in one column and 0 in the other. Tokens whose
    /// CRC32 values coincide share one record.
    /// </summary>
    public bool AddHash(uint uiHash, bool bIsSpam, uint iCount) {
      int iIndex = IndexOfHash(uiHash);
      if (iIndex == -1) {
        CBayesDB.CDBRecord tmpDBRecord = new CBayesDB.CDBRecord();
        tmpDBRecord.Hash = uiHash;
        if (bIsSpam) tmpDBRecord.InSpam = iCount; else tmpDBRecord.InHam = iCount;
        BayesData.Add(tmpDBRecord);
      } else {
        if (bIsSpam) BayesData[iIndex].InSpam += iCount;
        else BayesData[iIndex].InHam += iCount;
      }
      return true;
    }

    /// <summary>
    /// An unknown hash is ignored, and counts clamp at zero instead of wrapping. Records are kept
    /// even at zero counts, where CalcSpamPossibility returns 0.5.
    /// </summary>
    public bool RemoveHash(uint uiHash, bool bWasSpam, uint iCount) {
      int iIndex = IndexOfHash(uiHash);
      if (iIndex > -1) {
        if (bWasSpam) {
          if (BayesData[iIndex].InSpam < iCount) BayesData[iIndex].InSpam = 0;
          else BayesData[iIndex].InSpam -= iCount;
        } else {
          if (BayesData[iIndex].InHam < iCount) BayesData[iIndex].InHam = 0;
          else BayesData[iIndex].InHam -= iCount;
        }
      }
      return true;
    }

    public bool AddWord(string sWord, bool bIsSpam, uint iCount) {
      if (sWord == "") return false;
      return AddHash(Fnc.CRC32(sWord), bIsSpam, iCount);
    }

    /// <summary>
    /// Returns the stored object itself, so changes made through it change the database.
    /// </summary>
    public CBayesDB.CDBRecord GetDBRecordByHash(uint uiHash) {
      int iLen = BayesData.Count;
      for (int i = 1; i < iLen; i++) {
        if (BayesData[i].Hash == uiHash) return BayesData[i];
      }
      return null;
    }

    public CBayesDB.CDBRecord GetDBRecordByWord(string sWord) {
      if (sWord == "") return null;
      return GetDBRecordByHash(Fnc.CRC32(sWord));
    }

    /// <summary>
    /// A missing file counts as success and keeps the current data. A truncated final record
    /// throws, and false is returned with the records read so far kept.
    /// </summary>
    public bool LoadDB(string sFileName) {
      if (!System.IO.File.Exists(sFileName)) return true;
      System.IO.BinaryReader fs;
      try {
        fs = new System.IO.BinaryReader(System.IO.File.Open(sFileName, System.IO.FileMode.Open));
      } catch {
        return false;
      }
      BayesData.Clear();
      CBayesDB.CDBRecord tmpDBRecord;
      try {
        while (fs.BaseStream.Position < fs.BaseStream.Length) {
          tmpDBRecord = new CBayesDB.CDBRecord();
          tmpDBRecord.Hash = fs.ReadUInt32();
          tmpDBRecord.InSpam = fs.ReadUInt32();
          tmpDBRecord.InHam = fs.ReadUInt32();
          BayesData.Add(tmpDBRecord);
        }
      } catch {
        return false;
      } finally {
        fs.Close();
        if (BayesData.Count < 1) Clear(); // an empty file holds no summary record
      }
      UpdateThreshold();
      return true;
    }

    /// <summary>
    /// FileMode.Create truncates an existing file, so a failed write leaves a partial file and
    /// returns false.
    /// </summary>
    public bool SaveDB(string sFileName) {
      System.IO.BinaryWriter fs;
      try {
        fs = new System.IO.BinaryWriter(System.IO.File.Open(sFileName, System.IO.FileMode.Create));
      } catch {
        return false;
      }
      try {
        for (int i = 0; i < BayesData.Count; i++) {
          fs.Write(BayesData[i].Hash);
          fs.Write(BayesData[i].InSpam);
          fs.Write(BayesData[i].InHam);
        }
      } catch {
        return false;
      } finally {
        fs.Close();
      }
      return true;
    }

    /// <summary>
    /// Resets to a single zeroed summary record; the thresholds are not recomputed here.
    /// </summary>
    public void Clear() {
      BayesData.Clear();
      CBayesDB.CDBRecord tmpDBRecord = new CBayesDB.CDBRecord();
      tmpDBRecord.Hash = 0;
      tmpDBRecord.InHam = 0;
      tmpDBRecord.InSpam = 0;
      BayesData.Add(tmpDBRecord);
    }

    /// <summary>
    /// Adds both counts into the record with the same hash, or appends a copy so the source object
    /// is not shared.
    /// </summary>
    private void UpdateRecord(CBayesDB.CDBRecord Rec) {
      int iLen = BayesData.Count;
      for (int i = 1; i < iLen; i++) {
        if (BayesData[i].Hash == Rec.Hash) {
          BayesData[i].InHam += Rec.InHam;
          BayesData[i].InSpam += Rec.InSpam;
          return;
        }
      }
      CBayesDB.CDBRecord tmpDBRecord = new CBayesDB.CDBRecord();
      tmpDBRecord.Hash = Rec.Hash;
      tmpDBRecord.InHam = Rec.InHam;
      tmpDBRecord.InSpam = Rec.InSpam;
      BayesData.Add(tmpDBRecord);
    }

    /// <summary>
    /// Returns at once if either database lacks a summary record. Otherwise the message totals are
    /// summed, each word is merged, and the source is cleared so a repeated call cannot add the
    /// same counts twice. Exceptions are swallowed and true is returned.
    /// </summary>
    public bool UpdateDB(ref CBayesDB WithBayesDB) {
      System.Threading.Monitor.Enter(HlpMain.LockBayesDB);
      if (WithBayesDB.BayesData.Count < 1 || BayesData.Count < 1) {
        System.Threading.Monitor.Exit(HlpMain.LockBayesDB);
        return true;
      }
      try {
        BayesData[0].InHam += WithBayesDB.BayesData[0].InHam;
        BayesData[0].InSpam += WithBayesDB.BayesData[0].InSpam;
        int iLen = WithBayesDB.BayesData.Count;
        for (int i = 1; i < iLen; i++) {
          UpdateRecord(WithBayesDB.BayesData[i]);
        }
        WithBayesDB.Clear();
      } catch {

      }
      System.Threading.Monitor.Exit(HlpMain.LockBayesDB);
      UpdateThreshold();
      return true;
    }

    private int IndexOfHash(uint uiHash) {
      int iLen = BayesData.Count;
      for (int i = 1; i < iLen; i++) {
        if (BayesData[i].Hash == uiHash) return i;
      }
      return -1;
    }

    /// <summary>
    /// Example: 30 spam and 10 ham occurrences with totals of 100 spam and 200 ham messages give a
    /// = 0.3, b = 0.05 and 0.3 / 0.35 ≈ 0.857, inside the bounds 0.0001 and 0.9999. Words seen
    /// fewer than MinWordCount times return 0.5, which gives them DFM 0. Max(1u, ...) prevents
    /// division by zero while a total is 0.
    /// </summary>
    public double CalcSpamPossibility(uint uiHash) {
      double dblPossibility = 0.5;
      CBayesDB.CDBRecord tmpDBRecord = GetDBRecordByHash(uiHash);
      if (tmpDBRecord == null) return dblPossibility;
      double a = tmpDBRecord.InSpam;
      double b = tmpDBRecord.InHam;
      if (a == 0 && b == 0) return dblPossibility;
      if ((a + b) < HlpMain.Settings.Filter.Bayes.MinWordCount) return dblPossibility;
      a = a / System.Math.Max(1u, BayesData[0].InSpam);
      b = b / System.Math.Max(1u, BayesData[0].InHam);
      dblPossibility = System.Math.Min(1d, a / (a + b));
      dblPossibility = System.Math.Max(ThresholdMin, System.Math.Min(ThresholdMax, dblPossibility));
      return dblPossibility;
    }

    public class CDBRecord {
      public uint Hash = 0;
      public uint InSpam = 0;
      public uint InHam = 0;
    }
  }
}
