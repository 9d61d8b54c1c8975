/*
 * Finds ruleset folders and keeps a list of their description records. EnumRuleSets looks at each
 * direct subfolder of a path, and ReadRuleSetXml turns that folder's RuleSet.xml into a record
 * after checking for an ID, a name and an existing rule file, logging each failure. CreateFilters
 * in RuleManager.cs later looks a ruleset up by ID through IndexOfRuleSetId and GetRuleSet and
 * loads its rule file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Phalanx
{
   public class CRuleSets
   {
      /// <summary>
      /// Records are kept in the order the folders were read. EnumRuleSets appends without
      /// clearing, so calling it again without Clear makes every listed ruleset fail the unique-ID
      /// check, and the call returns false.
      /// </summary>
      private List<CRuleSets.CRuleSetRecord> privRuleSetList = new List<CRuleSets.CRuleSetRecord>();


      /// <summary>
      /// Enum ruleset files
      /// </summary>
      public bool EnumRuleSets(string sRuleSetPath)
      {
         CRuleSets.CRuleSetRecord RuleSetRec;
         // Becomes false if any ruleset folder fails to load, while the remaining folders are
         // still read.
         bool bSuccess = true;

         //get ruleset subfolders
         string[] sSubDir;
         // A missing or unreadable path, or one with no subfolders, counts as success with nothing
         // added.
         try
         {
            sSubDir = Directory.GetDirectories(sRuleSetPath, "*", SearchOption.TopDirectoryOnly);
            if (sSubDir.Length == 0) return true;
         }
         catch
         {
            return true;
         }

         //Enum all ruleset subfolders
         foreach (string sDirName in sSubDir)
         {
            //check if ruleset file exists
            if (!File.Exists(sDirName + Path.DirectorySeparatorChar + "RuleSet.xml")) continue;

            //read ruleset rec
            RuleSetRec = ReadRuleSetXml(sDirName + Path.DirectorySeparatorChar, "RuleSet.xml");
            if (RuleSetRec == null)
               bSuccess = false;
            else
               this.privRuleSetList.Add(RuleSetRec);
         }

         return bSuccess;
      }

      /// <summary>
      /// Reads a ruleset xml file
      /// </summary>
      private CRuleSets.CRuleSetRecord ReadRuleSetXml(string sBasePath, string sFileName)
      {
         //Creator of the appsettings file
         XmlAppSettings fSettings = new XmlAppSettings();

         //load ruleset xml file
         if (!fSettings.LoadFromFile(sBasePath + sFileName))
         {
            HlpMain.SvrLog.WriteLine("ERROR: Ruleset can't be loaded! (\"" + sBasePath + sFileName + "\")");
            return null;
         }

         //create ruleset record
         CRuleSets.CRuleSetRecord RuleSetRec = new CRuleSets.CRuleSetRecord();

         //read ruleset properties
         RuleSetRec.ID = fSettings.GetValueString("Info.ID", "").Trim().ToUpper();
         if (RuleSetRec.ID == "")
         {
            HlpMain.SvrLog.WriteLine("ERROR: Ruleset has no ID string! (in \"" + sBasePath + sFileName + "\")");
            return null;
         }
         // When two folders share an ID, the first one read is kept and the later one is rejected.
         if (this.IndexOfRuleSetId(RuleSetRec.ID) > -1)
         {
            HlpMain.SvrLog.WriteLine("ERROR: Ruleset has not an unique ID string! (in \"" + sBasePath + sFileName + "\")");
            return null;
         }
         RuleSetRec.Name = fSettings.GetValueString("Info.Name", "");
         if (RuleSetRec.Name == "")
         {
            HlpMain.SvrLog.WriteLine("ERROR: Ruleset has no name! (in \"" + sBasePath + sFileName + "\")");
            return null;
         }
         RuleSetRec.Version = fSettings.GetValueString("Info.Version", "");
         RuleSetRec.Description = fSettings.GetValueString("Info.Description", "");
         RuleSetRec.Author = fSettings.GetValueString("Info.Author", "");
         RuleSetRec.URL = fSettings.GetValueString("Info.URL", "");
         // RuleFile is relative to the ruleset folder, whose path already ends in a separator. An
         // empty value gives the folder path itself, which File.Exists rejects.
         RuleSetRec.RuleFile = sBasePath + fSettings.GetValueString("RuleFile", "");
         if (!File.Exists(RuleSetRec.RuleFile))
         {
            HlpMain.SvrLog.WriteLine("ERROR: Rulefile \"" + RuleSetRec.RuleFile + "\" not found! (in \"" + sBasePath + sFileName + "\")");
            return null;
         }

         return RuleSetRec;
      }


      /// <summary>
      /// Returns the number of ruleset files
      /// </summary>
      public Int32 Count()
      {
         return this.privRuleSetList.Count;
      }

      /// <summary>
      /// Clear list
      /// </summary>
      public void Clear()
      {
         this.privRuleSetList.Clear();
      }

      /// <summary>
      /// Get ruleset record
      /// </summary>
      public CRuleSets.CRuleSetRecord GetRuleSet(Int32 iRuleSetIdx)
      {
         if ((iRuleSetIdx < 0) ||
             (iRuleSetIdx > this.privRuleSetList.Count - 1))
            return null;
         else
            return this.privRuleSetList[iRuleSetIdx];
      }

      /// <summary>
      /// Get the list index from a ruleset ID string
      /// </summary>
      /// <returns>List index (if not found -1)</returns>
      public int IndexOfRuleSetId(string sRuleSetId)
      {
         sRuleSetId = sRuleSetId.Trim().ToUpper();
         for (int i = 0; i < this.privRuleSetList.Count; i++)
         {
            if (this.privRuleSetList[i].ID == sRuleSetId)
               return i;
         }
         return -1;
      }


      #region CRuleSetRecord
      /// <summary>
      /// Ruleset file record
      /// </summary>
      public class CRuleSetRecord
      {
         public string ID = "";
         public string Name = "";
         public string Version = "";
         public string Description = "";
         public string Author = "";
         public string URL = "";
         public string RuleFile = "";
      }
      #endregion
   }
}
