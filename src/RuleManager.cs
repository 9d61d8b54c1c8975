/*
 * Builds and holds the ordered list of filter rules. CreateFilters empties the list and adds a
 * fixed GTUBE test rule. It then walks the space-separated FilterOrder setting and appends rules
 * for each enabled entry: white, mailing and black list lookups, DNSBL and URLBL servers, Bayes,
 * user and ruleset rule files, and plugins. AddFromFile reads a text rule file line by line,
 * follows include and list-import directives, and passes each complete rule to ParseRule.
 * SaveToFile writes the list back in the text form that ParseRule reads. The other methods edit
 * the list by index or sort it through two comparers, and Sort records the last sort column and
 * direction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PhalanxAPI;

namespace Phalanx
{
   /// <summary>
   /// Every public method here works on privRuleList, and the list order is the order in which
   /// rules were created, read, inserted, moved or sorted.
   /// </summary>
   public class CRules
   {
      /// <summary>
      /// Filled by CreateFilters and AddFromFile and edited through the index-based methods below;
      /// AddFromFile only appends, so it adds to whatever the list already holds.
      /// </summary>
      private List<CRuleRecord> privRuleList = new List<CRuleRecord>();

      /// <summary>
      /// Set by Sort, together with LastSortColumnDescending, only after the sort returns without
      /// an exception; empty until the first successful sort.
      /// </summary>
      public string LastSortedColumn = "";
      public bool LastSortColumnDescending = false;


      /// <summary>
      /// Auto create default rules
      /// </summary>
      /// <returns>Success</returns>
      public bool CreateFilters(out string sErrorMessage)
      {
         // Stays true unless a rule file fails to load. A failure does not stop the loop, so later
         // FilterOrder entries are still added and only the last error message is returned.
         bool bSuccess = true;
         string sError;
         CRules.CRuleRecord Rule;
         // The last server rule added in the current DNSBL or URLBL block, used to chain servers
         // with '&' when MatchAll is set. It is reset at the start of each block so that a URLBL
         // chain never links back to a DNSBL rule.
         CRules.CRuleRecord RuleLastDNSBL = null;

         sErrorMessage = "";

         // The list is rebuilt from scratch, so every earlier rule, including ones added by hand
         // or read from files, is dropped.
         this.privRuleList.Clear();

         // The GTUBE test rule is the first entry whatever FilterOrder holds, because it is added
         // before the loop.
         Rule = new CRules.CRuleRecord();
         Rule.Connect = ' ';
         Rule.Name = "GTUBE_UBE_TEST_MAIL";
         Rule.Header = "RawMessage";
         Rule.Comment = "GTUBE_UBE_TEST_MAIL: Message is a \"GTUBE\" (UBE test mail)";
         Rule.Options = "SS";
         Rule.Rule = "XJS*C4JDBQADN1.NSBN3*2IDNEN*GTUBE-STANDARD-ANTI-UBE-TEST-EMAIL*C.34X";
         Rule.Score = 100;
         this.privRuleList.Add(Rule);

         // Each token is split with StrPart on ':'. Part 1 must be "1" for the entry to be enabled
         // and part 2 names the filter, so a token with any other part 1 adds nothing. Tokens are
         // handled in the order they appear, and that fixes the order of the created rules.
         string[] sTemp = HlpMain.Settings.Filter.FilterOrder.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
         for (int i = 0; i < sTemp.Length; i++)
         {
            //RULE1: White list
            if (Fnc.StrPart(sTemp[i], ":", 2) == "WHITE" && Fnc.StrPart(sTemp[i], ":", 1) == "1")
            {
               Rule = new CRules.CRuleRecord();
               Rule.Connect = ' ';
               Rule.Name = "WHITELIST";
               Rule.Header = "WhiteList";
               Rule.Comment = "WHITELIST";
               Rule.Options = "IH";
               Rule.Rule = "";
               Rule.Score = 0;//don't care
               this.privRuleList.Add(Rule);
            }
            //RULE2: Mailing-List
            else if (Fnc.StrPart(sTemp[i], ":", 2) == "MAILING" && Fnc.StrPart(sTemp[i], ":", 1) == "1")
            {
               Rule = new CRules.CRuleRecord();
               Rule.Connect = ' ';
               Rule.Name = "MAILINGLIST";
               Rule.Header = "MailingList";
               Rule.Comment = "MAILINGLIST";
               Rule.Options = "IH";
               Rule.Rule = "";
               Rule.Score = 0;//don't care
               this.privRuleList.Add(Rule);
            }
            //RULE3: Black-List
            else if (Fnc.StrPart(sTemp[i], ":", 2) == "BLACK" && Fnc.StrPart(sTemp[i], ":", 1) == "1")
            {
               Rule = new CRules.CRuleRecord();
               Rule.Connect = ' ';
               Rule.Name = "BLACKLIST";
               Rule.Comment = "BLACKLIST";
               Rule.Header = "BlackList";
               // MsgMark adds an extra option after '|': 1 adds "+Z", 2 adds "+X", and any other
               // value leaves plain "IS".
               if (HlpMain.Settings.Filter.Black.MsgMark == 1)
                  Rule.Options = "IS|+Z";
               else if (HlpMain.Settings.Filter.Black.MsgMark == 2)
                  Rule.Options = "IS|+X";
               else
                  Rule.Options = "IS";
               Rule.Rule = "";
               Rule.Score = 100;
               this.privRuleList.Add(Rule);
            }
            //RULE4: DNSBL
            else if (Fnc.StrPart(sTemp[i], ":", 2) == "DNSBL" && Fnc.StrPart(sTemp[i], ":", 1) == "1")
            {
               // Score-range rule for this block, with header "IsScore" and rule text "Min Max";
               // for example, MinScore 5 and MaxScore 50 give "5 50". It is filled only when
               // MinMaxScoreEnabled is set, and the server loop below decides how often it is
               // inserted.
               CRules.CRuleRecord RuleFirstDNSBL = new CRules.CRuleRecord();

               RuleLastDNSBL = null;

               if (HlpMain.Settings.Filter.DNSBL.MinMaxScoreEnabled)
               {
                  RuleFirstDNSBL.Connect = '&';
                  RuleFirstDNSBL.Name = "";
                  RuleFirstDNSBL.Header = "IsScore";
                  if (HlpMain.Settings.Filter.DNSBL.HeaderCheck)
                     RuleFirstDNSBL.Options = "I";  //show in overview
                  else
                     RuleFirstDNSBL.Options = "IM"; //show in overview, match max
                  RuleFirstDNSBL.Score = 0; //don't care
                  RuleFirstDNSBL.Rule = HlpMain.Settings.Filter.DNSBL.MinScore.ToString() + " " + HlpMain.Settings.Filter.DNSBL.MaxScore.ToString();
                  RuleFirstDNSBL.Comment = "";
               }

               // Only active servers create rules. Inactive ones are skipped and do not change
               // RuleLastDNSBL.
               for (int j = 0; j < HlpMain.DNSBL.Count; j++)
               {
                  CBLServer Server = HlpMain.DNSBL[j];
                  if (Server.Active)
                  {
                     Rule = new CRules.CRuleRecord();

                     // With MatchAll, the range rule is added once before the first active server,
                     // and each later server sets the previous server rule's Connect to '&'. For
                     // servers A, B and C this gives range(&), A(&), B(&), C(' '). Without
                     // MatchAll, the same range record instance is inserted again before every
                     // server rule.
                     if (HlpMain.Settings.Filter.DNSBL.MatchAll && RuleLastDNSBL != null)
                     {
                        RuleLastDNSBL.Connect = '&';
                     }
                     else
                     {
                        if (HlpMain.Settings.Filter.DNSBL.MinMaxScoreEnabled) this.privRuleList.Add(RuleFirstDNSBL);
                     }

                     Rule.Connect = ' ';
                     Rule.Name = "DNSBL";
                     Rule.Header = "DNSBL";
                     if (HlpMain.Settings.Filter.DNSBL.HeaderCheck)
                        Rule.Options = "I";  //show in overview
                     else
                        Rule.Options = "IM"; //show in overview, match max
                     Rule.Score = Server.Score;
                     // A server score of UInt32.MaxValue marks a stop rule: "S" is appended and
                     // the stored score becomes 100.
                     if (Rule.Score == UInt32.MaxValue)
                     {
                        Rule.Options += "S"; //stop
                        Rule.Score = 100;
                     }
                     // Unary minus on a uint yields a long, so this compares against -4294967295.
                     // Such a score marks a hidden rule: "H" is appended and the score becomes 0.
                     if (Rule.Score == -UInt32.MaxValue)
                     {
                        Rule.Options += "H"; //hide
                        Rule.Score = 0;
                     }
                     // The rule text is "server:timeout"; for example, server "bl.example" with
                     // Timeout 3 gives "bl.example:3".
                     Rule.Rule = Server.Server + ":" + Server.Timeout.ToString();
                     Rule.Comment = "DNSBL: " + Server.Server;
                     this.privRuleList.Add(Rule);
                     RuleLastDNSBL = Rule;
                  }
               }
            }
            //RULE5: URLBL
            else if (Fnc.StrPart(sTemp[i], ":", 2) == "URLBL" && Fnc.StrPart(sTemp[i], ":", 1) == "1")
            {
               // Works like the DNSBL block but uses the URLBL settings and server list, and its
               // options are always "IM" whatever HeaderCheck holds.
               CRules.CRuleRecord RuleFirstDNSBL = new CRules.CRuleRecord();

               RuleLastDNSBL = null;

               if (HlpMain.Settings.Filter.URLBL.MinMaxScoreEnabled)
               {
                  RuleFirstDNSBL.Connect = '&';
                  RuleFirstDNSBL.Name = "";
                  RuleFirstDNSBL.Header = "IsScore";
                  RuleFirstDNSBL.Options = "IM"; //show in overview, match max
                  RuleFirstDNSBL.Score = 0; //don't care
                  RuleFirstDNSBL.Rule = HlpMain.Settings.Filter.URLBL.MinScore.ToString() + " " + HlpMain.Settings.Filter.URLBL.MaxScore.ToString();
                  RuleFirstDNSBL.Comment = "";
               }

               for (int j = 0; j < HlpMain.URLBL.Count; j++)
               {
                  CBLServer Server = HlpMain.URLBL[j];
                  if (Server.Active)
                  {
                     Rule = new CRules.CRuleRecord();

                     if (HlpMain.Settings.Filter.URLBL.MatchAll && RuleLastDNSBL != null)
                     {
                        RuleLastDNSBL.Connect = '&';
                     }
                     else
                     {
                        if (HlpMain.Settings.Filter.URLBL.MinMaxScoreEnabled) this.privRuleList.Add(RuleFirstDNSBL);
                     }

                     Rule.Connect = ' ';
                     Rule.Name = "URLBL";
                     Rule.Header = "URLBL";
                     Rule.Options = "IM"; //show in overview, match max
                     Rule.Score = Server.Score;
                     if (Rule.Score == UInt32.MaxValue)
                     {
                        Rule.Options += "S"; //stop
                        Rule.Score = 100;
                     }
                     if (Rule.Score == -UInt32.MaxValue)
                     {
                        Rule.Options += "H"; //hide
                        Rule.Score = 0;
                     }
                     Rule.Rule = Server.Server + ":" + Server.Timeout.ToString();
                     Rule.Comment = "URLBL: " + Server.Server;
                     this.privRuleList.Add(Rule);
                     RuleLastDNSBL = Rule;
                  }
               }
            }
            //RULE6: Bayesian filter
            else if (Fnc.StrPart(sTemp[i], ":", 2) == "BAYES" && Fnc.StrPart(sTemp[i], ":", 1) == "1")
            {
               Rule = new CRules.CRuleRecord();
               Rule.Connect = ' ';
               Rule.Name = "BAYES";
               Rule.Header = "Bayes";
               Rule.Options = "IpM"; //important, show in overview, match every time
               Rule.Score = 0;
               Rule.Rule = "";
               Rule.Comment = "BAYES: Bayes";
               this.privRuleList.Add(Rule);
            }
            //RULE7: Rules from file
            //load user defined rules
            else if (Fnc.StrPart(sTemp[i], ":", 2) == "RULES" && Fnc.StrPart(sTemp[i], ":", 1) == "1")
            {
               // User rules come from UserDef.rules in UserDataPath, and any include paths inside
               // that file are resolved against UserDataPath.
               if (!this.AddFromFile(HlpMain.Config.UserDataPath + "UserDef.rules", HlpMain.Config.UserDataPath, out sError))
               {
                  sErrorMessage = sError;
                  bSuccess = false;
               }
            }
            //load module rules
            else if (Fnc.StrPart(sTemp[i], ":", 2).StartsWith("RS_") && Fnc.StrPart(sTemp[i], ":", 1) == "1")
            {
               // The three-character "RS_" prefix is cut off to leave the ruleset ID.
               // IndexOfRuleSetId trims and uppercases it, so the lookup ignores case, and an
               // unknown ID adds nothing and sets no error.
               int index = HlpMain.RuleSets.IndexOfRuleSetId(Fnc.StrMid(Fnc.StrPart(sTemp[i], ":", 2), 3));
               if (index > -1)
               {
                  CRuleSets.CRuleSetRecord RuleSetRec = HlpMain.RuleSets.GetRuleSet(index);
                  if (RuleSetRec != null)
                  {
                     // Includes inside a ruleset file resolve against the folder that holds that
                     // file, not against UserDataPath.
                     if (!this.AddFromFile(RuleSetRec.RuleFile, Fnc.GetFilePath(RuleSetRec.RuleFile), out sError))
                     {
                        sErrorMessage = sError;
                        bSuccess = false;
                     }
                  }
               }
            }
            //RULE8: PlugIns
            else if (Fnc.StrPart(sTemp[i], ":", 2).StartsWith("PLG_") && Fnc.StrPart(sTemp[i], ":", 1) == "1")
            {
               // The four-character "PLG_" prefix is cut off to leave the plugin ID; an unknown
               // plugin adds nothing.
               CPluginRecord Plugin = HlpMain.Plugins.GetPlugin(Fnc.StrMid(Fnc.StrPart(sTemp[i], ":", 2), 4));
               if (Plugin != null)
               {
                  Rule = new CRules.CRuleRecord();
                  Rule.Connect = ' ';
                  Rule.Name = "PLG_" + Plugin.Instance.GetPluginDataString(PluginUtils.Plugin.UniqueID).ToUpper();
                  Rule.Header = Plugin.Instance.GetPluginDataString(PluginUtils.Plugin.UniqueID);
                  // The plugin's options are trimmed, prefixed with "P" and have their inner
                  // spaces turned into '|'; for example, " S +X " becomes "PS|+X".
                  Rule.Options = "P" + Plugin.Instance.GetPluginDataString(PluginUtils.Filter.Options).Trim().Replace(' ', '|');
                  Rule.Score = Plugin.Instance.GetPluginDataLong(PluginUtils.Filter.Score);
                  Rule.Rule = Plugin.Instance.GetPluginDataString(PluginUtils.Filter.RuleName);
                  Rule.Comment = "PLG_" + Plugin.Instance.GetPluginDataString(PluginUtils.Plugin.UniqueID).ToUpper();
                  // The plugin's own comment is appended after ": " only when it is non-empty, so
                  // the comment is otherwise just the uppercased "PLG_" name.
                  if (Plugin.Instance.GetPluginDataString(PluginUtils.Filter.Comment).Length > 0) Rule.Comment += ": " + Plugin.Instance.GetPluginDataString(PluginUtils.Filter.Comment);
                  this.privRuleList.Add(Rule);
               }
            }
         }

         return bSuccess;
      }

      /// <summary>
      /// Add rules from a rule file
      /// </summary>
      /// <param name="sFileName">Filename</param>
      /// <returns>Success</returns>
      public bool AddFromFile(string sFileName, string sBasePath, out string sErrorMessage)
      {
         string sLine;
         CRules.CRuleRecord Rule;
         string sRuleErrorMessage;
         string cur_rule;
         // Counts physical lines, including blank, comment and continued ones. A failing
         // multi-line rule is therefore reported at its last line.
         Int64 line = 0;

         sErrorMessage = "";

         // A missing file fails before anything is read, and rules already in the list stay there.
         if (!File.Exists(sFileName))
         {
            sErrorMessage = "Rule file \"" + sFileName + "\" not found.";
            return false;
         }

         StreamReader Reader;
         try
         {
            // Decodes the file as UTF-8 unless a byte-order mark names another encoding.
            Reader = new StreamReader(sFileName, System.Text.Encoding.UTF8, true);
         }
         catch
         {
            sErrorMessage = "Rule file \"" + sFileName + "\" can't be opened.";
            return false;
         }

         try
         {
            // Gathers a rule that spans lines ending in "_" until a line without that ending
            // completes it.
            cur_rule = "";
            while (!Reader.EndOfStream)
            {
               sLine = Reader.ReadLine().Trim();
               line++;

               // Blank lines and lines starting with "//", "#" or "'" are skipped without touching
               // cur_rule. A comment line between continued lines therefore does not break the
               // continuation.
               if (sLine == "")
               {
                  continue;
               }
               else if (sLine.StartsWith("//"))
               {
                  continue;
               }
               else if (sLine.StartsWith("#"))
               {
                  continue;
               }
               else if (sLine.StartsWith("'"))
               {
                  continue;
               }
               else if (sLine.StartsWith("/*"))
               {
                  if (!(sLine.Length > 3 && sLine.EndsWith("*/")))
                  {
                     while (!Reader.EndOfStream)
                     {
                        sLine = Reader.ReadLine().Trim();
                        line++;
                        if (sLine.EndsWith("*/")) break;
                     }
                  }
               }
               else if (sLine.StartsWith("IncludeRuleFile ", StringComparison.OrdinalIgnoreCase))
               {
                  // The 16 characters cut off match "IncludeRuleFile ". The named file is read
                  // recursively with the same base path, and its rules are appended at this point
                  // in the list. A failure there also ends this file, returning the nested error
                  // message.
                  string sSubFileName = Fnc.StrMid(sLine, 16).Trim();
                  if (!this.AddFromFile(sBasePath + sSubFileName, sBasePath, out sErrorMessage)) return false;
               }
               else if (sLine.StartsWith("AddWhiteListFile ", StringComparison.OrdinalIgnoreCase))
               {
                  string sSubFileName = Fnc.StrMid(sLine, 17).Trim();
                  // List file names are passed as written, not joined with sBasePath. Each
                  // Add/Import pair targets the same shared list, through AppendToBWList or
                  // AppendAddrListToBWList. Any failure stops reading this file.
                  if (!HlpMain.AppendToBWList(sSubFileName, ref HlpMain.WhiteList, out sErrorMessage)) return false;
               }
               else if (sLine.StartsWith("ImportWhiteListFile ", StringComparison.OrdinalIgnoreCase))
               {
                  string sSubFileName = Fnc.StrMid(sLine, 20).Trim();
                  if (!HlpMain.AppendAddrListToBWList(sSubFileName, ref HlpMain.WhiteList, out sErrorMessage)) return false;
               }
               else if (sLine.StartsWith("AddBlackListFile ", StringComparison.OrdinalIgnoreCase))
               {
                  string sSubFileName = Fnc.StrMid(sLine, 17).Trim();
                  if (!HlpMain.AppendToBWList(sSubFileName, ref HlpMain.BlackList, out sErrorMessage)) return false;
               }
               else if (sLine.StartsWith("ImportBlackListFile ", StringComparison.OrdinalIgnoreCase))
               {
                  string sSubFileName = Fnc.StrMid(sLine, 20).Trim();
                  if (!HlpMain.AppendAddrListToBWList(sSubFileName, ref HlpMain.BlackList, out sErrorMessage)) return false;
               }
               else if (sLine.StartsWith("AddMailingListFile ", StringComparison.OrdinalIgnoreCase))
               {
                  string sSubFileName = Fnc.StrMid(sLine, 19).Trim();
                  if (!HlpMain.AppendToBWList(sSubFileName, ref HlpMain.MailingList, out sErrorMessage)) return false;
               }
               else if (sLine.StartsWith("ImportMailingListFile ", StringComparison.OrdinalIgnoreCase))
               {
                  string sSubFileName = Fnc.StrMid(sLine, 22).Trim();
                  if (!HlpMain.AppendAddrListToBWList(sSubFileName, ref HlpMain.MailingList, out sErrorMessage)) return false;
               }
               else
               {
                  cur_rule += sLine;
                  // The trailing "_" is removed, trailing spaces are trimmed and a '\0' is
                  // appended as a join mark, which ParseRule turns into a space. For example,
                  // 'Subject 5 I "x" _' followed by '[Note]' becomes 'Subject 5 I "x" [Note]'.
                  if (cur_rule.EndsWith("_"))
                  {
                     // current rule and next line build a new rule
                     cur_rule = Fnc.StrLeft(cur_rule, cur_rule.Length - 1).TrimEnd() + "\0";
                  }
                  else
                  {
                     // A parse failure stops the whole file, and the rules added before it stay in
                     // the list.
                     Rule = ParseRule(cur_rule, out sRuleErrorMessage);
                     if (Rule != null)
                     {
                        this.privRuleList.Add(Rule);
                        cur_rule = "";
                     }
                     else
                     {
                        sErrorMessage = "Rule error in line " + line.ToString() + ": " + sRuleErrorMessage + " (in \"" + sFileName + "\").";
                        return false;
                     }
                  }
               }
            }
         }
         finally
         {
            // Runs on every way out of the try block, including the early returns after a failed
            // include or a bad rule.
            Reader.Close();
         }
         return true;
      }

      /// <summary>
      /// Save rules to a rule file
      /// </summary>
      /// <param name="sFileName">Filename</param>
      /// <returns>Success</returns>
      public bool SaveToFile(string sFileName, out string sErrorMessage)
      {
         sErrorMessage = "";

         StreamWriter Writer;
         try
         {
            // Opens with append set to false, so an existing file is overwritten.
            Writer = new StreamWriter(sFileName, false, System.Text.Encoding.UTF8);
         }
         catch
         {
            sErrorMessage = "Rule file \"" + sFileName + "\" can't be opened.";
            return false;
         }

         try
         {
            CRules.CRuleRecord Rule;
            string sLine;
            for (int i = 0; i < this.privRuleList.Count; i++)
            {
               sLine = "";

               Rule = this.privRuleList[i];

               // Each line follows the layout ParseRule expects: an optional Connect, an optional
               // {Name}, then Header, Score and Options, the Rule in quotes and an optional
               // [Comment], all separated by single spaces. An example is: & {X} Subject 5 I "y"
               // [note].
               if (this.privRuleList[i].Connect != ' ') sLine += this.privRuleList[i].Connect + " ";
               // Braces in the name and brackets in the comment get a backslash so that
               // ParseRule's unescaping restores them. The Rule text is written between the quotes
               // without escaping.
               if (this.privRuleList[i].Name != "") sLine += "{" + this.privRuleList[i].Name.Replace("{", "\\{").Replace("}", "\\}") + "} ";
               sLine += this.privRuleList[i].Header + " ";
               sLine += this.privRuleList[i].Score.ToString() + " ";
               sLine += this.privRuleList[i].Options + " ";
               sLine += "\"" + this.privRuleList[i].Rule + "\"";
               // An empty name or comment is left out. On reload, ParseRule fills the name from
               // the comment or the header, so a range rule saved with an empty Name and Comment
               // comes back named "IsScore".
               if (this.privRuleList[i].Comment != "") sLine += " [" + this.privRuleList[i].Comment.Replace("[", "\\[").Replace("]", "\\]") + "]";

               Writer.WriteLine(sLine);
            }
         }
         finally
         {
            Writer.Close();
         }

         return true;
      }


      /// <summary>
      /// Returns the number of rules
      /// </summary>
      public Int32 Count()
      {
         return this.privRuleList.Count;
      }

      /// <summary>
      /// Clear rule list
      /// </summary>
      public void Clear()
      {
         this.privRuleList.Clear();
      }

      /// <summary>
      /// Get rule
      /// </summary>
      public CRules.CRuleRecord GetRule(Int32 iRuleIdx)
      {
         // Returns the stored instance, so changes made to the returned record change the list
         // itself; an index out of range gives null.
         if ((iRuleIdx < 0) ||
             (iRuleIdx > this.privRuleList.Count - 1))
            return null;
         else
            return this.privRuleList[iRuleIdx];
      }

      /// <summary>
      /// Set rule
      /// </summary>
      public Boolean SetRule(Int32 iRuleIdx, CRules.CRuleRecord RuleRec)
      {
         if ((iRuleIdx < 0) ||
             (iRuleIdx > this.privRuleList.Count - 1))
            return false;
         else
         {
            // An empty Name is filled with the comment's first word from GetFirstWord, or else
            // with the header, matching ParseRule. The passed record itself is changed.
            if (RuleRec.Name == "")
            {
               RuleRec.Name = Fnc.GetFirstWord(RuleRec.Comment);
               if (RuleRec.Name == "")
               {
                  RuleRec.Name = RuleRec.Header;
               }
            }

            this.privRuleList[iRuleIdx] = RuleRec;
            return true;
         }
      }

      /// <summary>
      /// Remove a rule
      /// </summary>
      /// <param name="iRuleIdx">Rule index</param>
      /// <returns>Success</returns>
      public Boolean RemoveAt(Int32 iRuleIdx)
      {
         // An index out of range returns false and leaves the list unchanged.
         if ((iRuleIdx < 0) ||
             (iRuleIdx > this.privRuleList.Count - 1))
            return false;
         else
         {
            this.privRuleList.RemoveAt(iRuleIdx);
            return true;
         }
      }

      /// <summary>
      /// Move a rule
      /// </summary>
      /// <param name="iRuleIdx">Rule index</param>
      /// <returns>Success</returns>
      public Boolean MoveTo(Int32 iRuleIdx, Int32 iNewRuleIdx)
      {
         if ((iRuleIdx < 0) ||
             (iRuleIdx > this.privRuleList.Count - 1))
            return false;
         else if ((iNewRuleIdx < 0) ||
                  (iNewRuleIdx > this.privRuleList.Count - 1))
            return false;
         else
         {
            CRules.CRuleRecord Rule = new CRules.CRuleRecord();

            Rule = this.privRuleList[iRuleIdx];
            // The new index counts positions after the removal. For A, B, C, calling MoveTo(0, 2)
            // removes A to leave B, C and then inserts at 2, giving B, C, A.
            this.privRuleList.RemoveAt(iRuleIdx);
            this.privRuleList.Insert(iNewRuleIdx, Rule);

            return true;
         }
      }

      /// <summary>
      /// Add a rule to the end of the list
      /// </summary>
      /// <param name="RuleRec">Rule</param>
      /// <returns>Success</returns>
      public Boolean AddRule(CRules.CRuleRecord RuleRec)
      {
         // Uses the same name fallback as ParseRule and SetRule, and it changes the passed record.
         if (RuleRec.Name == "")
         {
            RuleRec.Name = Fnc.GetFirstWord(RuleRec.Comment);
            if (RuleRec.Name == "")
            {
               RuleRec.Name = RuleRec.Header;
            }
         }

         this.privRuleList.Add(RuleRec);
         return true;
      }

      /// <summary>
      /// Add a rule at a dedicated position (if index=-1 rule will be added at the end of the list)
      /// </summary>
      /// <param name="RuleRec">Rule</param>
      /// <param name="iRuleIdx">Position</param>
      /// <returns>Success</returns>
      public Boolean AddRule(CRules.CRuleRecord RuleRec, Int32 iRuleIdx)
      {
         if (RuleRec.Name == "")
         {
            RuleRec.Name = Fnc.GetFirstWord(RuleRec.Comment);
            if (RuleRec.Name == "")
            {
               RuleRec.Name = RuleRec.Header;
            }
         }

         // Any index outside 0..Count-1, including -1, appends instead. A valid index puts the
         // rule before the one currently at that position.
         if ((iRuleIdx < 0) || (iRuleIdx > this.privRuleList.Count - 1))
         {
            this.privRuleList.Add(RuleRec);
         }
         else
         {
            this.privRuleList.Insert(iRuleIdx, RuleRec);
         }
         return true;
      }


      /// <summary>
      /// Convert a string to a rule (returns null if the rule failed)
      /// </summary>
      /// <param name="sRule">Rule string</param>
      /// <returns>Rule (returns null if the rule failed)</returns>
      private CRules.CRuleRecord ParseRule(string sRule, out string sRuleErrorMessage)
      {
         sRuleErrorMessage = "";
         CRules.CRuleRecord Rule = new CRules.CRuleRecord();

         // Tabs count as spaces. The '\0' continuation marks become spaces only after the Trim, so
         // they still separate the joined lines.
         sRule = sRule.Replace('\t', ' ').Trim();
         sRule = sRule.Replace('\0', ' ');

         //Connection of the rule to the last rule
         if (sRule.StartsWith("&"))
         {
            Rule.Connect = '&';
            sRule = Fnc.StrMid(sRule, 1).TrimStart();
         }
         if (sRule.StartsWith("?"))
         {
            Rule.Connect = '?';
            sRule = Fnc.StrMid(sRule, 1).TrimStart();
         }

         //Get the rule name
         Int32 iBracketPos;
         // A leading "{...}" is the name, with "\{" and "\}" inside it unescaped afterwards. If no
         // closing brace is found, the text is left as it is and the '{' becomes part of the
         // header.
         if (sRule.StartsWith("{"))
         {
            iBracketPos = Fnc.NextIndexOfCharEx(sRule, '}', 1, '\\');
            if (iBracketPos > -1)
            {
               Rule.Name = Fnc.StrMid(sRule, 1, iBracketPos - 1);
               sRule = Fnc.StrMid(sRule, iBracketPos + 1).TrimStart();

               Rule.Name = Rule.Name.Replace("\\{", "{");
               Rule.Name = Rule.Name.Replace("\\}", "}");
            }
         }

         //Get the comment
         if (sRule.EndsWith("]"))
         {
            iBracketPos = Fnc.PrevIndexOfCharEx(sRule, '[', sRule.Length - 2, '\\');
            if (iBracketPos > -1)
            {
               Rule.Comment = Fnc.StrMid(sRule, iBracketPos + 1, sRule.Length - iBracketPos - 2);
               sRule = Fnc.StrLeft(sRule, iBracketPos).TrimEnd();

               Rule.Comment = Rule.Comment.Replace("\\[", "[");
               Rule.Comment = Rule.Comment.Replace("\\]", "]");
            }
         }

         //Get the header
         Int32 iSpacePos = sRule.IndexOf(' ');
         // Header, score and options are each taken up to the next space, so each must be followed
         // by more text. A line with only those three fields fails at the options step.
         if (iSpacePos > -1)
         {
            Rule.Header = Fnc.StrLeft(sRule, iSpacePos);
            sRule = Fnc.StrMid(sRule, iSpacePos+1).TrimStart();
         }
         else
         {
               sRuleErrorMessage = "The header field has an invalid format.";
               return null;
         }

         //Get the score
         iSpacePos = sRule.IndexOf(' ');
         if (iSpacePos > -1)
         {
            try
            {
               // Convert.ToInt64 throws on text that is not numeric or is out of range, and this
               // is reported as a score format error. Negative scores are accepted.
               Rule.Score = Convert.ToInt64(Fnc.StrLeft(sRule, iSpacePos));
            }
            catch
            {
               sRuleErrorMessage = "The score field has an invalid format.";
               return null;
            }
            sRule = Fnc.StrMid(sRule, iSpacePos + 1).TrimStart();
         }
         else
         {
            sRuleErrorMessage = "The score field has an invalid format.";
            return null;
         }

         //Get the options
         iSpacePos = sRule.IndexOf(' ');
         if (iSpacePos > -1)
         {
            Rule.Options = Fnc.StrLeft(sRule, iSpacePos);
            sRule = Fnc.StrMid(sRule, iSpacePos + 1).TrimStart();
         }
         else
         {
            sRuleErrorMessage = "The options field has an invalid format.";
            return null;
         }
         
         //Get the rule
         if (sRule.StartsWith("\"") && sRule.EndsWith("\""))
         {
            Rule.Rule = Fnc.StrMid(sRule, 1, sRule.Length-2);
         }
         else
         {
            sRuleErrorMessage = "The rule field has an invalid format.";
            return null;
         }

         //check for valid values
         if (Rule.Header == "") sRuleErrorMessage = "The header field has an invalid format.";
         if (Rule.Options == "") sRuleErrorMessage = "The options field has an invalid format.";

         // A null result makes AddFromFile stop reading and report sRuleErrorMessage together with
         // the line number.
         if (sRuleErrorMessage != "")
         {
            return null;
         }
         else
         {
            //if name is empty, set it to the first word of the comment (or to the header field)
            if (Rule.Name == "")
            {
               // The name falls back to the comment's first word as returned by GetFirstWord, and
               // then to the header, so a parsed rule never has an empty name.
               Rule.Name = Fnc.GetFirstWord(Rule.Comment);
               if (Rule.Name == "")
               {
                  Rule.Name = Rule.Header;
               }
            }

            return Rule;
         }
      }

      /// <summary>
      /// Custom comparer to sort a list<CRuleRecord>
      /// </summary>
      internal class RuleComparerAsc : IComparer<CRules.CRuleRecord>
      {
         /// <summary>
         /// Holds the field name given at construction, one of "RULE", "DATA" or "SCORE". Any other
         /// value makes Compare return 0 for every pair.
         /// </summary>
         private string privFieldName = "";


         public RuleComparerAsc(string sFieldName)
         {
            this.privFieldName = sFieldName;
         }

         /// <summary>
         /// RULE compares scores when the rule texts are equal and otherwise compares the joker
         /// forms. DATA compares joker forms within the same header and otherwise compares the
         /// display names from HeaderNameToDisplayName. SCORE falls back to the joker form when
         /// scores are equal.
         /// </summary>
         public int Compare(CRules.CRuleRecord x, CRules.CRuleRecord y)
         {
            if (this.privFieldName == "RULE")
            {
               if (x.Rule == y.Rule)
                  return x.Score.CompareTo(y.Score);
               else
                  return CRules.RuleToRuleJoker(x).CompareTo(CRules.RuleToRuleJoker(y));
            }
            else if (this.privFieldName == "DATA")
            {
               if (x.Header == y.Header)
                  return CRules.RuleToRuleJoker(x).CompareTo(CRules.RuleToRuleJoker(y));
               else
                  return HlpMain.HeaderNameToDisplayName(x.Header).CompareTo(HlpMain.HeaderNameToDisplayName(y.Header));
            }
            else if (this.privFieldName == "SCORE")
            {
               if (x.Score == y.Score)
                  return CRules.RuleToRuleJoker(x).CompareTo(CRules.RuleToRuleJoker(y));
               else
               {
                  if (x.Score < y.Score)
                     return 1;
                  else
                     return -1;
               }
            }
            return 0;
         }
      } //end class RuleComparerAsc


      /// <summary>
      /// Custom comparer to sort a list<CRuleRecord>
      /// </summary>
      internal class RuleComparerDesc : IComparer<CRules.CRuleRecord>
      {
         /// <summary>
         /// Same field names as in RuleComparerAsc; any other value compares every pair as equal.
         /// </summary>
         private string privFieldName = "";


         public RuleComparerDesc(string sFieldName)
         {
            this.privFieldName = sFieldName;
         }

         /// <summary>
         /// Mirrors RuleComparerAsc.Compare, with x and y swapped in every comparison.
         /// </summary>
         public int Compare(CRules.CRuleRecord x, CRules.CRuleRecord y)
         {
            if (this.privFieldName == "RULE")
            {
               if (x.Rule == y.Rule)
                  return y.Score.CompareTo(x.Score);
               else
                  return CRules.RuleToRuleJoker(y).CompareTo(CRules.RuleToRuleJoker(x));
            }
            else if (this.privFieldName == "DATA")
            {
               if (x.Header == y.Header)
                  return CRules.RuleToRuleJoker(y).CompareTo(CRules.RuleToRuleJoker(x));
               else
                  return HlpMain.HeaderNameToDisplayName(y.Header).CompareTo(HlpMain.HeaderNameToDisplayName(x.Header));
            }
            else if (this.privFieldName == "SCORE")
            {
               if (x.Score == y.Score)
                  return CRules.RuleToRuleJoker(y).CompareTo(CRules.RuleToRuleJoker(x));
               else
               {
                  if (y.Score < x.Score)
                     return 1;
                  else
                     return -1;
               }
            }
            return 0;
         }
      } //end class RuleComparerDesc


      /// <summary>
      /// Sort rule list (Allowed fields: RULE, DATA, SCORE)
      /// </summary>
      /// <param name="FieldName">Fieldname</param>
      /// <param name="Descending">If true, the list is sorted in descending order</param>
      /// <returns>Success</returns>
      public Boolean Sort(string sFieldName, Boolean bDescending)
      {
         try
         {
            // The comparer is chosen by direction. If a comparer throws, List.Sort passes the
            // exception on and the catch returns false before the last-sort fields are updated.
            if (bDescending)
            {
               RuleComparerDesc SortDesc = new RuleComparerDesc(sFieldName);
               this.privRuleList.Sort(SortDesc);

               this.LastSortColumnDescending = true;
            }
            else
            {
               RuleComparerAsc SortAsc = new RuleComparerAsc(sFieldName);
               this.privRuleList.Sort(SortAsc);

               this.LastSortColumnDescending = false;
            }

            this.LastSortedColumn = sFieldName;
            return true;
         }
         catch
         {
            return false;
         }
      }

      #region CRuleRecord
      /// <summary>
      /// Single rule
      /// </summary>
      public class CRuleRecord
      {
         /// <summary>
         /// Left empty by CreateFilters for the score-range rules; ParseRule, SetRule and AddRule
         /// fill it when it is empty.
         /// </summary>
         public string Name = "";
         /// <summary>
         /// ' ' means no connection, while '&amp;' or '?' comes from a rule's leading character;
         /// SaveToFile writes it back before the name.
         /// </summary>
         public char Connect = ' ';
         public string Header = "";
         public string Rule = "";
         /// <summary>
         /// Int64, so negative values and values beyond Int32 parse; CreateFilters maps the
         /// UInt32.MaxValue markers to 100 or 0.
         /// </summary>
         public Int64 Score = 0;
         /// <summary>
         /// Option letters form a single token with no spaces, because ParseRule ends the field at
         /// the first space; '|' joins extra parts, as in "IS|+Z".
         /// </summary>
         public string Options = "";
         public string Comment = "";
      }

      /// <summary>
      /// Convert a RULE to a RulerJoker
      /// </summary>
      public static string RuleToRuleJoker(CRules.CRuleRecord RuleRec)
      {
         // Used as the sort key by both comparers. The rule text is changed only when Options
         // begins with 'S' and the header starts with "SPAM" or ends with "WORD", in any case.
         // Then a leading space is removed, or else '*' is prepended, and the same is done at the
         // end. For example, "cash" gives "*cash*" and " cash " gives "cash".
         string sRule = RuleRec.Rule;
         if (RuleRec.Options.Length > 0)
         {
            if (RuleRec.Options.IndexOf('S', 0) == 0)
            {
               if ((RuleRec.Header.StartsWith("SPAM", StringComparison.OrdinalIgnoreCase) || RuleRec.Header.EndsWith("WORD", StringComparison.OrdinalIgnoreCase)))
               {
                  if (sRule.StartsWith(" ")) sRule = Fnc.StrMid(sRule, 1); else sRule = "*" + sRule;
                  if (sRule.EndsWith(" ")) sRule = Fnc.StrLeft(sRule, sRule.Length - 1); else sRule = sRule + "*";
               }
            }
         }
         return sRule;
      }
      #endregion
   }
}
