/*
 * Handles the settings dialog's list pages: filter order, user rules, sender list files, and the
 * DNSBL and URLBL server lists. Filter rows are reordered directly in lvFilter, while rules and
 * blacklist servers are changed in privRules, privDNSBL and privURLBL and the list views are then
 * rebuilt or redrawn from those collections. UpdateListInProgress is raised while rows are removed
 * and reinserted, so the SelectedIndexChanged handlers skip the events this causes. The move
 * handlers then call the selection handler themselves, once the list is stable again, to refresh
 * the buttons. Each list's Up/Down/Edit/Delete controls are enabled only while exactly one row is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;


namespace Phalanx
{
    public partial class formSettings: Form
    {

        private void lvFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Remove/Insert in the order handlers fire selection events mid-move; skipping them
            // here avoids enabling buttons against a half-updated list.
            if (UpdateListInProgress) return;

            bool vwAllowUp = true;
            bool vwAllowDown = true;
            string vwFilterTag = "";

            // With no row or several rows selected, both move buttons are disabled and
            // ShowFilterInfo receives an empty tag.
            if (lvFilter.SelectedIndices.Count != 1)
            {
                vwAllowUp = false;
                vwAllowDown = false;
            }
            else
            {
                int idx = lvFilter.SelectedIndices[0];

                vwFilterTag = lvFilter.SelectedItems[0].Tag.ToString();

                // Up needs a row above and Down a row below. With 5 items, index 0 disables Up and
                // index 4 (greater than 5 - 2 = 3) disables Down; indices 1 to 3 allow both.
                if (idx < 1)
                {
                    vwAllowUp = false;
                }
                if (idx > lvFilter.Items.Count - 2)
                {
                    vwAllowDown = false;
                }
            }

            btnFilterOrderUp.Enabled = vwAllowUp;
            btnFilterOrderDown.Enabled = vwAllowDown;
            // The selected row's Tag is the filter's identifier, the same key OrderFilterItems
            // matches against.
            ShowFilterInfo(vwFilterTag);

        }

        private void btnFilterOrderUp_Click(object sender, EventArgs e)
        {
            // Same bounds as the selection handler, checked again because the handler can be
            // reached while the button state is stale.
            if (lvFilter.SelectedIndices.Count != 1) return;

            int idx = lvFilter.SelectedIndices[0];
            if (idx < 1) return;

            ListViewItem vwLVI = new ListViewItem();

            vwLVI = lvFilter.Items[idx];
            // The flag suppresses the selection events raised by Remove/Insert until the move is
            // done.
            this.UpdateListInProgress = true;
            lvFilter.BeginUpdate();
            lvFilter.Items[idx].Remove();
            lvFilter.Items.Insert(idx - 1, vwLVI);
            lvFilter.EndUpdate();
            this.UpdateListInProgress = false;

            // Refreshes the move buttons for the row's new position, because the guarded events
            // during the move were ignored.
            lvFilter_SelectedIndexChanged(sender, e);

        }

        private void btnFilterOrderDown_Click(object sender, EventArgs e)
        {
            if (lvFilter.SelectedIndices.Count != 1) return;

            int idx = lvFilter.SelectedIndices[0];
            // The last row has no successor to swap with, so Down stops here.
            if (idx >= lvFilter.Items.Count - 1) return;

            ListViewItem vwLVI = new ListViewItem();

            vwLVI = lvFilter.Items[idx];
            this.UpdateListInProgress = true;
            lvFilter.BeginUpdate();
            lvFilter.Items[idx].Remove();
            // Inserting at idx + 1 after the removal puts the row behind its former successor. For
            // A,B,C with B selected, removal gives A,C and insertion gives A,C,B.
            lvFilter.Items.Insert(idx + 1, vwLVI);
            lvFilter.EndUpdate();
            this.UpdateListInProgress = false;

            lvFilter_SelectedIndexChanged(sender, e);

        }


        /// <summary>
        /// Linear scan comparing each row's Tag, cast to string, with ordinal string equality;
        /// returns the first matching index, or -1 when no row matches.
        /// </summary>
        private int GetLVIdxByTag(ref ListView LV, string sTag)
        {
            for (int idx = 0; idx < LV.Items.Count; idx++)
            {
                if ((string)LV.Items[idx].Tag == sTag) return idx;
            }
            return -1;
        }

        /// <summary>
        /// Applies a saved filter order and enable state to lvFilter, matching rows by Tag.
        /// </summary>
        private void OrderFilterItems(string sFilterOrder)
        {

            int idx = 0;
            ListViewItem vwLVI;

            // Tokens are separated by single or repeated spaces. Each token holds an active flag
            // and a filter tag, read as StrPart parts 1 and 2 around ':'.
            string[] vwVal = sFilterOrder.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            bool[] vwActive = new bool[vwVal.Length];
            string[] vwName = new string[vwVal.Length];

            for (int i = 0; i < vwVal.Length; i++)
            {
                // A row is checked only when part 1 is exactly "1". Any other value, including a
                // missing part, unchecks it.
                vwActive[i] = Fnc.StrPart(vwVal[i], ":", 1) == "1";
                vwName[i] = Fnc.StrPart(vwVal[i], ":", 2);
            }

            // newIdx is the next slot in the placed prefix at the top of the list. Rows named in
            // the string fill slots 0, 1, 2… in token order.
            int newIdx = 0;

            for (int i = 0; i < vwName.Length; i++)
            {
                idx = GetLVIdxByTag(ref lvFilter, vwName[i]);
                // Unknown tags are skipped and use no slot. Rows not named in the string keep
                // their relative order after the placed ones.
                if (idx < 0)
                {
                    // not found
                }
                else
                {
                    vwLVI = new ListViewItem();
                    vwLVI = lvFilter.Items[idx];

                    vwLVI.Checked = vwActive[i];

                    // Example: rows A,B,C,D and the string "1:C 0:A 1:X". C moves from 2 to 0,
                    // giving C,A,B,D with C checked. A is taken from 1 and put back at 1,
                    // unchecked. X matches nothing, so the result is C,A,B,D. A tag listed twice
                    // moves its row again and takes the later flag.
                    lvFilter.Items[idx].Remove();
                    lvFilter.Items.Insert(newIdx, vwLVI);
                    newIdx++;
                }
            }
        }

        private void llFilterInfoUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process vwInfo = new Process();
                // The link label's text itself is the target. With UseShellExecute the operating
                // system opens it with its default handler, normally the web browser for a URL.
                vwInfo.StartInfo.FileName = this.llFilterInfoUrl.Text;
                vwInfo.StartInfo.UseShellExecute = true;

                vwInfo.Start();
                vwInfo.Dispose();
            }
            catch
            {
                // Any exception from starting the process ends up here and is reported as a
                // browser that could not be opened.
                MessageBox.Show(this,
                Lang.GetStr("General.MsgNoDefaultBrowserText", "Ihr Standard-Webbrowser konnte nicht geöffnet werden."),
                Lang.GetStr("General.MsgNoDefaultBrowserTitle", "Standard-Webbrowser nicht gefunden"),
                MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }


        private void pmnuRulesNew_Click(object sender, EventArgs e)
        {
            // sel is the position passed to AddRule. It is -1 when zero rows or several rows are
            // selected.
            int sel = -1;
            if (this.lvRules.SelectedIndices.Count == 1)
                sel = this.lvRules.SelectedIndices[0];

            formRuleEdit vwRuleEditForm = new formRuleEdit();

            vwRuleEditForm.Text = Lang.GetStr("RuleEdit.Form.Title.New", "Neue Regel erstellen");

            // The rule store and list change only when the dialog closes with OK. Cancel just
            // disposes the form.
            if (vwRuleEditForm.ShowDialog(this) == DialogResult.OK)
            {
                this.privRules.AddRule(vwRuleEditForm.pubRuleRec, sel);
                UpdateUserDefRuleList();

                // After the refresh, row sel is highlighted when a position was given, otherwise
                // the last row.
                if (sel > -1)
                {
                    lvRules.EnsureVisible(sel);
                    lvRules.Items[sel].Focused = true;
                    lvRules.Items[sel].Selected = true;
                }
                else
                {
                    lvRules.EnsureVisible(lvRules.Items.Count - 1);
                    lvRules.Items[lvRules.Items.Count - 1].Focused = true;
                    lvRules.Items[lvRules.Items.Count - 1].Selected = true;
                }

            }

            vwRuleEditForm.Dispose();
        }



        private void pmnuRulesEdit_Click(object sender, EventArgs e)
        {
            if (lvRules.SelectedIndices.Count != 1) return;

            formRuleEdit vwRuleEditForm = new formRuleEdit();

            vwRuleEditForm.Text = Lang.GetStr("RuleEdit.Form.Title.Edit", "Regel bearbeiten");

            // The edit dialog starts from the stored rule at the selected row. On OK, SetRule
            // writes the form's record back to that same index.
            vwRuleEditForm.pubRuleRec = this.privRules.GetRule(lvRules.SelectedIndices[0]);

            if (vwRuleEditForm.ShowDialog(this) == DialogResult.OK)
            {
                this.privRules.SetRule(lvRules.SelectedIndices[0], vwRuleEditForm.pubRuleRec);
                UpdateUserDefRuleList();
            }

            vwRuleEditForm.Dispose();


        }

        private void pmnuRulesDelete_Click(object sender, EventArgs e)
        {
            if (lvRules.SelectedIndices.Count != 1) return;

            // Only Yes deletes; No and Cancel leave the rules unchanged. The list is refreshed in
            // every case.
            if (MessageBox.Show(
                Lang.GetStr("Settings.MsgRuleDeleteText", "Möchten Sie die ausgewählte Regel löschen?"),
                Lang.GetStr("Settings.MsgRuleDeleteTitle", "Regel löschen"),
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                this.privRules.RemoveAt(lvRules.SelectedIndices[0]);

            UpdateUserDefRuleList();

        }

        private void pmnuRulesUp_Click(object sender, EventArgs e)
        {
            if (lvRules.SelectedIndices.Count != 1) return;
            if (lvRules.SelectedIndices[0] < 1) return;
            // The highlight moves to the row above only when MoveTo reports success.
            if (this.privRules.MoveTo(lvRules.SelectedIndices[0], lvRules.SelectedIndices[0] - 1))
            {
                lvRules.EnsureVisible(lvRules.SelectedIndices[0] - 1);
                lvRules.Items[lvRules.SelectedIndices[0] - 1].Focused = true;
                lvRules.Items[lvRules.SelectedIndices[0] - 1].Selected = true;
            }

            UpdateUserDefRuleList();

        }

        private void pmnuRulesDown_Click(object sender, EventArgs e)
        {
            if (lvRules.SelectedIndices.Count != 1) return;
            if (lvRules.SelectedIndices[0] > lvRules.Items.Count - 1) return;
            // As with Up, the highlight follows the rule only when MoveTo returns true, and the
            // list is redrawn either way.
            if (this.privRules.MoveTo(lvRules.SelectedIndices[0], lvRules.SelectedIndices[0] + 1))
            {
                lvRules.EnsureVisible(lvRules.SelectedIndices[0] + 1);
                lvRules.Items[lvRules.SelectedIndices[0] + 1].Focused = true;
                lvRules.Items[lvRules.SelectedIndices[0] + 1].Selected = true;
            }

            UpdateUserDefRuleList();

        }

        private void tbRulesSearch_Click(object sender, EventArgs e)
        {
            // The search starts just after the selected row, so repeated clicks step through
            // successive matches. With 10 rows and row 9 selected, the start wraps to 0.
            int startIdx;

            if (this.lvRules.SelectedIndices.Count != 1)
            {
                startIdx = 0;
            }
            else
            {
                startIdx = this.lvRules.SelectedIndices[0] + 1;
                if (startIdx >= this.lvRules.Items.Count) startIdx = 0;
            }

            // Both sides are lowercased, so the match ignores case. Any substring of a row's first
            // column counts.
            string sText = this.tbRulesSearchText.Text.ToLower();

            // An empty search text does nothing except put the focus back into the text box.
            if (sText == "")
            {
                this.tbRulesSearchText.Focus();
                return;
            }

            // The scan runs only from startIdx to the end and does not wrap within one click. If
            // there is no later match, the selection stays as it is.
            for (int idx = startIdx; idx < this.lvRules.Items.Count; idx++)
            {
                if (this.lvRules.Items[idx].Text.ToLower().Contains(sText))
                {
                    this.lvRules.EnsureVisible(idx);
                    this.lvRules.Items[idx].Selected = true;
                    this.lvRules.Items[idx].Focused = true;
                    break;
                }
            }

        }

        private void tbRulesSearchText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the search box acts like the search button.
            if (e.KeyChar == '\r') tbRulesSearch_Click(sender, e);
        }

        private void lvRules_DoubleClick(object sender, EventArgs e)
        {
            pmnuRulesEdit_Click(sender, e);
        }

        private void lvRules_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter on the rule list opens the selected rule for editing, the same as a
            // double-click.
            if (e.KeyChar == '\r') pmnuRulesEdit_Click(sender, e);
        }

        private void lvRules_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.RefreshControls();
        }

        /// <summary>
        /// lvRules is drawn in virtual mode. Each row is built on demand from privRules at
        /// e.ItemIndex, so the list always shows the rule store's current order.
        /// </summary>
        private void lvRules_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            ListViewItem vwLVI;

            CRules.CRuleRecord vwRU = this.privRules.GetRule(e.ItemIndex);
            // For an index with no rule, e.Item is left unset.
            if (vwRU == null) return;

            vwLVI = new ListViewItem(
                CRules.RuleToRuleJoker(vwRU)
            );

            vwLVI.SubItems.Add(HlpMain.HeaderNameToDisplayName(vwRU.Header));

            // The third column shows a marker instead of the score when Options contains 'S' or
            // 'H' from its second character on. 'S' is tested first, so Options holding both show
            // the SPAM marker.
            if (vwRU.Options.Length > 1)
            {
                if (vwRU.Options.IndexOf('S', 1) > -1)
                    vwLVI.SubItems.Add(Lang.GetStr("General.ScoreMark.Spam", "SPAM"));
                else if (vwRU.Options.IndexOf('H', 1) > -1)
                    vwLVI.SubItems.Add(Lang.GetStr("General.ScoreMark.Ham", "HAM"));
                else
                    vwLVI.SubItems.Add(vwRU.Score.ToString());
            }
            else
            {
                vwLVI.SubItems.Add(vwRU.Score.ToString());
            }

            // State image 0 is the default. Empty Options keeps 0 even for headers that would
            // otherwise get image 1.
            vwLVI.StateImageIndex = 0;

            if (vwRU.Options.Length > 0)
            {
                // Options starting with 'R' select image 2. Otherwise, a header beginning with
                // "Spam" or ending with "Word", matched case-insensitively, selects image 1.
                // Example: Options "RS" gives image 2 and the SPAM column text.
                if (vwRU.Options.IndexOf('R', 0) == 0)
                {
                    vwLVI.StateImageIndex = 2;
                }
                else
                {
                    if (vwRU.Header.StartsWith("Spam", StringComparison.OrdinalIgnoreCase) ||
                        vwRU.Header.EndsWith("Word", StringComparison.OrdinalIgnoreCase))
                    {
                        vwLVI.StateImageIndex = 1;
                    }

                }

            }

            e.Item = vwLVI;

        }


        private void lvRules_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Each column's Tag, uppercased, is the sort key passed to privRules.Sort.
            string vwSortName = lvRules.Columns[e.Column].Tag.ToString().ToUpper();

            bool vwDesc = false;

            // Clicking the last sorted column again flips its direction; any other column sorts
            // ascending. Three clicks on one column give ascending, descending, ascending.
            if (vwSortName == this.privRules.LastSortedColumn)
                vwDesc = !this.privRules.LastSortColumnDescending;

            this.privRules.Sort(vwSortName, vwDesc);

            UpdateUserDefRuleList();
        }


        private void btnWhiteIntern_Click(object sender, EventArgs e)
        {
            formBWEdit vwForm = new formBWEdit();

            vwForm.Text = Lang.GetStr("BWEdit.Form.Title.Whitelist.Edit", "Bekannte Absender bearbeiten");

            // The file path is UserDataPath with the file name appended by plain concatenation, so
            // UserDataPath must already end with a path separator.
            vwForm.pubAddrs = Fnc.LoadTextFile(HlpMain.Config.UserDataPath + @"Whitelist.txt");

            if (vwForm.ShowDialog(this) == DialogResult.OK)
            {
                // A final CRLF is enforced before saving, so empty text is stored as a single
                // "\r\n". Cancel leaves the file untouched.
                if (!vwForm.pubAddrs.EndsWith("\r\n")) vwForm.pubAddrs += "\r\n";

                Fnc.SaveTextFile(HlpMain.Config.UserDataPath + @"Whitelist.txt", vwForm.pubAddrs);
            }

            vwForm.Dispose();
        }

        private void lstWhiteLists_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshControls();
        }

        private void pmnuWhiteListsAdd_Click(object sender, EventArgs e)
        {
            // dlgOpen is shared by the white, black and mailing list pages, so its title, filter,
            // extension and start folder are set again on every use.
            dlgOpen.Title = Lang.GetStr("Settings.DlgWhitelistAddTitle", "Datei hinzufügen");
            dlgOpen.Filter =
                Lang.GetStr("General.Filter.Text", "Textdateien (*.txt)") + "|*.txt|" +
                Lang.GetStr("General.Filter.LDIF", "LDIF-Dateien (*.ldif)") + "|*.ldif|" +
                Lang.GetStr("General.Filter.All", "Alle Dateien (*.*)") + "|*.*";
            dlgOpen.DefaultExt = "txt";
            dlgOpen.InitialDirectory = HlpMain.Config.UserDataPath;

            if (dlgOpen.ShowDialog(this) == DialogResult.OK)
            {
                // The duplicate test compares the exact file name string that is already in the
                // list.
                if (this.lstWhiteLists.Items.IndexOf(dlgOpen.FileName) > -1)
                {
                    MessageBox.Show(
                        Lang.GetStr("Settings.MsgWhitelistAddExistsText", "Die Datei \"{0}\" ist bereits in der Liste enthalten.", dlgOpen.FileName),
                        Lang.GetStr("Settings.MsgWhitelistAddTitle", "Datei hinzufügen"),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation
                    );
                }
                else
                {
                    // Newly added files are added checked.
                    this.lstWhiteLists.Items.Add(dlgOpen.FileName, true);
                }
            }
        }

        private void pmnuWhiteListsDel_Click(object sender, EventArgs e)
        {
            // Removal needs a selected entry and a Yes answer. Only the list entry is removed, not
            // the file on disk.
            if (this.lstWhiteLists.SelectedIndex > -1)
            {
                if (MessageBox.Show(
                    Lang.GetStr("Settings.MsgWhitelistDelText", "Soll die Datei \"{0}\" aus der Liste entfernt werden?", lstWhiteLists.SelectedItem.ToString()),
                    Lang.GetStr("Settings.MsgWhitelistDelTitle", "Datei entfernen"),
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question
                    ) == DialogResult.Yes
                ) this.lstWhiteLists.Items.RemoveAt(this.lstWhiteLists.SelectedIndex);
            }

        }


        private void btnBlackIntern_Click(object sender, EventArgs e)
        {
            formBWEdit vwForm = new formBWEdit();

            vwForm.Text = Lang.GetStr("BWEdit.Form.Title.Blacklist.Edit", "Geblockte Absender bearbeiten");

            // Same load, edit and save cycle as the whitelist, using Blacklist.txt in the user
            // data folder.
            vwForm.pubAddrs = Fnc.LoadTextFile(HlpMain.Config.UserDataPath + @"Blacklist.txt");

            if (vwForm.ShowDialog(this) == DialogResult.OK)
            {
                // The blacklist file is likewise saved with a trailing CRLF, and only after OK.
                if (!vwForm.pubAddrs.EndsWith("\r\n")) vwForm.pubAddrs += "\r\n";

                Fnc.SaveTextFile(HlpMain.Config.UserDataPath + @"Blacklist.txt", vwForm.pubAddrs);
            }

            vwForm.Dispose();
        }

        private void lstBlackLists_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshControls();
        }

        private void pmnuBlackListsAdd_Click(object sender, EventArgs e)
        {
            dlgOpen.Title = Lang.GetStr("Settings.DlgBlacklistAddTitle", "Datei hinzufügen");
            dlgOpen.Filter =
                Lang.GetStr("General.Filter.Text", "Textdateien (*.txt)") + "|*.txt|" +
                Lang.GetStr("General.Filter.LDIF", "LDIF-Dateien (*.ldif)") + "|*.ldif|" +
                Lang.GetStr("General.Filter.All", "Alle Dateien (*.*)") + "|*.*";
            dlgOpen.DefaultExt = "txt";
            dlgOpen.InitialDirectory = HlpMain.Config.UserDataPath;

            if (dlgOpen.ShowDialog(this) == DialogResult.OK)
            {
                // A file name already in the blacklist list is reported and not added a second
                // time.
                if (this.lstBlackLists.Items.IndexOf(dlgOpen.FileName) > -1)
                {
                    MessageBox.Show(
                        Lang.GetStr("Settings.MsgBlacklistAddExistsText", "Die Datei \"{0}\" ist bereits in der Liste enthalten.", dlgOpen.FileName),
                        Lang.GetStr("Settings.MsgBlacklistAddTitle", "Datei hinzufügen"),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation
                    );

                }
                else
                {
                    this.lstBlackLists.Items.Add(dlgOpen.FileName, true);
                }
            }
        }

        private void pmnuBlackListsDel_Click(object sender, EventArgs e)
        {
            // Only a Yes answer removes the selected blacklist entry from the list.
            if (this.lstBlackLists.SelectedIndex > -1)
            {
                if (MessageBox.Show(
                    Lang.GetStr("Settings.MsgWhitelistDelText", "Soll die Datei \"{0}\" aus der Liste entfernt werden?", lstBlackLists.SelectedItem.ToString()),
                    Lang.GetStr("Settings.MsgBlacklistDelTitle", "Datei entfernen"),
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question
                    )
                    == DialogResult.Yes
                ) this.lstBlackLists.Items.RemoveAt(this.lstBlackLists.SelectedIndex);
            }
        }


        private void btnMailingIntern_Click(object sender, EventArgs e)
        {
            formBWEdit vwForm = new formBWEdit();

            vwForm.Text = Lang.GetStr("BWEdit.Form.Title.Mailinglist.Edit", "Mailing-Listen bearbeiten");

            // Same load, edit and save cycle for MailingList.txt.
            vwForm.pubAddrs = Fnc.LoadTextFile(HlpMain.Config.UserDataPath + @"MailingList.txt");

            if (vwForm.ShowDialog(this) == DialogResult.OK)
            {
                // The mailing list file gets the same trailing CRLF before it is saved.
                if (!vwForm.pubAddrs.EndsWith("\r\n")) vwForm.pubAddrs += "\r\n";

                Fnc.SaveTextFile(HlpMain.Config.UserDataPath + @"MailingList.txt", vwForm.pubAddrs);
            }

            vwForm.Dispose();
        }

        private void lstMailingLists_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshControls();
        }

        private void pmnuMailingListsAdd_Click(object sender, EventArgs e)
        {
            dlgOpen.Title = Lang.GetStr("Settings.DlgMailinglistAddTitle", "Datei hinzufügen");
            dlgOpen.Filter =
                Lang.GetStr("General.Filter.Text", "Textdateien (*.txt)") + "|*.txt|" +
                Lang.GetStr("General.Filter.LDIF", "LDIF-Dateien (*.ldif)") + "|*.ldif|" +
                Lang.GetStr("General.Filter.All", "Alle Dateien (*.*)") + "|*.*";
            dlgOpen.DefaultExt = "txt";
            dlgOpen.InitialDirectory = HlpMain.Config.UserDataPath;

            if (dlgOpen.ShowDialog(this) == DialogResult.OK)
            {
                // Duplicate file names are rejected here just as on the other two list pages.
                if (this.lstMailingLists.Items.IndexOf(dlgOpen.FileName) > -1)
                {
                    MessageBox.Show(
                        Lang.GetStr("Settings.MsgMailinglistAddExistsText", "Die Datei \"{0}\" ist bereits in der Liste enthalten.", dlgOpen.FileName),
                        Lang.GetStr("Settings.MsgMailinglistAddTitle", "Datei hinzufügen"),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation
                    );

                }
                else
                {
                    // New mailing list files are added checked.
                    this.lstMailingLists.Items.Add(dlgOpen.FileName, true);
                }
            }


        }

        private void pmnuMailingListsDel_Click(object sender, EventArgs e)
        {
            // Removal needs a selected entry and a Yes answer, as on the other list pages.
            if (this.lstMailingLists.SelectedIndex > -1)
            {
                if (MessageBox.Show(
                    Lang.GetStr("Settings.MsgWhitelistDelText", "Soll die Datei \"{0}\" aus der Liste entfernt werden?", lstMailingLists.SelectedItem.ToString()),
                    Lang.GetStr("Settings.MsgMailinglistDelTitle", "Datei entfernen"),
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question
                    )
                    == DialogResult.Yes
                ) this.lstMailingLists.Items.RemoveAt(this.lstMailingLists.SelectedIndex);
            }

        }



        private void lvDnsbl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The same guard as lvFilter, for events raised while the list is being rebuilt.
            if (UpdateListInProgress) return;

            bool vwAllowEdit = true;
            bool vwAllowUp = true;
            bool vwAllowDown = true;

            // Edit and Delete need exactly one selected row. The context menu items and toolbar
            // buttons below are kept in step.
            if (lvDnsbl.SelectedIndices.Count != 1)
            {
                vwAllowEdit = false;
                vwAllowUp = false;
                vwAllowDown = false;
            }
            else
            {
                vwAllowEdit = true;

                int idx = lvDnsbl.SelectedIndices[0];

                // The first row disables Up. For any other row, an index past Count - 2 disables
                // Down.
                if (idx < 1)
                {
                    vwAllowUp = false;
                }
                else if (idx > lvDnsbl.Items.Count - 2)
                {
                    vwAllowDown = false;
                }
            }

            pmnuDnsblEdit.Enabled = vwAllowEdit;
            pmnuDnsblDel.Enabled = vwAllowEdit;
            pmnuDnsblUp.Enabled = vwAllowUp;
            pmnuDnsblDown.Enabled = vwAllowDown;

            tbDnsblEdit.Enabled = vwAllowEdit;
            tbDnsblDel.Enabled = vwAllowEdit;
            tbDnsblUp.Enabled = vwAllowUp;
            tbDnsblDown.Enabled = vwAllowDown;

        }

        private void lvDnsbl_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so NewValue is the state being set.
            // This relies on row index e.Index being the same position in privDNSBL.
            this.privDNSBL[e.Index].Active = (e.NewValue == CheckState.Checked);
        }

        private void pmnuDnsblAdd_Click(object sender, EventArgs e)
        {
            formDnsUrlBLEdit vwForm = new formDnsUrlBLEdit();

            vwForm.Text = Lang.GetStr("DnsUrlBLEdit.Form.Title.NewDNSBL", "DNSBL-Server hinzufügen");

            // A null record is passed into the form for a new entry. After OK, the form's record
            // is appended to privDNSBL.
            vwForm.pubServerRec = null;

            if (vwForm.ShowDialog(this) == DialogResult.OK)
            {
                this.privDNSBL.Add(vwForm.pubServerRec);
                RefreshBLServerList(lvDnsbl, this.privDNSBL);

                // After the rebuild, the new entry is the last row and gets selected. The Count
                // check skips this when the list is empty.
                int idx = lvDnsbl.Items.Count - 1;
                if (idx < 0) idx = 0;

                if (lvDnsbl.Items.Count > 0)
                {
                    lvDnsbl.Items[idx].Selected = true;
                    lvDnsbl.Items[idx].Focused = true;
                    lvDnsbl.EnsureVisible(idx);
                }
            }

            vwForm.Dispose();
        }

        private void pmnuDnsblEdit_Click(object sender, EventArgs e)
        {
            if (lvDnsbl.SelectedIndices.Count != 1) return;

            int idx = lvDnsbl.SelectedIndices[0];

            formDnsUrlBLEdit vwForm = new formDnsUrlBLEdit();

            vwForm.Text = Lang.GetStr("DnsUrlBLEdit.Form.Title.EditDNSBL", "DNSBL-Server bearbeiten");
            vwForm.pubServerRec = this.privDNSBL[idx];

            if (vwForm.ShowDialog(this) == DialogResult.OK)
            {
                // Only Server, Timeout and Score are copied back into the stored record, so its
                // Active flag (the row's checkbox) stays as it was.
                this.privDNSBL[idx].Server = vwForm.pubServerRec.Server;
                this.privDNSBL[idx].Timeout = vwForm.pubServerRec.Timeout;
                this.privDNSBL[idx].Score = vwForm.pubServerRec.Score;

                RefreshBLServerList(lvDnsbl, this.privDNSBL);

                // The index is clamped to 0 if the rebuilt list no longer reaches it.
                if (idx < 0 || idx >= lvDnsbl.Items.Count) idx = 0;

                if (lvDnsbl.Items.Count > 0)
                {
                    lvDnsbl.Items[idx].Selected = true;
                    lvDnsbl.Items[idx].Focused = true;
                    lvDnsbl.EnsureVisible(idx);
                }
            }

            vwForm.Dispose();
        }

        private void pmnuDnsblDel_Click(object sender, EventArgs e)
        {
            if (lvDnsbl.SelectedIndices.Count != 1) return;

            int idx = lvDnsbl.SelectedIndices[0];

            // The prompt shows the row's text. Only Yes removes the server from privDNSBL;
            // afterwards the list is rebuilt with no new selection.
            if (MessageBox.Show(
                Lang.GetStr("Settings.MsgDnsblDelText", "Möchten Sie den DNSBL-Server \"{0}\" aus der Liste entfernen?", lvDnsbl.Items[idx].Text),
                Lang.GetStr("Settings.MsgDnsblDelTitle", "DNSBL-Server entfernen"),
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question
                ) == DialogResult.Yes
                )
            {
                this.privDNSBL.RemoveAt(idx);
                RefreshBLServerList(lvDnsbl, this.privDNSBL);
            }

        }

        private void pmnuDnsblUp_Click(object sender, EventArgs e)
        {
            if (lvDnsbl.SelectedIndices.Count != 1) return;

            int idx = lvDnsbl.SelectedIndices[0];
            if (idx < 1) return;

            // Up swaps in the data list, not in the view. Example: [a,b,c] with c selected (idx 2)
            // becomes [a,b] after removal and [a,c,b] after insertion at 1, and row 1 is then
            // selected.
            CBLServer vwTmp = new CBLServer();

            vwTmp = this.privDNSBL[idx];

            this.privDNSBL.RemoveAt(idx);

            idx--;

            this.privDNSBL.Insert(idx, vwTmp);

            // The view is rebuilt from privDNSBL so its rows match the new order before the moved
            // row is selected.
            RefreshBLServerList(lvDnsbl, this.privDNSBL);

            if (idx < 0 || idx >= lvDnsbl.Items.Count) idx = 0;

            if (lvDnsbl.Items.Count > 0)
            {
                lvDnsbl.Items[idx].Selected = true;
                lvDnsbl.Items[idx].Focused = true;
                lvDnsbl.EnsureVisible(idx);
            }

        }

        private void pmnuDnsblDown_Click(object sender, EventArgs e)
        {
            if (lvDnsbl.SelectedIndices.Count != 1) return;

            int idx = lvDnsbl.SelectedIndices[0];
            // The last row cannot move down.
            if (idx >= lvDnsbl.Items.Count - 1) return;

            CBLServer vwTmp = new CBLServer();

            vwTmp = this.privDNSBL[idx];

            this.privDNSBL.RemoveAt(idx);

            idx++;

            // After removal, inserting at idx + 1 places the server behind its former successor:
            // [a,b,c] with a selected becomes [b,a,c].
            this.privDNSBL.Insert(idx, vwTmp);

            RefreshBLServerList(lvDnsbl, this.privDNSBL);

            // The same clamp-and-select step as Up, applied to the moved server's new index.
            if (idx < 0 || idx >= lvDnsbl.Items.Count) idx = 0;

            if (lvDnsbl.Items.Count > 0)
            {
                lvDnsbl.Items[idx].Selected = true;
                lvDnsbl.Items[idx].Focused = true;
                lvDnsbl.EnsureVisible(idx);
            }


        }



        private void lvUrlbl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The URLBL page mirrors the DNSBL page: the same guard and the same enable rules.
            if (UpdateListInProgress) return;

            bool vwAllowEdit = true;
            bool vwAllowUp = true;
            bool vwAllowDown = true;

            if (lvUrlbl.SelectedIndices.Count != 1)
            {
                vwAllowEdit = false;
                vwAllowUp = false;
                vwAllowDown = false;
            }
            else
            {
                vwAllowEdit = true;

                int idx = lvUrlbl.SelectedIndices[0];

                // The first row disables Up. For any other row, an index past Count - 2 disables
                // Down.
                if (idx < 1)
                {
                    vwAllowUp = false;
                }
                else if (idx > lvUrlbl.Items.Count - 2)
                {
                    vwAllowDown = false;
                }
            }

            pmnuUrlblEdit.Enabled = vwAllowEdit;
            pmnuUrlblDel.Enabled = vwAllowEdit;
            pmnuUrlblUp.Enabled = vwAllowUp;
            pmnuUrlblDown.Enabled = vwAllowDown;

            tbUrlblEdit.Enabled = vwAllowEdit;
            tbUrlblDel.Enabled = vwAllowEdit;
            tbUrlblUp.Enabled = vwAllowUp;
            tbUrlblDown.Enabled = vwAllowDown;

        }

        private void lvUrlbl_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Writes the pending check state into privURLBL at the same position as the row.
            this.privURLBL[e.Index].Active = (e.NewValue == CheckState.Checked);
        }

        private void pmnuUrlblAdd_Click(object sender, EventArgs e)
        {
            formDnsUrlBLEdit vwForm = new formDnsUrlBLEdit();

            vwForm.Text = Lang.GetStr("DnsUrlBLEdit.Form.Title.NewURLBL", "URLBL-Server hinzufügen");

            // A new server is added from the form's record on OK, then the last row is selected.
            vwForm.pubServerRec = null;

            if (vwForm.ShowDialog(this) == DialogResult.OK)
            {
                this.privURLBL.Add(vwForm.pubServerRec);
                RefreshBLServerList(lvUrlbl, this.privURLBL);

                int idx = lvUrlbl.Items.Count - 1;
                if (idx < 0) idx = 0;

                if (lvUrlbl.Items.Count > 0)
                {
                    lvUrlbl.Items[idx].Selected = true;
                    lvUrlbl.Items[idx].Focused = true;
                    lvUrlbl.EnsureVisible(idx);
                }
            }

            vwForm.Dispose();
        }

        private void pmnuUrlblEdit_Click(object sender, EventArgs e)
        {
            if (lvUrlbl.SelectedIndices.Count != 1) return;

            int idx = lvUrlbl.SelectedIndices[0];

            formDnsUrlBLEdit vwForm = new formDnsUrlBLEdit();

            vwForm.Text = Lang.GetStr("DnsUrlBLEdit.Form.Title.EditURLBL", "URLBL-Server bearbeiten");
            vwForm.pubServerRec = this.privURLBL[idx];

            if (vwForm.ShowDialog(this) == DialogResult.OK)
            {
                // As for DNSBL, Active is not copied back, so the row's checkbox survives the
                // edit.
                this.privURLBL[idx].Server = vwForm.pubServerRec.Server;
                this.privURLBL[idx].Timeout = vwForm.pubServerRec.Timeout;
                this.privURLBL[idx].Score = vwForm.pubServerRec.Score;

                RefreshBLServerList(lvUrlbl, this.privURLBL);

                // The index is clamped to 0 if it lies outside the rebuilt list.
                if (idx < 0 || idx >= lvUrlbl.Items.Count) idx = 0;

                if (lvUrlbl.Items.Count > 0)
                {
                    lvUrlbl.Items[idx].Selected = true;
                    lvUrlbl.Items[idx].Focused = true;
                    lvUrlbl.EnsureVisible(idx);
                }
            }

            vwForm.Dispose();

        }

        private void pmnuUrlblDel_Click(object sender, EventArgs e)
        {
            if (lvUrlbl.SelectedIndices.Count != 1) return;

            int idx = lvUrlbl.SelectedIndices[0];

            // Only Yes removes the URLBL server. The list is rebuilt from privURLBL with no new
            // selection.
            if (MessageBox.Show(
                Lang.GetStr("Settings.MsgUrlblDelText", "Möchten Sie den URLBL-Server \"{0}\" aus der Liste entfernen?", lvUrlbl.Items[idx].Text),
                Lang.GetStr("Settings.MsgUrlblDelTitle", "URLBL-Server entfernen"),
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question
                ) == DialogResult.Yes
                )
            {
                this.privURLBL.RemoveAt(idx);
                RefreshBLServerList(lvUrlbl, this.privURLBL);
            }

        }

        private void pmnuUrlblUp_Click(object sender, EventArgs e)
        {
            if (lvUrlbl.SelectedIndices.Count != 1) return;

            int idx = lvUrlbl.SelectedIndices[0];
            if (idx < 1) return;

            // The server is removed and reinserted one slot higher in privURLBL, then the view is
            // rebuilt and the moved row selected.
            CBLServer vwTmp = new CBLServer();

            vwTmp = this.privURLBL[idx];

            this.privURLBL.RemoveAt(idx);

            idx--;

            this.privURLBL.Insert(idx, vwTmp);

            RefreshBLServerList(lvUrlbl, this.privURLBL);

            if (idx < 0 || idx >= lvUrlbl.Items.Count) idx = 0;

            if (lvUrlbl.Items.Count > 0)
            {
                lvUrlbl.Items[idx].Selected = true;
                lvUrlbl.Items[idx].Focused = true;
                lvUrlbl.EnsureVisible(idx);
            }

        }

        private void pmnuUrlblDown_Click(object sender, EventArgs e)
        {
            if (lvUrlbl.SelectedIndices.Count != 1) return;

            int idx = lvUrlbl.SelectedIndices[0];
            // The last URLBL row cannot move down.
            if (idx >= lvUrlbl.Items.Count - 1) return;

            CBLServer vwTmp = new CBLServer();

            vwTmp = this.privURLBL[idx];

            this.privURLBL.RemoveAt(idx);

            idx++;

            // Inserting at idx + 1 after removal moves the server behind its former successor.
            this.privURLBL.Insert(idx, vwTmp);

            RefreshBLServerList(lvUrlbl, this.privURLBL);

            // The new position is selected only while it lies inside the rebuilt list; otherwise
            // row 0 is used.
            if (idx < 0 || idx >= lvUrlbl.Items.Count) idx = 0;

            if (lvUrlbl.Items.Count > 0)
            {
                lvUrlbl.Items[idx].Selected = true;
                lvUrlbl.Items[idx].Focused = true;
                lvUrlbl.EnsureVisible(idx);
            }

        }


    }
}
