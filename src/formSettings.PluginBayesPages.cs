/*
 * Event handlers and helpers for the settings form's plugin, Bayes, blacklist-server, filter-order
 * and user-rule pages. All of them read and change shared state held on HlpMain: the plugin
 * manager, the live Bayes database and its temporary counterpart, the rule sets and the temporary
 * settings. RefreshFilters rebuilds the filter list from the built-in filters, the loaded plugins
 * and the rule sets, and calls RefreshPluginsList on the way. RefreshControls resets the enabled
 * state of every toolbar and menu entry. Because it always turns plugin configuration off,
 * lvPlugins_SelectedIndexChanged must call it before re-enabling that entry for the selected
 * plugin.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;

namespace Phalanx
{
    public partial class formSettings : Form
    {
        #region  Event-Handler: Plugins-Context-Menu

        /// <summary>
        /// Lets the user pick a DLL and register it as a plugin. A path that is already registered
        /// only produces a warning and changes nothing. Otherwise AddPlugin's boolean result picks
        /// the error or success message. After either outcome, both the plugin list and the filter
        /// list are rebuilt.
        /// </summary>
        private void pmnuPluginsAdd_Click(object sender, EventArgs e)
        {
            // Dateiauswahldialog initialisieren
            dlgOpen.Title = Lang.GetStr("Settings.DlgPluginsAddTitle", "Plugin hinzufügen");
            // The filter string alternates description and pattern, separated by '|', so the
            // dialog offers "*.dll" first and "*.*" second.
            dlgOpen.Filter = Lang.GetStr("General.Filter.Plugin", "Plugin-Dateien (*.dll)") + "|*.dll|" +
                Lang.GetStr("General.Filter.All", "Alle Dateien (*.*)") + "|*.*";
            dlgOpen.DefaultExt = "dll";
            // The dialog starts in the "Plugins" subfolder under the application path, with a
            // directory separator appended.
            dlgOpen.InitialDirectory = HlpMain.Config.AppPath + "Plugins" + Path.DirectorySeparatorChar;
            // Any result other than OK, such as closing or cancelling the dialog, leaves the
            // plugin set untouched.
            if (dlgOpen.ShowDialog(this) == DialogResult.OK)
            {
                // existiert das Plugin bereits?
                CPluginRecord pRec = HlpMain.Plugins.GetPluginByPath(dlgOpen.FileName);
                // The duplicate check matches on the selected file path, so the same DLL cannot be
                // registered twice through this dialog.
                if (pRec != null)
                {
                    MessageBox.Show(
                        Lang.GetStr("Settings.MsgPluginsAddExistsText", "Das Plugin \"{0}\" ist bereits eingebunden.", dlgOpen.FileName),
                        Lang.GetStr("Settings.MsgPluginsAddTitle", "Plugin hinzufügen"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // Fehler beim Open von Plugin?
                    if (false == HlpMain.Plugins.AddPlugin(dlgOpen.FileName))
                    {
                        // AddPlugin returns false when the file cannot be used as a plugin. The
                        // message is still followed by the list refresh below.
                        MessageBox.Show(
                            Lang.GetStr("Settings.MsgPluginsAddErrText", "Die Datei \"{0}\" ist entweder kein Plugin für Phalanx,\\woder es ist veraltet oder fehlerhaft.", dlgOpen.FileName),
                            Lang.GetStr("Settings.MsgPluginsAddErrTitle", "Ungültiges Plugin"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // alles ok, Plugin eingefügt.
                        MessageBox.Show(
                            Lang.GetStr("Settings.MsgPluginsAddText", "Das Plugin wurde erfolgreich hinzugefügt und kann jetzt in der\\wFilterliste eingereiht und aktiviert werden.", dlgOpen.FileName),
                            Lang.GetStr("Settings.MsgPluginsAddTitle", "Plugin hinzufügen"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // PluginsListe aktualisieren
                    RefreshPluginsList(dlgOpen.FileName);
                    // The refresh runs even after a failed AddPlugin. Passing the chosen file name
                    // to RefreshPluginsList lets that list focus the file just added, and
                    // RefreshFilters adds the new plugin's entry to the filter order view.
                    RefreshFilters();
                }
            }
        }

        /// <summary>
        /// Removes the selected plugin after confirmation. Nothing happens unless exactly one row
        /// is selected, and only a "Yes" answer proceeds; "No" and "Cancel" both abort.
        /// </summary>
        private void pmnuPluginsDel_Click(object sender, EventArgs e)
        {
            // nur wenn ein Item markiert ist
            if (lvPlugins.SelectedIndices.Count != 1)
                return;

            // The row's caption is shown in the question. Sub-item 3 of the row holds the plugin's
            // file path, and that path is the key used to look the plugin record up for closing.
            int idx = lvPlugins.SelectedIndices[0];

            // nachfragen ob das Plugin wirklich gelöscht werden soll
            if (MessageBox.Show(
                Lang.GetStr("Settings.MsgPluginsDelText", "Möchten Sie das Plugin \"{0}\" aus der Liste entfernen?", lvPlugins.Items[idx].Text),
                Lang.GetStr("Settings.MsgPluginsDelTitle", "Plugin entfernen"),
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Plugin schliessen und entfernen
                HlpMain.Plugins.ClosePlugin(HlpMain.Plugins.GetPluginByPath(lvPlugins.Items[idx].SubItems[3].Text));

                // PluginsListe aktualisieren
                RefreshPluginsList("");
                // After the plugin is closed, the empty argument means no particular plugin is
                // focused when the list is rebuilt. The filter list is rebuilt as well so the
                // removed plugin's entry disappears.
                RefreshFilters();
            }
        }

        /// <summary>
        /// Opens the selected plugin's own configuration dialog, with this form as owner. It
        /// requires exactly one selected row and a plugin record found by the path in sub-item 3.
        /// </summary>
        private void pmnuPluginsConfig_Click(object sender, EventArgs e)
        {
            // nur wenn ein Item markiert ist
            if (lvPlugins.SelectedIndices.Count != 1)
                return;

            int idx = lvPlugins.SelectedIndices[0];

            CPluginRecord pRec = HlpMain.Plugins.GetPluginByPath(lvPlugins.Items[idx].SubItems[3].Text);
            if(pRec == null)
                return;
            // A record without an Instance is a plugin that could not be loaded, so there is
            // nothing to configure.
            if(pRec.Instance == null)
                return;

            // Dialog anzeigen
            pRec.Instance.Configure(this);
        }

        /// <summary>
        /// Updates the plugin detail labels for the current selection. It first resets the toolbar
        /// state and blanks every label, so an empty or multiple selection leaves the details empty
        /// rather than stale.
        /// </summary>
        private void lvPlugins_SelectedIndexChanged(object sender, EventArgs e)
        {
            // RefreshControls disables the configure entries. They are re-enabled further down
            // only when a valid plugin is selected, so this call has to come first.
            RefreshControls();

            // Infotexte leeren
            lblPluginNameText.Text = "";
            lblPluginAuthorText.Text = "";
            llPluginEMail.Text = "";
            llPluginURL.Text = "";
            lblPluginDescText.Text = "";

            // nur wenn ein Item markiert ist
            if (lvPlugins.SelectedIndices.Count != 1)
                return;

            // The plugin is identified by the file path stored in sub-item 3 of the selected row.
            CPluginRecord pRec = HlpMain.Plugins.GetPluginByPath(lvPlugins.Items[lvPlugins.SelectedIndices[0]].SubItems[3].Text);
            if(pRec == null)
                return;

            // ist das Plugin ungültig?
            if (pRec.Instance == null)
            {
                // An unloadable plugin shows only this marker. The configure entries stay disabled
                // because of the earlier RefreshControls call.
                lblPluginNameText.Text = Lang.GetStr("Settings.lblPluginNameText.Invalid", "Invalid plug-in");
                return;
            }

            // The plugin reports through its ConfigAvail flag whether it has a configuration
            // dialog. The toolbar button mirrors the menu entry.
            pmnuPluginsConfig.Enabled = pRec.Instance.GetPluginDataBool(PluginUtils.Plugin.ConfigAvail);
            tbPluginsConfig.Enabled = pmnuPluginsConfig.Enabled;

            // anzeigen
            lblPluginNameText.Text = pRec.Instance.GetPluginDataString(PluginUtils.PlugInfo.Name) + " " + pRec.Instance.GetPluginDataString(PluginUtils.PlugInfo.Version);
            lblPluginAuthorText.Text = pRec.Instance.GetPluginDataString(PluginUtils.PlugInfo.Author);
            llPluginEMail.Text = pRec.Instance.GetPluginDataString(PluginUtils.PlugInfo.EMail);
            llPluginURL.Text = pRec.Instance.GetPluginDataString(PluginUtils.PlugInfo.Website);
            lblPluginDescText.Text = pRec.Instance.GetPluginDataString(PluginUtils.PlugInfo.Description);
        }

        /// <summary>
        /// Opens the plugin's website through the shell. With UseShellExecute set, the operating
        /// system hands the label text to its registered default handler. Any exception, for
        /// example from empty or unusable text, is reported as a missing default browser.
        /// </summary>
        private void llPluginURL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = llPluginURL.Text;
                proc.StartInfo.UseShellExecute = true;
                proc.Start();
            }
            catch
            {
                MessageBox.Show(
                    this,
                    Lang.GetStr("General.MsgNoDefaultBrowserText", "Ihr Standard-Webbrowser konnte nicht geöffnet werden."),
                    Lang.GetStr("General.MsgNoDefaultBrowserTitle", "Standard-Webbrowser nicht gefunden"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the default mail client for the plugin's contact address by running a "mailto:"
        /// URI through the shell. Any failure is reported as a missing mail client.
        /// </summary>
        private void llPluginEMail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                // The label holds only the bare address, so the "mailto:" scheme is added here for
                // the shell to route it to the mail handler.
                proc.StartInfo.FileName = "mailto:" + llPluginEMail.Text;
                proc.StartInfo.UseShellExecute = true;
                proc.Start();
            }
            catch
            {
                MessageBox.Show(
                    this,
                    Lang.GetStr("General.MsgNoStdMailerText", "Ihr Standard-Mailclient konnte nicht geöffnet werden."),
                    Lang.GetStr("General.MsgNoStdMailerTitle", "Standard-Mailclient nicht gefunden"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Event-Handler: Bayes-Page

        /// <summary>
        /// The numeric threshold is editable only while its checkbox is ticked. The ham threshold
        /// handler below follows the same pattern.
        /// </summary>
        private void chkBayesLearnSpamScore_CheckedChanged(object sender, EventArgs e)
        {
            nudBayesLearnSpamScore.Enabled = chkBayesLearnSpamScore.Checked;
        }

        private void chkBayesLearnHamScore_CheckedChanged(object sender, EventArgs e)
        {
            nudBayesLearnHamScore.Enabled = chkBayesLearnHamScore.Checked;
        }

        /// <summary>
        /// Both bounds of the spam range are enabled or disabled together with their checkbox. The
        /// ham range handler below does the same for its pair.
        /// </summary>
        private void chkBayesLearnSpamFromTo_CheckedChanged(object sender, EventArgs e)
        {
            nudBayesLearnSpamFrom.Enabled = chkBayesLearnSpamFromTo.Checked;
            nudBayesLearnSpamTo.Enabled = chkBayesLearnSpamFromTo.Checked;
        }

        private void chkBayesLearnHamFromTo_CheckedChanged(object sender, EventArgs e)
        {
            nudBayesLearnHamFrom.Enabled = chkBayesLearnHamFromTo.Checked;
            nudBayesLearnHamTo.Enabled = chkBayesLearnHamFromTo.Checked;
        }

        #endregion

        #region  Event-Handler: Bayes-Page-Buttons

        /// <summary>
        /// Trains the Bayes filter with every .eml file in a chosen folder, marking each as spam.
        /// Words go into HlpMain.TempBayesDB, not the live database. While the loop runs, the
        /// navigation tree, the Bayes tabs, the three Bayes buttons and OK/Cancel are disabled, so
        /// Application.DoEvents cannot let the user start another run or close the form.
        /// </summary>
        private void btnBayesLearnSpam_Click(object sender, EventArgs e)
        {
            dlgFolder.Description = Lang.GetStr("Settings.DlgBayesLearnSpamTitle", "Bitte wählen Sie den Ordner aus, in dem sich die zu lernenden Spam-Mails befinden.");
            // The last used spam folder is offered again only if it still exists. Otherwise the
            // selection is cleared.
            if (Directory.Exists(HlpMain.Settings.Filter.Bayes.LearnLastSpamDir)) dlgFolder.SelectedPath = HlpMain.Settings.Filter.Bayes.LearnLastSpamDir;
            else dlgFolder.SelectedPath = "";
            // Only Cancel aborts. The chosen folder is then remembered in the settings before
            // training starts.
            if (dlgFolder.ShowDialog(this) == DialogResult.Cancel) return;

            HlpMain.Settings.Filter.Bayes.LearnLastSpamDir = dlgFolder.SelectedPath;
            tvOpt.Enabled = false;
            tcBayes.Enabled = false;
            btnBayesLearnHam.Enabled = false;
            btnBayesLearnSpam.Enabled = false;
            btnBayesClean.Enabled = false;
            btnOk.Enabled = false;
            btnCancel.Enabled = false;

            CBayesCheck bcheck;
            MsgParser parser = new MsgParser();
            string contents;
            // Only the top level of the folder is searched, so .eml files in subfolders are not
            // learned.
            string sPath = Fnc.AddPathSlash(dlgFolder.SelectedPath);
            string[] files = Fnc.GetFiles(sPath, "*.eml", SearchOption.TopDirectoryOnly);
            foreach (string fname in files)
            {
                // Each file is read with the Windows-1252 code page and parsed into the single
                // reused parser. A fresh CBayesCheck then takes the parsed words for that one
                // message.
                contents = Fnc.LoadTextFile(fname, Encoding.GetEncoding(1252));
                parser.LoadFromString(contents);
                bcheck = new CBayesCheck(parser);
                // TempBayesDB is passed by reference and receives the words tagged with the spam
                // mark. The ham handler passes the ham mark instead.
                bcheck.AddWordsToDB(ref HlpMain.TempBayesDB, CBayesCheck.SPAMMARK_SPAM);
                bcheck = null;
                // Entry 0 of BayesData is treated as a counter record, and the cleanup loops skip
                // it. Its InSpam from the live and temporary databases is summed to show the
                // running number of learned spam messages. For example, 1200 in the live database
                // plus 35 in the temporary one displays "1,235".
                lblBayesMsgSpam.Text = (HlpMain.BayesDB.BayesData[0].InSpam + HlpMain.TempBayesDB.BayesData[0].InSpam).ToString("#,##0");
                // Pumping messages here repaints the counter label after each file. The disabled
                // controls keep the user from reentering this handler in the meantime.
                Application.DoEvents();
            }

            // The count reported is the number of .eml files found, formatted with thousands
            // separators.
            MessageBox.Show(
                Lang.GetStr("Settings.MsgBayesLearnSpamText", "Es wurden {0} Nachrichten als Spam zur Datenbank hinzugefügt.", files.Length.ToString("#,##0")),
                Lang.GetStr("Settings.MsgBayesLearnSpamTitle", "Spam lernen"),
                MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Restores every control disabled before the loop, in the same set.
            tvOpt.Enabled = true;
            tcBayes.Enabled = true;
            btnBayesLearnHam.Enabled = true;
            btnBayesLearnSpam.Enabled = true;
            btnBayesClean.Enabled = true;
            btnOk.Enabled = true;
            btnCancel.Enabled = true;
        }

        /// <summary>
        /// Ham counterpart of btnBayesLearnSpam_Click. It uses the remembered ham folder, the ham
        /// mark and entry 0's InHam counter for display, but the same disable, learn and re-enable
        /// sequence.
        /// </summary>
        private void btnBayesLearnHam_Click(object sender, EventArgs e)
        {
            dlgFolder.Description = Lang.GetStr("Settings.DlgBayesLearnHamTitle", "Bitte wählen Sie den Ordner aus, in dem sich die zu lernenden Ham-Mails befinden.");
            if (Directory.Exists(HlpMain.Settings.Filter.Bayes.LearnLastHamDir)) dlgFolder.SelectedPath = HlpMain.Settings.Filter.Bayes.LearnLastHamDir;
            else dlgFolder.SelectedPath = "";
            if (dlgFolder.ShowDialog(this) == DialogResult.Cancel) return;

            HlpMain.Settings.Filter.Bayes.LearnLastHamDir = dlgFolder.SelectedPath;
            tvOpt.Enabled = false;
            tcBayes.Enabled = false;
            btnBayesLearnHam.Enabled = false;
            btnBayesLearnSpam.Enabled = false;
            btnBayesClean.Enabled = false;
            btnOk.Enabled = false;
            btnCancel.Enabled = false;

            CBayesCheck bcheck;
            MsgParser parser = new MsgParser();
            string contents;
            string sPath = Fnc.AddPathSlash(dlgFolder.SelectedPath);
            string[] files = Fnc.GetFiles(sPath, "*.eml", SearchOption.TopDirectoryOnly);
            foreach (string fname in files)
            {
                contents = Fnc.LoadTextFile(fname, Encoding.GetEncoding(1252));
                parser.LoadFromString(contents);
                bcheck = new CBayesCheck(parser);
                // Words are tagged with the ham mark and added to the temporary database.
                bcheck.AddWordsToDB(ref HlpMain.TempBayesDB, CBayesCheck.SPAMMARK_HAM);
                bcheck = null;
                lblBayesMsgHam.Text = (HlpMain.BayesDB.BayesData[0].InHam + HlpMain.TempBayesDB.BayesData[0].InHam).ToString("#,##0");
                Application.DoEvents();
            }

            MessageBox.Show(
                Lang.GetStr("Settings.MsgBayesLearnHamText", "Es wurden {0} Nachrichten als Ham zur Datenbank hinzugefügt.", files.Length.ToString("#,##0")),
                Lang.GetStr("Settings.MsgBayesLearnHamTitle", "Ham lernen"),
                MessageBoxButtons.OK, MessageBoxIcon.Information);

            tvOpt.Enabled = true;
            tcBayes.Enabled = true;
            btnBayesLearnHam.Enabled = true;
            btnBayesLearnSpam.Enabled = true;
            btnBayesClean.Enabled = true;
            btnOk.Enabled = true;
            btnCancel.Enabled = true;
        }

        /// <summary>
        /// Removes rare words from the live Bayes database. A word is rare when InHam + InSpam is
        /// below the minimum count set on the page. Counter entry 0 is never counted or removed. If
        /// undo data still exists, the user must first confirm all pending corrections, which
        /// clears the undo store; otherwise the cleanup is abandoned.
        /// </summary>
        private void btnBayesClean_Click(object sender, EventArgs e)
        {
            DialogResult res;

            // The numeric control's decimal value is truncated to an unsigned minimum count.
            uint iMinWC = (uint)nudBayesMinWordCount.Value;

            uint nMatching = 0;
            // First pass, counting only. It walks the entries from the end down to index 1. For
            // example, with a minimum of 3, a word seen twice in ham and never in spam (2 < 3) is
            // counted, while one seen twice in ham and once in spam (3) is not.
            for (int i = HlpMain.BayesDB.BayesData.Count - 1; i >= 1; i--)
            {
                if (HlpMain.BayesDB.BayesData[i].InHam + HlpMain.BayesDB.BayesData[i].InSpam < iMinWC)
                    nMatching++;
            }
            // With no rare words there is nothing to remove, so the user is only told that every
            // word is significant.
            if (nMatching < 1)
            {
                MessageBox.Show(
                    Lang.GetStr("Settings.MsgBayesCleanOnlySigText", "In der Datenbank befinden sich derzeit nur signifikante Wörter."),
                    Lang.GetStr("Settings.MsgBayesCleanTitle", "Bayes-Datenbank bereinigen"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // erst prüfen, ob Umkehrfunktionen noch zur Verfügung stehen
                if (CBayesCheck.BayesUndoCount > 0)
                {
                    // The two numbers are joined with a null character into one argument, matching
                    // the {0} (rare words) and {1} (correctable messages) placeholders. Cancel is
                    // the default button.
                    res = MessageBox.Show(
                    Lang.GetStr("Settings.MsgBayesCleanUndoText", "In der Datenbank befinden sich {0} Wörter, die derzeit nicht signifikant für die Prüfung sind.\\w" +
                        "\\wBevor die Bayes-Datenbank bereinigt werden kann, müssen alle korrigierbare Nachrichten bestätigt werden.\\w" +
                        "Derzeit können noch {1} Nachrichten korrigiert werden.\\w" +
                        "\\wSollen alle korrigierbaren Nachrichten jetzt bestätigt werden?", nMatching.ToString("#,##0") + "\0" + 
                        CBayesCheck.BayesUndoCount.ToString("#,##0")),
                    Lang.GetStr("Settings.MsgBayesCleanTitle", "Bayes-Datenbank bereinigen"),
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);

                    // Only "Yes" continues. "No" and "Cancel" both leave the database untouched.
                    if (res == DialogResult.Yes)
                    {
                        // Pending corrections are confirmed and the undo data is cleared before
                        // any word is deleted.
                        CBayesCheck.BayesUndoCleanMessageStore(true, true);
                        CBayesCheck.BayesUndoCleanDB();
                    }
                    else
                    {
                        // Abbruch
                        return;
                    }
                }

                // Bayes-Datenbank bereinigen
                res = MessageBox.Show(
                    Lang.GetStr("Settings.MsgBayesCleanRemoveText", "In der Datenbank befinden sich {0} Wörter, die derzeit nicht signifikant für die Prüfung sind.\\w" +
                        "Es werden alle Wörter entfernt, die bisher weniger als {1} mal in Nachrichten vorgekommen sind.\\w" +
                        "\\wDas Enfernen dieser Wörter kann die Funktion des Bayes-Filters beeinträchtigen.\\w" +
                        "Möchten Sie diese Wörter wirklich aus der Datenbank entfernen?", nMatching.ToString("#,##0") + "\0" + iMinWC.ToString("#,##0")),
                    Lang.GetStr("Settings.MsgBayesCleanTitle", "Bayes-Datenbank bereinigen"),
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // A second confirmation states the threshold used. Only "Yes" deletes.
                if (res == DialogResult.Yes)
                {
                    // Deleting from the highest index downward keeps the indices still to be
                    // visited valid after each RemoveAt. The condition matches the counting pass,
                    // so exactly the counted words are removed and entry 0 stays.
                    for (int i = HlpMain.BayesDB.BayesData.Count - 1; i >= 1; i--)
                    {
                        if (HlpMain.BayesDB.BayesData[i].InHam + HlpMain.BayesDB.BayesData[i].InSpam < iMinWC)
                            HlpMain.BayesDB.BayesData.RemoveAt(i);
                    }
                }
            }
        }
        #endregion

        #region  Event-Handler: DNSBL-Page & URLBL-Page

        /// <summary>
        /// Writes a blacklist server list to a file, overwriting it, as UTF-8. Each server is one
        /// line with four fields separated by colons: "1" or "0" for active, the server name, the
        /// timeout and the score. For example, an active server with timeout 10 and score 5 becomes
        /// "1:&lt;server&gt;:10:5". An empty list produces an empty file. Any exception makes the
        /// method return false instead of throwing.
        /// </summary>
        private bool SaveBLServerList(string sFileName, List<CBLServer> ServerList)
        {
            StreamWriter tw = null;
            try
            {
                tw = new StreamWriter(sFileName, false, Encoding.UTF8);
                string sActive;
                foreach (CBLServer server in ServerList)
                {
                    if (server.Active) sActive = "1"; else sActive = "0";
                    // Fields are written with ToString() without separators, unlike the "#,##0"
                    // display format used in the list view.
                    tw.WriteLine(sActive + ":" + server.Server + ":" + server.Timeout.ToString() + ":" + server.Score.ToString());
                }
                // The finally block still runs after this return, so the writer is closed and
                // flushed before the caller sees true.
                return true;
            }
            catch 
            {
                return false;
            }
            finally 
            {
                // The writer is null only if the constructor itself failed, for example because
                // the path could not be opened.
                if (tw != null) tw.Close();
            }
        }

        /// <summary>
        /// Rebuilds a DNSBL or URLBL list view from a server list. It keeps the selected row
        /// position where possible, falls back to the first row, and stretches the server column
        /// for the two known list views.
        /// </summary>
        private void RefreshBLServerList(ListView lvList, List<CBLServer> ServerList)
        {
            // gerad ausgewähltes Item holen
            int idx = 0;
            // With zero or several rows selected, the position defaults to 0.
            if (lvList.SelectedIndices.Count == 1) idx = lvList.SelectedIndices[0];

            lvList.Items.Clear();
            ListViewItem item;
            foreach (CBLServer server in ServerList)
            {
                item = lvList.Items.Add(server.Server);
                item.Checked = server.Active;
                item.SubItems.Add(server.Timeout.ToString("#,##0"));
                // Scores equal to the special spam or ham score constants are shown as localized
                // SPAM/HAM marks. Any other score is shown as its number.
                if (server.Score == HlpMain.Score_Spam)
                    item.SubItems.Add(Lang.GetStr("General.ScoreMark.Spam", "SPAM"));
                else if (server.Score == HlpMain.Score_Ham)
                    item.SubItems.Add(Lang.GetStr("General.ScoreMark.Ham", "HAM"));
                else
                    item.SubItems.Add(server.Score.ToString());
            }

            // wenn kein Item markier ist, dann 1. Item markieren
            if (idx < 0 || idx >= lvList.Items.Count) idx = 0;
            // The remembered index is reset to 0 if the list shrank below it. For example, a
            // selection at row 4 in a list rebuilt with 3 servers moves to row 0, not to the last
            // row. Selection only happens when there is at least one row.
            if (lvList.Items.Count > 0)
            {
                lvList.Items[idx].Selected = true;
                lvList.Items[idx].Focused = true;
                lvList.EnsureVisible(idx);
            }

            // Spaltenbreite anpassen
            if (lvList.Name == "lvDnsbl") colDnsblServer.Width = lvDnsbl.ClientSize.Width - colDnsblTimeout.Width - colDnsblScore.Width;
            // The column is matched by the list's control name. The server column gets the client
            // width left over after the timeout and score columns, so the three columns fill the
            // view.
            if (lvList.Name == "lvUrlbl") colUrlblServer.Width = lvUrlbl.ClientSize.Width - colUrlblTimeout.Width - colUrlblScore.Width;
        }
        #endregion

        #region  Event-Handler: Filter-Page

        /// <summary>
        /// Rebuilds the filter-order list. The tag on each entry is the key ShowFilterInfo
        /// dispatches on: fixed words for the seven built-in filters, "PLG_" plus the upper-cased
        /// plugin unique ID, and "RS_" plus the rule set ID. The items are added in a fixed order
        /// and then rearranged by the saved filter order.
        /// </summary>
        private void RefreshFilters()
        {
            // FilterListe neu aufbauen
            lvFilter.Items.Clear();
            ListViewItem it;

            // Built-in filters are added first, each with a fixed tag and image.
            it = new ListViewItem(Lang.GetStr("Settings.tnWhite", "Bekannte Absender"));
            it.Tag = "WHITE";
            it.ImageIndex = 4;
            lvFilter.Items.Add(it);

            it = new ListViewItem(Lang.GetStr("Settings.tnMailing", "Mailing-Listen"));
            it.Tag = "MAILING";
            it.ImageIndex = 4;
            lvFilter.Items.Add(it);

            it = new ListViewItem(Lang.GetStr("Settings.tnBlack", "Geblockte Absender"));
            it.Tag = "BLACK";
            it.ImageIndex = 5;
            lvFilter.Items.Add(it);

            it = new ListViewItem(Lang.GetStr("Settings.tnRules", "Benutzerdefinierte Regeln"));
            it.Tag = "RULES";
            it.ImageIndex = 8;
            lvFilter.Items.Add(it);

            it = new ListViewItem(Lang.GetStr("Settings.tnBayes", "Bayes-Filter"));
            it.Tag = "BAYES";
            it.ImageIndex = 13;
            lvFilter.Items.Add(it);

            it = new ListViewItem(Lang.GetStr("Settings.tnDNSBL", "DNSBL-Filter"));
            it.Tag = "DNSBL";
            it.ImageIndex = 6;
            lvFilter.Items.Add(it);

            it = new ListViewItem(Lang.GetStr("Settings.tnURLBL", "URLBL-Filter"));
            it.Tag = "URLBL";
            it.ImageIndex = 7;
            lvFilter.Items.Add(it);

            CPluginRecord pRec;
            for (int i = 0; i < HlpMain.Plugins.Count; i++)
            {
                pRec = HlpMain.Plugins.GetPlugin(i);
                if (pRec == null) continue;

                // Plugins without an Instance are left out of the filter list. The image differs
                // between active and inactive plugins.
                if (pRec.Instance != null)
                {
                    it = new ListViewItem();
                    // The unique ID is upper-cased so the tag has one canonical form, whatever
                    // case the plugin reports.
                    it.Tag = "PLG_" + pRec.Instance.GetPluginDataString(PluginUtils.Plugin.UniqueID).ToUpper();
                    it.Text = Lang.GetStr("Settings.lvFilter.Plugin", "Plugin: {0}", pRec.Instance.GetPluginDataString(PluginUtils.PlugInfo.Name));
                    if (pRec.IsActive) it.ImageIndex = 11;
                    else it.ImageIndex = 12;
                    lvFilter.Items.Add(it);
                }
            }
            // The plugin page list is refreshed here too, with no particular plugin focused.
            // Callers of RefreshFilters therefore update both plugin views.
            RefreshPluginsList("");

            // Each rule set gets an entry tagged with its ID.
            for (int i = 0; i < HlpMain.RuleSets.Count(); i++)
            {
                CRuleSets.CRuleSetRecord r = HlpMain.RuleSets.GetRuleSet(i);
                it = new ListViewItem();
                it.Tag = "RS_" + r.ID;
                it.Text = Lang.GetStr("Settings.lvFilter.Ruleset", "Regelset: {0}", r.Name);
                it.ImageIndex = 9;
                lvFilter.Items.Add(it);
            }

            // Fiterliste sortieren
            OrderFilterItems(HlpMain.TempSettings.Filter.FilterOrder);
        }

        /// <summary>
        /// Fills the filter detail panel for one list tag. It first blanks all four fields, so an
        /// empty, unknown or unresolved tag leaves the panel empty. "RS_" tags are resolved through
        /// the rule sets, "PLG_" tags through the plugin manager, and the fixed built-in tags get
        /// localized texts.
        /// </summary>
        private void ShowFilterInfo(string sFilterTag)
        {
            lblFilterInfoNameText.Text = "";
            lblFilterInfoTypeText.Text = "";
            lblFilterInfoDescText.Text = "";
            llFilterInfoUrl.Text = "";

            // A null or empty tag means nothing is selected.
            if (string.IsNullOrEmpty(sFilterTag))
                return;
            if (sFilterTag.StartsWith("RS_"))
            {
                // Fnc.StrMid(sFilterTag, 3) takes the rule set ID following the "RS_" prefix. An
                // index of -1 means the rule set no longer exists, and the panel stays blank.
                int idx = HlpMain.RuleSets.IndexOfRuleSetId(Fnc.StrMid(sFilterTag, 3));
                if (idx > -1)
                {
                    CRuleSets.CRuleSetRecord r = HlpMain.RuleSets.GetRuleSet(idx);
                    if (r == null)
                        return;

                    lblFilterInfoNameText.Text = r.Name + " " + r.Version;
                    if (r.Author.Length > 0) lblFilterInfoTypeText.Text = Lang.GetStr("Settings.lblFilterInfoTypeText.RSAuthor", "Regelset von {0}", r.Author);
                    else lblFilterInfoTypeText.Text = Lang.GetStr("Settings.lblFilterInfoTypeText.RSNoAuthor", "Regelset");

                    lblFilterInfoDescText.Text = r.Description;
                    llFilterInfoUrl.Text = r.URL;
                }
            }
            else if (sFilterTag.StartsWith("PLG_"))
            {
                // The plugin is looked up by the unique ID following the "PLG_" prefix.
                CPluginRecord p = HlpMain.Plugins.GetPlugin(Fnc.StrMid(sFilterTag, 4));
                if (p != null)
                {
                    lblFilterInfoNameText.Text = p.Instance.GetPluginDataString(PluginUtils.PlugInfo.Name) + " " + p.Instance.GetPluginDataString(PluginUtils.PlugInfo.Version);
                    string sInfo = Lang.GetStr("Settings.lblFilterInfoTypeText.PlgUnknown", "Unbekanntes Plugin");
                    if (p.Instance.GetPluginDataBool(PluginUtils.Plugin.IsFilter))
                    {
                        sInfo = Lang.GetStr("Settings.lblFilterInfoTypeText.PlgFilter", "Filter-Plugin");
                    }
                    // Plugins that report as filters are described as filter plugins, all others
                    // as unknown. The author is added only when non-empty, passed together with
                    // the type text as one null-separated argument for the {0} and {1}
                    // placeholders.
                    if (p.Instance.GetPluginDataString(PluginUtils.PlugInfo.Author).Length > 0) lblFilterInfoTypeText.Text = Lang.GetStr("Settings.lblFilterInfoTypeText.PlgTypeText", "{0} von {1}", sInfo + "\0" + p.Instance.GetPluginDataString(PluginUtils.PlugInfo.Author));
                    else lblFilterInfoTypeText.Text = sInfo;

                    lblFilterInfoDescText.Text = p.Instance.GetPluginDataString(PluginUtils.PlugInfo.Description);
                    llFilterInfoUrl.Text = p.Instance.GetPluginDataString(PluginUtils.PlugInfo.Website);
                }
            }
            else
            {
                // Built-in filters share the "internal filter" type text. Only name and
                // description differ by tag.
                if (sFilterTag == "DNSBL")
                {
                    lblFilterInfoNameText.Text = Lang.GetStr("Settings.lblFilterInfoNameText.DNSBL", "DNSBL-Filter");
                    lblFilterInfoTypeText.Text = Lang.GetStr("Settings.lblFilterInfoTypeText.Internal", "Interner Filter");
                    lblFilterInfoDescText.Text = Lang.GetStr("Settings.lblFilterInfoDescText.DNSBL", "Dieser Filter sucht die IP-Adresse des sendenden Computers in einer DNSBL-Datenbank.");
                    llFilterInfoUrl.Text = "http://www.toolmaker.example/";
                }
                else if (sFilterTag == "URLBL")
                {
                    lblFilterInfoNameText.Text = Lang.GetStr("Settings.lblFilterInfoNameText.URLBL", "URLBL-Filter");
                    lblFilterInfoTypeText.Text = Lang.GetStr("Settings.lblFilterInfoTypeText.Internal", "Interner Filter");
                    lblFilterInfoDescText.Text = Lang.GetStr("Settings.lblFilterInfoDescText.URLBL", "Dieser Filter sucht alle enthaltenen URLs in einer URLBL-Datenbank.");
                    llFilterInfoUrl.Text = "http://www.toolmaker.example/";
                }
                else if (sFilterTag == "BAYES")
                {
                    lblFilterInfoNameText.Text = Lang.GetStr("Settings.lblFilterInfoNameText.Bayes", "Bayes-Filter");
                    lblFilterInfoTypeText.Text = Lang.GetStr("Settings.lblFilterInfoTypeText.Internal", "Interner Filter");
                    lblFilterInfoDescText.Text = Lang.GetStr("Settings.lblFilterInfoDescText.Bayes", "Dieser Filter klassifiziert Nachrichten auf Grundlage bereits empfangener bzw. gelernter Nachrichten.");
                    llFilterInfoUrl.Text = "http://www.toolmaker.example/";
                }
                else if (sFilterTag == "WHITE")
                {
                    lblFilterInfoNameText.Text = Lang.GetStr("Settings.lblFilterInfoNameText.White", "Bekannte Absender");
                    lblFilterInfoTypeText.Text = Lang.GetStr("Settings.lblFilterInfoTypeText.Internal", "Interner Filter");
                    lblFilterInfoDescText.Text = Lang.GetStr("Settings.lblFilterInfoDescText.White", "Klassifiziert Nachrichten von bestimmten Absendern als Ham.");
                    llFilterInfoUrl.Text = "http://www.toolmaker.example/";
                }
                else if (sFilterTag == "BLACK")
                {
                    lblFilterInfoNameText.Text = Lang.GetStr("Settings.lblFilterInfoNameText.Black", "Geblockte Absender");
                    lblFilterInfoTypeText.Text = Lang.GetStr("Settings.lblFilterInfoTypeText.Internal", "Interner Filter");
                    lblFilterInfoDescText.Text = Lang.GetStr("Settings.lblFilterInfoDescText.Black", "Klassifiziert Nachrichten von bestimmten Absendern als Spam.");
                    llFilterInfoUrl.Text = "http://www.toolmaker.example/";
                }
                else if (sFilterTag == "MAILING")
                {
                    lblFilterInfoNameText.Text = Lang.GetStr("Settings.lblFilterInfoNameText.Mailing", "Mailing-Listen");
                    lblFilterInfoTypeText.Text = Lang.GetStr("Settings.lblFilterInfoTypeText.Internal", "Interner Filter");
                    lblFilterInfoDescText.Text = Lang.GetStr("Settings.lblFilterInfoDescText.Mailing", "Klassifiziert Nachrichten an bestimmte Empfänger als Ham.");
                    llFilterInfoUrl.Text = "http://www.toolmaker.example/";
                }
                else if (sFilterTag == "RULES")
                {
                    lblFilterInfoNameText.Text = Lang.GetStr("Settings.lblFilterInfoNameText.Rules", "Benutzerdefinierte Regeln");
                    lblFilterInfoTypeText.Text = Lang.GetStr("Settings.lblFilterInfoTypeText.Internal", "Interner Filter");
                    lblFilterInfoDescText.Text = Lang.GetStr("Settings.lblFilterInfoDescText.Rules", "Die benutzerdefinierten Regeln ermöglichen die Filterung nach bestimmten Wörtern.");
                    llFilterInfoUrl.Text = "http://www.toolmaker.example/";
                }
            }
        }
        #endregion

        #region  Event-Handler: User.Def.-Filter-Page

        /// <summary>
        /// Refreshes the user rule list, which runs in virtual mode, so its rows come from
        /// privRules through the list's item retrieval rather than from stored items. The previous
        /// selection is kept, and then the toolbar state and column width are updated.
        /// </summary>
        private void UpdateUserDefRuleList()
        {
            // gerad ausgewähltes Item holen
            int idx = 0;
            // With zero or several rows selected, the position defaults to 0.
            if (lvRules.SelectedIndices.Count == 1)
            {
                idx = lvRules.SelectedIndices[0];
            }

            //liste neu anzeigen
            lvRules.VirtualListSize = privRules.Count();
            // Setting VirtualListSize to the rule count and refreshing makes the view request its
            // rows again.
            lvRules.Refresh();

            // wenn kein Item markier ist, dann 1. Item markieren
            if (lvRules.Items.Count < 1) return;
            // A position past the end moves to the last rule rather than the first. For example,
            // if row 4 of 5 was selected and a rule was deleted, the count is 4 and the selection
            // becomes row 3.
            if (idx >= lvRules.Items.Count) idx = lvRules.Items.Count - 1;
            lvRules.EnsureVisible(idx);
            // Focusing and selecting the row changes the selection, and RefreshControls below then
            // sets the edit, delete and move entries for it.
            lvRules.Items[idx].Focused = true;
            lvRules.Items[idx].Selected = true;
            lvRules.Focus();

            // This also disables the plugin configure entries, as RefreshControls always does.
            RefreshControls();

            // Spaltenbreite anpassen
            colRule.Width = lvRules.ClientSize.Width - colData.Width - colScore.Width;
        }

        #endregion

        /// <summary>
        /// Sets the enabled state of the menu and toolbar entries on every page from the current
        /// selections. Each toolbar button copies its menu entry's state.
        /// </summary>
        private void RefreshControls()
        {
            // User.Def.-Filter-Page
            pmnuRulesEdit.Enabled = lvRules.SelectedIndices.Count == 1;
            tbRulesEdit.Enabled = pmnuRulesEdit.Enabled;

            pmnuRulesDelete.Enabled = lvRules.SelectedIndices.Count == 1;
            tbRulesDelete.Enabled = pmnuRulesDelete.Enabled;

            // Moving up needs a selected row that is not the first, and moving down one that is
            // not the last. With no single selection, both stay disabled.
            bool bUp = false;
            bool bDown = false;
            if (lvRules.SelectedIndices.Count == 1)
            {
                if (lvRules.SelectedIndices[0] > 0) bUp = true;
                if (lvRules.SelectedIndices[0] < lvRules.Items.Count - 1) bDown = true;
            }
            pmnuRulesUp.Enabled = bUp;
            tbRulesUp.Enabled = bUp;
            pmnuRulesDown.Enabled = bDown;
            tbRulesDown.Enabled = bDown;

            // bekannte Absender-Page
            pmnuWhiteListsDel.Enabled = lstWhiteLists.SelectedIndex > -1;
            tbWhiteListsDel.Enabled = pmnuWhiteListsDel.Enabled;

            // geblockte Absender-Page
            pmnuBlackListsDel.Enabled = lstBlackLists.SelectedIndex > -1;
            tbBlackListsDel.Enabled = pmnuBlackListsDel.Enabled;

            // Mailing-Listen-Page
            pmnuMailingListsDel.Enabled = lstMailingLists.SelectedIndex > -1;
            tbMailingListsDel.Enabled = pmnuMailingListsDel.Enabled;

            // Plugin-Page
            pmnuPluginsDel.Enabled = lvPlugins.SelectedIndices.Count == 1;
            tbPluginsDel.Enabled = pmnuPluginsDel.Enabled;

            // Plugin configuration is always switched off here. lvPlugins_SelectedIndexChanged
            // turns it back on afterwards when the selected plugin reports a configuration dialog.
            pmnuPluginsConfig.Enabled = false;
            tbPluginsConfig.Enabled = pmnuPluginsConfig.Enabled;
        }
    }
}
