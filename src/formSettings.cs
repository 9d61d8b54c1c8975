/*
 * Loads the application's settings into an options dialog, lets the user edit them, and writes
 * them back when OK is pressed. The Load handler reads from HlpMain.TempSettings and from several
 * list and rule files in the user-data folder, including the registry Run entry. It keeps the
 * blacklist server lists and user rules in the private fields privDNSBL, privURLBL and privRules
 * so they can be edited in place. The Shown handler runs after Load, reselects the last category
 * and brings dependent controls in line with the loaded values. btnOk_Click copies every control
 * back into TempSettings and saves the server lists, rules and plugin list to their files.
 * tvOpt_AfterSelect switches between the option panels, which Load first moves into pnlOpt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;

namespace Phalanx
{
    public partial class formSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills every control from HlpMain.TempSettings and the user-data files, then moves the
        /// option panels into pnlOpt and sizes their description labels. This method only reads
        /// TempSettings, so closing the form without btnOk_Click leaves the stored settings as they
        /// were.
        /// </summary>
        private void formSettings_Load(object sender, System.EventArgs e) {
            // Sprache aktivieren
            this.UpdateLanguage();

            // RBL-Filter aktualisieren
            this.RefreshFilters();

            // Starteinstellungen Container
            bool useList;
            // Reused for the white, black and mailing list blocks; useList holds the check flag
            // parsed from each entry.
            string[] strEntries;
            // strError receives the error text from LoadBLServerList and AddFromFile; this method
            // does not inspect it afterwards.
            string strConfig, strError;

            //=======================================================================

            try
            {
                // Prüfen, ob Starteintrag vorhanden ist
                strConfig = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run", "Phalanx.exe", "").ToString();
                // Prüfen, ob es der aktuelle Pfad ist
                chkStartWithWindows.Checked = strConfig.Equals(HlpMain.Config.AppExeFile, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // Registry.GetValue returns null when the Run key itself is missing, so ToString
                // throws and control lands here. A missing value returns the "" default instead,
                // which fails the comparison. Either way the box is unchecked, and an entry that
                // points to another executable path also shows as unchecked.
                chkStartWithWindows.Checked = false;
            }
            // Assigning a NumericUpDown Value outside the control's Minimum..Maximum range throws
            // ArgumentOutOfRangeException, so every stored number loaded below must lie within the
            // ranges set in the designer.
            chkStartMinimized.Checked = HlpMain.TempSettings.StartMinimized;
            chkExitNoWarnMsg.Checked = HlpMain.TempSettings.ExitNoWarnMsg;
            // Einstellungen 
            // Server Einstellungen
            nudServerPort.Value = HlpMain.TempSettings.Pop3Server.Port;
            // Items are cleared before filling so the list is not doubled if Load runs again. Text
            // is set afterwards and does not have to match any listed address.
            cmbServerIP.Items.Clear();
            foreach(string strIpAddress in HlpMain.TempSettings.Pop3Server.IPAddressList)
            {
                cmbServerIP.Items.Add(strIpAddress);
            }
            cmbServerIP.Text = HlpMain.TempSettings.Pop3Server.IPAddress;
            foreach(string strIPAddress in HlpMain.TempSettings.Pop3Server.AllowFromIPList)
            {
                txtAllowFrom.Text += strIPAddress + "\r\n";
            }
            rbAllowFrom.Checked = HlpMain.TempSettings.Pop3Server.AllowFromIPs;
            // The local button is always the inverse, so exactly one of the two is on. The handler
            // is then called directly so that the default bind address and the enabled state of
            // txtAllowFrom match the loaded choice.
            rbAllowLocal.Checked = !rbAllowFrom.Checked;
            rbAllowFromLocal_CheckedChanged(sender, e);
            // Without LicPro, the bind address and the allow-from controls are disabled but still
            // show the loaded values. btnOk_Click reads them back unchanged, so the stored values
            // survive a save.
            if(!HlpMain.LicPro)
            {
                lblServerIP.Enabled = false;
                cmbServerIP.Enabled = false;
                grpAllow.Enabled = false;
                rbAllowLocal.Enabled = false;
                rbAllowFrom.Enabled = false;
            }
            chkServerRequestHeaderBeforeMessage.Checked = HlpMain.TempSettings.Pop3Server.RequestHeaderBeforeMessage;

            // Client Einstellungen
            chkClientUseAPOP.Checked = HlpMain.TempSettings.Pop3Client.UseAPOP;

            // Spam-Filter, übergreifende Einstellungen
            nudScoreSpam.Value =  HlpMain.TempSettings.AntiSpam.SpamScore;
            nudScoreHam.Value =  HlpMain.TempSettings.AntiSpam.HamScore;
            nudMaxScore.Value =  HlpMain.TempSettings.AntiSpam.MaxScore;
            nudMinScore.Value =  HlpMain.TempSettings.AntiSpam.MinScore;

            // Header-Erweiterung
            chkHdrSpamChecker.Checked = HlpMain.TempSettings.Headers.AddSpamCheckerVer;
            chkHdrScore.Checked = HlpMain.TempSettings.Headers.AddScore;
            chkHdrSpamMark.Checked = HlpMain.TempSettings.Headers.AddSpamMark;
            chkHdrDelete.Checked = HlpMain.TempSettings.Headers.AddDelete;
            chkHdrIgnore.Checked = HlpMain.TempSettings.Headers.AddIgnore;
            chkHdrMatchedRules.Checked = HlpMain.TempSettings.Headers.AddMatchedRules;
            chkAddSubjStart.Checked = HlpMain.TempSettings.Headers.AddSubjStart;
            txtAddSubjStart.Text = HlpMain.TempSettings.Headers.AddSubjStartText;
            chkAddSubjEnd.Checked =  HlpMain.TempSettings.Headers.AddSubjEnd;
            txtAddSubjEnd.Text = HlpMain.TempSettings.Headers.AddSubjEndText;
            chkAddSubjDelete.Checked = HlpMain.TempSettings.Headers.AddSubjDelete;
            chkAddSubjIgnore.Checked = HlpMain.TempSettings.Headers.AddSubjIgnore;

            // Log-Dateien Einstellungen
            chkLogWriteTimesAsUtc.Checked = HlpMain.TempSettings.Logging.WriteTimesAsUtc;
            nudLogSvrSize.Value = HlpMain.TempSettings.Logging.Server.MaxLogSizeKB;
            nudLogSvrCount.Value = HlpMain.TempSettings.Logging.Server.MaxLogCount;
            chkLogSvrIncoming.Checked = HlpMain.TempSettings.Logging.Server.Incoming;
            chkLogSvrOutgoing.Checked = HlpMain.TempSettings.Logging.Server.Outgoing;
            chkLogSvrInit.Checked = HlpMain.TempSettings.Logging.Server.Init;
            nudLogPopSize.Value = HlpMain.TempSettings.Logging.Client.MaxLogSizeKB;
            nudLogPopCount.Value = HlpMain.TempSettings.Logging.Client.MaxLogCount;
            chkLogPopIncoming.Checked = HlpMain.TempSettings.Logging.Client.Incoming;
            chkLogPopOutgoing.Checked = HlpMain.TempSettings.Logging.Client.Outgoing;
            nudLogMsgSize.Value = HlpMain.TempSettings.Logging.Message.MaxLogSizeKB;
            nudLogMsgCount.Value = HlpMain.TempSettings.Logging.Message.MaxLogCount;

            // Whitelist Einstellungen
            lstWhiteLists.Items.Clear();
            // Each entry has the form "flag|name", separated by CRLF, with "1" meaning checked;
            // btnOk_Click writes the same format. Example: "1|friends.txt\r\n0|old.txt" adds
            // friends.txt checked and old.txt unchecked. Any flag other than "1" counts as
            // unchecked.
            strEntries = HlpMain.TempSettings.Filter.White.Lists.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string strList in strEntries)
            {
                useList = Fnc.StrPart(strList, "|", 1) == "1";
                lstWhiteLists.Items.Add(Fnc.StrPart(strList, "|", 2), useList);
            }
            chkWhiteWatchForChanges.Checked = HlpMain.TempSettings.Filter.White.WatchForChanges;

            // Blacklist Einstellungen
            lstBlackLists.Items.Clear();
            strEntries = HlpMain.TempSettings.Filter.Black.Lists.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string strList in strEntries)
            {
                useList = Fnc.StrPart(strList, "|", 1) == "1";
                lstBlackLists.Items.Add(Fnc.StrPart(strList, "|", 2), useList);
            }
            chkBlackWatchForChanges.Checked = HlpMain.TempSettings.Filter.Black.WatchForChanges;
            // MsgMark is used directly as the combo index, so it must be -1 or a valid item index,
            // otherwise the assignment throws ArgumentOutOfRangeException.
            cmbBlackAction.SelectedIndex = HlpMain.TempSettings.Filter.Black.MsgMark;

            // Mailinglisten Einstellungen
            lstMailingLists.Items.Clear();
            strEntries = HlpMain.TempSettings.Filter.Mailing.Lists.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string strList in strEntries)
            {
                useList = Fnc.StrPart(strList, "|", 1) == "1";
                lstMailingLists.Items.Add(Fnc.StrPart(strList, "|", 2), useList);
            }
            chkMailingWatchForChanges.Checked = HlpMain.TempSettings.Filter.Mailing.WatchForChanges;

            // DNSBL Einstellungen
            HlpMain.LoadBLServerList(HlpMain.Config.UserDataPath + "DnsblServer.lst", ref this.privDNSBL, out strError);
            this.RefreshBLServerList(this.lvDnsbl, this.privDNSBL);
            chkDnsblExtLog.Checked = HlpMain.TempSettings.Filter.DNSBL.ExtLog;
            chkDnsblMatchAll.Checked = HlpMain.TempSettings.Filter.DNSBL.MatchAll;
            chkDnsblHeaderCheck.Checked = HlpMain.TempSettings.Filter.DNSBL.HeaderCheck;
            chkDnsblMinMaxScore.Checked = HlpMain.TempSettings.Filter.DNSBL.MinMaxScoreEnabled;
            nudDnsblMinScore.Value = HlpMain.TempSettings.Filter.DNSBL.MinScore;
            nudDnsblMaxScore.Value = HlpMain.TempSettings.Filter.DNSBL.MaxScore;

            // URLBL Einstellungen
            HlpMain.LoadBLServerList(HlpMain.Config.UserDataPath + "UrlblServer.lst", ref this.privURLBL, out strError);
            this.RefreshBLServerList(this.lvUrlbl, this.privURLBL);
            chkUrlblExtLog.Checked =HlpMain.TempSettings.Filter.URLBL.ExtLog;
            chkUrlblMatchAll.Checked =HlpMain.TempSettings.Filter.URLBL.MatchAll;
            chkUrlblMinMaxScore.Checked = HlpMain.TempSettings.Filter.URLBL.MinMaxScoreEnabled;
            nudUrlblMinScore.Value = HlpMain.TempSettings.Filter.URLBL.MinScore;
            nudUrlblMaxScore.Value = HlpMain.TempSettings.Filter.URLBL.MaxScore;

            // User-Def-Rules Einstellungen
            this.privRules.Clear();
            // privRules is cleared first so rules from the file are not added to ones already
            // held. The set stays in memory and is shown by UpdateUserDefRuleList in the Shown
            // handler, and btnOk_Click saves it to the same file.
            if(!this.privRules.AddFromFile(HlpMain.Config.UserDataPath + "UserDef.rules",
                                           HlpMain.Config.UserDataPath, out strError))
            {
            }

            // Bayes-Datenbank Einstellungen
            chkBayesExtLog.Checked = HlpMain.TempSettings.Filter.Bayes.ExtLog;
            nudBayesMinWords.Value = HlpMain.TempSettings.Filter.Bayes.MinWords;
            nudBayesMaxWords.Value = HlpMain.TempSettings.Filter.Bayes.MaxWords;
            nudBayesMinPriority.Value = HlpMain.TempSettings.Filter.Bayes.MinPriority;
            nudBayesMinWordCount.Value = HlpMain.TempSettings.Filter.Bayes.MinWordCount;
            chkBayesLearnSpam.Checked = HlpMain.TempSettings.Filter.Bayes.LearnSpam;
            chkBayesLearnHam.Checked = HlpMain.TempSettings.Filter.Bayes.LearnHam;
            chkBayesLearnMaxScore.Checked = HlpMain.TempSettings.Filter.Bayes.LearnMaxScore;
            chkBayesLearnSpamScore.Checked = HlpMain.TempSettings.Filter.Bayes.LearnSpamScore;
            nudBayesLearnSpamScore.Value = HlpMain.TempSettings.Filter.Bayes.LearnSpamScoreValue;
            chkBayesLearnHamScore.Checked = HlpMain.TempSettings.Filter.Bayes.LearnHamScore;
            nudBayesLearnHamScore.Value = HlpMain.TempSettings.Filter.Bayes.LearnHamScoreValue;
            chkBayesLearnSpamFromTo.Checked = HlpMain.TempSettings.Filter.Bayes.LearnSpamFromTo;
            nudBayesLearnSpamFrom.Value = HlpMain.TempSettings.Filter.Bayes.LearnSpamFrom;
            nudBayesLearnSpamTo.Value = HlpMain.TempSettings.Filter.Bayes.LearnSpamTo;
            chkBayesLearnHamFromTo.Checked = HlpMain.TempSettings.Filter.Bayes.LearnHamFromTo;
            nudBayesLearnHamFrom.Value = HlpMain.TempSettings.Filter.Bayes.LearnHamFrom;
            nudBayesLearnHamTo.Value = HlpMain.TempSettings.Filter.Bayes.LearnHamTo;
            chkBayesUndoLearnedOnly.Checked = HlpMain.TempSettings.Filter.Bayes.UndoLearnedOnly;
            nudBayesUndoCount.Value = HlpMain.TempSettings.Filter.Bayes.UndoCount;

            //=======================================================================

            // Panels zunächst unsichtbar machen, dann der Optionstreeview zuordnen,
            // damit die Panels gleichzeitig umgeschaltet werden können.
            // Bei der Übergabe der Panels wird auch die Ausrichtung bereits erledigt.
            // Jeder Node hat im Tag die Nummer des zuzuordnenden Panels
            this.pnlGeneral.Visible = false;
            // Each panel becomes a child of pnlOpt, and tvOpt_AfterSelect loops over
            // pnlOpt.Controls to find the panel whose Tag matches the node, so a panel left
            // outside pnlOpt could never be shown. Hiding the panels first keeps them all
            // invisible until the Shown handler selects a node.
            this.pnlGeneral.Parent = pnlOpt;
            this.pnlCheck.Visible = false;
            this.pnlCheck.Parent = pnlOpt;
            this.pnlLogging.Visible = false;
            this.pnlLogging.Parent = pnlOpt;
            this.pnlFilter.Visible = false;
            this.pnlFilter.Parent = pnlOpt;
            this.pnlWhite.Visible = false;
            this.pnlWhite.Parent = pnlOpt;
            this.pnlMailing.Visible = false;
            this.pnlMailing.Parent = pnlOpt;
            this.pnlBlack.Visible = false;
            this.pnlBlack.Parent = pnlOpt;
            this.pnlRules.Visible = false;
            this.pnlRules.Parent = pnlOpt;
            this.pnlDnsbl.Visible = false;
            this.pnlDnsbl.Parent = pnlOpt;
            this.pnlUrlbl.Visible = false;
            this.pnlUrlbl.Parent = pnlOpt;
            this.pnlPlugins.Visible = false;
            this.pnlPlugins.Parent = pnlOpt;
            this.pnlBayes.Visible = false;
            this.pnlBayes.Parent = pnlOpt;

            // Together with tvOpt_BeforeCollapse, which cancels every collapse, this keeps all
            // categories visible at all times.
            tvOpt.ExpandAll();

            // Alle Labels im Ressort an die Breite anpassen, damit der vollständige Text wrapped werden kann
            this.lblGeneralDesc.Width = pnlGeneral.ClientSize.Width - this.lblGeneralDesc.Left * 2;
            this.lblCheckDesc.Width = pnlCheck.ClientSize.Width - this.lblCheckDesc.Left * 2;
            this.lblWhiteDesc.Width = pnlWhite.ClientSize.Width - this.lblWhiteDesc.Left * 2;
            this.lblBlackDesc.Width = pnlBlack.ClientSize.Width - this.lblBlackDesc.Left * 2;
            this.lblDnsblDesc.Width = pnlDnsbl.ClientSize.Width - this.lblDnsblDesc.Left * 2;
            this.lblUrlblDesc.Width = pnlUrlbl.ClientSize.Width - this.lblUrlblDesc.Left * 2;
            this.lblFilterDesc.Width = pnlFilter.ClientSize.Width - this.lblFilterDesc.Left * 2;
            this.lblRulesDesc.Width = pnlRules.ClientSize.Width - this.lblRulesDesc.Left * 2;
            this.lblLoggingDesc.Width = pnlLogging.ClientSize.Width - this.lblLoggingDesc.Left * 2;
            this.lblMailingDesc.Width = pnlMailing.ClientSize.Width - this.lblMailingDesc.Left * 2;
            this.lblPluginsDesc.Width = pnlPlugins.ClientSize.Width - this.lblPluginsDesc.Left * 2;
            this.lblBayesDesc.Width = pnlBayes.ClientSize.Width - this.lblBayesDesc.Left * 2;
            // The radio button's Left offset is reused as the bottom margin. Example: group client
            // height 200, text box Top 60 and radio Left 10 give a height of 130.
            this.txtAllowFrom.Height = grpAllow.ClientSize.Height - this.txtAllowFrom.Top - this.rbAllowFrom.Left;
            // Left is subtracted only once here, so this label reaches the right edge of the
            // panel.
            this.lblPluginDescText.Width = pnlPlugins.ClientSize.Width - this.lblPluginDescText.Left;
        }

        /// <summary>
        /// Runs after Load, once the controls are filled. It selects a category, which fires
        /// tvOpt_AfterSelect to show its panel, and runs the dependent handlers so they reflect the
        /// loaded values.
        /// </summary>
        private void formSettings_Shown(object sender, System.EventArgs e) {
            // Zuletzt angezeigte Optionseite suchen (aufklappen)
            TreeNode[] NodeFind;
            // Find with searchAllChildren set to true matches on node Name at every level;
            // btnOk_Click stores that Name in LastOptionCategory. Only a single exact match is
            // used. No match, for example on a first run where the value is empty, or several
            // matches fall back to the first root node.
            NodeFind = tvOpt.Nodes.Find(HlpMain.TempSettings.LastOptionCategory, true);
            if (NodeFind.Length == 1) tvOpt.SelectedNode = NodeFind[0];
            else tvOpt.SelectedNode = tvOpt.Nodes[0];

            // Sonstiges
            lvFilter_SelectedIndexChanged(sender, e);
            lvDnsbl_SelectedIndexChanged(sender, e);
            lvUrlbl_SelectedIndexChanged(sender, e);
            lvPlugins_SelectedIndexChanged(sender, e);
            // The counts are formatted with thousands grouping. Example: 1234567 becomes
            // "1,234,567", using the group separator of the current culture.
            this.lblBayesMsgHam.Text = HlpMain.BayesDB.BayesData[0].InHam.ToString("#,##0");
            this.lblBayesMsgSpam.Text = HlpMain.BayesDB.BayesData[0].InSpam.ToString("#,##0");
            // The checkbox handlers are run once here because the checkboxes were set in Load,
            // before the form was shown.
            chkBayesLearnSpamScore_CheckedChanged(sender, e);
            chkBayesLearnHamScore_CheckedChanged(sender, e);
            chkBayesLearnSpamFromTo_CheckedChanged(sender, e);
            chkBayesLearnHamFromTo_CheckedChanged(sender, e);
            UpdateUserDefRuleList();
        }

        /// <summary>
        /// Escape closes the form without running btnOk_Click, so any edits are dropped. F1 opens
        /// the same help page as the Help button.
        /// </summary>
        private void formSettings_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) this.Close();
            if (e.KeyCode == Keys.F1) this.btnHelp_Click(sender, e);
        }

        /// <summary>
        /// Copies every control back into HlpMain.TempSettings. The DNSBL/URLBL server lists, user
        /// rules and plugin list are written to their files immediately, while the other values go
        /// only into TempSettings.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e) {
            string strTempOrder = "";
            // With no selected node, the previously stored category is kept.
            if (this.tvOpt.SelectedNode != null) {
            HlpMain.TempSettings.LastOptionCategory = tvOpt.SelectedNode.Name;
            }
    
            // Starteinstellungen Container
            if (!HlpMain.Config.IsDebug) {
                try {
                    if (chkStartWithWindows.Checked) {
                        Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run",
                            "Phalanx.exe", HlpMain.Config.AppExeFile);
                    } else {
                        // DeleteValue with false does not throw when the value is already absent.
                        // If the Run key is missing, OpenSubKey returns null; the call that
                        // follows then throws, and the empty catch swallows it.
                        RegistryKey rkey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
                        rkey.DeleteValue("Phalanx.exe", false);
                        rkey.Close();
                    }
                } catch {
                    // Bestehender Eintrag konnte nicht entfernt werden
                }
            }
            // Settings are copied back in roughly the order Load read them; values of disabled
            // controls are read as well.
            HlpMain.TempSettings.StartMinimized = this.chkStartMinimized.Checked;
            HlpMain.TempSettings.ExitNoWarnMsg = this.chkExitNoWarnMsg.Checked;

            // Einstellungen
            // Server Einstellungen
            HlpMain.TempSettings.Pop3Server.Port = (int)nudServerPort.Value;
            HlpMain.TempSettings.Pop3Server.IPAddress = cmbServerIP.Text;
            // AddToComboList runs before the list is rebuilt, so IPAddressList is taken from the
            // combo's items as they stand after that call.
            HlpMain.AddToComboList(cmbServerIP, cmbServerIP.Text, 30);
            HlpMain.TempSettings.Pop3Server.IPAddressList.Clear();
            if(cmbServerIP.Items.Count > 0)
            {
                for(int t=0; t < cmbServerIP.Items.Count; t++)
                    HlpMain.TempSettings.Pop3Server.IPAddressList.Add(cmbServerIP.Items[t].ToString());
            }
            HlpMain.TempSettings.Pop3Server.AllowFromIPs = rbAllowFrom.Checked;
            HlpMain.TempSettings.Pop3Server.AllowFromIPList.Clear();
            // RemoveEmptyEntries drops blank lines. A line containing only spaces is kept as is,
            // and entries are not otherwise checked.
            string[] strEntries = txtAllowFrom.Text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            if(strEntries.Length > 0)
            {
                for(int t=0; t < strEntries.Length; t++) 
                    HlpMain.TempSettings.Pop3Server.AllowFromIPList.Add(strEntries[t]);
            }
            HlpMain.TempSettings.Pop3Server.RequestHeaderBeforeMessage = chkServerRequestHeaderBeforeMessage.Checked;

            // Client Einstellungen
            HlpMain.TempSettings.Pop3Client.UseAPOP = chkClientUseAPOP.Checked;

            // Logging Dateien Einstellungen
            HlpMain.TempSettings.Logging.WriteTimesAsUtc = chkLogWriteTimesAsUtc.Checked;
            HlpMain.TempSettings.Logging.Server.MaxLogSizeKB = (int)nudLogSvrSize.Value;
            HlpMain.TempSettings.Logging.Server.MaxLogCount = (int)nudLogSvrCount.Value;
            HlpMain.TempSettings.Logging.Server.Incoming = chkLogSvrIncoming.Checked;
            HlpMain.TempSettings.Logging.Server.Outgoing = chkLogSvrOutgoing.Checked;
            HlpMain.TempSettings.Logging.Server.Init = chkLogSvrInit.Checked;
            HlpMain.TempSettings.Logging.Client.MaxLogSizeKB = (int)nudLogPopSize.Value;
            HlpMain.TempSettings.Logging.Client.MaxLogCount = (int)nudLogPopCount.Value;
            HlpMain.TempSettings.Logging.Client.Incoming = chkLogPopIncoming.Checked;
            HlpMain.TempSettings.Logging.Client.Outgoing = chkLogPopOutgoing.Checked;
            HlpMain.TempSettings.Logging.Message.MaxLogSizeKB = (int)nudLogMsgSize.Value;
            HlpMain.TempSettings.Logging.Message.MaxLogCount = (int)nudLogMsgCount.Value;

            // Spam-Filter, übergreifende Einstellungen
            HlpMain.TempSettings.AntiSpam.SpamScore = (int)nudScoreSpam.Value;
            HlpMain.TempSettings.AntiSpam.HamScore = (int)nudScoreHam.Value;
            HlpMain.TempSettings.AntiSpam.MaxScore = (int)nudMaxScore.Value;
            HlpMain.TempSettings.AntiSpam.MinScore = (int)nudMinScore.Value;
 
            // Header-Erweiterung
            HlpMain.TempSettings.Headers.AddSpamCheckerVer = this.chkHdrSpamChecker.Checked;
            HlpMain.TempSettings.Headers.AddScore = this.chkHdrScore.Checked;
            HlpMain.TempSettings.Headers.AddSpamMark = this.chkHdrSpamMark.Checked;
            HlpMain.TempSettings.Headers.AddDelete = this.chkHdrDelete.Checked;
            HlpMain.TempSettings.Headers.AddIgnore = this.chkHdrIgnore.Checked;
            HlpMain.TempSettings.Headers.AddMatchedRules = this.chkHdrMatchedRules.Checked;
            HlpMain.TempSettings.Headers.AddSubjStart = this.chkAddSubjStart.Checked;
            HlpMain.TempSettings.Headers.AddSubjStartText = this.txtAddSubjStart.Text;
            HlpMain.TempSettings.Headers.AddSubjEnd = this.chkAddSubjEnd.Checked;
            HlpMain.TempSettings.Headers.AddSubjEndText = this.txtAddSubjEnd.Text;
            HlpMain.TempSettings.Headers.AddSubjDelete = this.chkAddSubjDelete.Checked;
            HlpMain.TempSettings.Headers.AddSubjIgnore = this.chkAddSubjIgnore.Checked;

            // Filter
            strTempOrder = "";
            // Each filter becomes "flag:tag" followed by a space, and TrimEnd removes the final
            // space. Example: a checked item tagged A followed by an unchecked one tagged B gives
            // "1:A 0:B".
            for (int t = 0; t < lvFilter.Items.Count; t++) {
                if (lvFilter.Items[t].Checked)
                    strTempOrder += "1";
                else strTempOrder += "0";
                strTempOrder += ":" + lvFilter.Items[t].Tag + " ";
            }
            HlpMain.TempSettings.Filter.FilterOrder = strTempOrder.TrimEnd();

            // WHITE LISTS
            strTempOrder = "";
            // The checked state is found by looking up the item in CheckedItems. The output uses
            // the same "flag|name" CRLF format that Load parses. TrimEnd removes the last CRLF,
            // along with any trailing whitespace in the last name.
            for (int t = 0; t < lstWhiteLists.Items.Count; t++) {
                if (lstWhiteLists.CheckedItems.IndexOf(lstWhiteLists.Items[t]) > -1)
                    strTempOrder += "1";
                else strTempOrder += "0";
                strTempOrder += "|" + lstWhiteLists.Items[t].ToString() + "\r\n";
            }
            HlpMain.TempSettings.Filter.White.Lists = strTempOrder.TrimEnd();
            HlpMain.TempSettings.Filter.White.WatchForChanges = chkWhiteWatchForChanges.Checked;

            // BLACK LISTS
            strTempOrder = "";
            for (int t = 0; t < lstBlackLists.Items.Count; t++) {
                if (lstBlackLists.CheckedItems.IndexOf(lstBlackLists.Items[t]) > -1) {
                    strTempOrder += "1";
                } else {
                    strTempOrder += "0";
                }
                strTempOrder += "|" + lstBlackLists.Items[t].ToString() + "\r\n";
            }
            HlpMain.TempSettings.Filter.Black.Lists = strTempOrder.TrimEnd();
            HlpMain.TempSettings.Filter.Black.WatchForChanges = chkBlackWatchForChanges.Checked;
            // The index is stored directly, so -1 is saved when nothing is selected; Load assigns
            // it back as the SelectedIndex.
            HlpMain.TempSettings.Filter.Black.MsgMark = cmbBlackAction.SelectedIndex;

            // MAILING LISTS
            strTempOrder = "";
            for (int t = 0; t < lstMailingLists.Items.Count; t++) {
                if (lstMailingLists.CheckedItems.IndexOf(lstMailingLists.Items[t]) > -1) {
                    strTempOrder += "1";
                } else {
                    strTempOrder += "0";
                }
                strTempOrder += "|" + lstMailingLists.Items[t].ToString() + "\r\n";
            }
            HlpMain.TempSettings.Filter.Mailing.Lists = strTempOrder.TrimEnd();
            HlpMain.TempSettings.Filter.Mailing.WatchForChanges = chkMailingWatchForChanges.Checked;

            // DNSBL List
            this.SaveBLServerList(HlpMain.Config.UserDataPath + "DnsblServer.lst", this.privDNSBL);
            HlpMain.TempSettings.Filter.DNSBL.ExtLog = chkDnsblExtLog.Checked;
            HlpMain.TempSettings.Filter.DNSBL.MatchAll = chkDnsblMatchAll.Checked;
            HlpMain.TempSettings.Filter.DNSBL.HeaderCheck = chkDnsblHeaderCheck.Checked;
            HlpMain.TempSettings.Filter.DNSBL.MinMaxScoreEnabled = chkDnsblMinMaxScore.Checked;
            HlpMain.TempSettings.Filter.DNSBL.MinScore = (int)nudDnsblMinScore.Value;
            HlpMain.TempSettings.Filter.DNSBL.MaxScore = (int)nudDnsblMaxScore.Value;

            // URLBL List
            this.SaveBLServerList(HlpMain.Config.UserDataPath + "UrlblServer.lst", this.privURLBL);
            HlpMain.TempSettings.Filter.URLBL.ExtLog = chkUrlblExtLog.Checked;
            HlpMain.TempSettings.Filter.URLBL.MatchAll = chkUrlblMatchAll.Checked;
            HlpMain.TempSettings.Filter.URLBL.MinMaxScoreEnabled = chkUrlblMinMaxScore.Checked;
            HlpMain.TempSettings.Filter.URLBL.MinScore = (int)nudUrlblMinScore.Value;
            HlpMain.TempSettings.Filter.URLBL.MaxScore = (int)nudUrlblMaxScore.Value;

            // Benutzerdefinierte Regeln speichern
            string strErrMsg;
            // A failed rule save only shows the error and does not stop the method; the remaining
            // settings are still copied and saved.
            if(!this.privRules.SaveToFile(HlpMain.Config.UserDataPath + "UserDef.rules", out strErrMsg)) {
                // Fehler aufgetreten
                MessageBox.Show(this, strErrMsg, Lang.GetStr("Settings.Form.Title", "Einstellungen"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Plugin-Konfiguration
            strTempOrder = "";
            // Each plugin contributes the text of its fourth column (sub-item index 3) as one
            // CRLF-terminated line. The file is written to AppPath rather than UserDataPath, and
            // an empty list writes an empty file.
            for(int t=0; t < this.lvPlugins.Items.Count; t++) {
                strTempOrder += this.lvPlugins.Items[t].SubItems[3].Text + "\r\n";
            }
            Fnc.SaveTextFile(HlpMain.Config.AppPath + "Plugins.dat", strTempOrder);

            // Bayes-Konfiguration
            HlpMain.TempSettings.Filter.Bayes.ExtLog = this.chkBayesExtLog.Checked;
            HlpMain.TempSettings.Filter.Bayes.MinWords = (int)this.nudBayesMinWords.Value;
            HlpMain.TempSettings.Filter.Bayes.MaxWords = (int)this.nudBayesMaxWords.Value;
            HlpMain.TempSettings.Filter.Bayes.MinPriority = (int)this.nudBayesMinPriority.Value;
            HlpMain.TempSettings.Filter.Bayes.MinWordCount = (int)this.nudBayesMinWordCount.Value;
            HlpMain.TempSettings.Filter.Bayes.LearnSpam = this.chkBayesLearnSpam.Checked;
            HlpMain.TempSettings.Filter.Bayes.LearnHam = this.chkBayesLearnHam.Checked;
            HlpMain.TempSettings.Filter.Bayes.LearnMaxScore = this.chkBayesLearnMaxScore.Checked;
            HlpMain.TempSettings.Filter.Bayes.LearnSpamScore = this.chkBayesLearnSpamScore.Checked;
            HlpMain.TempSettings.Filter.Bayes.LearnSpamScoreValue = (int)this.nudBayesLearnSpamScore.Value;
            HlpMain.TempSettings.Filter.Bayes.LearnHamScore = this.chkBayesLearnHamScore.Checked;
            HlpMain.TempSettings.Filter.Bayes.LearnHamScoreValue = (int)this.nudBayesLearnHamScore.Value;
            HlpMain.TempSettings.Filter.Bayes.LearnSpamFromTo = this.chkBayesLearnSpamFromTo.Checked;
            HlpMain.TempSettings.Filter.Bayes.LearnSpamFrom = (int)this.nudBayesLearnSpamFrom.Value;
            HlpMain.TempSettings.Filter.Bayes.LearnSpamTo = (int)this.nudBayesLearnSpamTo.Value;
            HlpMain.TempSettings.Filter.Bayes.LearnHamFromTo = this.chkBayesLearnHamFromTo.Checked;
            HlpMain.TempSettings.Filter.Bayes.LearnHamFrom = (int)this.nudBayesLearnHamFrom.Value;
            HlpMain.TempSettings.Filter.Bayes.LearnHamTo = (int)this.nudBayesLearnHamTo.Value;
            HlpMain.TempSettings.Filter.Bayes.UndoLearnedOnly = this.chkBayesUndoLearnedOnly.Checked;
            HlpMain.TempSettings.Filter.Bayes.UndoCount = (int)this.nudBayesUndoCount.Value;
        }

        private void rbAllowFromLocal_CheckedChanged(object sender, System.EventArgs e) {
            if(rbAllowLocal.Checked) {
                if(string.IsNullOrEmpty(cmbServerIP.Text) || cmbServerIP.Text == "0.0.0.0") cmbServerIP.Text = "127.0.0.1";
            } else if(rbAllowFrom.Checked) {
                if(string.IsNullOrEmpty(cmbServerIP.Text) || cmbServerIP.Text == "127.0.0.1") cmbServerIP.Text = "0.0.0.0";
            }
            txtAllowFrom.Enabled = rbAllowFrom.Checked;
        }

        /// <summary>
        /// Maps the selected node's Name to a page and anchor inside the compiled help file. An
        /// unmatched name or no selection leaves the page empty, so the file opens at its start
        /// page.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e) {
            string strActivePage = "";
            if (this.tvOpt.SelectedNode != null) {
                if (this.tvOpt.SelectedNode.Name == "tnSettings") strActivePage = "settings_general.html";
                if (this.tvOpt.SelectedNode.Name == "tnCheck") strActivePage = "settings_general.html#check"; 
                if (this.tvOpt.SelectedNode.Name == "tnLogging") strActivePage = "settings_general.html#logging";
                if (this.tvOpt.SelectedNode.Name == "tnFilter") strActivePage = "settings_general.html#filter";
                if (this.tvOpt.SelectedNode.Name == "tnWhite") strActivePage = "settings_lists.html#whitelist";
                if (this.tvOpt.SelectedNode.Name == "tnMailing") strActivePage = "settings_lists.html#mailinglist";
                if (this.tvOpt.SelectedNode.Name == "tnBlack") strActivePage = "settings_lists.html#blacklist";
                if (this.tvOpt.SelectedNode.Name == "tnRules") strActivePage = "settings_rules.html";
                if (this.tvOpt.SelectedNode.Name == "tnBayes") strActivePage = "settings_bayes.html";
                if (this.tvOpt.SelectedNode.Name == "tnDNSBL") strActivePage = "settings_dnsblurlbl.html#dnsbl";
                if (this.tvOpt.SelectedNode.Name == "tnURLBL") strActivePage = "settings_dnsblurlbl.html#urlbl";
                if (this.tvOpt.SelectedNode.Name == "tnPlugins") strActivePage = "settings_plugins.html";
            }

            // hh.exe receives a single quoted argument of the form "<AppPath><help
            // file>::/<page>", for example ending in "::/settings_lists.html#blacklist", and is
            // started maximized.
            try {
                System.Diagnostics.Process phalanxHTMLHelpDoc = new System.Diagnostics.Process();
                phalanxHTMLHelpDoc.StartInfo.FileName = "hh.exe";
                phalanxHTMLHelpDoc.StartInfo.Arguments = "\"" + HlpMain.Config.AppPath + "Phalanx.chm::/" + strActivePage + "\"";
                phalanxHTMLHelpDoc.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                phalanxHTMLHelpDoc.StartInfo.UseShellExecute = true;
                phalanxHTMLHelpDoc.Start();
            } catch {
                // Any failure to start the viewer is reported with this localized message. If
                // hh.exe starts but cannot find the file, that is not caught here.
                MessageBox.Show(this, Lang.GetStr("General.MsgNoHelpText", "Die Hilfedatei \"Phalanx.chm\" konnte nicht geöffnet werden."),
                    Lang.GetStr("General.MsgNoHelpTitle", "Hilfe"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows only the panel whose Tag matches the selected node's Tag and hides all the others.
        /// It then widens the first column of the shown list so that the columns together fill its
        /// client width.
        /// </summary>
        private void tvOpt_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) {
            for (int i = 0; i < this.pnlOpt.Controls.Count; i++) {
                // Only Panel children count; other controls in pnlOpt keep their visibility.
                if (!(this.pnlOpt.Controls[i] is System.Windows.Forms.Panel)) {
                    continue;
                }
                
                // aktuell angeklicktes Panel finden
                this.pnlOpt.Controls[i].Visible = (this.pnlOpt.Controls[i].Tag == e.Node.Tag);

                // Breite der Dgride anpassen bei Ansicht (wegen der Scrollbars in den Panels)
                if (e.Node.Name == "tnDNSBL") this.colDnsblServer.Width = lvDnsbl.ClientSize.Width
                                                                        - this.colDnsblTimeout.Width
                                                                        - this.colDnsblScore.Width;
                // The first column takes whatever width is left. Example: client width 500,
                // timeout 80 and score 60 give a server column of 360. Measuring while the panel
                // is shown accounts for the width taken by the panel's scrollbars.
                if (e.Node.Name == "tnURLBL") this.colUrlblServer.Width = lvUrlbl.ClientSize.Width
                                                                        - this.colUrlblTimeout.Width
                                                                        - this.colUrlblScore.Width;
                // The rule column gets the width left over after the data and score columns.
                if (e.Node.Name == "tnRules") this.colRule.Width = lvRules.ClientSize.Width - this.colData.Width - this.colScore.Width;
                // The path column gets the width left over after the name, version and state
                // columns.
                if (e.Node.Name == "tnPlugins") this.colPluginPath.Width = lvPlugins.ClientSize.Width
                                                                         - this.colPluginName.Width
                                                                         - this.colPluginVersion.Width
                                                                         - this.colPluginState.Width;
            }
        }

        /// <summary>
        /// Cancelling every collapse keeps the tree fully expanded, as set by ExpandAll in Load.
        /// </summary>
        private void tvOpt_BeforeCollapse(object sender, TreeViewCancelEventArgs e) {
            // Keine Reduzierung
            e.Cancel = true;
        }
    }
}
