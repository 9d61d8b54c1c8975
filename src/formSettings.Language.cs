/*
 * Translates every visible text of the settings dialog and rebuilds its navigation tree.
 * UpdateLanguage sets the form font from two language entries first. It then clears and refills
 * tvOpt with one root node, three child nodes and seven grandchild nodes, and the plugins node is
 * added last. After that it walks page by page through the labels, group boxes, checkboxes, menu
 * items, toolbar tooltips, column headers and button captions. Every text comes from Lang.GetStr,
 * called with a key and a German default text. The method uses the designer-created controls of
 * this partial class, so it can only run after the constructor's InitializeComponent call has
 * created them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Phalanx
{
    public partial class formSettings : Form
    {
        /// <summary>
        /// Can be run more than once: the tree and the black-action combo box are cleared before
        /// they are refilled, and every other assignment simply overwrites the previous text. It
        /// needs every control to exist, so calling it before InitializeComponent would throw a
        /// NullReferenceException on the first control it touches.
        /// </summary>
        private void UpdateLanguage()
        {
            // The size is read as text and converted, so a language entry such as "9" becomes 9.
            // An entry like "9pt" makes Convert.ToInt32 throw, and the catch below then uses 8.
            int iFontSize = 0;
            // The bare catch handles any exception thrown here, including one from Lang.GetStr
            // itself, by using a size of 8.
            try { iFontSize = Convert.ToInt32(Lang.GetStr("General.Font.Size", "8")); }
            catch { iFontSize = 8; }
            // Setting the form's Font changes the font of every child control that has no font of
            // its own, because WinForms controls inherit the parent's font. This is why the font
            // is set once here and not on each control.
            Font = new Font(Lang.GetStr("General.Font.Name", "Tahoma"), iFontSize);

            // Key names follow the pattern "Settings." plus the control name. Shared captions use
            // "General." keys, as the buttons at the end do.
            Text = Lang.GetStr("Settings.Form.Title", "Einstellungen");

            // Clearing first keeps repeated calls from doubling the tree. Clearing also removes
            // the selected node, so code that must keep the user's current page has to restore the
            // selection after this method returns.
            tvOpt.Nodes.Clear();
            // Root node. Every other node hangs below it, either directly (check, logging, filter,
            // plugins) or under the filter node.
            TreeNode Node = new TreeNode();

            Node.Text = Lang.GetStr("Settings.tnSettings", "Einstellungen");
            // Name is the key that TreeNodeCollection lookups such as Find or the string indexer
            // match against. It stays fixed while Text changes with the language.
            Node.Name = "tnSettings";
            // ImageIndex and SelectedImageIndex are index positions into the tree's image list.
            // Setting both to the same value keeps the icon unchanged when the node is selected.
            Node.ImageIndex = 1;
            Node.SelectedImageIndex = 1;
            // Tags are strings, and the twelve nodes use each value from "1" to "12" exactly once.
            // They do not follow tree order, so code that reads them must compare the value and
            // not rely on the node's position.
            Node.Tag = "1";
            tvOpt.Nodes.Add(Node);

            // SubNode is reused for each direct child of the root. Each new TreeNode is added
            // before the variable is reassigned, so no node is lost.
            TreeNode SubNode = new TreeNode();

            SubNode.Text = Lang.GetStr("Settings.tnCheck", "Prüfung");
            SubNode.Name = "tnCheck";
            SubNode.ImageIndex = 0;
            SubNode.SelectedImageIndex = 0;
            SubNode.Tag = "2";
            Node.Nodes.Add(SubNode);

            SubNode = new TreeNode();

            // The logging node is inserted between check and filter, so its tag "9" sits between
            // "2" and "7" in tree order.
            SubNode.Text = Lang.GetStr("Settings.tnLogging", "Protokoll-Verwaltung");
            SubNode.Name = "tnLogging";
            SubNode.ImageIndex = 2;
            SubNode.SelectedImageIndex = 2;
            SubNode.Tag = "9";
            Node.Nodes.Add(SubNode);

            SubNode = new TreeNode();

            // The filter node also serves as the parent of the seven list and filter nodes built
            // below through SubSubNode.
            SubNode.Text = Lang.GetStr("Settings.tnFilter", "Filter");
            SubNode.Name = "tnFilter";
            SubNode.ImageIndex = 3;
            SubNode.SelectedImageIndex = 3;
            SubNode.Tag = "7";
            Node.Nodes.Add(SubNode);

            // SubSubNode nodes are added to SubNode, which still points at the filter node until
            // it is reassigned for the plugins entry.
            TreeNode SubSubNode = new TreeNode();

            SubSubNode.Text = Lang.GetStr("Settings.tnWhite", "Bekannte Absender");
            SubSubNode.Name = "tnWhite";
            SubSubNode.ImageIndex = 4;
            SubSubNode.SelectedImageIndex = 4;
            SubSubNode.Tag = "3";
            SubNode.Nodes.Add(SubSubNode);

            SubSubNode = new TreeNode();

            SubSubNode.Text = Lang.GetStr("Settings.tnMailing", "Mailing-Listen");
            SubSubNode.Name = "tnMailing";
            // Uses the same image, 4, as the known-senders node above, so both entries show the
            // same icon.
            SubSubNode.ImageIndex = 4;
            SubSubNode.SelectedImageIndex = 4;
            SubSubNode.Tag = "10";
            SubNode.Nodes.Add(SubSubNode);
            
            SubSubNode = new TreeNode();

            SubSubNode.Text = Lang.GetStr("Settings.tnBlack", "Geblockte Absender");
            SubSubNode.Name = "tnBlack";
            SubSubNode.ImageIndex = 5;
            SubSubNode.SelectedImageIndex = 5;
            SubSubNode.Tag = "4";
            SubNode.Nodes.Add(SubSubNode);

            SubSubNode = new TreeNode();

            SubSubNode.Text = Lang.GetStr("Settings.tnRules", "Benutzerdefinierte Regeln");
            SubSubNode.Name = "tnRules";
            SubSubNode.ImageIndex = 8;
            SubSubNode.SelectedImageIndex = 8;
            SubSubNode.Tag = "8";
            SubNode.Nodes.Add(SubSubNode);

            SubSubNode = new TreeNode();

            SubSubNode.Text = Lang.GetStr("Settings.tnBayes", "Bayes-Filter");
            SubSubNode.Name = "tnBayes";
            // Image 13 is the highest index used in this tree, so the image list must hold at
            // least 14 images or this node gets no icon.
            SubSubNode.ImageIndex = 13;
            SubSubNode.SelectedImageIndex = 13;
            SubSubNode.Tag = "12";
            SubNode.Nodes.Add(SubSubNode);

            SubSubNode = new TreeNode();

            SubSubNode.Text = Lang.GetStr("Settings.tnDNSBL", "DNSBL-Filter");
            SubSubNode.Name = "tnDNSBL";
            SubSubNode.ImageIndex = 6;
            SubSubNode.SelectedImageIndex = 6;
            SubSubNode.Tag = "5";
            SubNode.Nodes.Add(SubSubNode);

            SubSubNode = new TreeNode();

            SubSubNode.Text = Lang.GetStr("Settings.tnURLBL", "URLBL-Filter");
            SubSubNode.Name = "tnURLBL";
            SubSubNode.ImageIndex = 7;
            SubSubNode.SelectedImageIndex = 7;
            SubSubNode.Tag = "6";
            SubNode.Nodes.Add(SubSubNode);

            // Reassigning SubNode here ends the filter subtree. Because the new node is added to
            // Node, plugins becomes the fourth child of the root and not a child of the filter
            // node.
            SubNode = new TreeNode();

            SubNode.Text = Lang.GetStr("Settings.tnPlugins", "Plugin-Verwaltung");
            SubNode.Name = "tnPlugins";
            SubNode.ImageIndex = 10;
            SubNode.SelectedImageIndex = 10;
            SubNode.Tag = "11";
            Node.Nodes.Add(SubNode);

            // From here on the texts are grouped by settings page, in the same order as the tree:
            // general, check, filter, the three address lists, DNSBL, URLBL, rules, logging, Bayes
            // and plugins.
            lblGeneralTitle.Text = Lang.GetStr("Settings.lblGeneralTitle", "Allgemeine Einstellungen");
            lblGeneralDesc.Text = Lang.GetStr("Settings.lblGeneralDesc", "Hier finden Sie allgemeine Programmeinstellungen, sowie die Server- und Client-Einstellungen.");
            grpMain.Text = Lang.GetStr("Settings.grpMain", "Programmeinstellungen");
            chkStartWithWindows.Text = Lang.GetStr("Settings.chkStartWithWindows", "Programm mit Windows starten");
            chkStartMinimized.Text = Lang.GetStr("Settings.chkStartMinimized", "Programm immer minimiert starten");
            chkExitNoWarnMsg.Text = Lang.GetStr("Settings.chkExitNoWarnMsg", "Keine Warnmeldung beim Beenden des Programms anzeigen");
            grpServer.Text = Lang.GetStr("Settings.grpServer", "Server-Einstellungen");
            lblServerPort.Text = Lang.GetStr("Settings.lblServerPort", "Port:");
            lblServerIP.Text = Lang.GetStr("Settings.lblServerIP", "Server-IP:");
            chkServerRequestHeaderBeforeMessage.Text = Lang.GetStr("Settings.chkServerRequestHeaderBeforeMessage", "Kopfzeilen vor der Nachricht abfragen");
            grpClient.Text = Lang.GetStr("Settings.grpClient", "Client-Einstellungen");
            chkClientUseAPOP.Text = Lang.GetStr("Settings.chkClientUseAPOP", "APOP verwenden (falls möglich)");
            grpAllow.Text = Lang.GetStr("Settings.grpAllow", "Eingehende Verbindungen");
            rbAllowLocal.Text = Lang.GetStr("Settings.rbAllowLocal", "Nur lokale Verbindungen erlauben");
            // The two radio buttons only get new captions here. Their checked state is left
            // unchanged.
            rbAllowFrom.Text = Lang.GetStr("Settings.rbAllowFrom", "Folgende IP-Adressen erlauben:");

            lblCheckTitle.Text = Lang.GetStr("Settings.lblCheckTitle", "Prüfung");
            lblCheckDesc.Text = Lang.GetStr("Settings.lblCheckDesc", "Diese Einstellungen beziehen sich auf die Nachrichtenprüfung (Filterung), den zu vergebenden Score-Werten und den einzufügenden Header-Zeilen.");
            grpProcessing.Text = Lang.GetStr("Settings.grpProcessing", "Prüfungsabbruch");
            lblMaxScore.Text = Lang.GetStr("Settings.lblMaxScore", "Maximalwert:");
            lblMinScore.Text = Lang.GetStr("Settings.lblMinScore", "Minimalwert:");
            grpScore.Text = Lang.GetStr("Settings.grpScore", "Score-Werte");
            lblScoreSpam.Text = Lang.GetStr("Settings.lblScoreSpam", "Spam:");
            lblScoreHam.Text = Lang.GetStr("Settings.lblScoreHam", "Ham:");
            grpHeader.Text = Lang.GetStr("Settings.grpHeader", "Header einfügen");
            chkHdrSpamChecker.Text = Lang.GetStr("Settings.chkHdrSpamChecker", "Spam-Checker-Version (Phalanx-Version)");
            chkHdrScore.Text = Lang.GetStr("Settings.chkHdrScore", "Score");
            chkHdrSpamMark.Text = Lang.GetStr("Settings.chkHdrSpamMark", "Markierung als Spam/Ham");
            // The escaped quotes put the action name in quotation marks in the shown text, for
            // example Aktion "Löschen".
            chkHdrDelete.Text = Lang.GetStr("Settings.chkHdrDelete", "Aktion \"Löschen\"");
            chkHdrIgnore.Text = Lang.GetStr("Settings.chkHdrIgnore", "Aktion \"Ignorieren\"");
            chkHdrMatchedRules.Text = Lang.GetStr("Settings.chkHdrMatchedRules", "Zugetroffene Regeln");
            grpAddSubj.Text = Lang.GetStr("Settings.grpAddSubj", "Spam-Markierung im Betreff");
            chkAddSubjStart.Text = Lang.GetStr("Settings.chkAddSubjStart", "Text vor dem Betreff einfügen:");
            chkAddSubjEnd.Text = Lang.GetStr("Settings.chkAddSubjEnd", "Text nach dem Betreff einfügen:");
            lblAddSubjAction.Text = Lang.GetStr("Settings.lblAddSubjAction", "Zutreffende Regel an den Betreff anfügen bei:");
            chkAddSubjDelete.Text = Lang.GetStr("Settings.chkAddSubjDelete", "Aktion \"Löschen\"");
            chkAddSubjIgnore.Text = Lang.GetStr("Settings.chkAddSubjIgnore", "Aktion \"Ignorieren\"");

            lblFilterTitle.Text = Lang.GetStr("Settings.lblFilterTitle", "Filter");
            lblFilterDesc.Text = Lang.GetStr("Settings.lblFilterDesc", "Hier können Sie allgemeine Einstellungen für Filter und deren Reihenfolge festlegen.");
            lblFilterOrder.Text = Lang.GetStr("Settings.lblFilterOrder", "Filterreihenfolge:");
            btnFilterOrderUp.Text = Lang.GetStr("Settings.btnFilterOrderUp", "Hinauf");
            btnFilterOrderDown.Text = Lang.GetStr("Settings.btnFilterOrderDown", "Hinunter");

            lblWhiteTitle.Text = Lang.GetStr("Settings.lblWhiteTitle", "Bekannte Absender");
            lblWhiteDesc.Text = Lang.GetStr("Settings.lblWhiteDesc", "Tragen Sie hier die E-Mail Adressen oder Namen von Freunden und Bekannten ein. Nachrichten von diesen Absendern werden immer als Ham eingestuft.");
            btnWhiteIntern.Text = Lang.GetStr("Settings.btnWhiteIntern", "Interne Liste bearbeiten...");
            lblWhiteLists.Text = Lang.GetStr("Settings.lblWhiteLists", "Externe Adresslisten:");
            // In menu item texts the ampersand marks the next letter as the access key, so "Datei
            // &hinzufügen..." is underlined at h. The matching toolbar tooltips below leave the
            // ampersand out, because tooltips have no access keys.
            pmnuWhiteListsAdd.Text = Lang.GetStr("Settings.pmnuWhiteListsAdd", "Datei &hinzufügen...");
            pmnuWhiteListsDel.Text = Lang.GetStr("Settings.pmnuWhiteListsDel", "Datei &entfernen");
            tbWhiteListsAdd.ToolTipText = Lang.GetStr("Settings.tbWhiteListsAdd", "Datei hinzufügen");
            tbWhiteListsDel.ToolTipText = Lang.GetStr("Settings.tbWhiteListsDel", "Datei entfernen");
            chkWhiteWatchForChanges.Text = Lang.GetStr("Settings.chkWhiteWatchForChanges", "Adresslisten auf Änderungen überwachen");

            lblBlackTitle.Text = Lang.GetStr("Settings.lblBlackTitle", "Geblockte Absender");
            lblBlackDesc.Text = Lang.GetStr("Settings.lblBlackDesc", "Tragen Sie hier die E-Mail Adressen oder Namen von Personen ein, deren Nachrichten als Spam eingestuft werden sollen.");
            btnBlackIntern.Text = Lang.GetStr("Settings.btnBlackIntern", "Interne Liste bearbeiten...");
            lblBlackLists.Text = Lang.GetStr("Settings.lblBlackLists", "Externe Adresslisten:");
            pmnuBlackListsAdd.Text = Lang.GetStr("Settings.pmnuBlackListsAdd", "Datei &hinzufügen...");
            pmnuBlackListsDel.Text = Lang.GetStr("Settings.pmnuBlackListsDel", "Datei &entfernen");
            tbBlackListsAdd.ToolTipText = Lang.GetStr("Settings.tbBlackListsAdd", "Datei hinzufügen");
            tbBlackListsDel.ToolTipText = Lang.GetStr("Settings.tbBlackListsDel", "Datei entfernen");
            chkBlackWatchForChanges.Text = Lang.GetStr("Settings.chkBlackWatchForChanges", "Adresslisten auf Änderungen überwachen");
            lblBlackAction.Text = Lang.GetStr("Settings.lblBlackAction", "Folgende Markierung im Action-Header setzen:");
            // Clearing the items also clears the current selection. The selected action therefore
            // has to be set again after this method, or the combo box shows nothing.
            cmbBlackAction.Items.Clear();
            // The items are added in a fixed order: index 0 is the spam entry, 1 ignore and 2
            // delete. Code that reads or sets SelectedIndex depends on this order, whatever the
            // language.
            cmbBlackAction.Items.Add(Lang.GetStr("Settings.cmbBlackAction.Spam", "SPAM (Spam)"));
            cmbBlackAction.Items.Add(Lang.GetStr("Settings.cmbBlackAction.Ignore", "IGNORE (Ignorieren)"));
            cmbBlackAction.Items.Add(Lang.GetStr("Settings.cmbBlackAction.Delete", "DELETE (Löschen)"));

            lblMailingTitle.Text = Lang.GetStr("Settings.lblMailingTitle", "Mailing-Listen");
            lblMailingDesc.Text = Lang.GetStr("Settings.lblMailingDesc", "Tragen Sie hier die E-Mail Adressen von Mailing-Listen ein, die Sie aboniert haben. Nachrichten, die an diese Empfänger gerichtet sind, werden immer als Ham eingestuft.");
            btnMailingIntern.Text = Lang.GetStr("Settings.btnMailingIntern", "Interne Liste bearbeiten...");
            lblMailingLists.Text = Lang.GetStr("Settings.lblMailingLists", "Externe Adresslisten:");
            pmnuMailingListsAdd.Text = Lang.GetStr("Settings.pmnuMailingListsAdd", "Datei &hinzufügen...");
            pmnuMailingListsDel.Text = Lang.GetStr("Settings.pmnuMailingListsDel", "Datei &entfernen");
            tbMailingListsAdd.ToolTipText = Lang.GetStr("Settings.tbMailingListsAdd", "Datei hinzufügen");
            tbMailingListsDel.ToolTipText = Lang.GetStr("Settings.tbMailingListsDel", "Datei entfernen");
            chkMailingWatchForChanges.Text = Lang.GetStr("Settings.chkMailingWatchForChanges", "Adresslisten auf Änderungen überwachen");

            lblDnsblTitle.Text = Lang.GetStr("Settings.lblDnsblTitle", "DNSBL-Filter");
            lblDnsblDesc.Text = Lang.GetStr("Settings.lblDnsblDesc", "Dieser Filter markiert alle Nachrichten als Spam, deren Absender in einer der angegebenen DNSBL-Datenbanken eingetragen sind.");
            lblDnsblListTitle.Text = Lang.GetStr("Settings.lblDnsblListTitle", "DNSBL-Server:");
            pmnuDnsblAdd.Text = Lang.GetStr("Settings.pmnuDnsblAdd", "&Neuen Server hinzufügen...");
            pmnuDnsblEdit.Text = Lang.GetStr("Settings.pmnuDnsblEdit", "Server &bearbeiten...");
            pmnuDnsblDel.Text = Lang.GetStr("Settings.pmnuDnsblDel", "Server &entfernen");
            pmnuDnsblUp.Text = Lang.GetStr("Settings.pmnuDnsblUp", "Nach &oben verschieben");
            pmnuDnsblDown.Text = Lang.GetStr("Settings.pmnuDnsblDown", "Nach &unten verschieben");
            tbDnsblAdd.ToolTipText = Lang.GetStr("Settings.tbDnsblAdd", "Neuen Server hinzufügen");
            tbDnsblEdit.ToolTipText = Lang.GetStr("Settings.tbDnsblEdit", "Server bearbeiten");
            tbDnsblDel.ToolTipText = Lang.GetStr("Settings.tbDnsblDel", "Server entfernen");
            tbDnsblUp.ToolTipText = Lang.GetStr("Settings.tbDnsblUp", "Nach oben verschieben");
            tbDnsblDown.ToolTipText = Lang.GetStr("Settings.tbDnsblDown", "Nach unten verschieben");
            // The column header texts are for the server list's columns: name, timeout and score.
            colDnsblServer.Text = Lang.GetStr("Settings.colDnsblServer", "Servername");
            colDnsblTimeout.Text = Lang.GetStr("Settings.colDnsblTimeout", "Timeout");
            colDnsblScore.Text = Lang.GetStr("Settings.colDnsblScore", "Score");
            chkDnsblExtLog.Text = Lang.GetStr("Settings.chkDnsblExtLog", "Erweiterte Protokollierung für Anfragen");
            chkDnsblMatchAll.Text = Lang.GetStr("Settings.chkDnsblMatchAll", "Alle aktiven Server müssen die Nachricht erkennen");
            chkDnsblHeaderCheck.Text = Lang.GetStr("Settings.chkDnsblHeaderCheck", "Auch beim Abfragen der Kopfzeilen prüfen");
            // The checkbox text and the two labels below form one sentence around the two score
            // inputs, for example "Server nur abfragen bei einem Score größer als: … und kleiner
            // als: …". A translation must keep the three parts in that order.
            chkDnsblMinMaxScore.Text = Lang.GetStr("Settings.chkDnsblMinMaxScore", "Server nur abfragen bei einem Score");
            lblDnsblMinScore.Text = Lang.GetStr("Settings.lblDnsblMinScore", "größer als:");
            lblDnsblMaxScore.Text = Lang.GetStr("Settings.lblDnsblMaxScore", "und kleiner als:");

            lblUrlblTitle.Text = Lang.GetStr("Settings.lblUrlblTitle", "URLBL-Filter");
            lblUrlblDesc.Text = Lang.GetStr("Settings.lblUrlblDesc", "Dieser Filter markiert alle Nachrichten als Spam, deren URL-Adressen in einer der angegebenen URLBL-Datenbanken eingetragen sind.");
            lblUrlblListTitle.Text = Lang.GetStr("Settings.lblUrlblListTitle", "URLBL-Server:");
            pmnuUrlblAdd.Text = Lang.GetStr("Settings.pmnuUrlblAdd", "&Neuen Server hinzufügen...");
            pmnuUrlblEdit.Text = Lang.GetStr("Settings.pmnuUrlblEdit", "Server &bearbeiten...");
            pmnuUrlblDel.Text = Lang.GetStr("Settings.pmnuUrlblDel", "Server &entfernen");
            pmnuUrlblUp.Text = Lang.GetStr("Settings.pmnuUrlblUp", "Nach &oben verschieben");
            pmnuUrlblDown.Text = Lang.GetStr("Settings.pmnuUrlblDown", "Nach &unten verschieben");
            tbUrlblAdd.ToolTipText = Lang.GetStr("Settings.tbUrlblAdd", "Neuen Server hinzufügen");
            tbUrlblEdit.ToolTipText = Lang.GetStr("Settings.tbUrlblEdit", "Server bearbeiten");
            tbUrlblDel.ToolTipText = Lang.GetStr("Settings.tbUrlblDel", "Server entfernen");
            tbUrlblUp.ToolTipText = Lang.GetStr("Settings.tbUrlblUp", "Nach oben verschieben");
            tbUrlblDown.ToolTipText = Lang.GetStr("Settings.tbUrlblDown", "Nach unten verschieben");
            colUrlblServer.Text = Lang.GetStr("Settings.colUrlblServer", "Servername");
            colUrlblTimeout.Text = Lang.GetStr("Settings.colUrlblTimeout", "Timeout");
            colUrlblScore.Text = Lang.GetStr("Settings.colUrlblScore", "Score");
            chkUrlblExtLog.Text = Lang.GetStr("Settings.chkUrlblExtLog", "Erweiterte Protokollierung für Anfragen");
            chkUrlblMatchAll.Text = Lang.GetStr("Settings.chkUrlblMatchAll", "Alle aktiven Server müssen die Nachricht erkennen");
            chkUrlblMinMaxScore.Text = Lang.GetStr("Settings.chkUrlblMinMaxScore", "Server nur abfragen bei einem Score");
            lblUrlblMinScore.Text = Lang.GetStr("Settings.lblUrlblMinScore", "größer als:");
            lblUrlblMaxScore.Text = Lang.GetStr("Settings.lblUrlblMaxScore", "und kleiner als:");

            lblRulesTitle.Text = Lang.GetStr("Settings.lblRulesTitle", "Benutzerdefinierte Regeln");
            lblRulesDesc.Text = Lang.GetStr("Settings.lblRulesDesc", "Hier können Sie Wörter, Zeichenfolgen und reguläre Ausdrücke eintragen, nach denen in Nachrichten gesucht werden soll.");
            pmnuRulesNew.Text = Lang.GetStr("Settings.pmnuRulesNew", "&Neue Regel erstellen...");
            pmnuRulesEdit.Text = Lang.GetStr("Settings.pmnuRulesEdit", "Regel &bearbeiten...");
            pmnuRulesDelete.Text = Lang.GetStr("Settings.pmnuRulesDelete", "Regel &entfernen");
            pmnuRulesUp.Text = Lang.GetStr("Settings.pmnuRulesUp", "Nach &oben verschieben");
            pmnuRulesDown.Text = Lang.GetStr("Settings.pmnuRulesDown", "Nach &unten verschieben");
            tbRulesNew.ToolTipText = Lang.GetStr("Settings.tbRulesNew", "Neue Regel erstellen");
            tbRulesEdit.ToolTipText = Lang.GetStr("Settings.tbRulesEdit", "Regel bearbeiten");
            tbRulesDelete.ToolTipText = Lang.GetStr("Settings.tbRulesDelete", "Regel entfernen");
            tbRulesUp.ToolTipText = Lang.GetStr("Settings.tbRulesUp", "Nach oben verschieben");
            tbRulesDown.ToolTipText = Lang.GetStr("Settings.tbRulesDown", "Nach unten verschieben");
            // A label hosted in the toolbar, placed before the search box whose tooltip is set on
            // the next line.
            tbRulesSearchLabel.Text = Lang.GetStr("Settings.tbRulesSearchLabel", "Suchen:");
            tbRulesSearch.ToolTipText = Lang.GetStr("Settings.tbRulesSearch", "Suchen");
            colRule.Text = Lang.GetStr("Settings.colRule", "Suchen nach");
            colData.Text = Lang.GetStr("Settings.colData", "Suchen in");
            colScore.Text = Lang.GetStr("Settings.colScore", "Score");

            lblLoggingTitle.Text = Lang.GetStr("Settings.lblLoggingTitle", "Protokoll-Verwaltung");
            lblLoggingDesc.Text = Lang.GetStr("Settings.lblLoggingDesc", "Diese Einstellungen regeln den Umfang, die Größe und Anzahl der Protokolldateien.");
            tabLogServer.Text = Lang.GetStr("Settings.tabLogServer", "Server-Protokoll");
            tabLogClient.Text = Lang.GetStr("Settings.tabLogClient", "Client-Protokoll");
            tabLogMessage.Text = Lang.GetStr("Settings.tabLogMessage", "Filter-Protokoll");
            // The server, client and filter log tabs share the "lblLogSCF…" and "chkLogSCF…" keys,
            // so one translation updates the same caption on all three tabs. Only chkLogSvrInit
            // has a key of its own.
            lblLogSvrSize.Text = Lang.GetStr("Settings.lblLogSCFSize", "Neues Protokoll beginnen ab einer Größe von:");
            lblLogSvrCount.Text = Lang.GetStr("Settings.lblLogSCFCount", "Maximale Anzahl der Protokolldateien:");
            chkLogSvrIncoming.Text = Lang.GetStr("Settings.chkLogSCFIncoming", "Empfangene Befehle protokollieren");
            chkLogSvrOutgoing.Text = Lang.GetStr("Settings.chkLogSCFOutgoing", "Gesendete Befehle protokollieren");
            chkLogSvrInit.Text = Lang.GetStr("Settings.chkLogSvrInit", "Initialisierungsmeldungen protokollieren");
            // The client log tab repeats the server tab's keys for size, count and
            // incoming/outgoing commands.
            lblLogPopSize.Text = Lang.GetStr("Settings.lblLogSCFSize", "Neues Protokoll beginnen ab einer Größe von:");
            lblLogPopCount.Text = Lang.GetStr("Settings.lblLogSCFCount", "Maximale Anzahl der Protokolldateien:");
            chkLogPopIncoming.Text = Lang.GetStr("Settings.chkLogSCFIncoming", "Empfangene Befehle protokollieren");
            chkLogPopOutgoing.Text = Lang.GetStr("Settings.chkLogSCFOutgoing", "Gesendete Befehle protokollieren");
            // The filter log tab gets only the size and count captions from the shared keys.
            lblLogMsgSize.Text = Lang.GetStr("Settings.lblLogSCFSize", "Neues Protokoll beginnen ab einer Größe von:");
            lblLogMsgCount.Text = Lang.GetStr("Settings.lblLogSCFCount", "Maximale Anzahl der Protokolldateien:");
            // The "kB" unit label comes from a single key, "Settings.lblKB".
            lblKB1.Text = Lang.GetStr("Settings.lblKB", "kB");
            chkLogWriteTimesAsUtc.Text = Lang.GetStr("Settings.chkLogWriteTimesAsUtc", "UTC-Zeitangaben verwenden");

            lblBayesTitle.Text = Lang.GetStr("Settings.lblBayesTitle", "Bayes-Filter");
            lblBayesDesc.Text = Lang.GetStr("Settings.lblBayesDesc", "Der Bayes-Filter ist ein selbst lernender Filter. Hier können Sie diverse Einstellungen zum Lernvorgang und zur Nachrichtenfilterung treffen.");
            tabBayesFiltering.Text = Lang.GetStr("Settings.tabBayesFiltering", "Filterung");
            lblBayesMinWords.Text = Lang.GetStr("Settings.lblBayesMinWords", "Mindestanzahl der signifikaten Wörter:");
            lblBayesMaxWords.Text = Lang.GetStr("Settings.lblBayesMaxWords", "Maximale Zahl der signifikanten Wörter:");
            lblBayesMinPriority.Text = Lang.GetStr("Settings.lblBayesMinPriority", "Erforderliche Priorität für Wörter:");
            lblBayesMinWordCount.Text = Lang.GetStr("Settings.lblBayesMinWordCount", "Mindestvorkommen eines Wortes in der Datenbank:");
            chkBayesExtLog.Text = Lang.GetStr("Settings.chkBayesExtLog", "Erweiterte Protokollierung");
            tabBayesAutoLearn.Text = Lang.GetStr("Settings.tabBayesAutoLearn", "Lernen");
            chkBayesLearnSpam.Text = Lang.GetStr("Settings.chkBayesLearnSpam", "Wenn die Nachricht eindeutig als \"Spam\" markiert wurde");
            chkBayesLearnHam.Text = Lang.GetStr("Settings.chkBayesLearnHam", "Wenn die Nachricht eindeutig als \"Ham\" markiert wurde");
            chkBayesLearnMaxScore.Text = Lang.GetStr("Settings.chkBayesLearnMaxScore", "Wenn der maximale Score erreicht wurde");
            chkBayesLearnSpamScore.Text = Lang.GetStr("Settings.chkBayesLearnSpamScore", "Als Spam, ab einem Gesamt-Score von:");
            chkBayesLearnHamScore.Text = Lang.GetStr("Settings.chkBayesLearnHamScore", "Als Ham, ab einem Gesamt-Score von:");
            chkBayesLearnSpamFromTo.Text = Lang.GetStr("Settings.chkBayesLearnSpamFromTo", "Als Spam, ab einem Bayes-Score von:");
            chkBayesLearnHamFromTo.Text = Lang.GetStr("Settings.chkBayesLearnHamFromTo", "Als Ham, ab einem Bayes-Score von:");
            // Both "to" labels of the Bayes learn ranges read the same key, so they always show
            // the same text.
            lblTo1.Text = Lang.GetStr("Settings.lblTo", "bis:");
            lblTo2.Text = Lang.GetStr("Settings.lblTo", "bis:");
            tabBayesUndo.Text = Lang.GetStr("Settings.tabBayesUndo", "Korrigieren");
            lblBayesUndoCount.Text = Lang.GetStr("Settings.lblBayesUndoCount", "Maximal korrigierbare Nachrichten:");
            chkBayesUndoLearnedOnly.Text = Lang.GetStr("Settings.chkBayesUndoLearnedOnly", "Nur gelernte Nachrichten zur Korrigierung speichern");
            grpBayesDB.Text = Lang.GetStr("Settings.grpBayesDB", "Bayes-Datenbank");
            lblBayesMsgSpamTitle.Text = Lang.GetStr("Settings.lblBayesMsgSpamTitle", "Spam-Mails:");
            lblBayesMsgHamTitle.Text = Lang.GetStr("Settings.lblBayesMsgHamTitle", "Ham-Mails:");
            btnBayesLearnSpam.Text = Lang.GetStr("Settings.btnBayesLearnSpam", "Spam lernen...");
            btnBayesLearnHam.Text = Lang.GetStr("Settings.btnBayesLearnHam", "Ham lernen...");
            // Button captions that end in "..." open a further dialog. "Bereinigen" has no
            // ellipsis.
            btnBayesClean.Text = Lang.GetStr("Settings.btnBayesClean", "Bereinigen");

            lblPluginsTitle.Text = Lang.GetStr("Settings.lblPluginsTitle", "Plugin-Verwaltung");
            lblPluginsDesc.Text = Lang.GetStr("Settings.lblPluginsDesc", "Hier können Plugins hinzugefügt, entfernt und konfiguriert werden.");
            pmnuPluginsAdd.Text = Lang.GetStr("Settings.pmnuPluginsAdd", "Plugin &hinzufügen...");
            pmnuPluginsDel.Text = Lang.GetStr("Settings.pmnuPluginsDel", "Plugin &entfernen");
            pmnuPluginsConfig.Text = Lang.GetStr("Settings.pmnuPluginsConfig", "Plugin &konfigurieren...");
            tbPluginsAdd.ToolTipText = Lang.GetStr("Settings.tbPluginsAdd", "Plugin hinzufügen...");
            tbPluginsDel.ToolTipText = Lang.GetStr("Settings.tbPluginsDel", "Plugin entfernen");
            tbPluginsConfig.ToolTipText = Lang.GetStr("Settings.tbPluginsConfig", "Plugin konfigurieren");
            colPluginName.Text = Lang.GetStr("Settings.colPluginName", "Name");
            colPluginVersion.Text = Lang.GetStr("Settings.colPluginVersion", "Version");
            colPluginState.Text = Lang.GetStr("Settings.colPluginState", "Status");
            colPluginPath.Text = Lang.GetStr("Settings.colPluginPath", "Pfad");
            lblPluginName.Text = Lang.GetStr("Settings.lblPluginName", "Plugin:");
            lblPluginAuthor.Text = Lang.GetStr("Settings.lblPluginAuthor", "Autor:");
            lblPluginEMail.Text = Lang.GetStr("Settings.lblPluginEMail", "E-Mail:");
            lblPluginURL.Text = Lang.GetStr("Settings.lblPluginURL", "Webseite:");
            lblPluginDesc.Text = Lang.GetStr("Settings.lblPluginDesc", "Beschreibung:");

            // The dialog buttons use "General.Button." keys, which other forms can share, and not
            // "Settings." keys.
            btnHelp.Text = Lang.GetStr("General.Button.Help", "Hilfe");
            btnOk.Text = Lang.GetStr("General.Button.Ok", "Ok");
            btnCancel.Text = Lang.GetStr("General.Button.Cancel", "Abbrechen");
        }

        /// <summary>
        /// Starts as null. In the usual WinForms pattern it holds the components that are disposed
        /// together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private bool UpdateListInProgress = false;

        /// <summary>
        /// Created by the field initializer, which runs before the constructor body. The rule set
        /// therefore exists before InitializeComponent and any event handler can run.
        /// </summary>
        private CRules privRules = new CRules();
        /// <summary>
        /// The DNSBL and URLBL servers are kept in two separate lists that start empty. Adding or
        /// moving a server in one list does not change the other.
        /// </summary>
        private List<CBLServer> privDNSBL = new List<CBLServer>();
        private List<CBLServer> privURLBL = new List<CBLServer>();

        /// <summary>
        /// Only creates the controls. The language texts and the tree are not filled in here, so
        /// UpdateLanguage has to be called separately before those texts and the tree appear.
        /// </summary>
        public formSettings()
        {
            // Must stay the first call. UpdateLanguage and the field-backed lists depend on the
            // controls that InitializeComponent creates.
            InitializeComponent();
        }
    }
}
