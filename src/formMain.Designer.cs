using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Phalanx
{
    public partial class formMain : System.Windows.Forms.Form
    {
        #region " Von Windows Form Designer generierter Code "

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formMain));
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileFilteringDisabled = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuViewServerLog = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewClientLog = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewMessageLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuViewBayesTrain = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExtras = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExtrasReload = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLanguageItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExtrasSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelpWebsite = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpEMail = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.sbMain = new System.Windows.Forms.StatusStrip();
            this.slStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.slSpace = new System.Windows.Forms.ToolStripStatusLabel();
            this.notifyMain = new System.Windows.Forms.NotifyIcon(this.components);
            this.pmnuNotify = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pmnuNotifyShow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.pmnuNotifySettings = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuNotifyQuickEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuNotifyQuickEditBlack = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuNotifyQuickEditWhite = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuNotifyQuickEditMailing = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuNotifyFilteringDisabled = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.pmnuNotifyReload = new System.Windows.Forms.ToolStripMenuItem();
            this.pmnuNotifyBayesTrain = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.pmnuNotifyExit = new System.Windows.Forms.ToolStripMenuItem();
            this.ilNotify = new System.Windows.Forms.ImageList(this.components);
            this.ilState = new System.Windows.Forms.ImageList(this.components);
            this.grpStatusInfo = new System.Windows.Forms.GroupBox();
            this.lblStatusConCount = new System.Windows.Forms.Label();
            this.lblStatusConCountTitle = new System.Windows.Forms.Label();
            this.lblStatusBayesUndoCountTitle = new System.Windows.Forms.Label();
            this.grpBayes = new System.Windows.Forms.GroupBox();
            this.lblStatusBayesHam = new System.Windows.Forms.Label();
            this.lblStatusBayesSpam = new System.Windows.Forms.Label();
            this.lblStatusBayesHamTitle = new System.Windows.Forms.Label();
            this.lblStatusBayesSpamTitle = new System.Windows.Forms.Label();
            this.lblStatusBayesUndoCount = new System.Windows.Forms.Label();
            this.mnuMain.SuspendLayout();
            this.sbMain.SuspendLayout();
            this.pmnuNotify.SuspendLayout();
            this.grpStatusInfo.SuspendLayout();
            this.grpBayes.SuspendLayout();
            this.SuspendLayout();
            //
            //mnuMain
            //
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuFile,
			this.mnuView,
			this.mnuExtras,
			this.mnuHelp});
            this.mnuMain.Location = new System.Drawing.Point(0, 0);
            this.mnuMain.Name = "mnuMain";
            this.mnuMain.Size = new System.Drawing.Size(382, 24);
            this.mnuMain.TabIndex = 4;
            //
            //mnuFile
            //
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileFilteringDisabled,
			this.toolStripSeparator3,
            this.mnuFileExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(44, 20);
            this.mnuFile.Text = "&Datei";
            //
            //mnuFileFilteringDisabled
            //
            this.mnuFileFilteringDisabled.Name = "mnuFileFilteringDisabled";
            this.mnuFileFilteringDisabled.Size = new System.Drawing.Size(189, 22);
            this.mnuFileFilteringDisabled.Text = "&Filterung deaktivieren";
            this.mnuFileFilteringDisabled.Click += new System.EventHandler(this.mnuFileFilteringDisabled_Click);
            //
            //toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(186, 6);
            //
            //mnuFileExit
            //
            this.mnuFileExit.Image = global::Phalanx.Properties.Resources.Exit;
            this.mnuFileExit.Name = "mnuFileExit";
            this.mnuFileExit.ShortcutKeys = System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt;
            this.mnuFileExit.Size = new System.Drawing.Size(189, 22);
            this.mnuFileExit.Text = "B&eenden";
            this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
            //
            //mnuView
            //
            this.mnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuViewStatistics,
			this.toolStripMenuItem3,
			this.mnuViewServerLog,
			this.mnuViewClientLog,
			this.mnuViewMessageLog,
			this.toolStripMenuItem6,
			this.mnuViewBayesTrain});
            this.mnuView.Name = "mnuView";
            this.mnuView.Size = new System.Drawing.Size(54, 20);
            this.mnuView.Text = "&Ansicht";
            //
            //mnuViewStatistics
            //
            this.mnuViewStatistics.Image = global::Phalanx.Properties.Resources.Statistics;
            this.mnuViewStatistics.Name = "mnuViewStatistics";
            this.mnuViewStatistics.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
            this.mnuViewStatistics.Size = new System.Drawing.Size(282, 22);
            this.mnuViewStatistics.Text = "Filter-&Statistik...";
            this.mnuViewStatistics.Click += new System.EventHandler(this.mnuViewStatistics_Click);
            //
            //toolStripMenuItem3
            //
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(279, 6);
            //
            //mnuViewServerLog
            //
            this.mnuViewServerLog.Image = global::Phalanx.Properties.Resources.LogServer;
            this.mnuViewServerLog.Name = "mnuViewServerLog";
            this.mnuViewServerLog.ShortcutKeys = System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control;
            this.mnuViewServerLog.Size = new System.Drawing.Size(282, 22);
            this.mnuViewServerLog.Text = "Server-&Protokoll...";
            this.mnuViewServerLog.Click += new System.EventHandler(this.mnuViewServerLog_Click);
            //
            //mnuViewClientLog
            //
            this.mnuViewClientLog.Image = global::Phalanx.Properties.Resources.LogClient;
            this.mnuViewClientLog.Name = "mnuViewClientLog";
            this.mnuViewClientLog.ShortcutKeys = System.Windows.Forms.Keys.L | (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt);
            this.mnuViewClientLog.Size = new System.Drawing.Size(282, 22);
            this.mnuViewClientLog.Text = "&Client-Protokoll...";
            this.mnuViewClientLog.Click += new System.EventHandler(this.mnuViewClientLog_Click);
            //
            //mnuViewMessageLog
            //
            this.mnuViewMessageLog.Image = global::Phalanx.Properties.Resources.LogMessage;
            this.mnuViewMessageLog.Name = "mnuViewMessageLog";
            this.mnuViewMessageLog.ShortcutKeys = System.Windows.Forms.Keys.L | (System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control);
            this.mnuViewMessageLog.Size = new System.Drawing.Size(282, 22);
            this.mnuViewMessageLog.Text = "&Filter-Protokoll...";
            this.mnuViewMessageLog.Click += new System.EventHandler(this.mnuViewMessageLog_Click);
            //
            //toolStripMenuItem6
            //
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(279, 6);
            //
            //mnuViewBayesTrain
            //
            this.mnuViewBayesTrain.Image = global::Phalanx.Properties.Resources.Bayes;
            this.mnuViewBayesTrain.Name = "mnuViewBayesTrain";
            this.mnuViewBayesTrain.ShortcutKeys = System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control;
            this.mnuViewBayesTrain.Size = new System.Drawing.Size(282, 22);
            this.mnuViewBayesTrain.Text = "&Bayes-Filter korrigieren...";
            this.mnuViewBayesTrain.Click += new System.EventHandler(this.mnuViewBayesTrain_Click);
            //
            //mnuExtras
            //
            this.mnuExtras.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuExtrasReload,
			this.toolStripSeparator4,
			this.mnuLanguage,
			this.toolStripMenuItem2,
			this.mnuExtrasSettings});
            this.mnuExtras.Name = "mnuExtras";
            this.mnuExtras.Size = new System.Drawing.Size(50, 20);
            this.mnuExtras.Text = "&Extras";
            //
            //mnuExtrasReload
            //
            this.mnuExtrasReload.Image = global::Phalanx.Properties.Resources.Refresh;
            this.mnuExtrasReload.Name = "mnuExtrasReload";
            this.mnuExtrasReload.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuExtrasReload.Size = new System.Drawing.Size(201, 22);
            this.mnuExtrasReload.Text = "Alle Filter &neu laden";
            this.mnuExtrasReload.Click += new System.EventHandler(this.mnuExtrasReload_Click);
            //
            //toolStripSeparator4
            //
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(198, 6);
            //
            //mnuLanguage
            //
            this.mnuLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuLanguageItem});
            this.mnuLanguage.Image = global::Phalanx.Properties.Resources.Languages;
            this.mnuLanguage.Name = "mnuLanguage";
            this.mnuLanguage.Size = new System.Drawing.Size(201, 22);
            this.mnuLanguage.Text = "Sprache / Language";
            //
            //mnuLanguageItem
            //
            this.mnuLanguageItem.Name = "mnuLanguageItem";
            this.mnuLanguageItem.Size = new System.Drawing.Size(117, 22);
            this.mnuLanguageItem.Text = "EMPTY";
            this.mnuLanguageItem.Click += new System.EventHandler(this.mnuLanguageItem_Click);
            //
            //toolStripMenuItem2
            //
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(198, 6);
            //
            //mnuExtrasSettings
            //
            this.mnuExtrasSettings.Image = global::Phalanx.Properties.Resources.Settings;
            this.mnuExtrasSettings.Name = "mnuExtrasSettings";
            this.mnuExtrasSettings.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
            this.mnuExtrasSettings.Size = new System.Drawing.Size(201, 22);
            this.mnuExtrasSettings.Text = "&Einstellungen...";
            this.mnuExtrasSettings.Click += new System.EventHandler(this.mnuExtrasSettings_Click);
            //
            //mnuHelp
            //
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuHelpHelp,
			this.toolStripMenuItem5,
			this.mnuHelpWebsite,
			this.mnuHelpEMail,
			this.toolStripMenuItem4,
		    this.mnuHelpAbout});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(40, 20);
            this.mnuHelp.Text = "&Hilfe";
            //
            //mnuHelpHelp
            //
            this.mnuHelpHelp.Image = global::Phalanx.Properties.Resources.Help;
            this.mnuHelpHelp.Name = "mnuHelpHelp";
            this.mnuHelpHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.mnuHelpHelp.Size = new System.Drawing.Size(206, 22);
            this.mnuHelpHelp.Text = "&Hilfe...";
            this.mnuHelpHelp.Click += new System.EventHandler(this.mnuHelpHelp_Click);
            //
            //toolStripMenuItem5
            //
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(203, 6);
            //
            //mnuHelpWebsite
            //
            this.mnuHelpWebsite.Image = global::Phalanx.Properties.Resources.Home;
            this.mnuHelpWebsite.Name = "mnuHelpWebsite";
            this.mnuHelpWebsite.Size = new System.Drawing.Size(206, 22);
            this.mnuHelpWebsite.Text = "&Produktseite besuchen...";
            this.mnuHelpWebsite.Click += new System.EventHandler(this.mnuHelpWebsite_Click);
            //
            //mnuHelpEMail
            //
            this.mnuHelpEMail.Image = global::Phalanx.Properties.Resources.EMail;
            this.mnuHelpEMail.Name = "mnuHelpEMail";
            this.mnuHelpEMail.Size = new System.Drawing.Size(206, 22);
            this.mnuHelpEMail.Text = "E-&Mail an den Autor...";
            this.mnuHelpEMail.Click += new System.EventHandler(this.mnuHelpEMail_Click);
            //
            //toolStripMenuItem4
            //
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(203, 6);
            //
            //mnuHelpAbout
            //
            this.mnuHelpAbout.Image = global::Phalanx.Properties.Resources.About;
            this.mnuHelpAbout.Name = "mnuHelpAbout";
            this.mnuHelpAbout.Size = new System.Drawing.Size(206, 22);
            this.mnuHelpAbout.Text = "&Info";
            this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
            //
            //sbMain
            //
            this.sbMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.slStatus,
			this.slSpace});
            this.sbMain.Location = new System.Drawing.Point(0, 163);
            this.sbMain.Name = "sbMain";
            this.sbMain.Size = new System.Drawing.Size(382, 22);
            this.sbMain.SizingGrip = false;
            this.sbMain.TabIndex = 3;
            //
            //slStatus
            //
            this.slStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.slStatus.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.slStatus.Name = "slStatus";
            this.slStatus.Size = new System.Drawing.Size(39, 17);
            this.slStatus.Text = "Bereit.";
            //
            //slSpace
            //
            this.slSpace.Name = "slSpace";
            this.slSpace.Size = new System.Drawing.Size(328, 17);
            this.slSpace.Spring = true;
            this.slSpace.Text = " ";
            //
            //notifyMain
            //
            this.notifyMain.ContextMenuStrip = this.pmnuNotify;
            this.notifyMain.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyMain.Icon")));
            this.notifyMain.Text = "Phalanx";
            this.notifyMain.Visible = true;
            this.notifyMain.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyMain_MouseClick);
            //
            //pmnuNotify
            //
            this.pmnuNotify.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.pmnuNotifyShow,
			this.toolStripSeparator1,
			this.pmnuNotifySettings,
			this.pmnuNotifyQuickEdit,
			this.pmnuNotifyFilteringDisabled,
			this.toolStripSeparator2,
			this.pmnuNotifyReload,
			this.pmnuNotifyBayesTrain,
			this.toolStripMenuItem1,
		    this.pmnuNotifyExit});
            this.pmnuNotify.Name = "pmnuNotify";
            this.pmnuNotify.Size = new System.Drawing.Size(209, 176);
            this.pmnuNotify.Opening += new System.ComponentModel.CancelEventHandler(this.pmnuNotify_Opening);
            //
            //pmnuNotifyShow
            //
            this.pmnuNotifyShow.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.pmnuNotifyShow.Name = "pmnuNotifyShow";
            this.pmnuNotifyShow.Size = new System.Drawing.Size(208, 22);
            this.pmnuNotifyShow.Text = "&Anzeigen";
            this.pmnuNotifyShow.Click += new System.EventHandler(this.pmnuNotifyShow_Click);
            //
            //toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(205, 6);
            //
            //pmnuNotifySettings
            //
            this.pmnuNotifySettings.Image = global::Phalanx.Properties.Resources.Settings;
            this.pmnuNotifySettings.Name = "pmnuNotifySettings";
            this.pmnuNotifySettings.Size = new System.Drawing.Size(208, 22);
            this.pmnuNotifySettings.Text = "Einstellungen...";
            this.pmnuNotifySettings.Click += new System.EventHandler(this.mnuExtrasSettings_Click);
            //
            //pmnuNotifyQuickEdit
            //
            this.pmnuNotifyQuickEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
		    this.pmnuNotifyQuickEditBlack,
		    this.pmnuNotifyQuickEditWhite,
		    this.pmnuNotifyQuickEditMailing});
            this.pmnuNotifyQuickEdit.Name = "pmnuNotifyQuickEdit";
            this.pmnuNotifyQuickEdit.Size = new System.Drawing.Size(208, 22);
            this.pmnuNotifyQuickEdit.Text = "Adressen bearbeiten";
            //
            //pmnuNotifyQuickEditBlack
            //
            this.pmnuNotifyQuickEditBlack.Image = global::Phalanx.Properties.Resources.OptAddrBlack;
            this.pmnuNotifyQuickEditBlack.Name = "pmnuNotifyQuickEditBlack";
            this.pmnuNotifyQuickEditBlack.Size = new System.Drawing.Size(180, 22);
            this.pmnuNotifyQuickEditBlack.Text = "Blockierte Absender";
            this.pmnuNotifyQuickEditBlack.Click += new System.EventHandler(this.pmnuNotifyQuickEditBlack_Click);
            //
            //pmnuNotifyQuickEditWhite
            //
            this.pmnuNotifyQuickEditWhite.Image = global::Phalanx.Properties.Resources.OptAddrWhite;
            this.pmnuNotifyQuickEditWhite.Name = "pmnuNotifyQuickEditWhite";
            this.pmnuNotifyQuickEditWhite.Size = new System.Drawing.Size(180, 22);
            this.pmnuNotifyQuickEditWhite.Text = "Bekannte Absender";
            this.pmnuNotifyQuickEditWhite.Click += new System.EventHandler(this.pmnuNotifyQuickEditWhite_Click);
            //
            //pmnuNotifyQuickEditMailing
            //
            this.pmnuNotifyQuickEditMailing.Image = global::Phalanx.Properties.Resources.OptAddrWhite;
            this.pmnuNotifyQuickEditMailing.Name = "pmnuNotifyQuickEditMailing";
            this.pmnuNotifyQuickEditMailing.Size = new System.Drawing.Size(180, 22);
            this.pmnuNotifyQuickEditMailing.Text = "Mailing-Listen";
            this.pmnuNotifyQuickEditMailing.Click += new System.EventHandler(this.pmnuNotifyQuickEditMailing_Click);
            //
            //pmnuNotifyFilteringDisabled
            //
            this.pmnuNotifyFilteringDisabled.Name = "pmnuNotifyFilteringDisabled";
            this.pmnuNotifyFilteringDisabled.Size = new System.Drawing.Size(208, 22);
            this.pmnuNotifyFilteringDisabled.Text = "Filterung deaktivieren";
            this.pmnuNotifyFilteringDisabled.Click += new System.EventHandler(this.mnuFileFilteringDisabled_Click);
            //
            //toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(205, 6);
            //
            //pmnuNotifyReload
            //
            this.pmnuNotifyReload.Image = global::Phalanx.Properties.Resources.Refresh;
            this.pmnuNotifyReload.Name = "pmnuNotifyReload";
            this.pmnuNotifyReload.Size = new System.Drawing.Size(208, 22);
            this.pmnuNotifyReload.Text = "Alle Filter neu laden";
            this.pmnuNotifyReload.Click += new System.EventHandler(this.mnuExtrasReload_Click);
            //
            //pmnuNotifyBayesTrain
            //
            this.pmnuNotifyBayesTrain.Image = global::Phalanx.Properties.Resources.Bayes;
            this.pmnuNotifyBayesTrain.Name = "pmnuNotifyBayesTrain";
            this.pmnuNotifyBayesTrain.Size = new System.Drawing.Size(208, 22);
            this.pmnuNotifyBayesTrain.Text = "Bayes-Filter korrigieren...";
            this.pmnuNotifyBayesTrain.Click += new System.EventHandler(this.mnuViewBayesTrain_Click);
            //
            //toolStripMenuItem1
            //
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(205, 6);
            //
            //pmnuNotifyExit
            //
            this.pmnuNotifyExit.Image = global::Phalanx.Properties.Resources.Exit;
            this.pmnuNotifyExit.Name = "pmnuNotifyExit";
            this.pmnuNotifyExit.Size = new System.Drawing.Size(208, 22);
            this.pmnuNotifyExit.Text = "B&eenden";
            this.pmnuNotifyExit.Click += new System.EventHandler(this.mnuFileExit_Click);
            //
            //ilNotify
            //
            this.ilNotify.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilNotify.ImageStream")));
            this.ilNotify.TransparentColor = System.Drawing.Color.Transparent;
            this.ilNotify.Images.SetKeyName(0, "");
            this.ilNotify.Images.SetKeyName(1, "");
            this.ilNotify.Images.SetKeyName(2, "");
            this.ilNotify.Images.SetKeyName(3, "");
            //
            //ilState
            //
            this.ilState.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilState.ImageStream")));
            this.ilState.TransparentColor = System.Drawing.Color.Transparent;
            this.ilState.Images.SetKeyName(0, "StateInfo.gif");
            this.ilState.Images.SetKeyName(1, "StateWarn.gif");
            this.ilState.Images.SetKeyName(2, "StateError.gif");
            this.ilState.Images.SetKeyName(3, "StateStop.gif");
            this.ilState.Images.SetKeyName(4, "StateOk.gif");
            //
            //grpStatusInfo
            //
            this.grpStatusInfo.Controls.Add(this.lblStatusConCount);
            this.grpStatusInfo.Controls.Add(this.lblStatusConCountTitle);
            this.grpStatusInfo.Location = new System.Drawing.Point(9, 30);
            this.grpStatusInfo.Name = "grpStatusInfo";
            this.grpStatusInfo.Size = new System.Drawing.Size(363, 42);
            this.grpStatusInfo.TabIndex = 6;
            this.grpStatusInfo.TabStop = false;
            this.grpStatusInfo.Text = "Status";
            //
            //lblStatusConCount
            //
            this.lblStatusConCount.AutoSize = true;
            this.lblStatusConCount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusConCount.Location = new System.Drawing.Point(261, 18);
            this.lblStatusConCount.Name = "lblStatusConCount";
            this.lblStatusConCount.Size = new System.Drawing.Size(14, 13);
            this.lblStatusConCount.TabIndex = 8;
            this.lblStatusConCount.Text = "0";
            //
            //lblStatusConCountTitle
            //
            this.lblStatusConCountTitle.AutoSize = true;
            this.lblStatusConCountTitle.Location = new System.Drawing.Point(6, 18);
            this.lblStatusConCountTitle.Name = "lblStatusConCountTitle";
            this.lblStatusConCountTitle.Size = new System.Drawing.Size(209, 13);
            this.lblStatusConCountTitle.TabIndex = 7;
            this.lblStatusConCountTitle.Text = "Aktive Verbindungen zum Phalanx-Server:";
            //
            //grpBayes
            //
            this.grpBayes.Controls.Add(this.lblStatusBayesHam);
            this.grpBayes.Controls.Add(this.lblStatusBayesSpam);
            this.grpBayes.Controls.Add(this.lblStatusBayesHamTitle);
            this.grpBayes.Controls.Add(this.lblStatusBayesSpamTitle);
            this.grpBayes.Controls.Add(this.lblStatusBayesUndoCount);
            this.grpBayes.Controls.Add(this.lblStatusBayesUndoCountTitle);
            this.grpBayes.Location = new System.Drawing.Point(9, 78);
            this.grpBayes.Name = "grpBayes";
            this.grpBayes.Size = new System.Drawing.Size(363, 75);
            this.grpBayes.TabIndex = 7;
            this.grpBayes.TabStop = false;
            this.grpBayes.Text = "Bayes-Filter";
            //
            //lblStatusBayesHam
            //
            this.lblStatusBayesHam.AutoSize = true;
            this.lblStatusBayesHam.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusBayesHam.Location = new System.Drawing.Point(261, 54);
            this.lblStatusBayesHam.Name = "lblStatusBayesHam";
            this.lblStatusBayesHam.Size = new System.Drawing.Size(13, 13);
            this.lblStatusBayesHam.TabIndex = 10;
            this.lblStatusBayesHam.Text = "0";
            //
            //lblStatusBayesSpam
            //
            this.lblStatusBayesSpam.AutoSize = true;
            this.lblStatusBayesSpam.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusBayesSpam.Location = new System.Drawing.Point(261, 39);
            this.lblStatusBayesSpam.Name = "lblStatusBayesSpam";
            this.lblStatusBayesSpam.Size = new System.Drawing.Size(13, 13);
            this.lblStatusBayesSpam.TabIndex = 9;
            this.lblStatusBayesSpam.Text = "0";
            //
            //lblStatusBayesHamTitle
            //
            this.lblStatusBayesHamTitle.AutoSize = true;
            this.lblStatusBayesHamTitle.Location = new System.Drawing.Point(6, 54);
            this.lblStatusBayesHamTitle.Name = "lblStatusBayesHamTitle";
            this.lblStatusBayesHamTitle.Size = new System.Drawing.Size(178, 13);
            this.lblStatusBayesHamTitle.TabIndex = 8;
            this.lblStatusBayesHamTitle.Text = "Ham-Nachrichten in der Datenbank:";
            //
            //lblStatusBayesSpamTitle
            //
            this.lblStatusBayesSpamTitle.AutoSize = true;
            this.lblStatusBayesSpamTitle.Location = new System.Drawing.Point(6, 39);
            this.lblStatusBayesSpamTitle.Name = "lblStatusBayesSpamTitle";
            this.lblStatusBayesSpamTitle.Size = new System.Drawing.Size(183, 13);
            this.lblStatusBayesSpamTitle.TabIndex = 7;
            this.lblStatusBayesSpamTitle.Text = "Spam-Nachrichten in der Datenbank:";
            //
            //lblStatusBayesUndoCount
            //
            this.lblStatusBayesUndoCount.AutoSize = true;
            this.lblStatusBayesUndoCount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusBayesUndoCount.Location = new System.Drawing.Point(261, 18);
            this.lblStatusBayesUndoCount.Name = "lblStatusBayesUndoCount";
            this.lblStatusBayesUndoCount.Size = new System.Drawing.Size(14, 13);
            this.lblStatusBayesUndoCount.TabIndex = 5;
            this.lblStatusBayesUndoCount.Text = "0";
            //
            //lblStatusBayesUndoCountTitle
            //
            this.lblStatusBayesUndoCountTitle.AutoSize = true;
            this.lblStatusBayesUndoCountTitle.Location = new System.Drawing.Point(6, 18);
            this.lblStatusBayesUndoCountTitle.Name = "lblStatusBayesUndoCountTitle";
            this.lblStatusBayesUndoCountTitle.Size = new System.Drawing.Size(192, 13);
            this.lblStatusBayesUndoCountTitle.TabIndex = 6;
            this.lblStatusBayesUndoCountTitle.Text = "Anzahl der korrigierbaren Nachrichten:";
            //
            //formMain
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96.0f, 96.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(382, 185);
            this.Controls.Add(this.grpBayes);
            this.Controls.Add(this.sbMain);
            this.Controls.Add(this.mnuMain);
            this.Controls.Add(this.grpStatusInfo);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "formMain";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Phalanx";
            this.Load += new System.EventHandler(this.formMain_Load);
            this.SizeChanged += new System.EventHandler(this.formMain_SizeChanged);
            this.Shown += new System.EventHandler(this.formMain_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.formMain_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.formMain_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.formMain_KeyDown);
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.sbMain.ResumeLayout(false);
            this.sbMain.PerformLayout();
            this.pmnuNotify.ResumeLayout(false);
            this.grpStatusInfo.ResumeLayout(false);
            this.grpStatusInfo.PerformLayout();
            this.grpBayes.ResumeLayout(false);
            this.grpBayes.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
