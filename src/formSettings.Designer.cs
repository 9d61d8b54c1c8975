using System;
using System.Windows.Forms;

namespace Phalanx {
    public partial class formSettings : Form {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Prüfung", 0, 0);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Protokoll-Verwaltung", 2, 2);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Bekannte Absender", 4, 4);
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Mailing-Listen", 4, 4);
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Geblockte Absender", 5, 5);
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Benutzerdefinierte Regeln", 8, 8);
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Bayes-Filter", 13, 13);
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("DNSBL-Filter", 6, 6);
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("URLBL-Filter", 7, 7);
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Filter", 3, 3, new System.Windows.Forms.TreeNode[] {
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9});
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Plugin-Verwaltung", 10, 10);
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Einstellungen", 1, 1, new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode10,
            treeNode11});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formSettings));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tvOpt = new System.Windows.Forms.TreeView();
            this.ilOpt = new System.Windows.Forms.ImageList(components);
            this.pnlOpt = new System.Windows.Forms.Panel();
            this.tcOpt = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.pnlGeneral = new System.Windows.Forms.Panel();
            this.grpAllow = new System.Windows.Forms.GroupBox();
            this.txtAllowFrom = new System.Windows.Forms.TextBox();
            this.rbAllowFrom = new System.Windows.Forms.RadioButton();
            this.rbAllowLocal = new System.Windows.Forms.RadioButton();
            this.lblGeneralDesc = new System.Windows.Forms.Label();
            this.lblGeneralTitle = new System.Windows.Forms.Label();
            this.grpServer = new System.Windows.Forms.GroupBox();
            this.chkServerRequestHeaderBeforeMessage = new System.Windows.Forms.CheckBox();
            this.cmbServerIP = new System.Windows.Forms.ComboBox();
            this.nudServerPort = new System.Windows.Forms.NumericUpDown();
            this.lblServerIP = new System.Windows.Forms.Label();
            this.lblServerPort = new System.Windows.Forms.Label();
            this.grpClient = new System.Windows.Forms.GroupBox();
            this.chkClientUseAPOP = new System.Windows.Forms.CheckBox();
            this.grpMain = new System.Windows.Forms.GroupBox();
            this.chkExitNoWarnMsg = new System.Windows.Forms.CheckBox();
            this.chkStartWithWindows = new System.Windows.Forms.CheckBox();
            this.chkStartMinimized = new System.Windows.Forms.CheckBox();
            this.tabCheck = new System.Windows.Forms.TabPage();
            this.pnlCheck = new System.Windows.Forms.Panel();
            this.grpAddSubj = new System.Windows.Forms.GroupBox();
            this.lblAddSubjAction = new System.Windows.Forms.Label();
            this.chkAddSubjIgnore = new System.Windows.Forms.CheckBox();
            this.chkAddSubjDelete = new System.Windows.Forms.CheckBox();
            this.txtAddSubjEnd = new System.Windows.Forms.TextBox();
            this.chkAddSubjEnd = new System.Windows.Forms.CheckBox();
            this.txtAddSubjStart = new System.Windows.Forms.TextBox();
            this.chkAddSubjStart = new System.Windows.Forms.CheckBox();
            this.lblCheckDesc = new System.Windows.Forms.Label();
            this.lblCheckTitle = new System.Windows.Forms.Label();
            this.grpProcessing = new System.Windows.Forms.GroupBox();
            this.nudMinScore = new System.Windows.Forms.NumericUpDown();
            this.nudMaxScore = new System.Windows.Forms.NumericUpDown();
            this.lblMinScore = new System.Windows.Forms.Label();
            this.lblMaxScore = new System.Windows.Forms.Label();
            this.grpHeader = new System.Windows.Forms.GroupBox();
            this.chkHdrIgnore = new System.Windows.Forms.CheckBox();
            this.chkHdrDelete = new System.Windows.Forms.CheckBox();
            this.chkHdrSpamMark = new System.Windows.Forms.CheckBox();
            this.chkHdrScore = new System.Windows.Forms.CheckBox();
            this.chkHdrMatchedRules = new System.Windows.Forms.CheckBox();
            this.chkHdrSpamChecker = new System.Windows.Forms.CheckBox();
            this.grpScore = new System.Windows.Forms.GroupBox();
            this.nudScoreHam = new System.Windows.Forms.NumericUpDown();
            this.nudScoreSpam = new System.Windows.Forms.NumericUpDown();
            this.lblScoreHam = new System.Windows.Forms.Label();
            this.lblScoreSpam = new System.Windows.Forms.Label();
            this.tabWhite = new System.Windows.Forms.TabPage();
            this.pnlWhite = new System.Windows.Forms.Panel();
            this.chkWhiteWatchForChanges = new System.Windows.Forms.CheckBox();
            this.lblWhiteLists = new System.Windows.Forms.Label();
            this.pnlWhiteLists = new System.Windows.Forms.Panel();
            this.lstWhiteLists = new System.Windows.Forms.CheckedListBox();
            this.pmnuWhiteLists = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pmnuWhiteListsAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuWhiteListsDel = new System.Windows.Forms.ToolStripMenuItem();
            this.tbWhiteLists = new System.Windows.Forms.ToolStrip();
            this.tbWhiteListsAdd = new System.Windows.Forms.ToolStripButton();
            this.tbWhiteListsDel = new System.Windows.Forms.ToolStripButton();
            this.btnWhiteIntern = new System.Windows.Forms.Button();
            this.lblWhiteTitle = new System.Windows.Forms.Label();
            this.lblWhiteDesc = new System.Windows.Forms.Label();
            this.tabBlack = new System.Windows.Forms.TabPage();
            this.pnlBlack = new System.Windows.Forms.Panel();
            this.chkBlackWatchForChanges = new System.Windows.Forms.CheckBox();
            this.lblBlackLists = new System.Windows.Forms.Label();
            this.pnlBlackLists = new System.Windows.Forms.Panel();
            this.lstBlackLists = new System.Windows.Forms.CheckedListBox();
            this.pmnuBlackLists = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pmnuBlackListsAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuBlackListsDel = new System.Windows.Forms.ToolStripMenuItem();
            this.tbBlackLists = new System.Windows.Forms.ToolStrip();
            this.tbBlackListsAdd = new System.Windows.Forms.ToolStripButton();
            this.tbBlackListsDel = new System.Windows.Forms.ToolStripButton();
            this.btnBlackIntern = new System.Windows.Forms.Button();
            this.lblBlackTitle = new System.Windows.Forms.Label();
            this.lblBlackAction = new System.Windows.Forms.Label();
            this.cmbBlackAction = new System.Windows.Forms.ComboBox();
            this.lblBlackDesc = new System.Windows.Forms.Label();
            this.tabDnsbl = new System.Windows.Forms.TabPage();
            this.pnlDnsbl = new System.Windows.Forms.Panel();
            this.lblDnsblMinScore = new System.Windows.Forms.Label();
            this.lblDnsblMaxScore = new System.Windows.Forms.Label();
            this.nudDnsblMinScore = new System.Windows.Forms.NumericUpDown();
            this.chkDnsblHeaderCheck = new System.Windows.Forms.CheckBox();
            this.lblDnsblListTitle = new System.Windows.Forms.Label();
            this.nudDnsblMaxScore = new System.Windows.Forms.NumericUpDown();
            this.pnlDnsblList = new System.Windows.Forms.Panel();
            this.lvDnsbl = new System.Windows.Forms.ListView();
            this.colDnsblServer = new System.Windows.Forms.ColumnHeader();
            this.colDnsblTimeout = new System.Windows.Forms.ColumnHeader();
            this.colDnsblScore = new System.Windows.Forms.ColumnHeader();
            this.pmnuDnsbl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pmnuDnsblAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuDnsblEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuDnsblDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.pmnuDnsblUp = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuDnsblDown = new System.Windows.Forms.ToolStripMenuItem();
            this.tbDnsbl = new System.Windows.Forms.ToolStrip();
            this.tbDnsblAdd = new System.Windows.Forms.ToolStripButton();
            this.tbDnsblEdit = new System.Windows.Forms.ToolStripButton();
            this.tbDnsblDel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbDnsblUp = new System.Windows.Forms.ToolStripButton();
            this.tbDnsblDown = new System.Windows.Forms.ToolStripButton();
            this.chkDnsblMinMaxScore = new System.Windows.Forms.CheckBox();
            this.chkDnsblMatchAll = new System.Windows.Forms.CheckBox();
            this.lblDnsblDesc = new System.Windows.Forms.Label();
            this.lblDnsblTitle = new System.Windows.Forms.Label();
            this.chkDnsblExtLog = new System.Windows.Forms.CheckBox();
            this.tabUrlbl = new System.Windows.Forms.TabPage();
            this.pnlUrlbl = new System.Windows.Forms.Panel();
            this.lblUrlblMinScore = new System.Windows.Forms.Label();
            this.lblUrlblMaxScore = new System.Windows.Forms.Label();
            this.nudUrlblMinScore = new System.Windows.Forms.NumericUpDown();
            this.nudUrlblMaxScore = new System.Windows.Forms.NumericUpDown();
            this.chkUrlblMinMaxScore = new System.Windows.Forms.CheckBox();
            this.chkUrlblMatchAll = new System.Windows.Forms.CheckBox();
            this.lblUrlblDesc = new System.Windows.Forms.Label();
            this.lblUrlblTitle = new System.Windows.Forms.Label();
            this.lblUrlblListTitle = new System.Windows.Forms.Label();
            this.chkUrlblExtLog = new System.Windows.Forms.CheckBox();
            this.pnlUrlblList = new System.Windows.Forms.Panel();
            this.lvUrlbl = new System.Windows.Forms.ListView();
            this.colUrlblServer = new System.Windows.Forms.ColumnHeader();
            this.colUrlblTimeout = new System.Windows.Forms.ColumnHeader();
            this.colUrlblScore = new System.Windows.Forms.ColumnHeader();
            this.pmnuUrlbl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pmnuUrlblAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuUrlblEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuUrlblDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.pmnuUrlblUp = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuUrlblDown = new System.Windows.Forms.ToolStripMenuItem();
            this.tbUrlbl = new System.Windows.Forms.ToolStrip();
            this.tbUrlblAdd = new System.Windows.Forms.ToolStripButton();
            this.tbUrlblEdit = new System.Windows.Forms.ToolStripButton();
            this.tbUrlblDel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tbUrlblUp = new System.Windows.Forms.ToolStripButton();
            this.tbUrlblDown = new System.Windows.Forms.ToolStripButton();
            this.tabFilter = new System.Windows.Forms.TabPage();
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.lblFilterInfoTypeText = new System.Windows.Forms.Label();
            this.lblFilterInfoNameText = new System.Windows.Forms.Label();
            this.lblFilterInfoDescText = new System.Windows.Forms.Label();
            this.btnFilterOrderDown = new System.Windows.Forms.Button();
            this.btnFilterOrderUp = new System.Windows.Forms.Button();
            this.lvFilter = new System.Windows.Forms.ListView();
            this.colFilter = new System.Windows.Forms.ColumnHeader();
            this.lblFilterOrder = new System.Windows.Forms.Label();
            this.lblFilterDesc = new System.Windows.Forms.Label();
            this.lblFilterTitle = new System.Windows.Forms.Label();
            this.llFilterInfoUrl = new System.Windows.Forms.LinkLabel();
            this.tabRules = new System.Windows.Forms.TabPage();
            this.pnlRules = new System.Windows.Forms.Panel();
            this.pnlRulesContent = new System.Windows.Forms.Panel();
            this.lvRules = new System.Windows.Forms.ListView();
            this.colRule = new System.Windows.Forms.ColumnHeader();
            this.colData = new System.Windows.Forms.ColumnHeader();
            this.colScore = new System.Windows.Forms.ColumnHeader();
            this.pmnuRules = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pmnuRulesNew = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuRulesEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuRulesDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.pmnuRulesUp = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuRulesDown = new System.Windows.Forms.ToolStripMenuItem();
            this.ilRules = new System.Windows.Forms.ImageList(this.components);
            this.tbRules = new System.Windows.Forms.ToolStrip();
            this.tbRulesNew = new System.Windows.Forms.ToolStripButton();
            this.tbRulesEdit = new System.Windows.Forms.ToolStripButton();
            this.tbRulesDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbRulesUp = new System.Windows.Forms.ToolStripButton();
            this.tbRulesDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tbRulesSearchLabel = new System.Windows.Forms.ToolStripLabel();
            this.tbRulesSearchText = new System.Windows.Forms.ToolStripTextBox();
            this.tbRulesSearch = new System.Windows.Forms.ToolStripButton();
            this.lblRulesTitle = new System.Windows.Forms.Label();
            this.lblRulesDesc = new System.Windows.Forms.Label();
            this.tabLogging = new System.Windows.Forms.TabPage();
            this.pnlLogging = new System.Windows.Forms.Panel();
            this.chkLogWriteTimesAsUtc = new System.Windows.Forms.CheckBox();
            this.tcLogging = new System.Windows.Forms.TabControl();
            this.tabLogServer = new System.Windows.Forms.TabPage();
            this.chkLogSvrInit = new System.Windows.Forms.CheckBox();
            this.chkLogSvrOutgoing = new System.Windows.Forms.CheckBox();
            this.chkLogSvrIncoming = new System.Windows.Forms.CheckBox();
            this.nudLogSvrCount = new System.Windows.Forms.NumericUpDown();
            this.lblLogSvrCount = new System.Windows.Forms.Label();
            this.lblKB1 = new System.Windows.Forms.Label();
            this.nudLogSvrSize = new System.Windows.Forms.NumericUpDown();
            this.lblLogSvrSize = new System.Windows.Forms.Label();
            this.tabLogClient = new System.Windows.Forms.TabPage();
            this.chkLogPopOutgoing = new System.Windows.Forms.CheckBox();
            this.chkLogPopIncoming = new System.Windows.Forms.CheckBox();
            this.nudLogPopCount = new System.Windows.Forms.NumericUpDown();
            this.lblLogPopCount = new System.Windows.Forms.Label();
            this.lblKB2 = new System.Windows.Forms.Label();
            this.nudLogPopSize = new System.Windows.Forms.NumericUpDown();
            this.lblLogPopSize = new System.Windows.Forms.Label();
            this.tabLogMessage = new System.Windows.Forms.TabPage();
            this.nudLogMsgCount = new System.Windows.Forms.NumericUpDown();
            this.lblLogMsgCount = new System.Windows.Forms.Label();
            this.lblKB3 = new System.Windows.Forms.Label();
            this.nudLogMsgSize = new System.Windows.Forms.NumericUpDown();
            this.lblLogMsgSize = new System.Windows.Forms.Label();
            this.lblLoggingTitle = new System.Windows.Forms.Label();
            this.lblLoggingDesc = new System.Windows.Forms.Label();
            this.tabMailing = new System.Windows.Forms.TabPage();
            this.pnlMailing = new System.Windows.Forms.Panel();
            this.chkMailingWatchForChanges = new System.Windows.Forms.CheckBox();
            this.lblMailingLists = new System.Windows.Forms.Label();
            this.pnlMailingLists = new System.Windows.Forms.Panel();
            this.lstMailingLists = new System.Windows.Forms.CheckedListBox();
            this.pmnuMailingLists = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pmnuMailingListsAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuMailingListsDel = new System.Windows.Forms.ToolStripMenuItem();
            this.tbMailingLists = new System.Windows.Forms.ToolStrip();
            this.tbMailingListsAdd = new System.Windows.Forms.ToolStripButton();
            this.tbMailingListsDel = new System.Windows.Forms.ToolStripButton();
            this.btnMailingIntern = new System.Windows.Forms.Button();
            this.lblMailingTitle = new System.Windows.Forms.Label();
            this.lblMailingDesc = new System.Windows.Forms.Label();
            this.tabPlugins = new System.Windows.Forms.TabPage();
            this.pnlPlugins = new System.Windows.Forms.Panel();
            this.lblPluginDesc = new System.Windows.Forms.Label();
            this.lblPluginURL = new System.Windows.Forms.Label();
            this.lblPluginEMail = new System.Windows.Forms.Label();
            this.lblPluginAuthor = new System.Windows.Forms.Label();
            this.lblPluginName = new System.Windows.Forms.Label();
            this.llPluginEMail = new System.Windows.Forms.LinkLabel();
            this.lblPluginAuthorText = new System.Windows.Forms.Label();
            this.lblPluginNameText = new System.Windows.Forms.Label();
            this.lblPluginDescText = new System.Windows.Forms.Label();
            this.llPluginURL = new System.Windows.Forms.LinkLabel();
            this.pnlPluginsList = new System.Windows.Forms.Panel();
            this.lvPlugins = new System.Windows.Forms.ListView();
            this.colPluginName = new System.Windows.Forms.ColumnHeader();
            this.colPluginVersion = new System.Windows.Forms.ColumnHeader();
            this.colPluginState = new System.Windows.Forms.ColumnHeader();
            this.colPluginPath = new System.Windows.Forms.ColumnHeader();
            this.pmnuPlugins = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pmnuPluginsAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuPluginsDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.pmnuPluginsConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.tbPlugins = new System.Windows.Forms.ToolStrip();
            this.tbPluginsAdd = new System.Windows.Forms.ToolStripButton();
            this.tbPluginsDel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tbPluginsConfig = new System.Windows.Forms.ToolStripButton();
            this.lblPluginsTitle = new System.Windows.Forms.Label();
            this.lblPluginsDesc = new System.Windows.Forms.Label();
            this.tabBayes = new System.Windows.Forms.TabPage();
            this.pnlBayes = new System.Windows.Forms.Panel();
            this.grpBayesDB = new System.Windows.Forms.GroupBox();
            this.btnBayesClean = new System.Windows.Forms.Button();
            this.lblBayesMsgSpamTitle = new System.Windows.Forms.Label();
            this.lblBayesMsgHamTitle = new System.Windows.Forms.Label();
            this.btnBayesLearnHam = new System.Windows.Forms.Button();
            this.lblBayesMsgHam = new System.Windows.Forms.Label();
            this.btnBayesLearnSpam = new System.Windows.Forms.Button();
            this.lblBayesMsgSpam = new System.Windows.Forms.Label();
            this.tcBayes = new System.Windows.Forms.TabControl();
            this.tabBayesFiltering = new System.Windows.Forms.TabPage();
            this.lblBayesMinWords = new System.Windows.Forms.Label();
            this.nudBayesMinWordCount = new System.Windows.Forms.NumericUpDown();
            this.chkBayesExtLog = new System.Windows.Forms.CheckBox();
            this.nudBayesMinWords = new System.Windows.Forms.NumericUpDown();
            this.lblBayesMinWordCount = new System.Windows.Forms.Label();
            this.nudBayesMinPriority = new System.Windows.Forms.NumericUpDown();
            this.lblBayesMaxWords = new System.Windows.Forms.Label();
            this.lblBayesMinPriority = new System.Windows.Forms.Label();
            this.nudBayesMaxWords = new System.Windows.Forms.NumericUpDown();
            this.tabBayesAutoLearn = new System.Windows.Forms.TabPage();
            this.lblTo2 = new System.Windows.Forms.Label();
            this.lblTo1 = new System.Windows.Forms.Label();
            this.nudBayesLearnHamTo = new System.Windows.Forms.NumericUpDown();
            this.nudBayesLearnSpamTo = new System.Windows.Forms.NumericUpDown();
            this.nudBayesLearnHamFrom = new System.Windows.Forms.NumericUpDown();
            this.nudBayesLearnSpamFrom = new System.Windows.Forms.NumericUpDown();
            this.chkBayesLearnHamFromTo = new System.Windows.Forms.CheckBox();
            this.chkBayesLearnSpamFromTo = new System.Windows.Forms.CheckBox();
            this.nudBayesLearnHamScore = new System.Windows.Forms.NumericUpDown();
            this.nudBayesLearnSpamScore = new System.Windows.Forms.NumericUpDown();
            this.chkBayesLearnHamScore = new System.Windows.Forms.CheckBox();
            this.chkBayesLearnSpamScore = new System.Windows.Forms.CheckBox();
            this.chkBayesLearnMaxScore = new System.Windows.Forms.CheckBox();
            this.chkBayesLearnHam = new System.Windows.Forms.CheckBox();
            this.chkBayesLearnSpam = new System.Windows.Forms.CheckBox();
            this.tabBayesUndo = new System.Windows.Forms.TabPage();
            this.nudBayesUndoCount = new System.Windows.Forms.NumericUpDown();
            this.lblBayesUndoCount = new System.Windows.Forms.Label();
            this.chkBayesUndoLearnedOnly = new System.Windows.Forms.CheckBox();
            this.lblBayesTitle = new System.Windows.Forms.Label();
            this.lblBayesDesc = new System.Windows.Forms.Label();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
            this.btnHelp = new System.Windows.Forms.Button();
            this.dlgFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.tcOpt.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.pnlGeneral.SuspendLayout();
            this.grpAllow.SuspendLayout();
            this.grpServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudServerPort)).BeginInit();
            this.grpClient.SuspendLayout();
            this.grpMain.SuspendLayout();
            this.tabCheck.SuspendLayout();
            this.pnlCheck.SuspendLayout();
            this.grpAddSubj.SuspendLayout();
            this.grpProcessing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinScore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxScore)).BeginInit();
            this.grpHeader.SuspendLayout();
            this.grpScore.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudScoreHam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScoreSpam)).BeginInit();
            this.tabWhite.SuspendLayout();
            this.pnlWhite.SuspendLayout();
            this.pnlWhiteLists.SuspendLayout();
            this.pmnuWhiteLists.SuspendLayout();
            this.tbWhiteLists.SuspendLayout();
            this.tabBlack.SuspendLayout();
            this.pnlBlack.SuspendLayout();
            this.pnlBlackLists.SuspendLayout();
            this.pmnuBlackLists.SuspendLayout();
            this.tbBlackLists.SuspendLayout();
            this.tabDnsbl.SuspendLayout();
            this.pnlDnsbl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDnsblMinScore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDnsblMaxScore)).BeginInit();
            this.pnlDnsblList.SuspendLayout();
            this.pmnuDnsbl.SuspendLayout();
            this.tbDnsbl.SuspendLayout();
            this.tabUrlbl.SuspendLayout();
            this.pnlUrlbl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudUrlblMinScore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudUrlblMaxScore)).BeginInit();
            this.pnlUrlblList.SuspendLayout();
            this.pmnuUrlbl.SuspendLayout();
            this.tbUrlbl.SuspendLayout();
            this.tabFilter.SuspendLayout();
            this.pnlFilter.SuspendLayout();
            this.tabRules.SuspendLayout();
            this.pnlRules.SuspendLayout();
            this.pnlRulesContent.SuspendLayout();
            this.pmnuRules.SuspendLayout();
            this.tbRules.SuspendLayout();
            this.tabLogging.SuspendLayout();
            this.pnlLogging.SuspendLayout();
            this.tcLogging.SuspendLayout();
            this.tabLogServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogSvrCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogSvrSize)).BeginInit();
            this.tabLogClient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogPopCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogPopSize)).BeginInit();
            this.tabLogMessage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogMsgCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogMsgSize)).BeginInit();
            this.tabMailing.SuspendLayout();
            this.pnlMailing.SuspendLayout();
            this.pnlMailingLists.SuspendLayout();
            this.pmnuMailingLists.SuspendLayout();
            this.tbMailingLists.SuspendLayout();
            this.tabPlugins.SuspendLayout();
            this.pnlPlugins.SuspendLayout();
            this.pnlPluginsList.SuspendLayout();
            this.pmnuPlugins.SuspendLayout();
            this.tbPlugins.SuspendLayout();
            this.tabBayes.SuspendLayout();
            this.pnlBayes.SuspendLayout();
            this.grpBayesDB.SuspendLayout();
            this.tcBayes.SuspendLayout();
            this.tabBayesFiltering.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesMinWordCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesMinWords)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesMinPriority)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesMaxWords)).BeginInit();
            this.tabBayesAutoLearn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesLearnHamTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesLearnSpamTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesLearnHamFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesLearnSpamFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesLearnHamScore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesLearnSpamScore)).BeginInit();
            this.tabBayesUndo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesUndoCount)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(501, 420);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(108, 24);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(612, 420);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(108, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // tvOpt
            // 
            this.tvOpt.HideSelection = false;
            this.tvOpt.ImageIndex = 0;
            this.tvOpt.ImageList = this.ilOpt;
            this.tvOpt.Location = new System.Drawing.Point(6, 6);
            this.tvOpt.Name = "tvOpt";
            treeNode1.ImageIndex = 0;
            treeNode1.Name = "tnCheck";
            treeNode1.SelectedImageIndex = 0;
            treeNode1.Tag = "2";
            treeNode1.Text = "Prüfung";
            treeNode2.ImageIndex = 2;
            treeNode2.Name = "tnLogging";
            treeNode2.SelectedImageIndex = 2;
            treeNode2.Tag = "9";
            treeNode2.Text = "Protokoll-Verwaltung";
            treeNode3.ImageIndex = 4;
            treeNode3.Name = "tnWhite";
            treeNode3.SelectedImageIndex = 4;
            treeNode3.Tag = "3";
            treeNode3.Text = "Bekannte Absender";
            treeNode4.ImageIndex = 4;
            treeNode4.Name = "tnMailing";
            treeNode4.SelectedImageIndex = 4;
            treeNode4.Tag = "10";
            treeNode4.Text = "Mailing-Listen";
            treeNode5.ImageIndex = 5;
            treeNode5.Name = "tnBlack";
            treeNode5.SelectedImageIndex = 5;
            treeNode5.Tag = "4";
            treeNode5.Text = "Geblockte Absender";
            treeNode6.ImageIndex = 8;
            treeNode6.Name = "tnRules";
            treeNode6.SelectedImageIndex = 8;
            treeNode6.Tag = "8";
            treeNode6.Text = "Benutzerdefinierte Regeln";
            treeNode7.ImageIndex = 13;
            treeNode7.Name = "tnBayes";
            treeNode7.SelectedImageIndex = 13;
            treeNode7.Tag = "12";
            treeNode7.Text = "Bayes-Filter";
            treeNode8.ImageIndex = 6;
            treeNode8.Name = "tnDNSBL";
            treeNode8.SelectedImageIndex = 6;
            treeNode8.Tag = "5";
            treeNode8.Text = "DNSBL-Filter";
            treeNode9.ImageIndex = 7;
            treeNode9.Name = "tnURLBL";
            treeNode9.SelectedImageIndex = 7;
            treeNode9.Tag = "6";
            treeNode9.Text = "URLBL-Filter";
            treeNode10.ImageIndex = 3;
            treeNode10.Name = "tnFilter";
            treeNode10.SelectedImageIndex = 3;
            treeNode10.Tag = "7";
            treeNode10.Text = "Filter";
            treeNode11.ImageIndex = 10;
            treeNode11.Name = "tnPlugins";
            treeNode11.SelectedImageIndex = 10;
            treeNode11.Tag = "11";
            treeNode11.Text = "Plugin-Verwaltung";
            treeNode12.ImageIndex = 1;
            treeNode12.Name = "tnSettings";
            treeNode12.SelectedImageIndex = 1;
            treeNode12.Tag = "1";
            treeNode12.Text = "Einstellungen";
            this.tvOpt.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode12});
            this.tvOpt.SelectedImageIndex = 0;
            this.tvOpt.ShowPlusMinus = false;
            this.tvOpt.ShowRootLines = false;
            this.tvOpt.Size = new System.Drawing.Size(231, 405);
            this.tvOpt.TabIndex = 17;
            this.tvOpt.BeforeCollapse += new TreeViewCancelEventHandler(this.tvOpt_BeforeCollapse);
            this.tvOpt.AfterSelect += new TreeViewEventHandler(this.tvOpt_AfterSelect);
            // 
            // ilOpt
            // 
            this.ilOpt.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilOpt.ImageStream")));
            this.ilOpt.TransparentColor = System.Drawing.Color.Transparent;
            this.ilOpt.Images.SetKeyName(0, "OptDefault.gif");
            this.ilOpt.Images.SetKeyName(1, "Settings.gif");
            this.ilOpt.Images.SetKeyName(2, "LogMessage.gif");
            this.ilOpt.Images.SetKeyName(3, "Filter.gif");
            this.ilOpt.Images.SetKeyName(4, "OptAddrWhite.gif");
            this.ilOpt.Images.SetKeyName(5, "OptAddrBlack.gif");
            this.ilOpt.Images.SetKeyName(6, "OptDnsbl.gif");
            this.ilOpt.Images.SetKeyName(7, "OptUrlbl.gif");
            this.ilOpt.Images.SetKeyName(8, "OptRules.gif");
            this.ilOpt.Images.SetKeyName(9, "OptRuleFile.gif");
            this.ilOpt.Images.SetKeyName(10, "Plugins.gif");
            this.ilOpt.Images.SetKeyName(11, "OptPlugins.gif");
            this.ilOpt.Images.SetKeyName(12, "StateError.gif");
            this.ilOpt.Images.SetKeyName(13, "OptBayes.gif");
            // 
            // pnlOpt
            // 
            this.pnlOpt.Location = new System.Drawing.Point(243, 6);
            this.pnlOpt.Name = "pnlOpt";
            this.pnlOpt.Size = new System.Drawing.Size(480, 405);
            this.pnlOpt.TabIndex = 18;
            // 
            // tcOpt
            // 
            this.tcOpt.Controls.Add(this.tabGeneral);
            this.tcOpt.Controls.Add(this.tabCheck);
            this.tcOpt.Controls.Add(this.tabWhite);
            this.tcOpt.Controls.Add(this.tabBlack);
            this.tcOpt.Controls.Add(this.tabDnsbl);
            this.tcOpt.Controls.Add(this.tabUrlbl);
            this.tcOpt.Controls.Add(this.tabFilter);
            this.tcOpt.Controls.Add(this.tabRules);
            this.tcOpt.Controls.Add(this.tabLogging);
            this.tcOpt.Controls.Add(this.tabMailing);
            this.tcOpt.Controls.Add(this.tabPlugins);
            this.tcOpt.Controls.Add(this.tabBayes);
            this.tcOpt.Location = new System.Drawing.Point(238, 0);
            this.tcOpt.Name = "tcOpt";
            this.tcOpt.SelectedIndex = 0;
            this.tcOpt.Size = new System.Drawing.Size(486, 432);
            this.tcOpt.TabIndex = 19;
            this.tcOpt.Visible = false;
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.pnlGeneral);
            this.tabGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabGeneral.Size = new System.Drawing.Size(478, 406);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Tag = "";
            this.tabGeneral.Text = "Allgemein";
            this.tabGeneral.UseVisualStyleBackColor = true;
            // 
            // pnlGeneral
            // 
            this.pnlGeneral.Controls.Add(this.grpAllow);
            this.pnlGeneral.Controls.Add(this.lblGeneralDesc);
            this.pnlGeneral.Controls.Add(this.lblGeneralTitle);
            this.pnlGeneral.Controls.Add(this.grpServer);
            this.pnlGeneral.Controls.Add(this.grpClient);
            this.pnlGeneral.Controls.Add(this.grpMain);
            this.pnlGeneral.Location = new System.Drawing.Point(0, 0);
            this.pnlGeneral.Name = "pnlGeneral";
            this.pnlGeneral.Size = new System.Drawing.Size(477, 405);
            this.pnlGeneral.TabIndex = 23;
            this.pnlGeneral.Tag = "1";
            // 
            // grpAllow
            // 
            this.grpAllow.Controls.Add(this.txtAllowFrom);
            this.grpAllow.Controls.Add(this.rbAllowFrom);
            this.grpAllow.Controls.Add(this.rbAllowLocal);
            this.grpAllow.Location = new System.Drawing.Point(243, 144);
            this.grpAllow.Name = "grpAllow";
            this.grpAllow.Size = new System.Drawing.Size(234, 150);
            this.grpAllow.TabIndex = 31;
            this.grpAllow.TabStop = false;
            this.grpAllow.Text = "Eingehende Verbindungen";
            // 
            // txtAllowFrom
            // 
            this.txtAllowFrom.Location = new System.Drawing.Point(27, 54);
            this.txtAllowFrom.Multiline = true;
            this.txtAllowFrom.Name = "txtAllowFrom";
            this.txtAllowFrom.Size = new System.Drawing.Size(195, 84);
            this.txtAllowFrom.TabIndex = 2;
            // 
            // rbAllowFrom
            // 
            this.rbAllowFrom.AutoSize = true;
            this.rbAllowFrom.Location = new System.Drawing.Point(9, 36);
            this.rbAllowFrom.Name = "rbAllowFrom";
            this.rbAllowFrom.Size = new System.Drawing.Size(180, 17);
            this.rbAllowFrom.TabIndex = 1;
            this.rbAllowFrom.TabStop = true;
            this.rbAllowFrom.Text = "Folgende IP-Adressen erlauben:";
            this.rbAllowFrom.UseVisualStyleBackColor = true;
            this.rbAllowFrom.CheckedChanged += new System.EventHandler(this.rbAllowFromLocal_CheckedChanged);
            // 
            // rbAllowLocal
            // 
            this.rbAllowLocal.AutoSize = true;
            this.rbAllowLocal.Location = new System.Drawing.Point(9, 18);
            this.rbAllowLocal.Name = "rbAllowLocal";
            this.rbAllowLocal.Size = new System.Drawing.Size(186, 17);
            this.rbAllowLocal.TabIndex = 0;
            this.rbAllowLocal.TabStop = true;
            this.rbAllowLocal.Text = "Nur lokale Verbindungen erlauben";
            this.rbAllowLocal.UseVisualStyleBackColor = true;
            this.rbAllowLocal.CheckedChanged += new System.EventHandler(this.rbAllowFromLocal_CheckedChanged);
            // 
            // lblGeneralDesc
            // 
            this.lblGeneralDesc.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblGeneralDesc.Location = new System.Drawing.Point(3, 24);
            this.lblGeneralDesc.Name = "lblGeneralDesc";
            this.lblGeneralDesc.Size = new System.Drawing.Size(471, 30);
            this.lblGeneralDesc.TabIndex = 30;
            this.lblGeneralDesc.Text = "Hier finden Sie allgemeine Programmeinstellungen, sowie die Server- und Client-Ei" +
                "nstellungen.";
            // 
            // lblGeneralTitle
            // 
            this.lblGeneralTitle.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblGeneralTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGeneralTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblGeneralTitle.Location = new System.Drawing.Point(0, 0);
            this.lblGeneralTitle.Name = "lblGeneralTitle";
            this.lblGeneralTitle.Size = new System.Drawing.Size(477, 21);
            this.lblGeneralTitle.TabIndex = 27;
            this.lblGeneralTitle.Text = "Allgemeine Einstellungen";
            // 
            // grpServer
            // 
            this.grpServer.Controls.Add(this.chkServerRequestHeaderBeforeMessage);
            this.grpServer.Controls.Add(this.cmbServerIP);
            this.grpServer.Controls.Add(this.nudServerPort);
            this.grpServer.Controls.Add(this.lblServerIP);
            this.grpServer.Controls.Add(this.lblServerPort);
            this.grpServer.Location = new System.Drawing.Point(0, 144);
            this.grpServer.Name = "grpServer";
            this.grpServer.Size = new System.Drawing.Size(234, 96);
            this.grpServer.TabIndex = 25;
            this.grpServer.TabStop = false;
            this.grpServer.Text = "Server-Einstellungen";
            // 
            // chkServerRequestHeaderBeforeMessage
            // 
            this.chkServerRequestHeaderBeforeMessage.AutoSize = true;
            this.chkServerRequestHeaderBeforeMessage.Location = new System.Drawing.Point(9, 72);
            this.chkServerRequestHeaderBeforeMessage.Name = "chkServerRequestHeaderBeforeMessage";
            this.chkServerRequestHeaderBeforeMessage.Size = new System.Drawing.Size(208, 17);
            this.chkServerRequestHeaderBeforeMessage.TabIndex = 14;
            this.chkServerRequestHeaderBeforeMessage.Text = "Kopfzeilen vor der Nachricht abfragen";
            this.chkServerRequestHeaderBeforeMessage.UseVisualStyleBackColor = true;
            // 
            // cmbServerIP
            // 
            this.cmbServerIP.FormattingEnabled = true;
            this.cmbServerIP.Items.AddRange(new object[] {
            "127.0.0.1",
            "0.0.0.0"});
            this.cmbServerIP.Location = new System.Drawing.Point(87, 42);
            this.cmbServerIP.Name = "cmbServerIP";
            this.cmbServerIP.Size = new System.Drawing.Size(111, 21);
            this.cmbServerIP.TabIndex = 16;
            // 
            // nudServerPort
            // 
            this.nudServerPort.Location = new System.Drawing.Point(87, 18);
            this.nudServerPort.Maximum = new decimal(new int[] {
            65000,
            0,
            0,
            0});
            this.nudServerPort.Name = "nudServerPort";
            this.nudServerPort.Size = new System.Drawing.Size(57, 21);
            this.nudServerPort.TabIndex = 4;
            // 
            // lblServerIP
            // 
            this.lblServerIP.AutoSize = true;
            this.lblServerIP.Location = new System.Drawing.Point(6, 45);
            this.lblServerIP.Name = "lblServerIP";
            this.lblServerIP.Size = new System.Drawing.Size(64, 13);
            this.lblServerIP.TabIndex = 15;
            this.lblServerIP.Text = "IP-Adresse:";
            // 
            // lblServerPort
            // 
            this.lblServerPort.AutoSize = true;
            this.lblServerPort.Location = new System.Drawing.Point(6, 21);
            this.lblServerPort.Name = "lblServerPort";
            this.lblServerPort.Size = new System.Drawing.Size(31, 13);
            this.lblServerPort.TabIndex = 3;
            this.lblServerPort.Text = "Port:";
            // 
            // grpClient
            // 
            this.grpClient.Controls.Add(this.chkClientUseAPOP);
            this.grpClient.Location = new System.Drawing.Point(0, 246);
            this.grpClient.Name = "grpClient";
            this.grpClient.Size = new System.Drawing.Size(234, 48);
            this.grpClient.TabIndex = 24;
            this.grpClient.TabStop = false;
            this.grpClient.Text = "Client-Einstellungen";
            // 
            // chkClientUseAPOP
            // 
            this.chkClientUseAPOP.AutoSize = true;
            this.chkClientUseAPOP.Location = new System.Drawing.Point(9, 21);
            this.chkClientUseAPOP.Name = "chkClientUseAPOP";
            this.chkClientUseAPOP.Size = new System.Drawing.Size(178, 17);
            this.chkClientUseAPOP.TabIndex = 14;
            this.chkClientUseAPOP.Text = "APOP verwenden (falls möglich)";
            this.chkClientUseAPOP.UseVisualStyleBackColor = true;
            // 
            // grpMain
            // 
            this.grpMain.Controls.Add(this.chkExitNoWarnMsg);
            this.grpMain.Controls.Add(this.chkStartWithWindows);
            this.grpMain.Controls.Add(this.chkStartMinimized);
            this.grpMain.Location = new System.Drawing.Point(0, 60);
            this.grpMain.Name = "grpMain";
            this.grpMain.Size = new System.Drawing.Size(477, 78);
            this.grpMain.TabIndex = 23;
            this.grpMain.TabStop = false;
            this.grpMain.Text = "Programmeinstellungen";
            // 
            // chkExitNoWarnMsg
            // 
            this.chkExitNoWarnMsg.AutoSize = true;
            this.chkExitNoWarnMsg.Location = new System.Drawing.Point(9, 54);
            this.chkExitNoWarnMsg.Name = "chkExitNoWarnMsg";
            this.chkExitNoWarnMsg.Size = new System.Drawing.Size(313, 17);
            this.chkExitNoWarnMsg.TabIndex = 15;
            this.chkExitNoWarnMsg.Text = "Keine Warnmeldung beim Beenden des Programms anzeigen";
            this.chkExitNoWarnMsg.UseVisualStyleBackColor = true;
            // 
            // chkStartWithWindows
            // 
            this.chkStartWithWindows.AutoSize = true;
            this.chkStartWithWindows.Location = new System.Drawing.Point(9, 18);
            this.chkStartWithWindows.Name = "chkStartWithWindows";
            this.chkStartWithWindows.Size = new System.Drawing.Size(175, 17);
            this.chkStartWithWindows.TabIndex = 14;
            this.chkStartWithWindows.Text = "Programm mit Windows starten";
            this.chkStartWithWindows.UseVisualStyleBackColor = true;
            // 
            // chkStartMinimized
            // 
            this.chkStartMinimized.AutoSize = true;
            this.chkStartMinimized.Location = new System.Drawing.Point(9, 36);
            this.chkStartMinimized.Name = "chkStartMinimized";
            this.chkStartMinimized.Size = new System.Drawing.Size(188, 17);
            this.chkStartMinimized.TabIndex = 13;
            this.chkStartMinimized.Text = "Programm immer minimiert starten";
            this.chkStartMinimized.UseVisualStyleBackColor = true;
            // 
            // tabCheck
            // 
            this.tabCheck.Controls.Add(this.pnlCheck);
            this.tabCheck.Location = new System.Drawing.Point(4, 22);
            this.tabCheck.Name = "tabCheck";
            this.tabCheck.Padding = new System.Windows.Forms.Padding(3);
            this.tabCheck.Size = new System.Drawing.Size(478, 406);
            this.tabCheck.TabIndex = 1;
            this.tabCheck.Tag = "";
            this.tabCheck.Text = "Prüfung";
            this.tabCheck.UseVisualStyleBackColor = true;
            // 
            // pnlCheck
            // 
            this.pnlCheck.Controls.Add(this.grpAddSubj);
            this.pnlCheck.Controls.Add(this.lblCheckDesc);
            this.pnlCheck.Controls.Add(this.lblCheckTitle);
            this.pnlCheck.Controls.Add(this.grpProcessing);
            this.pnlCheck.Controls.Add(this.grpHeader);
            this.pnlCheck.Controls.Add(this.grpScore);
            this.pnlCheck.Location = new System.Drawing.Point(0, 0);
            this.pnlCheck.Name = "pnlCheck";
            this.pnlCheck.Size = new System.Drawing.Size(477, 405);
            this.pnlCheck.TabIndex = 23;
            this.pnlCheck.Tag = "2";
            // 
            // grpAddSubj
            // 
            this.grpAddSubj.Controls.Add(this.lblAddSubjAction);
            this.grpAddSubj.Controls.Add(this.chkAddSubjIgnore);
            this.grpAddSubj.Controls.Add(this.chkAddSubjDelete);
            this.grpAddSubj.Controls.Add(this.txtAddSubjEnd);
            this.grpAddSubj.Controls.Add(this.chkAddSubjEnd);
            this.grpAddSubj.Controls.Add(this.txtAddSubjStart);
            this.grpAddSubj.Controls.Add(this.chkAddSubjStart);
            this.grpAddSubj.Location = new System.Drawing.Point(204, 198);
            this.grpAddSubj.Name = "grpAddSubj";
            this.grpAddSubj.Size = new System.Drawing.Size(273, 171);
            this.grpAddSubj.TabIndex = 30;
            this.grpAddSubj.TabStop = false;
            this.grpAddSubj.Text = "Spam-Markierung im Betreff";
            // 
            // lblAddSubjAction
            // 
            this.lblAddSubjAction.AutoSize = true;
            this.lblAddSubjAction.Location = new System.Drawing.Point(6, 111);
            this.lblAddSubjAction.Name = "lblAddSubjAction";
            this.lblAddSubjAction.Size = new System.Drawing.Size(232, 13);
            this.lblAddSubjAction.TabIndex = 5;
            this.lblAddSubjAction.Text = "Zutreffende Regel an den Betreff anfügen bei:";
            // 
            // chkAddSubjIgnore
            // 
            this.chkAddSubjIgnore.AutoSize = true;
            this.chkAddSubjIgnore.Location = new System.Drawing.Point(24, 147);
            this.chkAddSubjIgnore.Name = "chkAddSubjIgnore";
            this.chkAddSubjIgnore.Size = new System.Drawing.Size(117, 17);
            this.chkAddSubjIgnore.TabIndex = 4;
            this.chkAddSubjIgnore.Text = "Aktion \"Ignorieren\"";
            this.chkAddSubjIgnore.UseVisualStyleBackColor = true;
            // 
            // chkAddSubjDelete
            // 
            this.chkAddSubjDelete.AutoSize = true;
            this.chkAddSubjDelete.Location = new System.Drawing.Point(24, 129);
            this.chkAddSubjDelete.Name = "chkAddSubjDelete";
            this.chkAddSubjDelete.Size = new System.Drawing.Size(106, 17);
            this.chkAddSubjDelete.TabIndex = 4;
            this.chkAddSubjDelete.Text = "Aktion \"Löschen\"";
            this.chkAddSubjDelete.UseVisualStyleBackColor = true;
            // 
            // txtAddSubjEnd
            // 
            this.txtAddSubjEnd.Location = new System.Drawing.Point(9, 81);
            this.txtAddSubjEnd.Name = "txtAddSubjEnd";
            this.txtAddSubjEnd.Size = new System.Drawing.Size(252, 21);
            this.txtAddSubjEnd.TabIndex = 3;
            // 
            // chkAddSubjEnd
            // 
            this.chkAddSubjEnd.AutoSize = true;
            this.chkAddSubjEnd.Location = new System.Drawing.Point(9, 63);
            this.chkAddSubjEnd.Name = "chkAddSubjEnd";
            this.chkAddSubjEnd.Size = new System.Drawing.Size(183, 17);
            this.chkAddSubjEnd.TabIndex = 2;
            this.chkAddSubjEnd.Text = "Text nach dem Betreff einfügen:";
            this.chkAddSubjEnd.UseVisualStyleBackColor = true;
            // 
            // txtAddSubjStart
            // 
            this.txtAddSubjStart.Location = new System.Drawing.Point(9, 36);
            this.txtAddSubjStart.Name = "txtAddSubjStart";
            this.txtAddSubjStart.Size = new System.Drawing.Size(252, 21);
            this.txtAddSubjStart.TabIndex = 1;
            // 
            // chkAddSubjStart
            // 
            this.chkAddSubjStart.AutoSize = true;
            this.chkAddSubjStart.Location = new System.Drawing.Point(9, 18);
            this.chkAddSubjStart.Name = "chkAddSubjStart";
            this.chkAddSubjStart.Size = new System.Drawing.Size(176, 17);
            this.chkAddSubjStart.TabIndex = 0;
            this.chkAddSubjStart.Text = "Text vor dem Betreff einfügen:";
            this.chkAddSubjStart.UseVisualStyleBackColor = true;
            // 
            // lblCheckDesc
            // 
            this.lblCheckDesc.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblCheckDesc.Location = new System.Drawing.Point(3, 24);
            this.lblCheckDesc.Name = "lblCheckDesc";
            this.lblCheckDesc.Size = new System.Drawing.Size(471, 30);
            this.lblCheckDesc.TabIndex = 29;
            this.lblCheckDesc.Text = "Diese Einstellungen beziehen sich auf die Nachrichtenprüfung (Filterung), den zu " +
                "vergebenden Score-Werten und den einzufügenden Header-Zeilen.";
            // 
            // lblCheckTitle
            // 
            this.lblCheckTitle.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblCheckTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheckTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblCheckTitle.Location = new System.Drawing.Point(0, 0);
            this.lblCheckTitle.Name = "lblCheckTitle";
            this.lblCheckTitle.Size = new System.Drawing.Size(477, 21);
            this.lblCheckTitle.TabIndex = 28;
            this.lblCheckTitle.Text = "Prüfung";
            // 
            // grpProcessing
            // 
            this.grpProcessing.Controls.Add(this.nudMinScore);
            this.grpProcessing.Controls.Add(this.nudMaxScore);
            this.grpProcessing.Controls.Add(this.lblMinScore);
            this.grpProcessing.Controls.Add(this.lblMaxScore);
            this.grpProcessing.Location = new System.Drawing.Point(0, 60);
            this.grpProcessing.Name = "grpProcessing";
            this.grpProcessing.Size = new System.Drawing.Size(195, 72);
            this.grpProcessing.TabIndex = 21;
            this.grpProcessing.TabStop = false;
            this.grpProcessing.Text = "Prüfungsabbruch";
            // 
            // nudMinScore
            // 
            this.nudMinScore.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudMinScore.Location = new System.Drawing.Point(111, 42);
            this.nudMinScore.Maximum = new decimal(new int[] {
            2000000,
            0,
            0,
            0});
            this.nudMinScore.Minimum = new decimal(new int[] {
            2000000,
            0,
            0,
            -2147483648});
            this.nudMinScore.Name = "nudMinScore";
            this.nudMinScore.Size = new System.Drawing.Size(75, 21);
            this.nudMinScore.TabIndex = 13;
            // 
            // nudMaxScore
            // 
            this.nudMaxScore.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudMaxScore.Location = new System.Drawing.Point(111, 18);
            this.nudMaxScore.Maximum = new decimal(new int[] {
            2000000,
            0,
            0,
            0});
            this.nudMaxScore.Minimum = new decimal(new int[] {
            2000000,
            0,
            0,
            -2147483648});
            this.nudMaxScore.Name = "nudMaxScore";
            this.nudMaxScore.Size = new System.Drawing.Size(75, 21);
            this.nudMaxScore.TabIndex = 12;
            // 
            // lblMinScore
            // 
            this.lblMinScore.AutoSize = true;
            this.lblMinScore.Location = new System.Drawing.Point(6, 45);
            this.lblMinScore.Name = "lblMinScore";
            this.lblMinScore.Size = new System.Drawing.Size(67, 13);
            this.lblMinScore.TabIndex = 11;
            this.lblMinScore.Text = "Minimalwert:";
            // 
            // lblMaxScore
            // 
            this.lblMaxScore.AutoSize = true;
            this.lblMaxScore.Location = new System.Drawing.Point(6, 21);
            this.lblMaxScore.Name = "lblMaxScore";
            this.lblMaxScore.Size = new System.Drawing.Size(71, 13);
            this.lblMaxScore.TabIndex = 10;
            this.lblMaxScore.Text = "Maximalwert:";
            // 
            // grpHeader
            // 
            this.grpHeader.Controls.Add(this.chkHdrIgnore);
            this.grpHeader.Controls.Add(this.chkHdrDelete);
            this.grpHeader.Controls.Add(this.chkHdrSpamMark);
            this.grpHeader.Controls.Add(this.chkHdrScore);
            this.grpHeader.Controls.Add(this.chkHdrMatchedRules);
            this.grpHeader.Controls.Add(this.chkHdrSpamChecker);
            this.grpHeader.Location = new System.Drawing.Point(204, 60);
            this.grpHeader.Name = "grpHeader";
            this.grpHeader.Size = new System.Drawing.Size(273, 132);
            this.grpHeader.TabIndex = 22;
            this.grpHeader.TabStop = false;
            this.grpHeader.Text = "Header einfügen";
            // 
            // chkHdrIgnore
            // 
            this.chkHdrIgnore.AutoSize = true;
            this.chkHdrIgnore.Location = new System.Drawing.Point(9, 90);
            this.chkHdrIgnore.Name = "chkHdrIgnore";
            this.chkHdrIgnore.Size = new System.Drawing.Size(117, 17);
            this.chkHdrIgnore.TabIndex = 5;
            this.chkHdrIgnore.Text = "Aktion \"Ignorieren\"";
            this.chkHdrIgnore.UseVisualStyleBackColor = true;
            // 
            // chkHdrDelete
            // 
            this.chkHdrDelete.AutoSize = true;
            this.chkHdrDelete.Location = new System.Drawing.Point(9, 72);
            this.chkHdrDelete.Name = "chkHdrDelete";
            this.chkHdrDelete.Size = new System.Drawing.Size(106, 17);
            this.chkHdrDelete.TabIndex = 4;
            this.chkHdrDelete.Text = "Aktion \"Löschen\"";
            this.chkHdrDelete.UseVisualStyleBackColor = true;
            // 
            // chkHdrSpamMark
            // 
            this.chkHdrSpamMark.AutoSize = true;
            this.chkHdrSpamMark.Location = new System.Drawing.Point(9, 54);
            this.chkHdrSpamMark.Name = "chkHdrSpamMark";
            this.chkHdrSpamMark.Size = new System.Drawing.Size(149, 17);
            this.chkHdrSpamMark.TabIndex = 3;
            this.chkHdrSpamMark.Text = "Markierung als Spam/Ham";
            this.chkHdrSpamMark.UseVisualStyleBackColor = true;
            // 
            // chkHdrScore
            // 
            this.chkHdrScore.AutoSize = true;
            this.chkHdrScore.Location = new System.Drawing.Point(9, 36);
            this.chkHdrScore.Name = "chkHdrScore";
            this.chkHdrScore.Size = new System.Drawing.Size(53, 17);
            this.chkHdrScore.TabIndex = 2;
            this.chkHdrScore.Text = "Score";
            this.chkHdrScore.UseVisualStyleBackColor = true;
            // 
            // chkHdrMatchedRules
            // 
            this.chkHdrMatchedRules.AutoSize = true;
            this.chkHdrMatchedRules.Location = new System.Drawing.Point(9, 108);
            this.chkHdrMatchedRules.Name = "chkHdrMatchedRules";
            this.chkHdrMatchedRules.Size = new System.Drawing.Size(126, 17);
            this.chkHdrMatchedRules.TabIndex = 1;
            this.chkHdrMatchedRules.Text = "Zugetroffene Regeln";
            this.chkHdrMatchedRules.UseVisualStyleBackColor = true;
            // 
            // chkHdrSpamChecker
            // 
            this.chkHdrSpamChecker.AutoSize = true;
            this.chkHdrSpamChecker.Location = new System.Drawing.Point(9, 18);
            this.chkHdrSpamChecker.Name = "chkHdrSpamChecker";
            this.chkHdrSpamChecker.Size = new System.Drawing.Size(222, 17);
            this.chkHdrSpamChecker.TabIndex = 0;
            this.chkHdrSpamChecker.Text = "Spam-Checker-Version (Phalanx-Version)";
            this.chkHdrSpamChecker.UseVisualStyleBackColor = true;
            // 
            // grpScore
            // 
            this.grpScore.Controls.Add(this.nudScoreHam);
            this.grpScore.Controls.Add(this.nudScoreSpam);
            this.grpScore.Controls.Add(this.lblScoreHam);
            this.grpScore.Controls.Add(this.lblScoreSpam);
            this.grpScore.Location = new System.Drawing.Point(0, 138);
            this.grpScore.Name = "grpScore";
            this.grpScore.Size = new System.Drawing.Size(195, 72);
            this.grpScore.TabIndex = 20;
            this.grpScore.TabStop = false;
            this.grpScore.Text = "Score-Werte";
            // 
            // nudScoreHam
            // 
            this.nudScoreHam.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudScoreHam.Location = new System.Drawing.Point(111, 42);
            this.nudScoreHam.Maximum = new decimal(new int[] {
            2000000,
            0,
            0,
            0});
            this.nudScoreHam.Minimum = new decimal(new int[] {
            2000000,
            0,
            0,
            -2147483648});
            this.nudScoreHam.Name = "nudScoreHam";
            this.nudScoreHam.Size = new System.Drawing.Size(75, 21);
            this.nudScoreHam.TabIndex = 3;
            // 
            // nudScoreSpam
            // 
            this.nudScoreSpam.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudScoreSpam.Location = new System.Drawing.Point(111, 18);
            this.nudScoreSpam.Maximum = new decimal(new int[] {
            2000000,
            0,
            0,
            0});
            this.nudScoreSpam.Minimum = new decimal(new int[] {
            2000000,
            0,
            0,
            -2147483648});
            this.nudScoreSpam.Name = "nudScoreSpam";
            this.nudScoreSpam.Size = new System.Drawing.Size(75, 21);
            this.nudScoreSpam.TabIndex = 2;
            // 
            // lblScoreHam
            // 
            this.lblScoreHam.AutoSize = true;
            this.lblScoreHam.Location = new System.Drawing.Point(6, 48);
            this.lblScoreHam.Name = "lblScoreHam";
            this.lblScoreHam.Size = new System.Drawing.Size(32, 13);
            this.lblScoreHam.TabIndex = 1;
            this.lblScoreHam.Text = "Ham:";
            // 
            // lblScoreSpam
            // 
            this.lblScoreSpam.AutoSize = true;
            this.lblScoreSpam.Location = new System.Drawing.Point(6, 24);
            this.lblScoreSpam.Name = "lblScoreSpam";
            this.lblScoreSpam.Size = new System.Drawing.Size(37, 13);
            this.lblScoreSpam.TabIndex = 0;
            this.lblScoreSpam.Text = "Spam:";
            // 
            // tabWhite
            // 
            this.tabWhite.Controls.Add(this.pnlWhite);
            this.tabWhite.Location = new System.Drawing.Point(4, 22);
            this.tabWhite.Name = "tabWhite";
            this.tabWhite.Padding = new System.Windows.Forms.Padding(3);
            this.tabWhite.Size = new System.Drawing.Size(478, 406);
            this.tabWhite.TabIndex = 2;
            this.tabWhite.Tag = "";
            this.tabWhite.Text = "Whitelist";
            this.tabWhite.UseVisualStyleBackColor = true;
            // 
            // pnlWhite
            // 
            this.pnlWhite.Controls.Add(this.chkWhiteWatchForChanges);
            this.pnlWhite.Controls.Add(this.lblWhiteLists);
            this.pnlWhite.Controls.Add(this.pnlWhiteLists);
            this.pnlWhite.Controls.Add(this.btnWhiteIntern);
            this.pnlWhite.Controls.Add(this.lblWhiteTitle);
            this.pnlWhite.Controls.Add(this.lblWhiteDesc);
            this.pnlWhite.Location = new System.Drawing.Point(0, 0);
            this.pnlWhite.Name = "pnlWhite";
            this.pnlWhite.Size = new System.Drawing.Size(477, 405);
            this.pnlWhite.TabIndex = 24;
            this.pnlWhite.Tag = "3";
            // 
            // chkWhiteWatchForChanges
            // 
            this.chkWhiteWatchForChanges.AutoSize = true;
            this.chkWhiteWatchForChanges.Location = new System.Drawing.Point(0, 360);
            this.chkWhiteWatchForChanges.Name = "chkWhiteWatchForChanges";
            this.chkWhiteWatchForChanges.Size = new System.Drawing.Size(227, 17);
            this.chkWhiteWatchForChanges.TabIndex = 29;
            this.chkWhiteWatchForChanges.Text = "Adresslisten auf Änderungen überwachen";
            this.chkWhiteWatchForChanges.UseVisualStyleBackColor = true;
            // 
            // lblWhiteLists
            // 
            this.lblWhiteLists.AutoSize = true;
            this.lblWhiteLists.Location = new System.Drawing.Point(0, 90);
            this.lblWhiteLists.Name = "lblWhiteLists";
            this.lblWhiteLists.Size = new System.Drawing.Size(110, 13);
            this.lblWhiteLists.TabIndex = 28;
            this.lblWhiteLists.Text = "Externe Adresslisten:";
            // 
            // pnlWhiteLists
            // 
            this.pnlWhiteLists.Controls.Add(this.lstWhiteLists);
            this.pnlWhiteLists.Controls.Add(this.tbWhiteLists);
            this.pnlWhiteLists.Location = new System.Drawing.Point(0, 105);
            this.pnlWhiteLists.Name = "pnlWhiteLists";
            this.pnlWhiteLists.Size = new System.Drawing.Size(477, 252);
            this.pnlWhiteLists.TabIndex = 27;
            // 
            // lstWhiteLists
            // 
            this.lstWhiteLists.ContextMenuStrip = this.pmnuWhiteLists;
            this.lstWhiteLists.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstWhiteLists.FormattingEnabled = true;
            this.lstWhiteLists.IntegralHeight = false;
            this.lstWhiteLists.Location = new System.Drawing.Point(0, 25);
            this.lstWhiteLists.Name = "lstWhiteLists";
            this.lstWhiteLists.Size = new System.Drawing.Size(477, 227);
            this.lstWhiteLists.Sorted = true;
            this.lstWhiteLists.TabIndex = 28;
            this.lstWhiteLists.SelectedIndexChanged += new System.EventHandler(this.lstWhiteLists_SelectedIndexChanged);
            // 
            // pmnuWhiteLists
            // 
            this.pmnuWhiteLists.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pmnuWhiteListsAdd,
            this.pmnuWhiteListsDel});
            this.pmnuWhiteLists.Name = "pmnuWhiteLists";
            this.pmnuWhiteLists.Size = new System.Drawing.Size(210, 48);
            // 
            // pmnuWhiteListsAdd
            // 
            this.pmnuWhiteListsAdd.Image = global::Phalanx.Properties.Resources.New;
            this.pmnuWhiteListsAdd.Name = "pmnuWhiteListsAdd";
            this.pmnuWhiteListsAdd.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.pmnuWhiteListsAdd.Size = new System.Drawing.Size(209, 22);
            this.pmnuWhiteListsAdd.Text = "Datei &hinzufügen...";
            this.pmnuWhiteListsAdd.Click += new System.EventHandler(this.pmnuWhiteListsAdd_Click);
            // 
            // pmnuWhiteListsDel
            // 
            this.pmnuWhiteListsDel.Image = global::Phalanx.Properties.Resources.Delete;
            this.pmnuWhiteListsDel.Name = "pmnuWhiteListsDel";
            this.pmnuWhiteListsDel.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.pmnuWhiteListsDel.Size = new System.Drawing.Size(209, 22);
            this.pmnuWhiteListsDel.Text = "Datei &entfernen";
            this.pmnuWhiteListsDel.Click += new System.EventHandler(this.pmnuWhiteListsDel_Click);
            // 
            // tbWhiteLists
            // 
            this.tbWhiteLists.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbWhiteListsAdd,
            this.tbWhiteListsDel});
            this.tbWhiteLists.Location = new System.Drawing.Point(0, 0);
            this.tbWhiteLists.Name = "tbWhiteLists";
            this.tbWhiteLists.Size = new System.Drawing.Size(477, 25);
            this.tbWhiteLists.TabIndex = 27;
            this.tbWhiteLists.Text = "toolStrip1";
            // 
            // tbWhiteListsAdd
            // 
            this.tbWhiteListsAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbWhiteListsAdd.Image = global::Phalanx.Properties.Resources.New;
            this.tbWhiteListsAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbWhiteListsAdd.Name = "tbWhiteListsAdd";
            this.tbWhiteListsAdd.Size = new System.Drawing.Size(23, 22);
            this.tbWhiteListsAdd.ToolTipText = "Datei hinzufügen";
            this.tbWhiteListsAdd.Click += new System.EventHandler(this.pmnuWhiteListsAdd_Click);
            // 
            // tbWhiteListsDel
            // 
            this.tbWhiteListsDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbWhiteListsDel.Image = global::Phalanx.Properties.Resources.Delete;
            this.tbWhiteListsDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbWhiteListsDel.Name = "tbWhiteListsDel";
            this.tbWhiteListsDel.Size = new System.Drawing.Size(23, 22);
            this.tbWhiteListsDel.ToolTipText = "Datei entfernen";
            this.tbWhiteListsDel.Click += new System.EventHandler(this.pmnuWhiteListsDel_Click);
            // 
            // btnWhiteIntern
            // 
            this.btnWhiteIntern.Image = global::Phalanx.Properties.Resources.Edit;
            this.btnWhiteIntern.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWhiteIntern.Location = new System.Drawing.Point(0, 60);
            this.btnWhiteIntern.Name = "btnWhiteIntern";
            this.btnWhiteIntern.Size = new System.Drawing.Size(204, 24);
            this.btnWhiteIntern.TabIndex = 24;
            this.btnWhiteIntern.Text = "Interne Liste bearbeiten...";
            this.btnWhiteIntern.UseVisualStyleBackColor = true;
            this.btnWhiteIntern.Click += new System.EventHandler(this.btnWhiteIntern_Click);
            // 
            // lblWhiteTitle
            // 
            this.lblWhiteTitle.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblWhiteTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWhiteTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblWhiteTitle.Location = new System.Drawing.Point(0, 0);
            this.lblWhiteTitle.Name = "lblWhiteTitle";
            this.lblWhiteTitle.Size = new System.Drawing.Size(477, 21);
            this.lblWhiteTitle.TabIndex = 22;
            this.lblWhiteTitle.Text = "Bekannte Absender";
            // 
            // lblWhiteDesc
            // 
            this.lblWhiteDesc.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblWhiteDesc.Location = new System.Drawing.Point(3, 24);
            this.lblWhiteDesc.Name = "lblWhiteDesc";
            this.lblWhiteDesc.Size = new System.Drawing.Size(468, 30);
            this.lblWhiteDesc.TabIndex = 1;
            this.lblWhiteDesc.Text = "Tragen Sie hier die E-Mail Adressen oder Namen von Freunden und Bekannten ein.\r\nNa" +
                "chrichten von diesen Absendern werden immer als Ham eingestuft.";
            // 
            // tabBlack
            // 
            this.tabBlack.Controls.Add(this.pnlBlack);
            this.tabBlack.Location = new System.Drawing.Point(4, 22);
            this.tabBlack.Name = "tabBlack";
            this.tabBlack.Padding = new System.Windows.Forms.Padding(3);
            this.tabBlack.Size = new System.Drawing.Size(478, 406);
            this.tabBlack.TabIndex = 3;
            this.tabBlack.Tag = "";
            this.tabBlack.Text = "Blacklist";
            this.tabBlack.UseVisualStyleBackColor = true;
            // 
            // pnlBlack
            // 
            this.pnlBlack.Controls.Add(this.chkBlackWatchForChanges);
            this.pnlBlack.Controls.Add(this.lblBlackLists);
            this.pnlBlack.Controls.Add(this.pnlBlackLists);
            this.pnlBlack.Controls.Add(this.btnBlackIntern);
            this.pnlBlack.Controls.Add(this.lblBlackTitle);
            this.pnlBlack.Controls.Add(this.lblBlackAction);
            this.pnlBlack.Controls.Add(this.cmbBlackAction);
            this.pnlBlack.Controls.Add(this.lblBlackDesc);
            this.pnlBlack.Location = new System.Drawing.Point(0, 0);
            this.pnlBlack.Name = "pnlBlack";
            this.pnlBlack.Size = new System.Drawing.Size(477, 405);
            this.pnlBlack.TabIndex = 25;
            this.pnlBlack.Tag = "4";
            // 
            // chkBlackWatchForChanges
            // 
            this.chkBlackWatchForChanges.AutoSize = true;
            this.chkBlackWatchForChanges.Location = new System.Drawing.Point(0, 360);
            this.chkBlackWatchForChanges.Name = "chkBlackWatchForChanges";
            this.chkBlackWatchForChanges.Size = new System.Drawing.Size(227, 17);
            this.chkBlackWatchForChanges.TabIndex = 30;
            this.chkBlackWatchForChanges.Text = "Adresslisten auf Änderungen überwachen";
            this.chkBlackWatchForChanges.UseVisualStyleBackColor = true;
            // 
            // lblBlackLists
            // 
            this.lblBlackLists.AutoSize = true;
            this.lblBlackLists.Location = new System.Drawing.Point(0, 90);
            this.lblBlackLists.Name = "lblBlackLists";
            this.lblBlackLists.Size = new System.Drawing.Size(110, 13);
            this.lblBlackLists.TabIndex = 29;
            this.lblBlackLists.Text = "Externe Adresslisten:";
            // 
            // pnlBlackLists
            // 
            this.pnlBlackLists.Controls.Add(this.lstBlackLists);
            this.pnlBlackLists.Controls.Add(this.tbBlackLists);
            this.pnlBlackLists.Location = new System.Drawing.Point(0, 105);
            this.pnlBlackLists.Name = "pnlBlackLists";
            this.pnlBlackLists.Size = new System.Drawing.Size(477, 252);
            this.pnlBlackLists.TabIndex = 28;
            // 
            // lstBlackLists
            // 
            this.lstBlackLists.ContextMenuStrip = this.pmnuBlackLists;
            this.lstBlackLists.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstBlackLists.FormattingEnabled = true;
            this.lstBlackLists.IntegralHeight = false;
            this.lstBlackLists.Location = new System.Drawing.Point(0, 25);
            this.lstBlackLists.Name = "lstBlackLists";
            this.lstBlackLists.Size = new System.Drawing.Size(477, 227);
            this.lstBlackLists.Sorted = true;
            this.lstBlackLists.TabIndex = 28;
            this.lstBlackLists.SelectedIndexChanged += new System.EventHandler(this.lstBlackLists_SelectedIndexChanged);
            // 
            // pmnuBlackLists
            // 
            this.pmnuBlackLists.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pmnuBlackListsAdd,
            this.pmnuBlackListsDel});
            this.pmnuBlackLists.Name = "pmnuWhiteLists";
            this.pmnuBlackLists.Size = new System.Drawing.Size(210, 48);
            // 
            // pmnuBlackListsAdd
            // 
            this.pmnuBlackListsAdd.Image = global::Phalanx.Properties.Resources.New;
            this.pmnuBlackListsAdd.Name = "pmnuBlackListsAdd";
            this.pmnuBlackListsAdd.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.pmnuBlackListsAdd.Size = new System.Drawing.Size(209, 22);
            this.pmnuBlackListsAdd.Text = "Datei &hinzufügen...";
            this.pmnuBlackListsAdd.Click += new System.EventHandler(this.pmnuBlackListsAdd_Click);
            // 
            // pmnuBlackListsDel
            // 
            this.pmnuBlackListsDel.Image = global::Phalanx.Properties.Resources.Delete;
            this.pmnuBlackListsDel.Name = "pmnuBlackListsDel";
            this.pmnuBlackListsDel.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.pmnuBlackListsDel.Size = new System.Drawing.Size(209, 22);
            this.pmnuBlackListsDel.Text = "Datei &entfernen";
            this.pmnuBlackListsDel.Click += new System.EventHandler(this.pmnuBlackListsDel_Click);
            // 
            // tbBlackLists
            // 
            this.tbBlackLists.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbBlackListsAdd,
            this.tbBlackListsDel});
            this.tbBlackLists.Location = new System.Drawing.Point(0, 0);
            this.tbBlackLists.Name = "tbBlackLists";
            this.tbBlackLists.Size = new System.Drawing.Size(477, 25);
            this.tbBlackLists.TabIndex = 27;
            // 
            // tbBlackListsAdd
            // 
            this.tbBlackListsAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbBlackListsAdd.Image = global::Phalanx.Properties.Resources.New;
            this.tbBlackListsAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbBlackListsAdd.Name = "tbBlackListsAdd";
            this.tbBlackListsAdd.Size = new System.Drawing.Size(23, 22);
            this.tbBlackListsAdd.ToolTipText = "Datei hinzufügen";
            this.tbBlackListsAdd.Click += new System.EventHandler(this.pmnuBlackListsAdd_Click);
            // 
            // tbBlackListsDel
            // 
            this.tbBlackListsDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbBlackListsDel.Image = global::Phalanx.Properties.Resources.Delete;
            this.tbBlackListsDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbBlackListsDel.Name = "tbBlackListsDel";
            this.tbBlackListsDel.Size = new System.Drawing.Size(23, 22);
            this.tbBlackListsDel.ToolTipText = "Datei entfernen";
            this.tbBlackListsDel.Click += new System.EventHandler(this.pmnuBlackListsDel_Click);
            // 
            // btnBlackIntern
            // 
            this.btnBlackIntern.Image = global::Phalanx.Properties.Resources.Edit;
            this.btnBlackIntern.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBlackIntern.Location = new System.Drawing.Point(0, 60);
            this.btnBlackIntern.Name = "btnBlackIntern";
            this.btnBlackIntern.Size = new System.Drawing.Size(204, 24);
            this.btnBlackIntern.TabIndex = 25;
            this.btnBlackIntern.Text = "Interne Liste bearbeiten...";
            this.btnBlackIntern.UseVisualStyleBackColor = true;
            this.btnBlackIntern.Click += new System.EventHandler(this.btnBlackIntern_Click);
            // 
            // lblBlackTitle
            // 
            this.lblBlackTitle.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblBlackTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBlackTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblBlackTitle.Location = new System.Drawing.Point(0, 0);
            this.lblBlackTitle.Name = "lblBlackTitle";
            this.lblBlackTitle.Size = new System.Drawing.Size(477, 21);
            this.lblBlackTitle.TabIndex = 21;
            this.lblBlackTitle.Text = "Geblockte Absender";
            // 
            // lblBlackAction
            // 
            this.lblBlackAction.AutoSize = true;
            this.lblBlackAction.Location = new System.Drawing.Point(0, 384);
            this.lblBlackAction.Name = "lblBlackAction";
            this.lblBlackAction.Size = new System.Drawing.Size(231, 13);
            this.lblBlackAction.TabIndex = 5;
            this.lblBlackAction.Text = "Folgende Markierung im Action-Header setzen:";
            // 
            // cmbBlackAction
            // 
            this.cmbBlackAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBlackAction.FormattingEnabled = true;
            this.cmbBlackAction.Items.AddRange(new object[] {
            "SPAM (Spam)",
            "IGNORE (Ignorieren)",
            "DELETE (Löschen)"});
            this.cmbBlackAction.Location = new System.Drawing.Point(291, 381);
            this.cmbBlackAction.Name = "cmbBlackAction";
            this.cmbBlackAction.Size = new System.Drawing.Size(186, 21);
            this.cmbBlackAction.TabIndex = 4;
            // 
            // lblBlackDesc
            // 
            this.lblBlackDesc.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblBlackDesc.Location = new System.Drawing.Point(3, 24);
            this.lblBlackDesc.Name = "lblBlackDesc";
            this.lblBlackDesc.Size = new System.Drawing.Size(468, 27);
            this.lblBlackDesc.TabIndex = 3;
            this.lblBlackDesc.Text = "Tragen Sie hier die E-Mail Adressen oder Namen von Personen ein, deren Nachrichte" +
                "n als Spam eingestuft werden sollen.";
            // 
            // tabDnsbl
            // 
            this.tabDnsbl.Controls.Add(this.pnlDnsbl);
            this.tabDnsbl.Location = new System.Drawing.Point(4, 22);
            this.tabDnsbl.Name = "tabDnsbl";
            this.tabDnsbl.Padding = new System.Windows.Forms.Padding(3);
            this.tabDnsbl.Size = new System.Drawing.Size(478, 406);
            this.tabDnsbl.TabIndex = 4;
            this.tabDnsbl.Text = "DNSBL";
            this.tabDnsbl.UseVisualStyleBackColor = true;
            // 
            // pnlDnsbl
            // 
            this.pnlDnsbl.Controls.Add(this.lblDnsblMinScore);
            this.pnlDnsbl.Controls.Add(this.lblDnsblMaxScore);
            this.pnlDnsbl.Controls.Add(this.nudDnsblMinScore);
            this.pnlDnsbl.Controls.Add(this.chkDnsblHeaderCheck);
            this.pnlDnsbl.Controls.Add(this.lblDnsblListTitle);
            this.pnlDnsbl.Controls.Add(this.nudDnsblMaxScore);
            this.pnlDnsbl.Controls.Add(this.pnlDnsblList);
            this.pnlDnsbl.Controls.Add(this.chkDnsblMinMaxScore);
            this.pnlDnsbl.Controls.Add(this.chkDnsblMatchAll);
            this.pnlDnsbl.Controls.Add(this.lblDnsblDesc);
            this.pnlDnsbl.Controls.Add(this.lblDnsblTitle);
            this.pnlDnsbl.Controls.Add(this.chkDnsblExtLog);
            this.pnlDnsbl.Location = new System.Drawing.Point(0, 0);
            this.pnlDnsbl.Name = "pnlDnsbl";
            this.pnlDnsbl.Size = new System.Drawing.Size(477, 405);
            this.pnlDnsbl.TabIndex = 26;
            this.pnlDnsbl.Tag = "5";
            // 
            // lblDnsblMinScore
            // 
            this.lblDnsblMinScore.AutoSize = true;
            this.lblDnsblMinScore.Location = new System.Drawing.Point(18, 384);
            this.lblDnsblMinScore.Name = "lblDnsblMinScore";
            this.lblDnsblMinScore.Size = new System.Drawing.Size(98, 13);
            this.lblDnsblMinScore.TabIndex = 35;
            this.lblDnsblMinScore.Text = "größer oder gleich:";
            // 
            // lblDnsblMaxScore
            // 
            this.lblDnsblMaxScore.AutoSize = true;
            this.lblDnsblMaxScore.Location = new System.Drawing.Point(261, 384);
            this.lblDnsblMaxScore.Name = "lblDnsblMaxScore";
            this.lblDnsblMaxScore.Size = new System.Drawing.Size(118, 13);
            this.lblDnsblMaxScore.TabIndex = 34;
            this.lblDnsblMaxScore.Text = "und kleiner oder gleich:";
            // 
            // nudDnsblMinScore
            // 
            this.nudDnsblMinScore.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudDnsblMinScore.Location = new System.Drawing.Point(156, 381);
            this.nudDnsblMinScore.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudDnsblMinScore.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.nudDnsblMinScore.Name = "nudDnsblMinScore";
            this.nudDnsblMinScore.Size = new System.Drawing.Size(66, 21);
            this.nudDnsblMinScore.TabIndex = 33;
            // 
            // chkDnsblHeaderCheck
            // 
            this.chkDnsblHeaderCheck.AutoSize = true;
            this.chkDnsblHeaderCheck.Location = new System.Drawing.Point(0, 345);
            this.chkDnsblHeaderCheck.Name = "chkDnsblHeaderCheck";
            this.chkDnsblHeaderCheck.Size = new System.Drawing.Size(229, 17);
            this.chkDnsblHeaderCheck.TabIndex = 32;
            this.chkDnsblHeaderCheck.Text = "Auch beim Abfragen der Kopfzeilen prüfen";
            this.chkDnsblHeaderCheck.UseVisualStyleBackColor = true;
            // 
            // lblDnsblListTitle
            // 
            this.lblDnsblListTitle.AutoSize = true;
            this.lblDnsblListTitle.Location = new System.Drawing.Point(0, 57);
            this.lblDnsblListTitle.Name = "lblDnsblListTitle";
            this.lblDnsblListTitle.Size = new System.Drawing.Size(78, 13);
            this.lblDnsblListTitle.TabIndex = 31;
            this.lblDnsblListTitle.Text = "DNSBL-Server:";
            // 
            // nudDnsblMaxScore
            // 
            this.nudDnsblMaxScore.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudDnsblMaxScore.Location = new System.Drawing.Point(411, 381);
            this.nudDnsblMaxScore.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudDnsblMaxScore.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.nudDnsblMaxScore.Name = "nudDnsblMaxScore";
            this.nudDnsblMaxScore.Size = new System.Drawing.Size(66, 21);
            this.nudDnsblMaxScore.TabIndex = 29;
            // 
            // pnlDnsblList
            // 
            this.pnlDnsblList.Controls.Add(this.lvDnsbl);
            this.pnlDnsblList.Controls.Add(this.tbDnsbl);
            this.pnlDnsblList.Location = new System.Drawing.Point(0, 72);
            this.pnlDnsblList.Name = "pnlDnsblList";
            this.pnlDnsblList.Size = new System.Drawing.Size(477, 231);
            this.pnlDnsblList.TabIndex = 30;
            // 
            // lvDnsbl
            // 
            this.lvDnsbl.CheckBoxes = true;
            this.lvDnsbl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDnsblServer,
            this.colDnsblTimeout,
            this.colDnsblScore});
            this.lvDnsbl.ContextMenuStrip = this.pmnuDnsbl;
            this.lvDnsbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvDnsbl.FullRowSelect = true;
            this.lvDnsbl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvDnsbl.HideSelection = false;
            this.lvDnsbl.Location = new System.Drawing.Point(0, 25);
            this.lvDnsbl.MultiSelect = false;
            this.lvDnsbl.Name = "lvDnsbl";
            this.lvDnsbl.ShowGroups = false;
            this.lvDnsbl.Size = new System.Drawing.Size(477, 206);
            this.lvDnsbl.TabIndex = 27;
            this.lvDnsbl.UseCompatibleStateImageBehavior = false;
            this.lvDnsbl.View = System.Windows.Forms.View.Details;
            this.lvDnsbl.SelectedIndexChanged += new System.EventHandler(this.lvDnsbl_SelectedIndexChanged);
            this.lvDnsbl.ItemCheck += new ItemCheckEventHandler(this.lvDnsbl_ItemCheck);
            // 
            // colDnsblServer
            // 
            this.colDnsblServer.Text = "Servername";
            this.colDnsblServer.Width = 250;
            // 
            // colDnsblTimeout
            // 
            this.colDnsblTimeout.Text = "Timeout";
            // 
            // colDnsblScore
            // 
            this.colDnsblScore.Text = "Score";
            // 
            // pmnuDnsbl
            // 
            this.pmnuDnsbl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pmnuDnsblAdd,
            this.pmnuDnsblEdit,
            this.pmnuDnsblDel,
            this.toolStripSeparator3,
            this.pmnuDnsblUp,
            this.pmnuDnsblDown});
            this.pmnuDnsbl.Name = "pmnuRules";
            this.pmnuDnsbl.Size = new System.Drawing.Size(264, 120);
            // 
            // pmnuDnsblAdd
            // 
            this.pmnuDnsblAdd.Image = global::Phalanx.Properties.Resources.New;
            this.pmnuDnsblAdd.Name = "pmnuDnsblAdd";
            this.pmnuDnsblAdd.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.pmnuDnsblAdd.Size = new System.Drawing.Size(263, 22);
            this.pmnuDnsblAdd.Text = "Neuen Server hinzufügen...";
            this.pmnuDnsblAdd.Click += new System.EventHandler(this.pmnuDnsblAdd_Click);
            // 
            // pmnuDnsblEdit
            // 
            this.pmnuDnsblEdit.Image = global::Phalanx.Properties.Resources.Edit;
            this.pmnuDnsblEdit.Name = "pmnuDnsblEdit";
            this.pmnuDnsblEdit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control)));
            this.pmnuDnsblEdit.Size = new System.Drawing.Size(263, 22);
            this.pmnuDnsblEdit.Text = "Server bearbeiten...";
            this.pmnuDnsblEdit.Click += new System.EventHandler(this.pmnuDnsblEdit_Click);
            // 
            // pmnuDnsblDel
            // 
            this.pmnuDnsblDel.Image = global::Phalanx.Properties.Resources.Delete;
            this.pmnuDnsblDel.Name = "pmnuDnsblDel";
            this.pmnuDnsblDel.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.pmnuDnsblDel.Size = new System.Drawing.Size(263, 22);
            this.pmnuDnsblDel.Text = "Server entfernen";
            this.pmnuDnsblDel.Click += new System.EventHandler(this.pmnuDnsblDel_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(260, 6);
            // 
            // pmnuDnsblUp
            // 
            this.pmnuDnsblUp.Image = global::Phalanx.Properties.Resources.ArrowUp;
            this.pmnuDnsblUp.Name = "pmnuDnsblUp";
            this.pmnuDnsblUp.ShortcutKeys = System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control;
            this.pmnuDnsblUp.Size = new System.Drawing.Size(263, 22);
            this.pmnuDnsblUp.Text = "Nach oben verschieben";
            this.pmnuDnsblUp.Click += new System.EventHandler(this.pmnuDnsblUp_Click);
            // 
            // pmnuDnsblDown
            // 
            this.pmnuDnsblDown.Image = global::Phalanx.Properties.Resources.ArrowDown;
            this.pmnuDnsblDown.Name = "pmnuDnsblDown";
            this.pmnuDnsblDown.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control)));
            this.pmnuDnsblDown.Size = new System.Drawing.Size(263, 22);
            this.pmnuDnsblDown.Text = "Nach unten verschieben";
            this.pmnuDnsblDown.Click += new System.EventHandler(this.pmnuDnsblDown_Click);
            // 
            // tbDnsbl
            // 
            this.tbDnsbl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbDnsblAdd,
            this.tbDnsblEdit,
            this.tbDnsblDel,
            this.toolStripSeparator2,
            this.tbDnsblUp,
            this.tbDnsblDown});
            this.tbDnsbl.Location = new System.Drawing.Point(0, 0);
            this.tbDnsbl.Name = "tbDnsbl";
            this.tbDnsbl.Size = new System.Drawing.Size(477, 25);
            this.tbDnsbl.TabIndex = 24;
            // 
            // tbDnsblAdd
            // 
            this.tbDnsblAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbDnsblAdd.Image = global::Phalanx.Properties.Resources.New;
            this.tbDnsblAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbDnsblAdd.Name = "tbDnsblAdd";
            this.tbDnsblAdd.Size = new System.Drawing.Size(23, 22);
            this.tbDnsblAdd.ToolTipText = "Neuen Server hinzufügen";
            this.tbDnsblAdd.Click += new System.EventHandler(this.pmnuDnsblAdd_Click);
            // 
            // tbDnsblEdit
            // 
            this.tbDnsblEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbDnsblEdit.Image = global::Phalanx.Properties.Resources.Edit;
            this.tbDnsblEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbDnsblEdit.Name = "tbDnsblEdit";
            this.tbDnsblEdit.Size = new System.Drawing.Size(23, 22);
            this.tbDnsblEdit.ToolTipText = "Server bearbeiten";
            this.tbDnsblEdit.Click += new System.EventHandler(this.pmnuDnsblEdit_Click);
            // 
            // tbDnsblDel
            // 
            this.tbDnsblDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbDnsblDel.Image = global::Phalanx.Properties.Resources.Delete;
            this.tbDnsblDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbDnsblDel.Name = "tbDnsblDel";
            this.tbDnsblDel.Size = new System.Drawing.Size(23, 22);
            this.tbDnsblDel.ToolTipText = "Server entfernen";
            this.tbDnsblDel.Click += new System.EventHandler(this.pmnuDnsblDel_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tbDnsblUp
            // 
            this.tbDnsblUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbDnsblUp.Image = global::Phalanx.Properties.Resources.ArrowUp;
            this.tbDnsblUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbDnsblUp.Name = "tbDnsblUp";
            this.tbDnsblUp.Size = new System.Drawing.Size(23, 22);
            this.tbDnsblUp.ToolTipText = "Nach oben verschieben";
            this.tbDnsblUp.Click += new System.EventHandler(this.pmnuDnsblUp_Click);
            // 
            // tbDnsblDown
            // 
            this.tbDnsblDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbDnsblDown.Image = global::Phalanx.Properties.Resources.ArrowDown;
            this.tbDnsblDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbDnsblDown.Name = "tbDnsblDown";
            this.tbDnsblDown.Size = new System.Drawing.Size(23, 22);
            this.tbDnsblDown.ToolTipText = "Nach unten verschieben";
            this.tbDnsblDown.Click += new System.EventHandler(this.pmnuDnsblDown_Click);
            // 
            // chkDnsblMinMaxScore
            // 
            this.chkDnsblMinMaxScore.AutoSize = true;
            this.chkDnsblMinMaxScore.Location = new System.Drawing.Point(0, 363);
            this.chkDnsblMinMaxScore.Name = "chkDnsblMinMaxScore";
            this.chkDnsblMinMaxScore.Size = new System.Drawing.Size(202, 17);
            this.chkDnsblMinMaxScore.TabIndex = 28;
            this.chkDnsblMinMaxScore.Text = "Server nur abfragen bei einem Score";
            this.chkDnsblMinMaxScore.UseVisualStyleBackColor = true;
            // 
            // chkDnsblMatchAll
            // 
            this.chkDnsblMatchAll.AutoSize = true;
            this.chkDnsblMatchAll.Location = new System.Drawing.Point(0, 327);
            this.chkDnsblMatchAll.Name = "chkDnsblMatchAll";
            this.chkDnsblMatchAll.Size = new System.Drawing.Size(268, 17);
            this.chkDnsblMatchAll.TabIndex = 27;
            this.chkDnsblMatchAll.Text = "Alle aktiven Server müssen die Nachricht erkennen";
            this.chkDnsblMatchAll.UseVisualStyleBackColor = true;
            // 
            // lblDnsblDesc
            // 
            this.lblDnsblDesc.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblDnsblDesc.Location = new System.Drawing.Point(3, 24);
            this.lblDnsblDesc.Name = "lblDnsblDesc";
            this.lblDnsblDesc.Size = new System.Drawing.Size(471, 27);
            this.lblDnsblDesc.TabIndex = 21;
            this.lblDnsblDesc.Text = "Dieser Filter markiert alle Nachrichten als Spam, deren Absender in einer der ang" +
                "egebenen DNSBL-Datenbanken eingetragen sind.";
            // 
            // lblDnsblTitle
            // 
            this.lblDnsblTitle.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblDnsblTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDnsblTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblDnsblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblDnsblTitle.Name = "lblDnsblTitle";
            this.lblDnsblTitle.Size = new System.Drawing.Size(477, 21);
            this.lblDnsblTitle.TabIndex = 20;
            this.lblDnsblTitle.Text = "DNSBL-Filter";
            // 
            // chkDnsblExtLog
            // 
            this.chkDnsblExtLog.AutoSize = true;
            this.chkDnsblExtLog.Location = new System.Drawing.Point(0, 309);
            this.chkDnsblExtLog.Name = "chkDnsblExtLog";
            this.chkDnsblExtLog.Size = new System.Drawing.Size(215, 17);
            this.chkDnsblExtLog.TabIndex = 5;
            this.chkDnsblExtLog.Text = "Erweiterte Protokollierung für Anfragen";
            this.chkDnsblExtLog.UseVisualStyleBackColor = true;
            // 
            // tabUrlbl
            // 
            this.tabUrlbl.Controls.Add(this.pnlUrlbl);
            this.tabUrlbl.Location = new System.Drawing.Point(4, 22);
            this.tabUrlbl.Name = "tabUrlbl";
            this.tabUrlbl.Padding = new System.Windows.Forms.Padding(3);
            this.tabUrlbl.Size = new System.Drawing.Size(478, 406);
            this.tabUrlbl.TabIndex = 5;
            this.tabUrlbl.Text = "URLBL";
            this.tabUrlbl.UseVisualStyleBackColor = true;
            // 
            // pnlUrlbl
            // 
            this.pnlUrlbl.Controls.Add(this.lblUrlblMinScore);
            this.pnlUrlbl.Controls.Add(this.lblUrlblMaxScore);
            this.pnlUrlbl.Controls.Add(this.nudUrlblMinScore);
            this.pnlUrlbl.Controls.Add(this.nudUrlblMaxScore);
            this.pnlUrlbl.Controls.Add(this.chkUrlblMinMaxScore);
            this.pnlUrlbl.Controls.Add(this.chkUrlblMatchAll);
            this.pnlUrlbl.Controls.Add(this.lblUrlblDesc);
            this.pnlUrlbl.Controls.Add(this.lblUrlblTitle);
            this.pnlUrlbl.Controls.Add(this.lblUrlblListTitle);
            this.pnlUrlbl.Controls.Add(this.chkUrlblExtLog);
            this.pnlUrlbl.Controls.Add(this.pnlUrlblList);
            this.pnlUrlbl.Location = new System.Drawing.Point(0, 0);
            this.pnlUrlbl.Name = "pnlUrlbl";
            this.pnlUrlbl.Size = new System.Drawing.Size(477, 405);
            this.pnlUrlbl.TabIndex = 27;
            this.pnlUrlbl.Tag = "6";
            // 
            // lblUrlblMinScore
            // 
            this.lblUrlblMinScore.AutoSize = true;
            this.lblUrlblMinScore.Location = new System.Drawing.Point(18, 384);
            this.lblUrlblMinScore.Name = "lblUrlblMinScore";
            this.lblUrlblMinScore.Size = new System.Drawing.Size(98, 13);
            this.lblUrlblMinScore.TabIndex = 40;
            this.lblUrlblMinScore.Text = "größer oder gleich:";
            // 
            // lblUrlblMaxScore
            // 
            this.lblUrlblMaxScore.AutoSize = true;
            this.lblUrlblMaxScore.Location = new System.Drawing.Point(258, 384);
            this.lblUrlblMaxScore.Name = "lblUrlblMaxScore";
            this.lblUrlblMaxScore.Size = new System.Drawing.Size(118, 13);
            this.lblUrlblMaxScore.TabIndex = 39;
            this.lblUrlblMaxScore.Text = "und kleiner oder gleich:";
            // 
            // nudUrlblMinScore
            // 
            this.nudUrlblMinScore.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudUrlblMinScore.Location = new System.Drawing.Point(156, 381);
            this.nudUrlblMinScore.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudUrlblMinScore.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.nudUrlblMinScore.Name = "nudUrlblMinScore";
            this.nudUrlblMinScore.Size = new System.Drawing.Size(66, 21);
            this.nudUrlblMinScore.TabIndex = 38;
            // 
            // nudUrlblMaxScore
            // 
            this.nudUrlblMaxScore.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudUrlblMaxScore.Location = new System.Drawing.Point(411, 381);
            this.nudUrlblMaxScore.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudUrlblMaxScore.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.nudUrlblMaxScore.Name = "nudUrlblMaxScore";
            this.nudUrlblMaxScore.Size = new System.Drawing.Size(66, 21);
            this.nudUrlblMaxScore.TabIndex = 37;
            // 
            // chkUrlblMinMaxScore
            // 
            this.chkUrlblMinMaxScore.AutoSize = true;
            this.chkUrlblMinMaxScore.Location = new System.Drawing.Point(0, 363);
            this.chkUrlblMinMaxScore.Name = "chkUrlblMinMaxScore";
            this.chkUrlblMinMaxScore.Size = new System.Drawing.Size(202, 17);
            this.chkUrlblMinMaxScore.TabIndex = 36;
            this.chkUrlblMinMaxScore.Text = "Server nur abfragen bei einem Score";
            this.chkUrlblMinMaxScore.UseVisualStyleBackColor = true;
            // 
            // chkUrlblMatchAll
            // 
            this.chkUrlblMatchAll.AutoSize = true;
            this.chkUrlblMatchAll.Location = new System.Drawing.Point(0, 345);
            this.chkUrlblMatchAll.Name = "chkUrlblMatchAll";
            this.chkUrlblMatchAll.Size = new System.Drawing.Size(268, 17);
            this.chkUrlblMatchAll.TabIndex = 29;
            this.chkUrlblMatchAll.Text = "Alle aktiven Server müssen die Nachricht erkennen";
            this.chkUrlblMatchAll.UseVisualStyleBackColor = true;
            // 
            // lblUrlblDesc
            // 
            this.lblUrlblDesc.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblUrlblDesc.Location = new System.Drawing.Point(3, 24);
            this.lblUrlblDesc.Name = "lblUrlblDesc";
            this.lblUrlblDesc.Size = new System.Drawing.Size(471, 27);
            this.lblUrlblDesc.TabIndex = 19;
            this.lblUrlblDesc.Text = "Dieser Filter markiert alle Nachrichten als Spam, deren URL-Adressen in einer der" +
                " angegebenen URLBL-Datenbanken eingetragen sind.";
            // 
            // lblUrlblTitle
            // 
            this.lblUrlblTitle.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblUrlblTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUrlblTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblUrlblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblUrlblTitle.Name = "lblUrlblTitle";
            this.lblUrlblTitle.Size = new System.Drawing.Size(477, 21);
            this.lblUrlblTitle.TabIndex = 18;
            this.lblUrlblTitle.Text = "URLBL-Filter";
            // 
            // lblUrlblListTitle
            // 
            this.lblUrlblListTitle.AutoSize = true;
            this.lblUrlblListTitle.Location = new System.Drawing.Point(0, 57);
            this.lblUrlblListTitle.Name = "lblUrlblListTitle";
            this.lblUrlblListTitle.Size = new System.Drawing.Size(77, 13);
            this.lblUrlblListTitle.TabIndex = 17;
            this.lblUrlblListTitle.Text = "URLBL-Server:";
            // 
            // chkUrlblExtLog
            // 
            this.chkUrlblExtLog.AutoSize = true;
            this.chkUrlblExtLog.Location = new System.Drawing.Point(0, 327);
            this.chkUrlblExtLog.Name = "chkUrlblExtLog";
            this.chkUrlblExtLog.Size = new System.Drawing.Size(215, 17);
            this.chkUrlblExtLog.TabIndex = 7;
            this.chkUrlblExtLog.Text = "Erweiterte Protokollierung für Anfragen";
            this.chkUrlblExtLog.UseVisualStyleBackColor = true;
            // 
            // pnlUrlblList
            // 
            this.pnlUrlblList.Controls.Add(this.lvUrlbl);
            this.pnlUrlblList.Controls.Add(this.tbUrlbl);
            this.pnlUrlblList.Location = new System.Drawing.Point(0, 72);
            this.pnlUrlblList.Name = "pnlUrlblList";
            this.pnlUrlblList.Size = new System.Drawing.Size(477, 249);
            this.pnlUrlblList.TabIndex = 32;
            // 
            // lvUrlbl
            // 
            this.lvUrlbl.CheckBoxes = true;
            this.lvUrlbl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colUrlblServer,
            this.colUrlblTimeout,
            this.colUrlblScore});
            this.lvUrlbl.ContextMenuStrip = this.pmnuUrlbl;
            this.lvUrlbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvUrlbl.FullRowSelect = true;
            this.lvUrlbl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvUrlbl.HideSelection = false;
            this.lvUrlbl.Location = new System.Drawing.Point(0, 25);
            this.lvUrlbl.MultiSelect = false;
            this.lvUrlbl.Name = "lvUrlbl";
            this.lvUrlbl.ShowGroups = false;
            this.lvUrlbl.Size = new System.Drawing.Size(477, 224);
            this.lvUrlbl.TabIndex = 29;
            this.lvUrlbl.UseCompatibleStateImageBehavior = false;
            this.lvUrlbl.View = System.Windows.Forms.View.Details;
            this.lvUrlbl.SelectedIndexChanged += new System.EventHandler(this.lvUrlbl_SelectedIndexChanged);
            this.lvUrlbl.ItemCheck += new ItemCheckEventHandler(this.lvUrlbl_ItemCheck);
            // 
            // colUrlblServer
            // 
            this.colUrlblServer.Text = "Servername";
            this.colUrlblServer.Width = 250;
            // 
            // colUrlblTimeout
            // 
            this.colUrlblTimeout.Text = "Timeout";
            // 
            // colUrlblScore
            // 
            this.colUrlblScore.Text = "Score";
            // 
            // pmnuUrlbl
            // 
            this.pmnuUrlbl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pmnuUrlblAdd,
            this.pmnuUrlblEdit,
            this.pmnuUrlblDel,
            this.toolStripSeparator5,
            this.pmnuUrlblUp,
            this.pmnuUrlblDown});
            this.pmnuUrlbl.Name = "pmnuRules";
            this.pmnuUrlbl.Size = new System.Drawing.Size(264, 120);
            // 
            // pmnuUrlblAdd
            // 
            this.pmnuUrlblAdd.Image = global::Phalanx.Properties.Resources.New;
            this.pmnuUrlblAdd.Name = "pmnuUrlblAdd";
            this.pmnuUrlblAdd.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.pmnuUrlblAdd.Size = new System.Drawing.Size(263, 22);
            this.pmnuUrlblAdd.Text = "Neuen Server hinzufügen...";
            this.pmnuUrlblAdd.Click += new System.EventHandler(this.pmnuUrlblAdd_Click);
            // 
            // pmnuUrlblEdit
            // 
            this.pmnuUrlblEdit.Image = global::Phalanx.Properties.Resources.Edit;
            this.pmnuUrlblEdit.Name = "pmnuUrlblEdit";
            this.pmnuUrlblEdit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control)));
            this.pmnuUrlblEdit.Size = new System.Drawing.Size(263, 22);
            this.pmnuUrlblEdit.Text = "Server bearbeiten...";
            this.pmnuUrlblEdit.Click += new System.EventHandler(this.pmnuUrlblEdit_Click);
            // 
            // pmnuUrlblDel
            // 
            this.pmnuUrlblDel.Image = global::Phalanx.Properties.Resources.Delete;
            this.pmnuUrlblDel.Name = "pmnuUrlblDel";
            this.pmnuUrlblDel.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.pmnuUrlblDel.Size = new System.Drawing.Size(263, 22);
            this.pmnuUrlblDel.Text = "Server entfernen";
            this.pmnuUrlblDel.Click += new System.EventHandler(this.pmnuUrlblDel_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(260, 6);
            // 
            // pmnuUrlblUp
            // 
            this.pmnuUrlblUp.Image = global::Phalanx.Properties.Resources.ArrowUp;
            this.pmnuUrlblUp.Name = "pmnuUrlblUp";
            this.pmnuUrlblUp.ShortcutKeys = System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control;
            this.pmnuUrlblUp.Size = new System.Drawing.Size(263, 22);
            this.pmnuUrlblUp.Text = "Nach oben verschieben";
            this.pmnuUrlblUp.Click += new System.EventHandler(this.pmnuUrlblUp_Click);
            // 
            // pmnuUrlblDown
            // 
            this.pmnuUrlblDown.Image = global::Phalanx.Properties.Resources.ArrowDown;
            this.pmnuUrlblDown.Name = "pmnuUrlblDown";
            this.pmnuUrlblDown.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control)));
            this.pmnuUrlblDown.Size = new System.Drawing.Size(263, 22);
            this.pmnuUrlblDown.Text = "Nach unten verschieben";
            this.pmnuUrlblDown.Click += new System.EventHandler(this.pmnuUrlblDown_Click);
            // 
            // tbUrlbl
            // 
            this.tbUrlbl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbUrlblAdd,
            this.tbUrlblEdit,
            this.tbUrlblDel,
            this.toolStripSeparator4,
            this.tbUrlblUp,
            this.tbUrlblDown});
            this.tbUrlbl.Location = new System.Drawing.Point(0, 0);
            this.tbUrlbl.Name = "tbUrlbl";
            this.tbUrlbl.Size = new System.Drawing.Size(477, 25);
            this.tbUrlbl.TabIndex = 30;
            this.tbUrlbl.Text = "Server entfernen";
            // 
            // tbUrlblAdd
            // 
            this.tbUrlblAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbUrlblAdd.Image = global::Phalanx.Properties.Resources.New;
            this.tbUrlblAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbUrlblAdd.Name = "tbUrlblAdd";
            this.tbUrlblAdd.Size = new System.Drawing.Size(23, 22);
            this.tbUrlblAdd.ToolTipText = "Neuen Server hinzufügen";
            this.tbUrlblAdd.Click += new System.EventHandler(this.pmnuUrlblAdd_Click);
            // 
            // tbUrlblEdit
            // 
            this.tbUrlblEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbUrlblEdit.Image = global::Phalanx.Properties.Resources.Edit;
            this.tbUrlblEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbUrlblEdit.Name = "tbUrlblEdit";
            this.tbUrlblEdit.Size = new System.Drawing.Size(23, 22);
            this.tbUrlblEdit.ToolTipText = "Server bearbeiten";
            this.tbUrlblEdit.Click += new System.EventHandler(this.pmnuUrlblEdit_Click);
            // 
            // tbUrlblDel
            // 
            this.tbUrlblDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbUrlblDel.Image = global::Phalanx.Properties.Resources.Delete;
            this.tbUrlblDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbUrlblDel.Name = "tbUrlblDel";
            this.tbUrlblDel.Size = new System.Drawing.Size(23, 22);
            this.tbUrlblDel.ToolTipText = "Server entfernen";
            this.tbUrlblDel.Click += new System.EventHandler(this.pmnuUrlblDel_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tbUrlblUp
            // 
            this.tbUrlblUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbUrlblUp.Image = global::Phalanx.Properties.Resources.ArrowUp;
            this.tbUrlblUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbUrlblUp.Name = "tbUrlblUp";
            this.tbUrlblUp.Size = new System.Drawing.Size(23, 22);
            this.tbUrlblUp.ToolTipText = "Nach oben verschieben";
            this.tbUrlblUp.Click += new System.EventHandler(this.pmnuUrlblUp_Click);
            // 
            // tbUrlblDown
            // 
            this.tbUrlblDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbUrlblDown.Image = global::Phalanx.Properties.Resources.ArrowDown;
            this.tbUrlblDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbUrlblDown.Name = "tbUrlblDown";
            this.tbUrlblDown.Size = new System.Drawing.Size(23, 22);
            this.tbUrlblDown.ToolTipText = "Nach unten verschieben";
            this.tbUrlblDown.Click += new System.EventHandler(this.pmnuUrlblDown_Click);
            // 
            // tabFilter
            // 
            this.tabFilter.Controls.Add(this.pnlFilter);
            this.tabFilter.Location = new System.Drawing.Point(4, 22);
            this.tabFilter.Name = "tabFilter";
            this.tabFilter.Padding = new System.Windows.Forms.Padding(3);
            this.tabFilter.Size = new System.Drawing.Size(478, 406);
            this.tabFilter.TabIndex = 6;
            this.tabFilter.Text = "Filter";
            this.tabFilter.UseVisualStyleBackColor = true;
            // 
            // pnlFilter
            // 
            this.pnlFilter.Controls.Add(this.lblFilterInfoTypeText);
            this.pnlFilter.Controls.Add(this.lblFilterInfoNameText);
            this.pnlFilter.Controls.Add(this.lblFilterInfoDescText);
            this.pnlFilter.Controls.Add(this.btnFilterOrderDown);
            this.pnlFilter.Controls.Add(this.btnFilterOrderUp);
            this.pnlFilter.Controls.Add(this.lvFilter);
            this.pnlFilter.Controls.Add(this.lblFilterOrder);
            this.pnlFilter.Controls.Add(this.lblFilterDesc);
            this.pnlFilter.Controls.Add(this.lblFilterTitle);
            this.pnlFilter.Controls.Add(this.llFilterInfoUrl);
            this.pnlFilter.Location = new System.Drawing.Point(0, 0);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new System.Drawing.Size(477, 405);
            this.pnlFilter.TabIndex = 28;
            this.pnlFilter.Tag = "7";
            // 
            // lblFilterInfoTypeText
            // 
            this.lblFilterInfoTypeText.Location = new System.Drawing.Point(0, 345);
            this.lblFilterInfoTypeText.Name = "lblFilterInfoTypeText";
            this.lblFilterInfoTypeText.Size = new System.Drawing.Size(477, 15);
            this.lblFilterInfoTypeText.TabIndex = 29;
            // 
            // lblFilterInfoNameText
            // 
            this.lblFilterInfoNameText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilterInfoNameText.Location = new System.Drawing.Point(0, 330);
            this.lblFilterInfoNameText.Name = "lblFilterInfoNameText";
            this.lblFilterInfoNameText.Size = new System.Drawing.Size(477, 15);
            this.lblFilterInfoNameText.TabIndex = 28;
            // 
            // lblFilterInfoDescText
            // 
            this.lblFilterInfoDescText.Location = new System.Drawing.Point(0, 378);
            this.lblFilterInfoDescText.Name = "lblFilterInfoDescText";
            this.lblFilterInfoDescText.Size = new System.Drawing.Size(477, 27);
            this.lblFilterInfoDescText.TabIndex = 27;
            // 
            // btnFilterOrderDown
            // 
            this.btnFilterOrderDown.Image = global::Phalanx.Properties.Resources.ArrowDown;
            this.btnFilterOrderDown.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFilterOrderDown.Location = new System.Drawing.Point(351, 300);
            this.btnFilterOrderDown.Name = "btnFilterOrderDown";
            this.btnFilterOrderDown.Size = new System.Drawing.Size(126, 24);
            this.btnFilterOrderDown.TabIndex = 2;
            this.btnFilterOrderDown.Text = "Hinunter";
            this.btnFilterOrderDown.UseVisualStyleBackColor = true;
            this.btnFilterOrderDown.Click += new System.EventHandler(this.btnFilterOrderDown_Click);
            // 
            // btnFilterOrderUp
            // 
            this.btnFilterOrderUp.Image = global::Phalanx.Properties.Resources.ArrowUp;
            this.btnFilterOrderUp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFilterOrderUp.Location = new System.Drawing.Point(351, 273);
            this.btnFilterOrderUp.Name = "btnFilterOrderUp";
            this.btnFilterOrderUp.Size = new System.Drawing.Size(126, 24);
            this.btnFilterOrderUp.TabIndex = 1;
            this.btnFilterOrderUp.Text = "Hinauf";
            this.btnFilterOrderUp.UseVisualStyleBackColor = true;
            this.btnFilterOrderUp.Click += new System.EventHandler(this.btnFilterOrderUp_Click);
            // 
            // lvFilter
            // 
            this.lvFilter.CheckBoxes = true;
            this.lvFilter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFilter});
            this.lvFilter.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvFilter.HideSelection = false;
            this.lvFilter.Location = new System.Drawing.Point(0, 72);
            this.lvFilter.MultiSelect = false;
            this.lvFilter.Name = "lvFilter";
            this.lvFilter.ShowGroups = false;
            this.lvFilter.Size = new System.Drawing.Size(345, 252);
            this.lvFilter.SmallImageList = this.ilOpt;
            this.lvFilter.TabIndex = 0;
            this.lvFilter.UseCompatibleStateImageBehavior = false;
            this.lvFilter.View = System.Windows.Forms.View.Details;
            this.lvFilter.SelectedIndexChanged += new System.EventHandler(this.lvFilter_SelectedIndexChanged);
            // 
            // colFilter
            // 
            this.colFilter.Text = "Filter";
            this.colFilter.Width = 330;
            // 
            // lblFilterOrder
            // 
            this.lblFilterOrder.AutoSize = true;
            this.lblFilterOrder.Location = new System.Drawing.Point(0, 57);
            this.lblFilterOrder.Name = "lblFilterOrder";
            this.lblFilterOrder.Size = new System.Drawing.Size(89, 13);
            this.lblFilterOrder.TabIndex = 20;
            this.lblFilterOrder.Text = "Filterreihenfolge:";
            // 
            // lblFilterDesc
            // 
            this.lblFilterDesc.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblFilterDesc.Location = new System.Drawing.Point(3, 24);
            this.lblFilterDesc.Name = "lblFilterDesc";
            this.lblFilterDesc.Size = new System.Drawing.Size(468, 27);
            this.lblFilterDesc.TabIndex = 19;
            this.lblFilterDesc.Text = "Hier können Sie allgemeine Einstellungen für Filter und deren Reihenfolge festlegen.";
            // 
            // lblFilterTitle
            // 
            this.lblFilterTitle.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblFilterTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilterTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblFilterTitle.Location = new System.Drawing.Point(0, 0);
            this.lblFilterTitle.Name = "lblFilterTitle";
            this.lblFilterTitle.Size = new System.Drawing.Size(477, 21);
            this.lblFilterTitle.TabIndex = 18;
            this.lblFilterTitle.Text = "Filter";
            // 
            // llFilterInfoUrl
            // 
            this.llFilterInfoUrl.ActiveLinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.llFilterInfoUrl.AutoSize = true;
            this.llFilterInfoUrl.DisabledLinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.llFilterInfoUrl.LinkColor = System.Drawing.SystemColors.ControlText;
            this.llFilterInfoUrl.Location = new System.Drawing.Point(0, 360);
            this.llFilterInfoUrl.Name = "llFilterInfoUrl";
            this.llFilterInfoUrl.Size = new System.Drawing.Size(110, 13);
            this.llFilterInfoUrl.TabIndex = 31;
            this.llFilterInfoUrl.TabStop = true;
            this.llFilterInfoUrl.Text = "http://www.filter-author.example/";
            this.llFilterInfoUrl.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            this.llFilterInfoUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llFilterInfoUrl_LinkClicked);
            // 
            // tabRules
            // 
            this.tabRules.Controls.Add(this.pnlRules);
            this.tabRules.Location = new System.Drawing.Point(4, 22);
            this.tabRules.Name = "tabRules";
            this.tabRules.Padding = new System.Windows.Forms.Padding(3);
            this.tabRules.Size = new System.Drawing.Size(478, 406);
            this.tabRules.TabIndex = 7;
            this.tabRules.Text = "Regeln";
            this.tabRules.UseVisualStyleBackColor = true;
            // 
            // pnlRules
            // 
            this.pnlRules.Controls.Add(this.pnlRulesContent);
            this.pnlRules.Controls.Add(this.lblRulesTitle);
            this.pnlRules.Controls.Add(this.lblRulesDesc);
            this.pnlRules.Location = new System.Drawing.Point(0, 0);
            this.pnlRules.Name = "pnlRules";
            this.pnlRules.Size = new System.Drawing.Size(477, 405);
            this.pnlRules.TabIndex = 26;
            this.pnlRules.Tag = "8";
            // 
            // pnlRulesContent
            // 
            this.pnlRulesContent.Controls.Add(this.lvRules);
            this.pnlRulesContent.Controls.Add(this.tbRules);
            this.pnlRulesContent.Location = new System.Drawing.Point(0, 60);
            this.pnlRulesContent.Name = "pnlRulesContent";
            this.pnlRulesContent.Size = new System.Drawing.Size(477, 345);
            this.pnlRulesContent.TabIndex = 24;
            // 
            // lvRules
            // 
            this.lvRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colRule,
            this.colData,
            this.colScore});
            this.lvRules.ContextMenuStrip = this.pmnuRules;
            this.lvRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRules.FullRowSelect = true;
            this.lvRules.GridLines = true;
            this.lvRules.HideSelection = false;
            this.lvRules.Location = new System.Drawing.Point(0, 25);
            this.lvRules.MultiSelect = false;
            this.lvRules.Name = "lvRules";
            this.lvRules.ShowGroups = false;
            this.lvRules.ShowItemToolTips = true;
            this.lvRules.Size = new System.Drawing.Size(477, 320);
            this.lvRules.StateImageList = this.ilRules;
            this.lvRules.TabIndex = 22;
            this.lvRules.UseCompatibleStateImageBehavior = false;
            this.lvRules.View = System.Windows.Forms.View.Details;
            this.lvRules.VirtualMode = true;
            this.lvRules.SelectedIndexChanged += new System.EventHandler(this.lvRules_SelectedIndexChanged);
            this.lvRules.DoubleClick += new System.EventHandler(this.lvRules_DoubleClick);
            this.lvRules.ColumnClick += new ColumnClickEventHandler(this.lvRules_ColumnClick);
            this.lvRules.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.lvRules_RetrieveVirtualItem);
            this.lvRules.KeyPress += new KeyPressEventHandler(this.lvRules_KeyPress);
            // 
            // colRule
            // 
            this.colRule.Tag = "RULE";
            this.colRule.Text = "Suchen nach";
            this.colRule.Width = 300;
            // 
            // colData
            // 
            this.colData.Tag = "DATA";
            this.colData.Text = "Suchen in";
            this.colData.Width = 100;
            // 
            // colScore
            // 
            this.colScore.Tag = "SCORE";
            this.colScore.Text = "Score";
            this.colScore.Width = 45;
            // 
            // pmnuRules
            // 
            this.pmnuRules.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pmnuRulesNew,
            this.pmnuRulesEdit,
            this.pmnuRulesDelete,
            this.toolStripMenuItem1,
            this.pmnuRulesUp,
            this.pmnuRulesDown});
            this.pmnuRules.Name = "pmnuRules";
            this.pmnuRules.Size = new System.Drawing.Size(264, 120);
            // 
            // pmnuRulesNew
            // 
            this.pmnuRulesNew.Image = global::Phalanx.Properties.Resources.New;
            this.pmnuRulesNew.Name = "pmnuRulesNew";
            this.pmnuRulesNew.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.pmnuRulesNew.Size = new System.Drawing.Size(263, 22);
            this.pmnuRulesNew.Text = "Neue Regel erstellen...";
            this.pmnuRulesNew.Click += new System.EventHandler(this.pmnuRulesNew_Click);
            // 
            // pmnuRulesEdit
            // 
            this.pmnuRulesEdit.Image = global::Phalanx.Properties.Resources.Edit;
            this.pmnuRulesEdit.Name = "pmnuRulesEdit";
            this.pmnuRulesEdit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control)));
            this.pmnuRulesEdit.Size = new System.Drawing.Size(263, 22);
            this.pmnuRulesEdit.Text = "Regel bearbeiten...";
            this.pmnuRulesEdit.Click += new System.EventHandler(this.pmnuRulesEdit_Click);
            // 
            // pmnuRulesDelete
            // 
            this.pmnuRulesDelete.Image = global::Phalanx.Properties.Resources.Delete;
            this.pmnuRulesDelete.Name = "pmnuRulesDelete";
            this.pmnuRulesDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.pmnuRulesDelete.Size = new System.Drawing.Size(263, 22);
            this.pmnuRulesDelete.Text = "Regel entfernen";
            this.pmnuRulesDelete.Click += new System.EventHandler(this.pmnuRulesDelete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(260, 6);
            // 
            // pmnuRulesUp
            // 
            this.pmnuRulesUp.Image = global::Phalanx.Properties.Resources.ArrowUp;
            this.pmnuRulesUp.Name = "pmnuRulesUp";
            this.pmnuRulesUp.ShortcutKeys = System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control;
            this.pmnuRulesUp.Size = new System.Drawing.Size(263, 22);
            this.pmnuRulesUp.Text = "Nach oben verschieben";
            this.pmnuRulesUp.Click += new System.EventHandler(this.pmnuRulesUp_Click);
            // 
            // pmnuRulesDown
            // 
            this.pmnuRulesDown.Image = global::Phalanx.Properties.Resources.ArrowDown;
            this.pmnuRulesDown.Name = "pmnuRulesDown";
            this.pmnuRulesDown.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control)));
            this.pmnuRulesDown.Size = new System.Drawing.Size(263, 22);
            this.pmnuRulesDown.Text = "Nach unten verschieben";
            this.pmnuRulesDown.Click += new System.EventHandler(this.pmnuRulesDown_Click);
            // 
            // ilRules
            // 
            this.ilRules.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilRules.ImageStream")));
            this.ilRules.TransparentColor = System.Drawing.Color.Transparent;
            this.ilRules.Images.SetKeyName(0, "RuleSimple.gif");
            this.ilRules.Images.SetKeyName(1, "RuleWord.gif");
            this.ilRules.Images.SetKeyName(2, "RuleRegEx.gif");
            // 
            // tbRules
            // 
            this.tbRules.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbRulesNew,
            this.tbRulesEdit,
            this.tbRulesDelete,
            this.toolStripSeparator1,
            this.tbRulesUp,
            this.tbRulesDown,
            this.toolStripSeparator7,
            this.tbRulesSearchLabel,
            this.tbRulesSearchText,
            this.tbRulesSearch});
            this.tbRules.Location = new System.Drawing.Point(0, 0);
            this.tbRules.Name = "tbRules";
            this.tbRules.Size = new System.Drawing.Size(477, 25);
            this.tbRules.TabIndex = 23;
            // 
            // tbRulesNew
            // 
            this.tbRulesNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRulesNew.Image = global::Phalanx.Properties.Resources.New;
            this.tbRulesNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbRulesNew.Name = "tbRulesNew";
            this.tbRulesNew.Size = new System.Drawing.Size(23, 22);
            this.tbRulesNew.ToolTipText = "Neue Regel erstellen";
            this.tbRulesNew.Click += new System.EventHandler(this.pmnuRulesNew_Click);
            // 
            // tbRulesEdit
            // 
            this.tbRulesEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRulesEdit.Image = global::Phalanx.Properties.Resources.Edit;
            this.tbRulesEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbRulesEdit.Name = "tbRulesEdit";
            this.tbRulesEdit.Size = new System.Drawing.Size(23, 22);
            this.tbRulesEdit.ToolTipText = "Regel bearbeiten";
            this.tbRulesEdit.Click += new System.EventHandler(this.pmnuRulesEdit_Click);
            // 
            // tbRulesDelete
            // 
            this.tbRulesDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRulesDelete.Image = global::Phalanx.Properties.Resources.Delete;
            this.tbRulesDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbRulesDelete.Name = "tbRulesDelete";
            this.tbRulesDelete.Size = new System.Drawing.Size(23, 22);
            this.tbRulesDelete.ToolTipText = "Regel entfernen";
            this.tbRulesDelete.Click += new System.EventHandler(this.pmnuRulesDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tbRulesUp
            // 
            this.tbRulesUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRulesUp.Image = global::Phalanx.Properties.Resources.ArrowUp;
            this.tbRulesUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbRulesUp.Name = "tbRulesUp";
            this.tbRulesUp.Size = new System.Drawing.Size(23, 22);
            this.tbRulesUp.ToolTipText = "Nach oben verschieben";
            this.tbRulesUp.Click += new System.EventHandler(this.pmnuRulesUp_Click);
            // 
            // tbRulesDown
            // 
            this.tbRulesDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRulesDown.Image = global::Phalanx.Properties.Resources.ArrowDown;
            this.tbRulesDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbRulesDown.Name = "tbRulesDown";
            this.tbRulesDown.Size = new System.Drawing.Size(23, 22);
            this.tbRulesDown.ToolTipText = "Nach unten verschieben";
            this.tbRulesDown.Click += new System.EventHandler(this.pmnuRulesDown_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // tbRulesSearchLabel
            // 
            this.tbRulesSearchLabel.Name = "tbRulesSearchLabel";
            this.tbRulesSearchLabel.Size = new System.Drawing.Size(46, 22);
            this.tbRulesSearchLabel.Text = "Suchen:";
            // 
            // tbRulesSearchText
            // 
            this.tbRulesSearchText.Name = "tbRulesSearchText";
            this.tbRulesSearchText.Size = new System.Drawing.Size(125, 25);
            this.tbRulesSearchText.TextBox.MinimumSize = this.tbRulesSearchText.Size;
            this.tbRulesSearchText.KeyPress += new KeyPressEventHandler(this.tbRulesSearchText_KeyPress);
            // 
            // tbRulesSearch
            // 
            this.tbRulesSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRulesSearch.Image = global::Phalanx.Properties.Resources.Search;
            this.tbRulesSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbRulesSearch.Name = "tbRulesSearch";
            this.tbRulesSearch.Size = new System.Drawing.Size(23, 22);
            this.tbRulesSearch.Text = "Suchen";
            this.tbRulesSearch.Click += new System.EventHandler(this.tbRulesSearch_Click);
            // 
            // lblRulesTitle
            // 
            this.lblRulesTitle.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblRulesTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRulesTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblRulesTitle.Location = new System.Drawing.Point(0, 0);
            this.lblRulesTitle.Name = "lblRulesTitle";
            this.lblRulesTitle.Size = new System.Drawing.Size(477, 21);
            this.lblRulesTitle.TabIndex = 21;
            this.lblRulesTitle.Text = "Benutzerdefinierte Regeln";
            // 
            // lblRulesDesc
            // 
            this.lblRulesDesc.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblRulesDesc.Location = new System.Drawing.Point(3, 24);
            this.lblRulesDesc.Name = "lblRulesDesc";
            this.lblRulesDesc.Size = new System.Drawing.Size(471, 27);
            this.lblRulesDesc.TabIndex = 3;
            this.lblRulesDesc.Text = "Hier können Sie Wörter, Zeichenfolgen und reguläre Ausdrücke eintragen, nach dene" +
                "n in Nachrichten gesucht werden soll.";
            // 
            // tabLogging
            // 
            this.tabLogging.Controls.Add(this.pnlLogging);
            this.tabLogging.Location = new System.Drawing.Point(4, 22);
            this.tabLogging.Name = "tabLogging";
            this.tabLogging.Padding = new System.Windows.Forms.Padding(3);
            this.tabLogging.Size = new System.Drawing.Size(478, 406);
            this.tabLogging.TabIndex = 8;
            this.tabLogging.Text = "Protokolle";
            this.tabLogging.UseVisualStyleBackColor = true;
            // 
            // pnlLogging
            // 
            this.pnlLogging.Controls.Add(this.chkLogWriteTimesAsUtc);
            this.pnlLogging.Controls.Add(this.tcLogging);
            this.pnlLogging.Controls.Add(this.lblLoggingTitle);
            this.pnlLogging.Controls.Add(this.lblLoggingDesc);
            this.pnlLogging.Location = new System.Drawing.Point(0, 0);
            this.pnlLogging.Name = "pnlLogging";
            this.pnlLogging.Size = new System.Drawing.Size(477, 405);
            this.pnlLogging.TabIndex = 26;
            this.pnlLogging.Tag = "9";
            // 
            // chkLogWriteTimesAsUtc
            // 
            this.chkLogWriteTimesAsUtc.AutoSize = true;
            this.chkLogWriteTimesAsUtc.Location = new System.Drawing.Point(0, 216);
            this.chkLogWriteTimesAsUtc.Name = "chkLogWriteTimesAsUtc";
            this.chkLogWriteTimesAsUtc.Size = new System.Drawing.Size(167, 17);
            this.chkLogWriteTimesAsUtc.TabIndex = 23;
            this.chkLogWriteTimesAsUtc.Text = "UTC-Zeitangaben verwenden";
            this.chkLogWriteTimesAsUtc.UseVisualStyleBackColor = true;
            // 
            // tcLogging
            // 
            this.tcLogging.Controls.Add(this.tabLogServer);
            this.tcLogging.Controls.Add(this.tabLogClient);
            this.tcLogging.Controls.Add(this.tabLogMessage);
            this.tcLogging.Location = new System.Drawing.Point(0, 60);
            this.tcLogging.Name = "tcLogging";
            this.tcLogging.SelectedIndex = 0;
            this.tcLogging.Size = new System.Drawing.Size(477, 150);
            this.tcLogging.TabIndex = 22;
            // 
            // tabLogServer
            // 
            this.tabLogServer.Controls.Add(this.chkLogSvrInit);
            this.tabLogServer.Controls.Add(this.chkLogSvrOutgoing);
            this.tabLogServer.Controls.Add(this.chkLogSvrIncoming);
            this.tabLogServer.Controls.Add(this.nudLogSvrCount);
            this.tabLogServer.Controls.Add(this.lblLogSvrCount);
            this.tabLogServer.Controls.Add(this.lblKB1);
            this.tabLogServer.Controls.Add(this.nudLogSvrSize);
            this.tabLogServer.Controls.Add(this.lblLogSvrSize);
            this.tabLogServer.Location = new System.Drawing.Point(4, 22);
            this.tabLogServer.Name = "tabLogServer";
            this.tabLogServer.Padding = new System.Windows.Forms.Padding(3);
            this.tabLogServer.Size = new System.Drawing.Size(469, 124);
            this.tabLogServer.TabIndex = 0;
            this.tabLogServer.Text = "Server-Protokoll";
            this.tabLogServer.UseVisualStyleBackColor = true;
            // 
            // chkLogSvrInit
            // 
            this.chkLogSvrInit.AutoSize = true;
            this.chkLogSvrInit.Location = new System.Drawing.Point(9, 99);
            this.chkLogSvrInit.Name = "chkLogSvrInit";
            this.chkLogSvrInit.Size = new System.Drawing.Size(214, 17);
            this.chkLogSvrInit.TabIndex = 7;
            this.chkLogSvrInit.Text = "Initialisierungsmeldungen protokollieren";
            this.chkLogSvrInit.UseVisualStyleBackColor = true;
            // 
            // chkLogSvrOutgoing
            // 
            this.chkLogSvrOutgoing.AutoSize = true;
            this.chkLogSvrOutgoing.Location = new System.Drawing.Point(9, 81);
            this.chkLogSvrOutgoing.Name = "chkLogSvrOutgoing";
            this.chkLogSvrOutgoing.Size = new System.Drawing.Size(185, 17);
            this.chkLogSvrOutgoing.TabIndex = 6;
            this.chkLogSvrOutgoing.Text = "Gesendete Befehle protokollieren";
            this.chkLogSvrOutgoing.UseVisualStyleBackColor = true;
            // 
            // chkLogSvrIncoming
            // 
            this.chkLogSvrIncoming.AutoSize = true;
            this.chkLogSvrIncoming.Location = new System.Drawing.Point(9, 63);
            this.chkLogSvrIncoming.Name = "chkLogSvrIncoming";
            this.chkLogSvrIncoming.Size = new System.Drawing.Size(193, 17);
            this.chkLogSvrIncoming.TabIndex = 5;
            this.chkLogSvrIncoming.Text = "Empfangene Befehle protokollieren";
            this.chkLogSvrIncoming.UseVisualStyleBackColor = true;
            // 
            // nudLogSvrCount
            // 
            this.nudLogSvrCount.Location = new System.Drawing.Point(279, 33);
            this.nudLogSvrCount.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudLogSvrCount.Name = "nudLogSvrCount";
            this.nudLogSvrCount.Size = new System.Drawing.Size(45, 21);
            this.nudLogSvrCount.TabIndex = 4;
            this.nudLogSvrCount.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // lblLogSvrCount
            // 
            this.lblLogSvrCount.AutoSize = true;
            this.lblLogSvrCount.Location = new System.Drawing.Point(6, 36);
            this.lblLogSvrCount.Name = "lblLogSvrCount";
            this.lblLogSvrCount.Size = new System.Drawing.Size(189, 13);
            this.lblLogSvrCount.TabIndex = 3;
            this.lblLogSvrCount.Text = "Maximale Anzahl der Protokolldateien:";
            // 
            // lblKB1
            // 
            this.lblKB1.AutoSize = true;
            this.lblKB1.Location = new System.Drawing.Point(342, 12);
            this.lblKB1.Name = "lblKB1";
            this.lblKB1.Size = new System.Drawing.Size(18, 13);
            this.lblKB1.TabIndex = 2;
            this.lblKB1.Text = "kB";
            // 
            // nudLogSvrSize
            // 
            this.nudLogSvrSize.Increment = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.nudLogSvrSize.Location = new System.Drawing.Point(279, 9);
            this.nudLogSvrSize.Maximum = new decimal(new int[] {
            51200,
            0,
            0,
            0});
            this.nudLogSvrSize.Minimum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.nudLogSvrSize.Name = "nudLogSvrSize";
            this.nudLogSvrSize.Size = new System.Drawing.Size(60, 21);
            this.nudLogSvrSize.TabIndex = 1;
            this.nudLogSvrSize.ThousandsSeparator = true;
            this.nudLogSvrSize.Value = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            // 
            // lblLogSvrSize
            // 
            this.lblLogSvrSize.AutoSize = true;
            this.lblLogSvrSize.Location = new System.Drawing.Point(6, 12);
            this.lblLogSvrSize.Name = "lblLogSvrSize";
            this.lblLogSvrSize.Size = new System.Drawing.Size(227, 13);
            this.lblLogSvrSize.TabIndex = 0;
            this.lblLogSvrSize.Text = "Neues Protokoll beginnen ab einer Größe von:";
            // 
            // tabLogClient
            // 
            this.tabLogClient.Controls.Add(this.chkLogPopOutgoing);
            this.tabLogClient.Controls.Add(this.chkLogPopIncoming);
            this.tabLogClient.Controls.Add(this.nudLogPopCount);
            this.tabLogClient.Controls.Add(this.lblLogPopCount);
            this.tabLogClient.Controls.Add(this.lblKB2);
            this.tabLogClient.Controls.Add(this.nudLogPopSize);
            this.tabLogClient.Controls.Add(this.lblLogPopSize);
            this.tabLogClient.Location = new System.Drawing.Point(4, 22);
            this.tabLogClient.Name = "tabLogClient";
            this.tabLogClient.Padding = new System.Windows.Forms.Padding(3);
            this.tabLogClient.Size = new System.Drawing.Size(469, 124);
            this.tabLogClient.TabIndex = 1;
            this.tabLogClient.Text = "Client-Protokoll";
            this.tabLogClient.UseVisualStyleBackColor = true;
            // 
            // chkLogPopOutgoing
            // 
            this.chkLogPopOutgoing.AutoSize = true;
            this.chkLogPopOutgoing.Location = new System.Drawing.Point(9, 81);
            this.chkLogPopOutgoing.Name = "chkLogPopOutgoing";
            this.chkLogPopOutgoing.Size = new System.Drawing.Size(185, 17);
            this.chkLogPopOutgoing.TabIndex = 11;
            this.chkLogPopOutgoing.Text = "Gesendete Befehle protokollieren";
            this.chkLogPopOutgoing.UseVisualStyleBackColor = true;
            // 
            // chkLogPopIncoming
            // 
            this.chkLogPopIncoming.AutoSize = true;
            this.chkLogPopIncoming.Location = new System.Drawing.Point(9, 63);
            this.chkLogPopIncoming.Name = "chkLogPopIncoming";
            this.chkLogPopIncoming.Size = new System.Drawing.Size(193, 17);
            this.chkLogPopIncoming.TabIndex = 10;
            this.chkLogPopIncoming.Text = "Empfangene Befehle protokollieren";
            this.chkLogPopIncoming.UseVisualStyleBackColor = true;
            // 
            // nudLogPopCount
            // 
            this.nudLogPopCount.Location = new System.Drawing.Point(279, 33);
            this.nudLogPopCount.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudLogPopCount.Name = "nudLogPopCount";
            this.nudLogPopCount.Size = new System.Drawing.Size(45, 21);
            this.nudLogPopCount.TabIndex = 9;
            this.nudLogPopCount.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // lblLogPopCount
            // 
            this.lblLogPopCount.AutoSize = true;
            this.lblLogPopCount.Location = new System.Drawing.Point(6, 36);
            this.lblLogPopCount.Name = "lblLogPopCount";
            this.lblLogPopCount.Size = new System.Drawing.Size(189, 13);
            this.lblLogPopCount.TabIndex = 8;
            this.lblLogPopCount.Text = "Maximale Anzahl der Protokolldateien:";
            // 
            // lblKB2
            // 
            this.lblKB2.AutoSize = true;
            this.lblKB2.Location = new System.Drawing.Point(342, 12);
            this.lblKB2.Name = "lblKB2";
            this.lblKB2.Size = new System.Drawing.Size(18, 13);
            this.lblKB2.TabIndex = 7;
            this.lblKB2.Text = "kB";
            // 
            // nudLogPopSize
            // 
            this.nudLogPopSize.Increment = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.nudLogPopSize.Location = new System.Drawing.Point(279, 9);
            this.nudLogPopSize.Maximum = new decimal(new int[] {
            51200,
            0,
            0,
            0});
            this.nudLogPopSize.Minimum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.nudLogPopSize.Name = "nudLogPopSize";
            this.nudLogPopSize.Size = new System.Drawing.Size(60, 21);
            this.nudLogPopSize.TabIndex = 6;
            this.nudLogPopSize.ThousandsSeparator = true;
            this.nudLogPopSize.Value = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            // 
            // lblLogPopSize
            // 
            this.lblLogPopSize.AutoSize = true;
            this.lblLogPopSize.Location = new System.Drawing.Point(6, 12);
            this.lblLogPopSize.Name = "lblLogPopSize";
            this.lblLogPopSize.Size = new System.Drawing.Size(227, 13);
            this.lblLogPopSize.TabIndex = 5;
            this.lblLogPopSize.Text = "Neues Protokoll beginnen ab einer Größe von:";
            // 
            // tabLogMessage
            // 
            this.tabLogMessage.Controls.Add(this.nudLogMsgCount);
            this.tabLogMessage.Controls.Add(this.lblLogMsgCount);
            this.tabLogMessage.Controls.Add(this.lblKB3);
            this.tabLogMessage.Controls.Add(this.nudLogMsgSize);
            this.tabLogMessage.Controls.Add(this.lblLogMsgSize);
            this.tabLogMessage.Location = new System.Drawing.Point(4, 22);
            this.tabLogMessage.Name = "tabLogMessage";
            this.tabLogMessage.Padding = new System.Windows.Forms.Padding(3);
            this.tabLogMessage.Size = new System.Drawing.Size(469, 124);
            this.tabLogMessage.TabIndex = 2;
            this.tabLogMessage.Text = "Filter-Protokoll";
            this.tabLogMessage.UseVisualStyleBackColor = true;
            // 
            // nudLogMsgCount
            // 
            this.nudLogMsgCount.Location = new System.Drawing.Point(279, 33);
            this.nudLogMsgCount.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudLogMsgCount.Name = "nudLogMsgCount";
            this.nudLogMsgCount.Size = new System.Drawing.Size(45, 21);
            this.nudLogMsgCount.TabIndex = 9;
            this.nudLogMsgCount.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // lblLogMsgCount
            // 
            this.lblLogMsgCount.AutoSize = true;
            this.lblLogMsgCount.Location = new System.Drawing.Point(6, 36);
            this.lblLogMsgCount.Name = "lblLogMsgCount";
            this.lblLogMsgCount.Size = new System.Drawing.Size(189, 13);
            this.lblLogMsgCount.TabIndex = 8;
            this.lblLogMsgCount.Text = "Maximale Anzahl der Protokolldateien:";
            // 
            // lblKB3
            // 
            this.lblKB3.AutoSize = true;
            this.lblKB3.Location = new System.Drawing.Point(342, 12);
            this.lblKB3.Name = "lblKB3";
            this.lblKB3.Size = new System.Drawing.Size(18, 13);
            this.lblKB3.TabIndex = 7;
            this.lblKB3.Text = "kB";
            // 
            // nudLogMsgSize
            // 
            this.nudLogMsgSize.Increment = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.nudLogMsgSize.Location = new System.Drawing.Point(279, 9);
            this.nudLogMsgSize.Maximum = new decimal(new int[] {
            51200,
            0,
            0,
            0});
            this.nudLogMsgSize.Minimum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.nudLogMsgSize.Name = "nudLogMsgSize";
            this.nudLogMsgSize.Size = new System.Drawing.Size(60, 21);
            this.nudLogMsgSize.TabIndex = 6;
            this.nudLogMsgSize.ThousandsSeparator = true;
            this.nudLogMsgSize.Value = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            // 
            // lblLogMsgSize
            // 
            this.lblLogMsgSize.AutoSize = true;
            this.lblLogMsgSize.Location = new System.Drawing.Point(6, 12);
            this.lblLogMsgSize.Name = "lblLogMsgSize";
            this.lblLogMsgSize.Size = new System.Drawing.Size(227, 13);
            this.lblLogMsgSize.TabIndex = 5;
            this.lblLogMsgSize.Text = "Neues Protokoll beginnen ab einer Größe von:";
            // 
            // lblLoggingTitle
            // 
            this.lblLoggingTitle.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblLoggingTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoggingTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblLoggingTitle.Location = new System.Drawing.Point(0, 0);
            this.lblLoggingTitle.Name = "lblLoggingTitle";
            this.lblLoggingTitle.Size = new System.Drawing.Size(477, 21);
            this.lblLoggingTitle.TabIndex = 21;
            this.lblLoggingTitle.Text = "Protokoll-Verwaltung";
            // 
            // lblLoggingDesc
            // 
            this.lblLoggingDesc.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblLoggingDesc.Location = new System.Drawing.Point(3, 24);
            this.lblLoggingDesc.Name = "lblLoggingDesc";
            this.lblLoggingDesc.Size = new System.Drawing.Size(471, 27);
            this.lblLoggingDesc.TabIndex = 3;
            this.lblLoggingDesc.Text = "Diese Einstellungen regeln den Umfang, die Größe und Anzahl der Protokolldateien." +
                "";
            // 
            // tabMailing
            // 
            this.tabMailing.Controls.Add(this.pnlMailing);
            this.tabMailing.Location = new System.Drawing.Point(4, 22);
            this.tabMailing.Name = "tabMailing";
            this.tabMailing.Padding = new System.Windows.Forms.Padding(3);
            this.tabMailing.Size = new System.Drawing.Size(478, 406);
            this.tabMailing.TabIndex = 9;
            this.tabMailing.Tag = "";
            this.tabMailing.Text = "Mailing-Listen";
            this.tabMailing.UseVisualStyleBackColor = true;
            // 
            // pnlMailing
            // 
            this.pnlMailing.Controls.Add(this.chkMailingWatchForChanges);
            this.pnlMailing.Controls.Add(this.lblMailingLists);
            this.pnlMailing.Controls.Add(this.pnlMailingLists);
            this.pnlMailing.Controls.Add(this.btnMailingIntern);
            this.pnlMailing.Controls.Add(this.lblMailingTitle);
            this.pnlMailing.Controls.Add(this.lblMailingDesc);
            this.pnlMailing.Location = new System.Drawing.Point(0, 0);
            this.pnlMailing.Name = "pnlMailing";
            this.pnlMailing.Size = new System.Drawing.Size(477, 405);
            this.pnlMailing.TabIndex = 28;
            this.pnlMailing.Tag = "10";
            // 
            // chkMailingWatchForChanges
            // 
            this.chkMailingWatchForChanges.AutoSize = true;
            this.chkMailingWatchForChanges.Location = new System.Drawing.Point(0, 363);
            this.chkMailingWatchForChanges.Name = "chkMailingWatchForChanges";
            this.chkMailingWatchForChanges.Size = new System.Drawing.Size(227, 17);
            this.chkMailingWatchForChanges.TabIndex = 33;
            this.chkMailingWatchForChanges.Text = "Adresslisten auf Änderungen überwachen";
            this.chkMailingWatchForChanges.UseVisualStyleBackColor = true;
            // 
            // lblMailingLists
            // 
            this.lblMailingLists.AutoSize = true;
            this.lblMailingLists.Location = new System.Drawing.Point(0, 90);
            this.lblMailingLists.Name = "lblMailingLists";
            this.lblMailingLists.Size = new System.Drawing.Size(110, 13);
            this.lblMailingLists.TabIndex = 32;
            this.lblMailingLists.Text = "Externe Adresslisten:";
            // 
            // pnlMailingLists
            // 
            this.pnlMailingLists.Controls.Add(this.lstMailingLists);
            this.pnlMailingLists.Controls.Add(this.tbMailingLists);
            this.pnlMailingLists.Location = new System.Drawing.Point(0, 105);
            this.pnlMailingLists.Name = "pnlMailingLists";
            this.pnlMailingLists.Size = new System.Drawing.Size(477, 255);
            this.pnlMailingLists.TabIndex = 31;
            // 
            // lstMailingLists
            // 
            this.lstMailingLists.ContextMenuStrip = this.pmnuMailingLists;
            this.lstMailingLists.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstMailingLists.FormattingEnabled = true;
            this.lstMailingLists.IntegralHeight = false;
            this.lstMailingLists.Location = new System.Drawing.Point(0, 25);
            this.lstMailingLists.Name = "lstMailingLists";
            this.lstMailingLists.Size = new System.Drawing.Size(477, 230);
            this.lstMailingLists.Sorted = true;
            this.lstMailingLists.TabIndex = 28;
            this.lstMailingLists.SelectedIndexChanged += new System.EventHandler(this.lstMailingLists_SelectedIndexChanged);
            // 
            // pmnuMailingLists
            // 
            this.pmnuMailingLists.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pmnuMailingListsAdd,
            this.pmnuMailingListsDel});
            this.pmnuMailingLists.Name = "pmnuWhiteLists";
            this.pmnuMailingLists.Size = new System.Drawing.Size(210, 48);
            // 
            // pmnuMailingListsAdd
            // 
            this.pmnuMailingListsAdd.Image = global::Phalanx.Properties.Resources.New;
            this.pmnuMailingListsAdd.Name = "pmnuMailingListsAdd";
            this.pmnuMailingListsAdd.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.pmnuMailingListsAdd.Size = new System.Drawing.Size(209, 22);
            this.pmnuMailingListsAdd.Text = "Datei &hinzufügen...";
            this.pmnuMailingListsAdd.Click += new System.EventHandler(this.pmnuMailingListsAdd_Click);
            // 
            // pmnuMailingListsDel
            // 
            this.pmnuMailingListsDel.Image = global::Phalanx.Properties.Resources.Delete;
            this.pmnuMailingListsDel.Name = "pmnuMailingListsDel";
            this.pmnuMailingListsDel.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.pmnuMailingListsDel.Size = new System.Drawing.Size(209, 22);
            this.pmnuMailingListsDel.Text = "Datei &entfernen";
            this.pmnuMailingListsDel.Click += new System.EventHandler(this.pmnuMailingListsDel_Click);
            // 
            // tbMailingLists
            // 
            this.tbMailingLists.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbMailingListsAdd,
            this.tbMailingListsDel});
            this.tbMailingLists.Location = new System.Drawing.Point(0, 0);
            this.tbMailingLists.Name = "tbMailingLists";
            this.tbMailingLists.Size = new System.Drawing.Size(477, 25);
            this.tbMailingLists.TabIndex = 27;
            // 
            // tbMailingListsAdd
            // 
            this.tbMailingListsAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbMailingListsAdd.Image = global::Phalanx.Properties.Resources.New;
            this.tbMailingListsAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbMailingListsAdd.Name = "tbMailingListsAdd";
            this.tbMailingListsAdd.Size = new System.Drawing.Size(23, 22);
            this.tbMailingListsAdd.ToolTipText = "Datei hinzufügen";
            this.tbMailingListsAdd.Click += new System.EventHandler(this.pmnuMailingListsAdd_Click);
            // 
            // tbMailingListsDel
            // 
            this.tbMailingListsDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbMailingListsDel.Image = global::Phalanx.Properties.Resources.Delete;
            this.tbMailingListsDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbMailingListsDel.Name = "tbMailingListsDel";
            this.tbMailingListsDel.Size = new System.Drawing.Size(23, 22);
            this.tbMailingListsDel.ToolTipText = "Datei entfernen";
            this.tbMailingListsDel.Click += new System.EventHandler(this.pmnuMailingListsDel_Click);
            // 
            // btnMailingIntern
            // 
            this.btnMailingIntern.Image = global::Phalanx.Properties.Resources.Edit;
            this.btnMailingIntern.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMailingIntern.Location = new System.Drawing.Point(0, 60);
            this.btnMailingIntern.Name = "btnMailingIntern";
            this.btnMailingIntern.Size = new System.Drawing.Size(204, 24);
            this.btnMailingIntern.TabIndex = 30;
            this.btnMailingIntern.Text = "Interne Liste bearbeiten...";
            this.btnMailingIntern.UseVisualStyleBackColor = true;
            this.btnMailingIntern.Click += new System.EventHandler(this.btnMailingIntern_Click);
            // 
            // lblMailingTitle
            // 
            this.lblMailingTitle.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblMailingTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMailingTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblMailingTitle.Location = new System.Drawing.Point(0, 0);
            this.lblMailingTitle.Name = "lblMailingTitle";
            this.lblMailingTitle.Size = new System.Drawing.Size(477, 21);
            this.lblMailingTitle.TabIndex = 29;
            this.lblMailingTitle.Text = "Mailing-Listen";
            // 
            // lblMailingDesc
            // 
            this.lblMailingDesc.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblMailingDesc.Location = new System.Drawing.Point(3, 24);
            this.lblMailingDesc.Name = "lblMailingDesc";
            this.lblMailingDesc.Size = new System.Drawing.Size(471, 30);
            this.lblMailingDesc.TabIndex = 28;
            this.lblMailingDesc.Text = "Tragen Sie hier die E-Mail Adressen von Mailing-Listen ein, die Sie aboniert habe" +
                "n.\r\nNachrichten, die an diese Empfänger gerichtet sind, werden immer als Ham ein" +
                "gestuft.";
            // 
            // tabPlugins
            // 
            this.tabPlugins.Controls.Add(this.pnlPlugins);
            this.tabPlugins.Location = new System.Drawing.Point(4, 22);
            this.tabPlugins.Name = "tabPlugins";
            this.tabPlugins.Padding = new System.Windows.Forms.Padding(3);
            this.tabPlugins.Size = new System.Drawing.Size(478, 406);
            this.tabPlugins.TabIndex = 10;
            this.tabPlugins.Text = "Plugins";
            this.tabPlugins.UseVisualStyleBackColor = true;
            // 
            // pnlPlugins
            // 
            this.pnlPlugins.Controls.Add(this.lblPluginDesc);
            this.pnlPlugins.Controls.Add(this.lblPluginURL);
            this.pnlPlugins.Controls.Add(this.lblPluginEMail);
            this.pnlPlugins.Controls.Add(this.lblPluginAuthor);
            this.pnlPlugins.Controls.Add(this.lblPluginName);
            this.pnlPlugins.Controls.Add(this.llPluginEMail);
            this.pnlPlugins.Controls.Add(this.lblPluginAuthorText);
            this.pnlPlugins.Controls.Add(this.lblPluginNameText);
            this.pnlPlugins.Controls.Add(this.lblPluginDescText);
            this.pnlPlugins.Controls.Add(this.llPluginURL);
            this.pnlPlugins.Controls.Add(this.pnlPluginsList);
            this.pnlPlugins.Controls.Add(this.lblPluginsTitle);
            this.pnlPlugins.Controls.Add(this.lblPluginsDesc);
            this.pnlPlugins.Location = new System.Drawing.Point(0, 0);
            this.pnlPlugins.Name = "pnlPlugins";
            this.pnlPlugins.Size = new System.Drawing.Size(477, 405);
            this.pnlPlugins.TabIndex = 29;
            this.pnlPlugins.Tag = "11";
            // 
            // lblPluginDesc
            // 
            this.lblPluginDesc.AutoSize = true;
            this.lblPluginDesc.Location = new System.Drawing.Point(0, 363);
            this.lblPluginDesc.Name = "lblPluginDesc";
            this.lblPluginDesc.Size = new System.Drawing.Size(75, 13);
            this.lblPluginDesc.TabIndex = 41;
            this.lblPluginDesc.Text = "Beschreibung:";
            // 
            // lblPluginURL
            // 
            this.lblPluginURL.AutoSize = true;
            this.lblPluginURL.Location = new System.Drawing.Point(0, 345);
            this.lblPluginURL.Name = "lblPluginURL";
            this.lblPluginURL.Size = new System.Drawing.Size(56, 13);
            this.lblPluginURL.TabIndex = 40;
            this.lblPluginURL.Text = "Webseite:";
            // 
            // lblPluginEMail
            // 
            this.lblPluginEMail.AutoSize = true;
            this.lblPluginEMail.Location = new System.Drawing.Point(0, 330);
            this.lblPluginEMail.Name = "lblPluginEMail";
            this.lblPluginEMail.Size = new System.Drawing.Size(39, 13);
            this.lblPluginEMail.TabIndex = 39;
            this.lblPluginEMail.Text = "E-Mail:";
            // 
            // lblPluginAuthor
            // 
            this.lblPluginAuthor.AutoSize = true;
            this.lblPluginAuthor.Location = new System.Drawing.Point(0, 315);
            this.lblPluginAuthor.Name = "lblPluginAuthor";
            this.lblPluginAuthor.Size = new System.Drawing.Size(38, 13);
            this.lblPluginAuthor.TabIndex = 38;
            this.lblPluginAuthor.Text = "Autor:";
            // 
            // lblPluginName
            // 
            this.lblPluginName.AutoSize = true;
            this.lblPluginName.Location = new System.Drawing.Point(0, 300);
            this.lblPluginName.Name = "lblPluginName";
            this.lblPluginName.Size = new System.Drawing.Size(39, 13);
            this.lblPluginName.TabIndex = 37;
            this.lblPluginName.Text = "Plugin:";
            // 
            // llPluginEMail
            // 
            this.llPluginEMail.ActiveLinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.llPluginEMail.DisabledLinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.llPluginEMail.LinkColor = System.Drawing.SystemColors.ControlText;
            this.llPluginEMail.Location = new System.Drawing.Point(93, 330);
            this.llPluginEMail.Name = "llPluginEMail";
            this.llPluginEMail.Size = new System.Drawing.Size(384, 13);
            this.llPluginEMail.TabIndex = 36;
            this.llPluginEMail.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            this.llPluginEMail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPluginEMail_LinkClicked);
            // 
            // lblPluginAuthorText
            // 
            this.lblPluginAuthorText.Location = new System.Drawing.Point(93, 315);
            this.lblPluginAuthorText.Name = "lblPluginAuthorText";
            this.lblPluginAuthorText.Size = new System.Drawing.Size(384, 15);
            this.lblPluginAuthorText.TabIndex = 34;
            // 
            // lblPluginNameText
            // 
            this.lblPluginNameText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPluginNameText.Location = new System.Drawing.Point(93, 300);
            this.lblPluginNameText.Name = "lblPluginNameText";
            this.lblPluginNameText.Size = new System.Drawing.Size(384, 15);
            this.lblPluginNameText.TabIndex = 33;
            // 
            // lblPluginDescText
            // 
            this.lblPluginDescText.Location = new System.Drawing.Point(93, 363);
            this.lblPluginDescText.Name = "lblPluginDescText";
            this.lblPluginDescText.Size = new System.Drawing.Size(384, 42);
            this.lblPluginDescText.TabIndex = 32;
            // 
            // llPluginURL
            // 
            this.llPluginURL.ActiveLinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.llPluginURL.DisabledLinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.llPluginURL.LinkColor = System.Drawing.SystemColors.ControlText;
            this.llPluginURL.Location = new System.Drawing.Point(93, 345);
            this.llPluginURL.Name = "llPluginURL";
            this.llPluginURL.Size = new System.Drawing.Size(384, 15);
            this.llPluginURL.TabIndex = 35;
            this.llPluginURL.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            this.llPluginURL.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPluginURL_LinkClicked);
            // 
            // pnlPluginsList
            // 
            this.pnlPluginsList.Controls.Add(this.lvPlugins);
            this.pnlPluginsList.Controls.Add(this.tbPlugins);
            this.pnlPluginsList.Location = new System.Drawing.Point(0, 60);
            this.pnlPluginsList.Name = "pnlPluginsList";
            this.pnlPluginsList.Size = new System.Drawing.Size(477, 237);
            this.pnlPluginsList.TabIndex = 31;
            // 
            // lvPlugins
            // 
            this.lvPlugins.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colPluginName,
            this.colPluginVersion,
            this.colPluginState,
            this.colPluginPath});
            this.lvPlugins.ContextMenuStrip = this.pmnuPlugins;
            this.lvPlugins.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPlugins.FullRowSelect = true;
            this.lvPlugins.HideSelection = false;
            this.lvPlugins.Location = new System.Drawing.Point(0, 25);
            this.lvPlugins.MultiSelect = false;
            this.lvPlugins.Name = "lvPlugins";
            this.lvPlugins.ShowItemToolTips = true;
            this.lvPlugins.Size = new System.Drawing.Size(477, 212);
            this.lvPlugins.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvPlugins.TabIndex = 28;
            this.lvPlugins.UseCompatibleStateImageBehavior = false;
            this.lvPlugins.View = System.Windows.Forms.View.Details;
            this.lvPlugins.SelectedIndexChanged += new System.EventHandler(this.lvPlugins_SelectedIndexChanged);
            // 
            // colPluginName
            // 
            this.colPluginName.Text = "Name";
            this.colPluginName.Width = 150;
            // 
            // colPluginVersion
            // 
            this.colPluginVersion.Text = "Version";
            this.colPluginVersion.Width = 75;
            // 
            // colPluginState
            // 
            this.colPluginState.Text = "Status";
            this.colPluginState.Width = 70;
            // 
            // colPluginPath
            // 
            this.colPluginPath.Text = "Pfad";
            this.colPluginPath.Width = 150;
            // 
            // pmnuPlugins
            // 
            this.pmnuPlugins.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pmnuPluginsAdd,
            this.pmnuPluginsDel,
            this.toolStripMenuItem2,
            this.pmnuPluginsConfig});
            this.pmnuPlugins.Name = "pmnuWhiteLists";
            this.pmnuPlugins.Size = new System.Drawing.Size(213, 76);
            // 
            // pmnuPluginsAdd
            // 
            this.pmnuPluginsAdd.Image = global::Phalanx.Properties.Resources.New;
            this.pmnuPluginsAdd.Name = "pmnuPluginsAdd";
            this.pmnuPluginsAdd.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.pmnuPluginsAdd.Size = new System.Drawing.Size(212, 22);
            this.pmnuPluginsAdd.Text = "Plugin &hinzufügen...";
            this.pmnuPluginsAdd.Click += new System.EventHandler(this.pmnuPluginsAdd_Click);
            // 
            // pmnuPluginsDel
            // 
            this.pmnuPluginsDel.Image = global::Phalanx.Properties.Resources.Delete;
            this.pmnuPluginsDel.Name = "pmnuPluginsDel";
            this.pmnuPluginsDel.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.pmnuPluginsDel.Size = new System.Drawing.Size(212, 22);
            this.pmnuPluginsDel.Text = "Plugin &entfernen";
            this.pmnuPluginsDel.Click += new System.EventHandler(this.pmnuPluginsDel_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(209, 6);
            // 
            // pmnuPluginsConfig
            // 
            this.pmnuPluginsConfig.Image = global::Phalanx.Properties.Resources.Settings;
            this.pmnuPluginsConfig.Name = "pmnuPluginsConfig";
            this.pmnuPluginsConfig.Size = new System.Drawing.Size(212, 22);
            this.pmnuPluginsConfig.Text = "Plugin &konfigurieren...";
            this.pmnuPluginsConfig.Click += new System.EventHandler(this.pmnuPluginsConfig_Click);
            // 
            // tbPlugins
            // 
            this.tbPlugins.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbPluginsAdd,
            this.tbPluginsDel,
            this.toolStripSeparator6,
            this.tbPluginsConfig});
            this.tbPlugins.Location = new System.Drawing.Point(0, 0);
            this.tbPlugins.Name = "tbPlugins";
            this.tbPlugins.Size = new System.Drawing.Size(477, 25);
            this.tbPlugins.TabIndex = 27;
            // 
            // tbPluginsAdd
            // 
            this.tbPluginsAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbPluginsAdd.Image = global::Phalanx.Properties.Resources.New;
            this.tbPluginsAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbPluginsAdd.Name = "tbPluginsAdd";
            this.tbPluginsAdd.Size = new System.Drawing.Size(23, 22);
            this.tbPluginsAdd.ToolTipText = "Plugin hinzufügen";
            this.tbPluginsAdd.Click += new System.EventHandler(this.pmnuPluginsAdd_Click);
            // 
            // tbPluginsDel
            // 
            this.tbPluginsDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbPluginsDel.Image = global::Phalanx.Properties.Resources.Delete;
            this.tbPluginsDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbPluginsDel.Name = "tbPluginsDel";
            this.tbPluginsDel.Size = new System.Drawing.Size(23, 22);
            this.tbPluginsDel.ToolTipText = "Plugin entfernen";
            this.tbPluginsDel.Click += new System.EventHandler(this.pmnuPluginsDel_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // tbPluginsConfig
            // 
            this.tbPluginsConfig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbPluginsConfig.Image = global::Phalanx.Properties.Resources.Settings;
            this.tbPluginsConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbPluginsConfig.Name = "tbPluginsConfig";
            this.tbPluginsConfig.Size = new System.Drawing.Size(23, 22);
            this.tbPluginsConfig.Text = "Plugin konfigurieren...";
            this.tbPluginsConfig.Click += new System.EventHandler(this.pmnuPluginsConfig_Click);
            // 
            // lblPluginsTitle
            // 
            this.lblPluginsTitle.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblPluginsTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPluginsTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblPluginsTitle.Location = new System.Drawing.Point(0, 0);
            this.lblPluginsTitle.Name = "lblPluginsTitle";
            this.lblPluginsTitle.Size = new System.Drawing.Size(477, 21);
            this.lblPluginsTitle.TabIndex = 29;
            this.lblPluginsTitle.Text = "Plugin-Verwaltung";
            // 
            // lblPluginsDesc
            // 
            this.lblPluginsDesc.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblPluginsDesc.Location = new System.Drawing.Point(3, 24);
            this.lblPluginsDesc.Name = "lblPluginsDesc";
            this.lblPluginsDesc.Size = new System.Drawing.Size(471, 30);
            this.lblPluginsDesc.TabIndex = 28;
            this.lblPluginsDesc.Text = "Hier können Plugins hinzugefügt, entfernt und konfiguriert werden.";
            // 
            // tabBayes
            // 
            this.tabBayes.Controls.Add(this.pnlBayes);
            this.tabBayes.Location = new System.Drawing.Point(4, 22);
            this.tabBayes.Name = "tabBayes";
            this.tabBayes.Padding = new System.Windows.Forms.Padding(3);
            this.tabBayes.Size = new System.Drawing.Size(478, 406);
            this.tabBayes.TabIndex = 11;
            this.tabBayes.Text = "Bayes";
            this.tabBayes.UseVisualStyleBackColor = true;
            // 
            // pnlBayes
            // 
            this.pnlBayes.Controls.Add(this.grpBayesDB);
            this.pnlBayes.Controls.Add(this.tcBayes);
            this.pnlBayes.Controls.Add(this.lblBayesTitle);
            this.pnlBayes.Controls.Add(this.lblBayesDesc);
            this.pnlBayes.Location = new System.Drawing.Point(0, 0);
            this.pnlBayes.Name = "pnlBayes";
            this.pnlBayes.Size = new System.Drawing.Size(477, 405);
            this.pnlBayes.TabIndex = 30;
            this.pnlBayes.Tag = "12";
            // 
            // grpBayesDB
            // 
            this.grpBayesDB.Controls.Add(this.btnBayesClean);
            this.grpBayesDB.Controls.Add(this.lblBayesMsgSpamTitle);
            this.grpBayesDB.Controls.Add(this.lblBayesMsgHamTitle);
            this.grpBayesDB.Controls.Add(this.btnBayesLearnHam);
            this.grpBayesDB.Controls.Add(this.lblBayesMsgHam);
            this.grpBayesDB.Controls.Add(this.btnBayesLearnSpam);
            this.grpBayesDB.Controls.Add(this.lblBayesMsgSpam);
            this.grpBayesDB.Location = new System.Drawing.Point(0, 276);
            this.grpBayesDB.Name = "grpBayesDB";
            this.grpBayesDB.Size = new System.Drawing.Size(477, 72);
            this.grpBayesDB.TabIndex = 50;
            this.grpBayesDB.TabStop = false;
            this.grpBayesDB.Text = "Bayes-Datenbank";
            // 
            // btnBayesClean
            // 
            this.btnBayesClean.Location = new System.Drawing.Point(315, 24);
            this.btnBayesClean.Name = "btnBayesClean";
            this.btnBayesClean.Size = new System.Drawing.Size(153, 27);
            this.btnBayesClean.TabIndex = 37;
            this.btnBayesClean.Text = "Bereinigen";
            this.btnBayesClean.UseVisualStyleBackColor = true;
            this.btnBayesClean.Click += new System.EventHandler(this.btnBayesClean_Click);
            // 
            // lblBayesMsgSpamTitle
            // 
            this.lblBayesMsgSpamTitle.AutoSize = true;
            this.lblBayesMsgSpamTitle.Location = new System.Drawing.Point(6, 21);
            this.lblBayesMsgSpamTitle.Name = "lblBayesMsgSpamTitle";
            this.lblBayesMsgSpamTitle.Size = new System.Drawing.Size(64, 13);
            this.lblBayesMsgSpamTitle.TabIndex = 33;
            this.lblBayesMsgSpamTitle.Text = "Spam-Mails:";
            // 
            // lblBayesMsgHamTitle
            // 
            this.lblBayesMsgHamTitle.AutoSize = true;
            this.lblBayesMsgHamTitle.Location = new System.Drawing.Point(6, 45);
            this.lblBayesMsgHamTitle.Name = "lblBayesMsgHamTitle";
            this.lblBayesMsgHamTitle.Size = new System.Drawing.Size(59, 13);
            this.lblBayesMsgHamTitle.TabIndex = 34;
            this.lblBayesMsgHamTitle.Text = "Ham-Mails:";
            // 
            // btnBayesLearnHam
            // 
            this.btnBayesLearnHam.Image = global::Phalanx.Properties.Resources.MailHam;
            this.btnBayesLearnHam.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBayesLearnHam.Location = new System.Drawing.Point(153, 39);
            this.btnBayesLearnHam.Name = "btnBayesLearnHam";
            this.btnBayesLearnHam.Size = new System.Drawing.Size(156, 24);
            this.btnBayesLearnHam.TabIndex = 31;
            this.btnBayesLearnHam.Text = "Ham lernen...";
            this.btnBayesLearnHam.UseVisualStyleBackColor = true;
            this.btnBayesLearnHam.Click += new System.EventHandler(this.btnBayesLearnHam_Click);
            // 
            // lblBayesMsgHam
            // 
            this.lblBayesMsgHam.AutoSize = true;
            this.lblBayesMsgHam.Location = new System.Drawing.Point(93, 45);
            this.lblBayesMsgHam.Name = "lblBayesMsgHam";
            this.lblBayesMsgHam.Size = new System.Drawing.Size(13, 13);
            this.lblBayesMsgHam.TabIndex = 36;
            this.lblBayesMsgHam.Text = "0";
            // 
            // btnBayesLearnSpam
            // 
            this.btnBayesLearnSpam.Image = global::Phalanx.Properties.Resources.MailSpam;
            this.btnBayesLearnSpam.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBayesLearnSpam.Location = new System.Drawing.Point(153, 15);
            this.btnBayesLearnSpam.Name = "btnBayesLearnSpam";
            this.btnBayesLearnSpam.Size = new System.Drawing.Size(156, 24);
            this.btnBayesLearnSpam.TabIndex = 30;
            this.btnBayesLearnSpam.Text = "Spam lernen...";
            this.btnBayesLearnSpam.UseVisualStyleBackColor = true;
            this.btnBayesLearnSpam.Click += new System.EventHandler(this.btnBayesLearnSpam_Click);
            // 
            // lblBayesMsgSpam
            // 
            this.lblBayesMsgSpam.AutoSize = true;
            this.lblBayesMsgSpam.Location = new System.Drawing.Point(93, 21);
            this.lblBayesMsgSpam.Name = "lblBayesMsgSpam";
            this.lblBayesMsgSpam.Size = new System.Drawing.Size(13, 13);
            this.lblBayesMsgSpam.TabIndex = 35;
            this.lblBayesMsgSpam.Text = "0";
            // 
            // tcBayes
            // 
            this.tcBayes.Controls.Add(this.tabBayesFiltering);
            this.tcBayes.Controls.Add(this.tabBayesAutoLearn);
            this.tcBayes.Controls.Add(this.tabBayesUndo);
            this.tcBayes.Location = new System.Drawing.Point(0, 60);
            this.tcBayes.Name = "tcBayes";
            this.tcBayes.SelectedIndex = 0;
            this.tcBayes.Size = new System.Drawing.Size(477, 210);
            this.tcBayes.TabIndex = 49;
            // 
            // tabBayesFiltering
            // 
            this.tabBayesFiltering.Controls.Add(this.lblBayesMinWords);
            this.tabBayesFiltering.Controls.Add(this.nudBayesMinWordCount);
            this.tabBayesFiltering.Controls.Add(this.chkBayesExtLog);
            this.tabBayesFiltering.Controls.Add(this.nudBayesMinWords);
            this.tabBayesFiltering.Controls.Add(this.lblBayesMinWordCount);
            this.tabBayesFiltering.Controls.Add(this.nudBayesMinPriority);
            this.tabBayesFiltering.Controls.Add(this.lblBayesMaxWords);
            this.tabBayesFiltering.Controls.Add(this.lblBayesMinPriority);
            this.tabBayesFiltering.Controls.Add(this.nudBayesMaxWords);
            this.tabBayesFiltering.Location = new System.Drawing.Point(4, 22);
            this.tabBayesFiltering.Name = "tabBayesFiltering";
            this.tabBayesFiltering.Padding = new System.Windows.Forms.Padding(3);
            this.tabBayesFiltering.Size = new System.Drawing.Size(469, 184);
            this.tabBayesFiltering.TabIndex = 0;
            this.tabBayesFiltering.Text = "Filterung";
            this.tabBayesFiltering.UseVisualStyleBackColor = true;
            // 
            // lblBayesMinWords
            // 
            this.lblBayesMinWords.AutoSize = true;
            this.lblBayesMinWords.Location = new System.Drawing.Point(6, 12);
            this.lblBayesMinWords.Name = "lblBayesMinWords";
            this.lblBayesMinWords.Size = new System.Drawing.Size(192, 13);
            this.lblBayesMinWords.TabIndex = 48;
            this.lblBayesMinWords.Text = "Mindestanzahl der signifikaten Wörter:";
            // 
            // nudBayesMinWordCount
            // 
            this.nudBayesMinWordCount.Location = new System.Drawing.Point(339, 81);
            this.nudBayesMinWordCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudBayesMinWordCount.Name = "nudBayesMinWordCount";
            this.nudBayesMinWordCount.Size = new System.Drawing.Size(45, 21);
            this.nudBayesMinWordCount.TabIndex = 53;
            this.nudBayesMinWordCount.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // chkBayesExtLog
            // 
            this.chkBayesExtLog.AutoSize = true;
            this.chkBayesExtLog.Location = new System.Drawing.Point(9, 108);
            this.chkBayesExtLog.Name = "chkBayesExtLog";
            this.chkBayesExtLog.Size = new System.Drawing.Size(150, 17);
            this.chkBayesExtLog.TabIndex = 47;
            this.chkBayesExtLog.Text = "Erweiterte Protokollierung";
            this.chkBayesExtLog.UseVisualStyleBackColor = true;
            // 
            // nudBayesMinWords
            // 
            this.nudBayesMinWords.Location = new System.Drawing.Point(339, 9);
            this.nudBayesMinWords.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudBayesMinWords.Name = "nudBayesMinWords";
            this.nudBayesMinWords.Size = new System.Drawing.Size(45, 21);
            this.nudBayesMinWords.TabIndex = 55;
            this.nudBayesMinWords.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // lblBayesMinWordCount
            // 
            this.lblBayesMinWordCount.AutoSize = true;
            this.lblBayesMinWordCount.Location = new System.Drawing.Point(6, 84);
            this.lblBayesMinWordCount.Name = "lblBayesMinWordCount";
            this.lblBayesMinWordCount.Size = new System.Drawing.Size(254, 13);
            this.lblBayesMinWordCount.TabIndex = 50;
            this.lblBayesMinWordCount.Text = "Mindestvorkommen eines Wortes in der Datenbank:";
            // 
            // nudBayesMinPriority
            // 
            this.nudBayesMinPriority.Location = new System.Drawing.Point(339, 57);
            this.nudBayesMinPriority.Maximum = new decimal(new int[] {
            75,
            0,
            0,
            0});
            this.nudBayesMinPriority.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudBayesMinPriority.Name = "nudBayesMinPriority";
            this.nudBayesMinPriority.Size = new System.Drawing.Size(45, 21);
            this.nudBayesMinPriority.TabIndex = 52;
            this.nudBayesMinPriority.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            // 
            // lblBayesMaxWords
            // 
            this.lblBayesMaxWords.AutoSize = true;
            this.lblBayesMaxWords.Location = new System.Drawing.Point(6, 36);
            this.lblBayesMaxWords.Name = "lblBayesMaxWords";
            this.lblBayesMaxWords.Size = new System.Drawing.Size(197, 13);
            this.lblBayesMaxWords.TabIndex = 49;
            this.lblBayesMaxWords.Text = "Maximale Zahl der signifikanten Wörter:";
            // 
            // lblBayesMinPriority
            // 
            this.lblBayesMinPriority.AutoSize = true;
            this.lblBayesMinPriority.Location = new System.Drawing.Point(6, 60);
            this.lblBayesMinPriority.Name = "lblBayesMinPriority";
            this.lblBayesMinPriority.Size = new System.Drawing.Size(167, 13);
            this.lblBayesMinPriority.TabIndex = 51;
            this.lblBayesMinPriority.Text = "Erforderliche Priorität für Wörter:";
            // 
            // nudBayesMaxWords
            // 
            this.nudBayesMaxWords.Location = new System.Drawing.Point(339, 33);
            this.nudBayesMaxWords.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nudBayesMaxWords.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudBayesMaxWords.Name = "nudBayesMaxWords";
            this.nudBayesMaxWords.Size = new System.Drawing.Size(45, 21);
            this.nudBayesMaxWords.TabIndex = 54;
            this.nudBayesMaxWords.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // tabBayesAutoLearn
            // 
            this.tabBayesAutoLearn.Controls.Add(this.lblTo2);
            this.tabBayesAutoLearn.Controls.Add(this.lblTo1);
            this.tabBayesAutoLearn.Controls.Add(this.nudBayesLearnHamTo);
            this.tabBayesAutoLearn.Controls.Add(this.nudBayesLearnSpamTo);
            this.tabBayesAutoLearn.Controls.Add(this.nudBayesLearnHamFrom);
            this.tabBayesAutoLearn.Controls.Add(this.nudBayesLearnSpamFrom);
            this.tabBayesAutoLearn.Controls.Add(this.chkBayesLearnHamFromTo);
            this.tabBayesAutoLearn.Controls.Add(this.chkBayesLearnSpamFromTo);
            this.tabBayesAutoLearn.Controls.Add(this.nudBayesLearnHamScore);
            this.tabBayesAutoLearn.Controls.Add(this.nudBayesLearnSpamScore);
            this.tabBayesAutoLearn.Controls.Add(this.chkBayesLearnHamScore);
            this.tabBayesAutoLearn.Controls.Add(this.chkBayesLearnSpamScore);
            this.tabBayesAutoLearn.Controls.Add(this.chkBayesLearnMaxScore);
            this.tabBayesAutoLearn.Controls.Add(this.chkBayesLearnHam);
            this.tabBayesAutoLearn.Controls.Add(this.chkBayesLearnSpam);
            this.tabBayesAutoLearn.Location = new System.Drawing.Point(4, 22);
            this.tabBayesAutoLearn.Name = "tabBayesAutoLearn";
            this.tabBayesAutoLearn.Padding = new System.Windows.Forms.Padding(3);
            this.tabBayesAutoLearn.Size = new System.Drawing.Size(469, 184);
            this.tabBayesAutoLearn.TabIndex = 1;
            this.tabBayesAutoLearn.Text = "Lernen";
            this.tabBayesAutoLearn.UseVisualStyleBackColor = true;
            // 
            // lblTo2
            // 
            this.lblTo2.AutoSize = true;
            this.lblTo2.Location = new System.Drawing.Point(339, 156);
            this.lblTo2.Name = "lblTo2";
            this.lblTo2.Size = new System.Drawing.Size(24, 13);
            this.lblTo2.TabIndex = 62;
            this.lblTo2.Text = "bis:";
            // 
            // lblTo1
            // 
            this.lblTo1.AutoSize = true;
            this.lblTo1.Location = new System.Drawing.Point(339, 132);
            this.lblTo1.Name = "lblTo1";
            this.lblTo1.Size = new System.Drawing.Size(24, 13);
            this.lblTo1.TabIndex = 61;
            this.lblTo1.Text = "bis:";
            // 
            // nudBayesLearnHamTo
            // 
            this.nudBayesLearnHamTo.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudBayesLearnHamTo.Location = new System.Drawing.Point(396, 153);
            this.nudBayesLearnHamTo.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudBayesLearnHamTo.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.nudBayesLearnHamTo.Name = "nudBayesLearnHamTo";
            this.nudBayesLearnHamTo.Size = new System.Drawing.Size(63, 21);
            this.nudBayesLearnHamTo.TabIndex = 60;
            this.nudBayesLearnHamTo.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            // 
            // nudBayesLearnSpamTo
            // 
            this.nudBayesLearnSpamTo.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudBayesLearnSpamTo.Location = new System.Drawing.Point(396, 129);
            this.nudBayesLearnSpamTo.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudBayesLearnSpamTo.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.nudBayesLearnSpamTo.Name = "nudBayesLearnSpamTo";
            this.nudBayesLearnSpamTo.Size = new System.Drawing.Size(63, 21);
            this.nudBayesLearnSpamTo.TabIndex = 59;
            this.nudBayesLearnSpamTo.Value = new decimal(new int[] {
            75,
            0,
            0,
            0});
            // 
            // nudBayesLearnHamFrom
            // 
            this.nudBayesLearnHamFrom.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudBayesLearnHamFrom.Location = new System.Drawing.Point(264, 153);
            this.nudBayesLearnHamFrom.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudBayesLearnHamFrom.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.nudBayesLearnHamFrom.Name = "nudBayesLearnHamFrom";
            this.nudBayesLearnHamFrom.Size = new System.Drawing.Size(63, 21);
            this.nudBayesLearnHamFrom.TabIndex = 58;
            this.nudBayesLearnHamFrom.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            // 
            // nudBayesLearnSpamFrom
            // 
            this.nudBayesLearnSpamFrom.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudBayesLearnSpamFrom.Location = new System.Drawing.Point(264, 129);
            this.nudBayesLearnSpamFrom.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudBayesLearnSpamFrom.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.nudBayesLearnSpamFrom.Name = "nudBayesLearnSpamFrom";
            this.nudBayesLearnSpamFrom.Size = new System.Drawing.Size(63, 21);
            this.nudBayesLearnSpamFrom.TabIndex = 57;
            this.nudBayesLearnSpamFrom.Value = new decimal(new int[] {
            75,
            0,
            0,
            0});
            // 
            // chkBayesLearnHamFromTo
            // 
            this.chkBayesLearnHamFromTo.AutoSize = true;
            this.chkBayesLearnHamFromTo.Location = new System.Drawing.Point(9, 153);
            this.chkBayesLearnHamFromTo.Name = "chkBayesLearnHamFromTo";
            this.chkBayesLearnHamFromTo.Size = new System.Drawing.Size(169, 17);
            this.chkBayesLearnHamFromTo.TabIndex = 56;
            this.chkBayesLearnHamFromTo.Text = "Als Ham, ab einem Score von:";
            this.chkBayesLearnHamFromTo.UseVisualStyleBackColor = true;
            this.chkBayesLearnHamFromTo.CheckedChanged += new System.EventHandler(this.chkBayesLearnHamFromTo_CheckedChanged);
            // 
            // chkBayesLearnSpamFromTo
            // 
            this.chkBayesLearnSpamFromTo.AutoSize = true;
            this.chkBayesLearnSpamFromTo.Location = new System.Drawing.Point(9, 129);
            this.chkBayesLearnSpamFromTo.Name = "chkBayesLearnSpamFromTo";
            this.chkBayesLearnSpamFromTo.Size = new System.Drawing.Size(174, 17);
            this.chkBayesLearnSpamFromTo.TabIndex = 55;
            this.chkBayesLearnSpamFromTo.Text = "Als Spam, ab einem Score von:";
            this.chkBayesLearnSpamFromTo.UseVisualStyleBackColor = true;
            this.chkBayesLearnSpamFromTo.CheckedChanged += new System.EventHandler(this.chkBayesLearnSpamFromTo_CheckedChanged);
            // 
            // nudBayesLearnHamScore
            // 
            this.nudBayesLearnHamScore.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudBayesLearnHamScore.Location = new System.Drawing.Point(264, 105);
            this.nudBayesLearnHamScore.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudBayesLearnHamScore.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.nudBayesLearnHamScore.Name = "nudBayesLearnHamScore";
            this.nudBayesLearnHamScore.Size = new System.Drawing.Size(63, 21);
            this.nudBayesLearnHamScore.TabIndex = 54;
            this.nudBayesLearnHamScore.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            // 
            // nudBayesLearnSpamScore
            // 
            this.nudBayesLearnSpamScore.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudBayesLearnSpamScore.Location = new System.Drawing.Point(264, 81);
            this.nudBayesLearnSpamScore.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudBayesLearnSpamScore.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.nudBayesLearnSpamScore.Name = "nudBayesLearnSpamScore";
            this.nudBayesLearnSpamScore.Size = new System.Drawing.Size(63, 21);
            this.nudBayesLearnSpamScore.TabIndex = 53;
            this.nudBayesLearnSpamScore.Value = new decimal(new int[] {
            75,
            0,
            0,
            0});
            // 
            // chkBayesLearnHamScore
            // 
            this.chkBayesLearnHamScore.AutoSize = true;
            this.chkBayesLearnHamScore.Location = new System.Drawing.Point(9, 105);
            this.chkBayesLearnHamScore.Name = "chkBayesLearnHamScore";
            this.chkBayesLearnHamScore.Size = new System.Drawing.Size(209, 17);
            this.chkBayesLearnHamScore.TabIndex = 52;
            this.chkBayesLearnHamScore.Text = "Als Ham, ab einem Gesamt-Score von:";
            this.chkBayesLearnHamScore.UseVisualStyleBackColor = true;
            this.chkBayesLearnHamScore.CheckedChanged += new System.EventHandler(this.chkBayesLearnHamScore_CheckedChanged);
            // 
            // chkBayesLearnSpamScore
            // 
            this.chkBayesLearnSpamScore.AutoSize = true;
            this.chkBayesLearnSpamScore.Location = new System.Drawing.Point(9, 81);
            this.chkBayesLearnSpamScore.Name = "chkBayesLearnSpamScore";
            this.chkBayesLearnSpamScore.Size = new System.Drawing.Size(214, 17);
            this.chkBayesLearnSpamScore.TabIndex = 51;
            this.chkBayesLearnSpamScore.Text = "Als Spam, ab einem Gesamt-Score von:";
            this.chkBayesLearnSpamScore.UseVisualStyleBackColor = true;
            this.chkBayesLearnSpamScore.CheckedChanged += new System.EventHandler(this.chkBayesLearnSpamScore_CheckedChanged);
            // 
            // chkBayesLearnMaxScore
            // 
            this.chkBayesLearnMaxScore.AutoSize = true;
            this.chkBayesLearnMaxScore.Location = new System.Drawing.Point(9, 57);
            this.chkBayesLearnMaxScore.Name = "chkBayesLearnMaxScore";
            this.chkBayesLearnMaxScore.Size = new System.Drawing.Size(223, 17);
            this.chkBayesLearnMaxScore.TabIndex = 50;
            this.chkBayesLearnMaxScore.Text = "Wenn der maximale Score erreicht wurde";
            this.chkBayesLearnMaxScore.UseVisualStyleBackColor = true;
            // 
            // chkBayesLearnHam
            // 
            this.chkBayesLearnHam.AutoSize = true;
            this.chkBayesLearnHam.Location = new System.Drawing.Point(9, 33);
            this.chkBayesLearnHam.Name = "chkBayesLearnHam";
            this.chkBayesLearnHam.Size = new System.Drawing.Size(289, 17);
            this.chkBayesLearnHam.TabIndex = 49;
            this.chkBayesLearnHam.Text = "Wenn die Nachricht eindeutig als \"Ham\" markiert wurde";
            this.chkBayesLearnHam.UseVisualStyleBackColor = true;
            // 
            // chkBayesLearnSpam
            // 
            this.chkBayesLearnSpam.AutoSize = true;
            this.chkBayesLearnSpam.Location = new System.Drawing.Point(9, 9);
            this.chkBayesLearnSpam.Name = "chkBayesLearnSpam";
            this.chkBayesLearnSpam.Size = new System.Drawing.Size(294, 17);
            this.chkBayesLearnSpam.TabIndex = 48;
            this.chkBayesLearnSpam.Text = "Wenn die Nachricht eindeutig als \"Spam\" markiert wurde";
            this.chkBayesLearnSpam.UseVisualStyleBackColor = true;
            // 
            // tabBayesUndo
            // 
            this.tabBayesUndo.Controls.Add(this.nudBayesUndoCount);
            this.tabBayesUndo.Controls.Add(this.lblBayesUndoCount);
            this.tabBayesUndo.Controls.Add(this.chkBayesUndoLearnedOnly);
            this.tabBayesUndo.Location = new System.Drawing.Point(4, 22);
            this.tabBayesUndo.Name = "tabBayesUndo";
            this.tabBayesUndo.Padding = new System.Windows.Forms.Padding(3);
            this.tabBayesUndo.Size = new System.Drawing.Size(469, 184);
            this.tabBayesUndo.TabIndex = 2;
            this.tabBayesUndo.Text = "Korrigieren";
            this.tabBayesUndo.UseVisualStyleBackColor = true;
            // 
            // nudBayesUndoCount
            // 
            this.nudBayesUndoCount.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudBayesUndoCount.Location = new System.Drawing.Point(279, 9);
            this.nudBayesUndoCount.Maximum = new decimal(new int[] {
            9990,
            0,
            0,
            0});
            this.nudBayesUndoCount.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudBayesUndoCount.Name = "nudBayesUndoCount";
            this.nudBayesUndoCount.Size = new System.Drawing.Size(57, 21);
            this.nudBayesUndoCount.TabIndex = 61;
            this.nudBayesUndoCount.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            // 
            // lblBayesUndoCount
            // 
            this.lblBayesUndoCount.AutoSize = true;
            this.lblBayesUndoCount.Location = new System.Drawing.Point(6, 12);
            this.lblBayesUndoCount.Name = "lblBayesUndoCount";
            this.lblBayesUndoCount.Size = new System.Drawing.Size(173, 13);
            this.lblBayesUndoCount.TabIndex = 60;
            this.lblBayesUndoCount.Text = "Maximal korrigierbare Nachrichten:";
            // 
            // chkBayesUndoLearnedOnly
            // 
            this.chkBayesUndoLearnedOnly.AutoSize = true;
            this.chkBayesUndoLearnedOnly.Location = new System.Drawing.Point(9, 36);
            this.chkBayesUndoLearnedOnly.Name = "chkBayesUndoLearnedOnly";
            this.chkBayesUndoLearnedOnly.Size = new System.Drawing.Size(274, 17);
            this.chkBayesUndoLearnedOnly.TabIndex = 56;
            this.chkBayesUndoLearnedOnly.Text = "Nur gelernte Nachrichten zur Korrigierung speichern";
            this.chkBayesUndoLearnedOnly.UseVisualStyleBackColor = true;
            // 
            // lblBayesTitle
            // 
            this.lblBayesTitle.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblBayesTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBayesTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblBayesTitle.Location = new System.Drawing.Point(0, 0);
            this.lblBayesTitle.Name = "lblBayesTitle";
            this.lblBayesTitle.Size = new System.Drawing.Size(477, 21);
            this.lblBayesTitle.TabIndex = 29;
            this.lblBayesTitle.Text = "Bayes-Filter";
            // 
            // lblBayesDesc
            // 
            this.lblBayesDesc.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblBayesDesc.Location = new System.Drawing.Point(3, 24);
            this.lblBayesDesc.Name = "lblBayesDesc";
            this.lblBayesDesc.Size = new System.Drawing.Size(471, 30);
            this.lblBayesDesc.TabIndex = 28;
            this.lblBayesDesc.Text = "Der Bayes-Filter ist ein selbst lernender Filter. Hier können Sie diverse Einstel" +
                "lungen zum Lernvorgang und zur Nachrichtenfilterung treffen.";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Filter";
            this.columnHeader2.Width = 330;
            // 
            // dlgOpen
            // 
            this.dlgOpen.DefaultExt = "txt";
            this.dlgOpen.ShowReadOnly = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(6, 420);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(108, 24);
            this.btnHelp.TabIndex = 20;
            this.btnHelp.Text = "Hilfe";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // formSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(727, 451);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.tcOpt);
            this.Controls.Add(this.tvOpt);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pnlOpt);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Einstellungen";
            this.Load += new System.EventHandler(this.formSettings_Load);
            this.Shown += new System.EventHandler(this.formSettings_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.formSettings_KeyDown);
            this.tcOpt.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.pnlGeneral.ResumeLayout(false);
            this.grpAllow.ResumeLayout(false);
            this.grpAllow.PerformLayout();
            this.grpServer.ResumeLayout(false);
            this.grpServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudServerPort)).EndInit();
            this.grpClient.ResumeLayout(false);
            this.grpClient.PerformLayout();
            this.grpMain.ResumeLayout(false);
            this.grpMain.PerformLayout();
            this.tabCheck.ResumeLayout(false);
            this.pnlCheck.ResumeLayout(false);
            this.grpAddSubj.ResumeLayout(false);
            this.grpAddSubj.PerformLayout();
            this.grpProcessing.ResumeLayout(false);
            this.grpProcessing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinScore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxScore)).EndInit();
            this.grpHeader.ResumeLayout(false);
            this.grpHeader.PerformLayout();
            this.grpScore.ResumeLayout(false);
            this.grpScore.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudScoreHam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScoreSpam)).EndInit();
            this.tabWhite.ResumeLayout(false);
            this.pnlWhite.ResumeLayout(false);
            this.pnlWhite.PerformLayout();
            this.pnlWhiteLists.ResumeLayout(false);
            this.pnlWhiteLists.PerformLayout();
            this.pmnuWhiteLists.ResumeLayout(false);
            this.tbWhiteLists.ResumeLayout(false);
            this.tbWhiteLists.PerformLayout();
            this.tabBlack.ResumeLayout(false);
            this.pnlBlack.ResumeLayout(false);
            this.pnlBlack.PerformLayout();
            this.pnlBlackLists.ResumeLayout(false);
            this.pnlBlackLists.PerformLayout();
            this.pmnuBlackLists.ResumeLayout(false);
            this.tbBlackLists.ResumeLayout(false);
            this.tbBlackLists.PerformLayout();
            this.tabDnsbl.ResumeLayout(false);
            this.pnlDnsbl.ResumeLayout(false);
            this.pnlDnsbl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDnsblMinScore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDnsblMaxScore)).EndInit();
            this.pnlDnsblList.ResumeLayout(false);
            this.pnlDnsblList.PerformLayout();
            this.pmnuDnsbl.ResumeLayout(false);
            this.tbDnsbl.ResumeLayout(false);
            this.tbDnsbl.PerformLayout();
            this.tabUrlbl.ResumeLayout(false);
            this.pnlUrlbl.ResumeLayout(false);
            this.pnlUrlbl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudUrlblMinScore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudUrlblMaxScore)).EndInit();
            this.pnlUrlblList.ResumeLayout(false);
            this.pnlUrlblList.PerformLayout();
            this.pmnuUrlbl.ResumeLayout(false);
            this.tbUrlbl.ResumeLayout(false);
            this.tbUrlbl.PerformLayout();
            this.tabFilter.ResumeLayout(false);
            this.pnlFilter.ResumeLayout(false);
            this.pnlFilter.PerformLayout();
            this.tabRules.ResumeLayout(false);
            this.pnlRules.ResumeLayout(false);
            this.pnlRulesContent.ResumeLayout(false);
            this.pnlRulesContent.PerformLayout();
            this.pmnuRules.ResumeLayout(false);
            this.tbRules.ResumeLayout(false);
            this.tbRules.PerformLayout();
            this.tabLogging.ResumeLayout(false);
            this.pnlLogging.ResumeLayout(false);
            this.pnlLogging.PerformLayout();
            this.tcLogging.ResumeLayout(false);
            this.tabLogServer.ResumeLayout(false);
            this.tabLogServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogSvrCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogSvrSize)).EndInit();
            this.tabLogClient.ResumeLayout(false);
            this.tabLogClient.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogPopCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogPopSize)).EndInit();
            this.tabLogMessage.ResumeLayout(false);
            this.tabLogMessage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogMsgCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogMsgSize)).EndInit();
            this.tabMailing.ResumeLayout(false);
            this.pnlMailing.ResumeLayout(false);
            this.pnlMailing.PerformLayout();
            this.pnlMailingLists.ResumeLayout(false);
            this.pnlMailingLists.PerformLayout();
            this.pmnuMailingLists.ResumeLayout(false);
            this.tbMailingLists.ResumeLayout(false);
            this.tbMailingLists.PerformLayout();
            this.tabPlugins.ResumeLayout(false);
            this.pnlPlugins.ResumeLayout(false);
            this.pnlPlugins.PerformLayout();
            this.pnlPluginsList.ResumeLayout(false);
            this.pnlPluginsList.PerformLayout();
            this.pmnuPlugins.ResumeLayout(false);
            this.tbPlugins.ResumeLayout(false);
            this.tbPlugins.PerformLayout();
            this.tabBayes.ResumeLayout(false);
            this.pnlBayes.ResumeLayout(false);
            this.grpBayesDB.ResumeLayout(false);
            this.grpBayesDB.PerformLayout();
            this.tcBayes.ResumeLayout(false);
            this.tabBayesFiltering.ResumeLayout(false);
            this.tabBayesFiltering.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesMinWordCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesMinWords)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesMinPriority)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesMaxWords)).EndInit();
            this.tabBayesAutoLearn.ResumeLayout(false);
            this.tabBayesAutoLearn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesLearnHamTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesLearnSpamTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesLearnHamFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesLearnSpamFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesLearnHamScore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesLearnSpamScore)).EndInit();
            this.tabBayesUndo.ResumeLayout(false);
            this.tabBayesUndo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBayesUndoCount)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
