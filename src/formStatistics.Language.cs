/*
 * Applies the user's language and font to the statistics form. The font comes from two language
 * settings, and every caption, tab title, column header and summary group is re-read through
 * Lang.GetStr, with the German text as the fallback.
 */
using System;
using System.Windows.Forms;

namespace Phalanx
{
   partial class formStatistics : Form
   {
      // private

      private void UpdateLanguage()
      {
         // A missing or non-numeric size setting falls back to 8 points instead of failing the
         // form load.
         int iFontSize;
         try { iFontSize = Convert.ToInt32(Lang.GetStr("General.Font.Size", "8")); }
         catch { iFontSize = 8; }
         this.Font = new System.Drawing.Font(Lang.GetStr("General.Font.Name", "Tahoma"), iFontSize);

         // form
         this.Text = Lang.GetStr("Statistics.Form.Title", "Filter-Statistik");

         // Statistics Tab
         tabStat.Text = Lang.GetStr("Statistics.tabStat", "Statistiken");
         btnStatReset.Text = Lang.GetStr("Statistics.btnStatReset", "Statistiken zurücksetzen");

         // The summary groups are rebuilt rather than renamed, because the designer has no
         // lvgGeneral group. ShowStatistics looks groups up by these Name values, so a renamed
         // Name would leave its rows ungrouped.
         lvStat.Groups.Clear();
         ListViewGroup lvgGroup;
         lvgGroup = new ListViewGroup(Lang.GetStr("Statistics.lvgGeneral", "Allgemein"));
         lvgGroup.Name = "lvgGeneral";
         lvStat.Groups.Add(lvgGroup);
         lvgGroup = new ListViewGroup(Lang.GetStr("Statistics.lvgHeaders", "Kopfzeilen"));
         lvgGroup.Name = "lvgHeaders";
         lvStat.Groups.Add(lvgGroup);
         lvgGroup = new ListViewGroup(Lang.GetStr("Statistics.lvgMessages", "Nachrichten"));
         lvgGroup.Name = "lvgMessages";
         lvStat.Groups.Add(lvgGroup);
         lvgGroup = new ListViewGroup(Lang.GetStr("Statistics.lvgBayes", "Bayes"));
         lvgGroup.Name = "lvgBayes";
         lvStat.Groups.Add(lvgGroup);
         lvgGroup = new ListViewGroup(Lang.GetStr("Statistics.lvgBayesDB", "Bayes-Datenbank"));
         lvgGroup.Name = "lvgBayesDB";
         lvStat.Groups.Add(lvgGroup);

         // Hit Statistics Tab
         tabHits.Text = Lang.GetStr("Statistics.tabHits", "Treffer-Statistik");
         lblSearch.Text = Lang.GetStr("Statistics.lblSearch", "Suchbegriff:");
         btnSearch.Text = Lang.GetStr("Statistics.btnSearch", "Suchen");
         colRules.Text = Lang.GetStr("Statistics.colRules", "Regel");
         colRuleCount.Text = Lang.GetStr("Statistics.colRuleCount", "Treffer");
         // This is placeholder text; CreateStatistics overwrites it with the totals or an error
         // once the logs have been read.
         lblHitsText.Text = Lang.GetStr("Statistics.lblHitsText.Wait", "Bitte warten...");

         // DNSBL & URLBL Statistics Tab
         tabDnsblUrlbl.Text = Lang.GetStr("Statistics.tabDnsblUrlbl", "DNSBL- und URLBL-Statistik");
         // Only the column texts are translated. The sort keys live in each column's Tag, so
         // translation does not affect sorting.
         colBLServer.Text = Lang.GetStr("Statistics.colBLServer", "Server");
         colBLQueries.Text = Lang.GetStr("Statistics.colBLQueries", "Anfragen");
         colBLHits.Text = Lang.GetStr("Statistics.colBLHits", "Treffer");
         colBLTime.Text = Lang.GetStr("Statistics.colBLTime", "Zeit (ms)");
         colBLTimeouts.Text = Lang.GetStr("Statistics.colBLTimeouts", "Timeouts");
      }
   }
}
