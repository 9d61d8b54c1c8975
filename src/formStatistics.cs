/*
 * Shows filter statistics in three tabs: a grouped summary of the counters in HlpMain.Statistics
 * and HlpMain.BayesDB, a per-rule hit count, and a per-server DNSBL/URLBL table. The last two are
 * built by scanning the Message*.log files once, when the form is first shown, into privHitList
 * and privDnsblUrlblList. The hit list is displayed through a virtual ListView that reads the list
 * by index, while the blacklist view is refilled from its list after every sort. Column clicks
 * pass the column Tag to a comparer, and the search box walks the hit list forwards or, with
 * Shift, backwards with wrap-around.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Phalanx
{
   // forms

   public partial class formStatistics : Form
   {
      // private | children

      public class CHitStatRec
      {
         public String Rule  = "";
         public int    Count = 0;
      }

      /// <summary>
      /// One row of the blacklist tab, summed over all log lines that name the same server. Time
      /// holds the total milliseconds of the queries that did not time out.
      /// </summary>
      public class CBLStatRec
      {
         public int    ServerType = 0; // 1=DNSBL, 2=URLBL
         public String Server     = "";
         public int    Queries    = 0;
         public int    Hits       = 0;
         public long   Time       = 0;
         public int    Timeouts   = 0;
      }

      /// <summary>
      /// Orders hit records by the column name passed in. RULE sorts by rule text ascending, with
      /// the count breaking ties. COUNT sorts by count descending, with the rule text breaking
      /// ties. Any other name treats all records as equal.
      /// </summary>
      internal class HitComparer : IComparer<CHitStatRec>
      {
         private String privFieldName = "";

         public HitComparer(String sFieldName)
         {
            privFieldName = sFieldName;
         }

         public int Compare(CHitStatRec x, CHitStatRec y)
         {
            if (privFieldName == "RULE")
            {
               if (x.Rule == y.Rule) return x.Count.CompareTo(y.Count);
               else return x.Rule.CompareTo(y.Rule);
            }
            else if (privFieldName == "COUNT")
            {
               if (x.Count == y.Count) return x.Rule.CompareTo(y.Rule);               
               else
               {
                  // The result is inverted so that the larger count comes first, e.g. 7 before 3.
                  if (x.Count < y.Count) return 1;                  
                  else return -1;
               }
            }
            else
               return 0;
         }
      }

      /// <summary>
      /// Orders blacklist records by the column Tag. When the chosen values are equal, a second
      /// counter breaks the tie: hits for SERVER and QUERIES, queries for HITS, TIME and TIMEOUTS.
      /// The direction of each numeric comparison is left to the third argument of
      /// Fnc.CompareNumber, which is false only for TIME.
      /// </summary>
      internal class BLComparer : IComparer<CBLStatRec>
      {
         private String privFieldName = "";

         public BLComparer(String sFieldName)
         {
            privFieldName = sFieldName;
         }

         public int Compare(CBLStatRec x, CBLStatRec y)
         {
            if (privFieldName == "SERVER")
            {
               if (x.Server == y.Server) return Fnc.CompareNumber(x.Hits, y.Hits, true);
               else return x.Server.CompareTo(y.Server);
            }
            else if (privFieldName == "QUERIES")
            {
               if (x.Queries == y.Queries) return Fnc.CompareNumber(x.Hits, y.Hits, true);
               else
               {
                  return Fnc.CompareNumber(x.Queries, y.Queries, true);
               }
            }
            else if (privFieldName == "HITS")
            {
               if (x.Hits == y.Hits) return Fnc.CompareNumber(x.Queries, y.Queries, true);
               else
               {
                  return Fnc.CompareNumber(x.Hits, y.Hits, true);
               }
            }
            else if (privFieldName == "TIME")
            {
               if (x.Time == y.Time) return Fnc.CompareNumber(x.Queries, y.Queries, true);
               else
               {
                  return Fnc.CompareNumber(x.Time, y.Time, false);
               }
            }
            else if (privFieldName == "TIMEOUTS")
            {
               if (x.Timeouts == y.Timeouts) return Fnc.CompareNumber(x.Queries, y.Queries, true);
               else
               {
                  return Fnc.CompareNumber(x.Timeouts, y.Timeouts, true);
               }
            }
            else
               return 0;
         }
      }

      /// <summary>
      /// Filled by CreateStatistics and read by index from lvHits_RetrieveVirtualItem, so the
      /// view's VirtualListSize must match this list's Count. Reordering the list in place reorders
      /// the view.
      /// </summary>
      private List<CHitStatRec> privHitList        = new List<CHitStatRec>();
      /// <summary>
      /// Filled by CreateStatistics and copied into lvDnsblUrlbl by UpdateDnsblUrlblList. The view
      /// keeps no link back to this list, so every change needs a refill.
      /// </summary>
      private List<CBLStatRec>  privDnsblUrlblList = new List<CBLStatRec>();

      // public

      public formStatistics()
      {
         InitializeComponent();
      }

      // private

      private void formStatistics_Load(object sender, EventArgs e)
      {
         // Must run before Shown, because it creates the lvgGeneral group that ShowStatistics adds
         // the reset date to.
         UpdateLanguage();
      }

      private void formStatistics_FormClosing(object sender, FormClosingEventArgs e)
      {
         // The wait cursor is set only while Shown is loading. CreateStatistics pumps messages
         // with Application.DoEvents, so without this check a close request could arrive in the
         // middle of the analysis.
         if (this.Cursor == Cursors.WaitCursor) e.Cancel = true;
      }

      private void formStatistics_Shown(object sender, EventArgs e)
      {
         // All of this runs on the UI thread. The cursor doubles as the busy flag checked by
         // FormClosing, and it is reset whether or not CreateStatistics succeeds.
         this.Cursor = Cursors.WaitCursor;
         pnlHitSearch_Resize(sender, e);
         ShowStatistics();
         CreateStatistics();
         // This is set only after the list has been filled and sorted; an index beyond privHitList
         // would throw in lvHits_RetrieveVirtualItem.
         lvHits.VirtualListSize = privHitList.Count; // Virtual ListView needs to know
         UpdateDnsblUrlblList();
         RefreshColumnWidth();
         this.Cursor = Cursors.Default;
      }

      private void ShowStatistics()
      {
         // Rebuilds the summary from scratch, so it can be called again after a reset.
         lvStat.Items.Clear();

         // Only this row is conditional; every other row appears even when its counters are zero.
         if (HlpMain.Statistics.LastReset.Year > 1601)
         {
            AddStatItemStr(Lang.GetStr("Statistics.lvStat.lvgGeneral.LastResetTitle", "Zurückgesetzt am:") + " ",
               HlpMain.Statistics.LastReset.ToLocalTime().ToShortDateString() + " " + HlpMain.Statistics.LastReset.ToLocalTime().ToLongTimeString(), "lvgGeneral");
         }


         double fRatio;
         // Guards the percentage against division by zero; with no filtered headers the ratio
         // shows 0.00%.
         bool bRatioCalc = (HlpMain.Statistics.Headers.Total > 0);

         AddStatItemStr(Lang.GetStr("Statistics.lvStat.lvgHeaders.FilteredTitle", "Gefiltert:") + " ",
            Lang.GetStr("Statistics.lvStat.lvgHeaders.FilteredText", "{0} Kopfzeilen", HlpMain.Statistics.Headers.Total.ToString("#,##0")), "lvgHeaders");
         // Multi-value texts pass their arguments as one string joined by NUL characters, matching
         // {0}, {1} and {2} in order. The unclassified count is Total minus Spam and Ham, e.g. 100
         // - (30 + 50) = 20.
         AddStatItemStr(Lang.GetStr("Statistics.lvStat.lvgHeaders.ClassifiedTitle", "Klassifiziert:") + " ",
            Lang.GetStr("Statistics.lvStat.lvgHeaders.ClassifiedText", "{0} als Spam, {1} als Ham, {2} nicht klassifiziert",
            HlpMain.Statistics.Headers.Spam.ToString("#,##0") + "\0" + HlpMain.Statistics.Headers.Ham.ToString("#,##0") + "\0" + (HlpMain.Statistics.Headers.Total - (HlpMain.Statistics.Headers.Spam + HlpMain.Statistics.Headers.Ham)).ToString("#,##0")), "lvgHeaders");

         // Spam percentage, e.g. 100.0 / 400 * 100 gives 25.00 for 100 spam among 400 headers. The
         // 100.0 keeps the division in floating point.
         if (bRatioCalc) fRatio = 100.0 / HlpMain.Statistics.Headers.Total * HlpMain.Statistics.Headers.Spam;
         else fRatio = 0.00;
         AddStatItemStr(Lang.GetStr("Statistics.lvStat.lvgHeaders.RatioTitle", "Spamanteil:") + " ",	Lang.GetStr("Statistics.lvStat.lvgHeaders.RatioText", "{0}%", fRatio.ToString("#,##0.00")), "lvgHeaders");

         AddStatItemStr(Lang.GetStr("Statistics.lvStat.lvgHeaders.MarkedTitle", "Markiert:") + " ",
            Lang.GetStr("Statistics.lvStat.lvgHeaders.MarkedText", "{0} zum Ignorieren, {1} zum Löschen",
            HlpMain.Statistics.Headers.Ignored.ToString("#,##0") + "\0" + HlpMain.Statistics.Headers.Deleted.ToString("#,##0")), "lvgHeaders");

         // The guard is recomputed for messages, and fRatio is reused from the header block.
         bRatioCalc = (HlpMain.Statistics.Messages.Total > 0);
         AddStatItemStr(Lang.GetStr("Statistics.lvStat.lvgMessages.FilteredTitle", "Gefiltert:") + " ",
            Lang.GetStr("Statistics.lvStat.lvgMessages.FilteredText", "{0} Nachrichten", HlpMain.Statistics.Messages.Total.ToString("#,##0")), "lvgMessages");

         AddStatItemStr(Lang.GetStr("Statistics.lvStat.lvgMessages.ClassifiedTitle", "Klassifiziert:") + " ",
            Lang.GetStr("Statistics.lvStat.lvgMessages.ClassifiedText", "{0} als Spam, {1} als Ham, {2} nicht klassifiziert",
             HlpMain.Statistics.Messages.Spam.ToString("#,##0") + "\0" + HlpMain.Statistics.Messages.Ham.ToString("#,##0") + "\0" + (HlpMain.Statistics.Messages.Total - (HlpMain.Statistics.Messages.Spam + HlpMain.Statistics.Messages.Ham)).ToString("#,##0")), "lvgMessages");

         if (bRatioCalc) fRatio = 100.0 / HlpMain.Statistics.Messages.Total * HlpMain.Statistics.Messages.Spam;
         else fRatio = 0.00;
         AddStatItemStr(Lang.GetStr("Statistics.lvStat.lvgMessages.RatioTitle", "Spamanteil:") + " ", Lang.GetStr("Statistics.lvStat.lvgMessages.RatioText", "{0}%", fRatio.ToString("#,##0.00")), "lvgMessages");

         AddStatItemStr(Lang.GetStr("Statistics.lvStat.lvgMessages.MarkedTitle", "Markiert:") + " ",
            Lang.GetStr("Statistics.lvStat.lvgMessages.MarkedText", "{0} zum Ignorieren, {1} zum Löschen",
            HlpMain.Statistics.Messages.Ignored.ToString("#,##0") + "\0" + HlpMain.Statistics.Messages.Deleted.ToString("#,##0")), "lvgMessages");

         AddStatItemStr(Lang.GetStr("Statistics.lvStat.lvgBayes.FilteredTitle", "Gefiltert:") + " ",
            Lang.GetStr("Statistics.lvStat.lvgBayes.FilteredText", "{0} Nachrichten", HlpMain.Statistics.Bayes.Checked.ToString("#,##0")), "lvgBayes");
         AddStatItemStr(Lang.GetStr("Statistics.lvStat.lvgBayes.AutoLearnTitle", "Automatisch gelernt:") + " ",
            Lang.GetStr("Statistics.lvStat.lvgBayes.AutoLearnText", "{0} ({1} als Spam, {2} als Ham)",
            (HlpMain.Statistics.Bayes.AutoLearnedSpam + HlpMain.Statistics.Bayes.AutoLearnedHam).ToString("#,##0") + "\0" + HlpMain.Statistics.Bayes.AutoLearnedSpam.ToString("#,##0") + "\0" + HlpMain.Statistics.Bayes.AutoLearnedHam.ToString("#,##0")), "lvgBayes");

         AddStatItemStr(Lang.GetStr("Statistics.lvStat.lvgBayesDB.WordsTitle", "Wörter:") + " ",
            Lang.GetStr("Statistics.lvStat.lvgBayesDB.WordsText", "{0}", (HlpMain.BayesDB.BayesData.Count - 1).ToString("#,##0")), "lvgBayesDB");

         AddStatItemStr(Lang.GetStr("Statistics.lvStat.lvgBayesDB.MessagesTitle", "Nachrichten:") + " ",
            Lang.GetStr("Statistics.lvStat.lvgBayesDB.MessagesText", "{0} ({1} Spam, {2} Ham)",
            (HlpMain.BayesDB.SpamMessages + HlpMain.BayesDB.HamMessages).ToString("#,##0") + "\0" + HlpMain.BayesDB.SpamMessages.ToString("#,##0") + "\0" + HlpMain.BayesDB.HamMessages.ToString("#,##0")), "lvgBayesDB");

         // Stays Color.Empty when the database is balanced, which AddStatItemStr treats as no
         // highlight.
         Color clRatio = Color.Empty;

         // The ratio is always the larger count over the smaller, so it is at least 1, and the 1
         // goes on the smaller side. For example, 600 ham to 100 spam gives 6.00, shown as 1 spam
         // to 6.00 ham and colored LightCoral.
         if (HlpMain.BayesDB.HamMessages > HlpMain.BayesDB.SpamMessages)
         {
            fRatio = (double)HlpMain.BayesDB.HamMessages / (double)HlpMain.BayesDB.SpamMessages;
            // Above 5.00 both tests pass and the later LightCoral assignment wins; between 2.50
            // and 5.00 only Khaki applies.
            if (fRatio > 2.50) clRatio = Color.Khaki;
            if (fRatio > 5.00) clRatio = Color.LightCoral;
            AddStatItemStr(Lang.GetStr("Statistics.lvStat.lvgBayesDB.RatioTitle", "Verhältnis:") + " ",
               Lang.GetStr("Statistics.lvStat.lvgBayesDB.RatioText", "{0} Spam zu {1} Ham", "1\0" + fRatio.ToString("#,##0.00")), "lvgBayesDB", clRatio);
         }
         else if (HlpMain.BayesDB.HamMessages < HlpMain.BayesDB.SpamMessages)
         {
            fRatio = (double)HlpMain.BayesDB.SpamMessages / (double)HlpMain.BayesDB.HamMessages;
            if (fRatio > 2.50) clRatio = Color.Khaki;
            if (fRatio > 5.00) clRatio = Color.LightCoral;
            AddStatItemStr(Lang.GetStr("Statistics.lvStat.lvgBayesDB.RatioTitle", "Verhältnis:") + " ",
               Lang.GetStr("Statistics.lvStat.lvgBayesDB.RatioText", "{0} Spam zu {1} Ham", fRatio.ToString("#,##0.00") + "\01"), "lvgBayesDB", clRatio);
         }
         else
         {
            // Equal counts, including an empty database, are shown as 1 to 1 with no color.
            AddStatItemStr(Lang.GetStr("Statistics.lvStat.lvgBayesDB.RatioTitle", "Verhältnis:") + " ",
               Lang.GetStr("Statistics.lvStat.lvgBayesDB.RatioText", "{0} Spam zu {1} Ham", "1\01"), "lvgBayesDB");
         }

         // The name column is sized to fit its text, then the value column takes the remaining
         // client width.
         colStatName.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
         colStatValue.Width = lvStat.ClientSize.Width - colStatNone.Width - colStatName.Width;
      }

      /// <summary>
      /// Adds one row to lvStat: an empty first column, then the label and the value. The group is
      /// looked up by Name, so sGroup must match a group created in UpdateLanguage.
      /// </summary>
      private void AddStatItemStr(String sKey, String sValue, String sGroup, Color clColor)
      {
         ListViewItem item;
         item = lvStat.Items.Add("");
         item.Group = lvStat.Groups[sGroup];
         item.SubItems.Add(sKey);
         item.SubItems.Add(sValue);
         // Color.Empty keeps the list's default background.
         if (clColor != Color.Empty) item.BackColor = clColor;
      }

      private void AddStatItemStr(String sKey, String sValue, String sGroup)
      {
         AddStatItemStr(sKey, sValue, sGroup, Color.Empty);
      }

      private void formStatistics_KeyDown(object sender, KeyEventArgs e)
      {
         if (e.KeyCode == Keys.Escape) Close();
      }

      private void formStatistics_Resize(object sender, EventArgs e)
      {
         RefreshColumnWidth();
      }

      private void tcStat_SelectedIndexChanged(object sender, EventArgs e)
      {
         RefreshColumnWidth();
      }

      /// <summary>
      /// Gives the first column of each list all the width not taken by its fixed numeric columns.
      /// Called on resize, on tab change and after loading.
      /// </summary>
      private void RefreshColumnWidth()
      {
         colRules.Width = lvHits.ClientSize.Width - colRuleCount.Width;
         colBLServer.Width = lvDnsblUrlbl.ClientSize.Width - colBLQueries.Width - colBLHits.Width - colBLTime.Width - colBLTimeouts.Width;
      }

      /// <summary>
      /// Scans every Message*.log file line by line. Lines starting with "=== MESSAGE " count
      /// messages, "Match: " lines add a hit to the named rule, and DNSBL-Check/URLBL-Check lines
      /// update the named server's counters. Returns false with an error text when listing or
      /// loading fails. Otherwise it sorts hits by count and servers by hits, and writes the totals
      /// label.
      /// </summary>
      private bool CreateStatistics()
      {
         String[] sLogFiles = null;
         List<String> slText = new List<String>();
         int      iIndex1, iIndex2, i, iTime;
         String   sTmp;
         bool     bCheckResult, bCheckTimeout;

         int iMessages = 0;
         int iRules    = 0;

         slState.Text = Lang.GetStr("Statistics.lblHitsText.LoadAnalyse", "Die Protokolle werden geladen und analysiert...");
         // The status text is painted and messages are pumped before the blocking scan so the user
         // sees it; DoEvents is also called once per file.
         sbStat.Refresh();
         lblHitsText.Text = slState.Text;
         lblHitsText.Refresh();
         Application.DoEvents();

         try
         {
            sLogFiles = Fnc.GetFiles(HlpMain.Config.LogFilePath, "Message*.log", System.IO.SearchOption.TopDirectoryOnly);
         }
         catch
         {
            slState.Text = Lang.GetStr("Statistics.lblHitsText.NoLogFiles", "Es wurden keine zutreffenden Protokolldateien gefunden.");
            lblHitsText.Text = slState.Text;
            return false;
         }

         CHitStatRec recNewHitRule;
         CBLStatRec  recNewBLServer;

         foreach (String sLogFile in sLogFiles)
         {
            Application.DoEvents();
            // A load failure stops the whole scan; records already gathered from earlier files
            // remain in the lists, unsorted.
            if (!Fnc.LoadTextFileToStringList(sLogFile, ref slText, true, false))
            {
               slState.Text = Lang.GetStr("Statistics.lblHitsText.LoadError", "Die Protokolldateien konnten nicht geladen werden.");
               lblHitsText.Text = slState.Text;
               return false;
            }

            foreach (String sLogLine in slText)
            {
               if (sLogLine.StartsWith("=== MESSAGE "))
               {
                  // new message start
                  iMessages++;
               }
               else
               {
                  if (sLogLine.StartsWith("Match: "))
                  {
                     // The rule name is the text between the first "] (" and the next "), " after
                     // it. Lines without both markers are skipped and not counted.
                     iIndex1 = sLogLine.IndexOf("] (");
                     if (iIndex1 == -1) continue;
                     iIndex2 = sLogLine.IndexOf("), ", iIndex1 + 3);
                     if (iIndex2 == -1) continue;
                     // iRules counts every hit, while privHitList.Count counts distinct rules;
                     // both appear in the final label.
                     iRules++;

                     sTmp = Fnc.StrMid(sLogLine, (iIndex1 + 3), (iIndex2 - iIndex1 - 3));

                     // Uses an exact, case-sensitive match; a rule seen for the first time starts
                     // a record with a count of 1.
                     i = GetHitIndexOf(sTmp);
                     if (i > -1)
                     {
                        privHitList[i].Count++;
                     }
                     else
                     {
                        recNewHitRule = new CHitStatRec();
                        recNewHitRule.Rule = sTmp;
                        recNewHitRule.Count = 1;
                        privHitList.Add(recNewHitRule);
                     }
                  }

                  // DNSBL- or URLBL-Check
                  if (sLogLine.StartsWith("DNSBL-Check: ") || sLogLine.StartsWith("URLBL-Check: "))
                  {
                     // The server name lies between ": by " and " with ", and Fnc.StrPart keeps
                     // one ":"-separated part of it as the key.
                     iIndex1 = sLogLine.IndexOf(": by ");
                     if (iIndex1 == -1) continue;
                     iIndex2 = sLogLine.IndexOf(" with ", iIndex1 + 5);
                     if (iIndex2 == -1) continue;
                     sTmp = Fnc.StrPart(Fnc.StrMid(sLogLine, (iIndex1 + 5), (iIndex2 - iIndex1 - 5)), ":", 1);

                     i = GetBLIndexOf(sTmp);

                     // Listed and timed-out results are detected by a substring anywhere in the
                     // line.
                     bCheckResult = (sLogLine.IndexOf(" - listed (") > -1);
                     bCheckTimeout = (sLogLine.IndexOf(" - timed out.") > -1);

                     // A line without a parsable Time ... ms. section is skipped entirely and adds
                     // no query, even though its server was found. A non-numeric time counts as 0.
                     iIndex1 = sLogLine.IndexOf(". Time: ");
                     if (iIndex1 == -1) continue;
                     iIndex2 = sLogLine.IndexOf(" ms.", (iIndex1 + 8));
                     if (iIndex2 == -1) continue;
                     try { iTime = Convert.ToInt32(Fnc.StrMid(sLogLine, (iIndex1 + 8), (iIndex2 - iIndex1 - 8))); }
                     catch { iTime = 0; }

                     if (i > -1)
                     {
                        privDnsblUrlblList[i].Queries++;
                        if (bCheckResult) privDnsblUrlblList[i].Hits++;
                        // Timed-out queries add to Timeouts but not to Time, so
                        // UpdateDnsblUrlblList averages over Queries minus Timeouts.
                        if (bCheckTimeout) privDnsblUrlblList[i].Timeouts++;
                        else privDnsblUrlblList[i].Time += iTime;
                     }
                     else
                     {
                        recNewBLServer = new CBLStatRec();
                        // The type comes from the first line seen for a server. It is later used
                        // as the state image index, where 1 and 2 pick the second and third images
                        // of ilStat.
                        if (sLogLine.StartsWith("URLBL-Check: ")) recNewBLServer.ServerType = 2;
                        else recNewBLServer.ServerType = 1;
                        recNewBLServer.Server = sTmp;
                        recNewBLServer.Queries = 1;
                        if (bCheckResult) recNewBLServer.Hits = 1;
                        if (bCheckTimeout) recNewBLServer.Timeouts = 1;
                        else recNewBLServer.Time = iTime;
                        privDnsblUrlblList.Add(recNewBLServer);
                     }
                  }
               }
            }

         }

         SortHitList("COUNT");
         SortDnsblUrlblList("HITS");

         slState.Text = Lang.GetStr("Statistics.slState.Ready", "Bereit.");
         lblHitsText.Text = Lang.GetStr("Statistics.lblHitsText.Info", "{0} Treffer mit {1} Regeln in {2} Nachrichten.",
            (iRules).ToString("#,##0") + "\0" + privHitList.Count.ToString("#,##0") + "\0" + iMessages.ToString("#,##0"));

         return true;
      }

      /// <summary>
      /// A linear scan over all records, run once per matched log line.
      /// </summary>
      private int GetHitIndexOf(String sRule)
      {
         for (int i = 0; i < privHitList.Count; i++)
            if (privHitList[i].Rule == sRule) return i;
         return -1;
      }

      private int GetBLIndexOf(String sServer)
      {
         for (int i = 0; i < privDnsblUrlblList.Count; i++)
            if (privDnsblUrlblList[i].Server == sServer) return i;
         return -1;
      }

      /// <summary>
      /// Builds the row on demand from privHitList at the requested index. Nothing is cached, so
      /// sorting the list and refreshing the view is enough to reorder it.
      /// </summary>
      private void lvHits_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
      {
         ListViewItem lvItem = new ListViewItem();

         lvItem.Text = privHitList[e.ItemIndex].Rule;
         lvItem.SubItems.Add(privHitList[e.ItemIndex].Count.ToString("#,##0"));

         e.Item = lvItem;
      }

      private void lvHits_ColumnClick(object sender, ColumnClickEventArgs e)
      {
         // The column Tag (RULE or COUNT, set in the designer) selects the sort key. Clicking
         // again gives the same order, since no direction is toggled.
         SortHitList(lvHits.Columns[e.Column].Tag.ToString());
         lvHits.Refresh();
      }

      private void lvDnsblUrlbl_ColumnClick(object sender, ColumnClickEventArgs e)
      {
         SortDnsblUrlblList(lvDnsblUrlbl.Columns[e.Column].Tag.ToString());
         // lvDnsblUrlbl is not virtual, so its rows must be rebuilt after sorting.
         UpdateDnsblUrlblList();
      }

      private void UpdateDnsblUrlblList()
      {
         // BeginUpdate and EndUpdate suppress repainting while all rows are replaced.
         lvDnsblUrlbl.BeginUpdate();
         lvDnsblUrlbl.Items.Clear();

         ListViewItem lvItem;

         foreach (CBLStatRec recBL in privDnsblUrlblList)
         {
            lvItem = lvDnsblUrlbl.Items.Add(recBL.Server);
            lvItem.SubItems.Add(recBL.Queries.ToString());
            lvItem.SubItems.Add(recBL.Hits.ToString());
            // Average time per answered query: 400 ms over 10 queries with 2 timeouts shows 50.00.
            // If every query timed out, Time is 0 and 0.00 is shown.
            if ((recBL.Queries - recBL.Timeouts) > 0)
               lvItem.SubItems.Add(((double)recBL.Time / (double)(recBL.Queries - recBL.Timeouts)).ToString("#,##0.00"));
            else lvItem.SubItems.Add(recBL.Time.ToString("#,##0.00"));
            lvItem.SubItems.Add(recBL.Timeouts.ToString());
            lvItem.StateImageIndex = recBL.ServerType;
         }

         lvDnsblUrlbl.EndUpdate();
      }

      /// <summary>
      /// Sorts in place. Any exception from the comparer or the sort returns false and leaves the
      /// list in an unspecified order.
      /// </summary>
      public bool SortHitList(String sFieldName)
      {
         try
         {
            HitComparer comparer = new HitComparer(sFieldName);
            privHitList.Sort(comparer);
            return true;
         }
         catch { return false; }
      }

      public bool SortDnsblUrlblList(String sFieldName)
      {
         try
         {
            BLComparer comparer = new BLComparer(sFieldName);
            privDnsblUrlblList.Sort(comparer);
            return true;
         }
         catch { return false; }
      }

      private void btnStatReset_Click(object sender, EventArgs e)
      {
         // Only an explicit Yes resets; No, Cancel and closing the box do nothing.
         if (MessageBox.Show(Lang.GetStr("Statistics.MsgResetStatText", "Möchten Sie die Statistiken wirklich zurücksetzen?"), Lang.GetStr("Statistics.MsgResetStatTitle", "Statistiken zurücksetzen"),
            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes) return;

         HlpMain.ResetStatistics();

         // Only the summary tab is redrawn; the hit and blacklist tabs come from the log files and
         // are not recomputed.
         ShowStatistics();
      }

      private void pnlHitSearch_Resize(object sender, EventArgs e)
      {
         // Pins the search button to the right edge and stretches the text box to 3 px before it.
         // For example, a panel width of 485 and a button width of 138 put the button at 347 and
         // give the box 347 - 105 - 3 = 239.
         btnSearch.Left = pnlHitSearch.ClientSize.Width - btnSearch.Width;
         txtSearch.Width = btnSearch.Left - txtSearch.Left - 3;
         // This also runs once from Shown, so the search box starts with focus.
         txtSearch.Focus();
      }

      private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
      {
         // Enter starts a search; holding Shift with Enter searches backwards, because
         // btnSearch_Click reads ModifierKeys.
         if (e.KeyChar == (char)13) btnSearch_Click(sender, e);
      }

      /// <summary>
      /// Finds the next hit record whose rule contains the search text, ignoring case. It starts
      /// after the selected row and wraps to the top; with Shift held it searches upwards from the
      /// row before the selection and wraps to the bottom. Each search checks every record once,
      /// the selected one last, and shows a message when nothing matches.
      /// </summary>
      private void btnSearch_Click(object sender, EventArgs e)
      {
         if (txtSearch.Text.Length == 0) return;

         int iStart = 0;
         int i;

         if (ModifierKeys != Keys.Shift)
         {
            // E.g. with 5 rows and row 2 selected it checks 3 and 4, then 0, 1 and 2. With the
            // last row selected, the start wraps to 0.
            if (lvHits.SelectedIndices.Count > 0) iStart = lvHits.SelectedIndices[0] + 1;
            if (iStart > lvHits.Items.Count - 1) iStart = 0;

            for (i = iStart; i < privHitList.Count; i++)
            {
               if (privHitList[i].Rule.IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) > -1)
               {
                  lvHits.SelectedIndices.Clear();
                  // EnsureVisible comes first so the virtual row is scrolled into view before it
                  // is selected and focused.
                  lvHits.EnsureVisible(i);
                  lvHits.Items[i].Selected = true;
                  lvHits.Items[i].Focused = true;
                  return;
               }
            }

            for (i = 0; i < iStart; i++)
            {
               if (privHitList[i].Rule.IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) > -1)
               {
                  lvHits.SelectedIndices.Clear();
                  lvHits.EnsureVisible(i);
                  lvHits.Items[i].Selected = true;
                  lvHits.Items[i].Focused = true;
                  return;
               }
            }
         }
         else
         {
            // E.g. with 5 rows and row 2 selected it checks 1 and 0, then 4, 3 and 2. With row 0
            // selected, the first loop is skipped and the second covers all rows from the end.
            if (lvHits.SelectedIndices.Count > 0) iStart = lvHits.SelectedIndices[0] - 1;
            else iStart = privHitList.Count - 1;

            if (iStart > -1)
            {
               for (i = iStart; i > -1; i--)
               {
                  if (privHitList[i].Rule.IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) > -1)
                  {
                     lvHits.SelectedIndices.Clear();
                     lvHits.EnsureVisible(i);
                     lvHits.Items[i].Selected = true;
                     lvHits.Items[i].Focused = true;
                     return;
                  }
               }
            }

            for (i = privHitList.Count - 1; i > iStart; i--)
            {
               if (privHitList[i].Rule.IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) > -1)
               {
                  lvHits.SelectedIndices.Clear();
                  lvHits.EnsureVisible(i);
                  lvHits.Items[i].Selected = true;
                  lvHits.Items[i].Focused = true;
                  return;
               }
            }
         }

         MessageBox.Show(Lang.GetStr("Statistics.MsgSearchNoHitText", "Der Suchbegriff \"{0}\" wurde nicht gefunden.", txtSearch.Text), Lang.GetStr("Statistics.MsgSearchNoHitTitle", "Suchen"),
            MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
   }
}
