/*
 * Main window of the program, which lives mostly in the notification area: Load starts the filter
 * server through HlpMain and hooks SetStatus to status events from HlpMain and the thread-pool
 * server. SetStatus is the single path for status updates from any thread; it marshals to the UI
 * thread and then updates the labels and picks the tray icon. Menu handlers either open viewer
 * windows or open modal editors, and after a change they set HlpMain's pending-refresh flags and
 * call CheckIdleStatus. Minimizing hides the window into the tray, and ShowMainForm brings it
 * back.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Web;

namespace Phalanx {
  public partial class formMain : System.Windows.Forms.Form {
    #region " Automagically generated "
    /// <summary>
    /// Signature SetStatus uses to re-invoke itself on the UI thread when it is called from a
    /// worker thread.
    /// </summary>
    public delegate void SetStatusCallback(byte btLabelId, string sText, int iIcon);
    public delegate void SetLogLineCallback(int iIcon, string sLine);
    private System.Windows.Forms.MenuStrip mnuMain;
    private System.Windows.Forms.StatusStrip sbMain;
    private System.Windows.Forms.NotifyIcon notifyMain;
    private System.Windows.Forms.ImageList ilNotify;
    private System.Windows.Forms.ToolStripMenuItem mnuFile;
    private System.Windows.Forms.ToolStripMenuItem mnuFileExit;
    private System.Windows.Forms.ToolStripMenuItem mnuHelp;
    private System.Windows.Forms.ToolStripMenuItem mnuHelpAbout;
    private System.Windows.Forms.ContextMenuStrip pmnuNotify;
    private System.Windows.Forms.ToolStripMenuItem pmnuNotifyExit;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem pmnuNotifyShow;
    private System.Windows.Forms.ToolStripMenuItem mnuExtras;
    private System.Windows.Forms.ToolStripMenuItem mnuExtrasSettings;
    private System.Windows.Forms.ToolStripMenuItem mnuExtrasReload;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
    private System.Windows.Forms.ToolStripStatusLabel slStatus;
    private System.Windows.Forms.ToolStripStatusLabel slSpace;
    private System.Windows.Forms.ImageList ilState;
    private System.Windows.Forms.ToolStripMenuItem mnuView;
    private System.Windows.Forms.ToolStripMenuItem mnuViewServerLog;
    private System.Windows.Forms.ToolStripMenuItem mnuViewClientLog;
    private System.Windows.Forms.ToolStripMenuItem mnuViewMessageLog;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem pmnuNotifySettings;
    private System.Windows.Forms.ToolStripMenuItem mnuViewStatistics;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
    private System.Windows.Forms.ToolStripMenuItem mnuHelpHelp;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
    private System.Windows.Forms.ToolStripMenuItem mnuHelpWebsite;
    private System.Windows.Forms.ToolStripMenuItem mnuHelpEMail;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
    private System.Windows.Forms.ToolStripMenuItem mnuViewBayesTrain;
    private System.Windows.Forms.ToolStripMenuItem pmnuNotifyBayesTrain;
    private System.Windows.Forms.Label lblStatusBayesUndoCount;
    private System.Windows.Forms.GroupBox grpStatusInfo;
    private System.Windows.Forms.Label lblStatusConCountTitle;
    private System.Windows.Forms.Label lblStatusBayesUndoCountTitle;
    private System.Windows.Forms.Label lblStatusConCount;
    private System.Windows.Forms.GroupBox grpBayes;
    private System.Windows.Forms.Label lblStatusBayesHam;
    private System.Windows.Forms.Label lblStatusBayesSpam;
    private System.Windows.Forms.Label lblStatusBayesHamTitle;
    private System.Windows.Forms.Label lblStatusBayesSpamTitle;
    /// <summary>
    /// Holds the components built with this container (tray icon, tray menu, both image lists), so
    /// the Dispose override releases them with the form.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripMenuItem pmnuNotifyFilteringDisabled;
    private System.Windows.Forms.ToolStripMenuItem mnuFileFilteringDisabled;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripMenuItem pmnuNotifyReload;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    private System.Windows.Forms.ToolStripMenuItem mnuLanguage;
    private System.Windows.Forms.ToolStripMenuItem mnuLanguageItem;
    private System.Windows.Forms.ToolStripMenuItem pmnuNotifyQuickEdit;
    private System.Windows.Forms.ToolStripMenuItem pmnuNotifyQuickEditWhite;
    private System.Windows.Forms.ToolStripMenuItem pmnuNotifyQuickEditBlack;
    private System.Windows.Forms.ToolStripMenuItem pmnuNotifyQuickEditMailing;
    #endregion

    // ============================================================
    // LANGUAGE UPDATE
    // ============================================================
    private void UpdateLanguage() {
      // The size comes from the language file as text; if it does not convert to an integer, the
      // catch falls back to 8 points.
      int fontsize;
      try { fontsize = Convert.ToInt32(Lang.GetStr("General.Font.Size", "8")); }
      catch { fontsize = 8; }
      // The new font is set on the form, and child controls that have no font of their own take it
      // from the form.
      this.Font = new System.Drawing.Font(Lang.GetStr("General.Font.Name", "Tahoma"), fontsize);

      mnuFile.Text = Lang.GetStr("Main.mnuFile", "&Datei");
      mnuFileFilteringDisabled.Text = Lang.GetStr("Main.mnuFileFilteringDisabled", "&Filterung deaktivieren");
      mnuFileExit.Text = Lang.GetStr("Main.mnuFileExit", "B&eenden");
      mnuView.Text = Lang.GetStr("Main.mnuView", "&Ansicht");
      mnuViewStatistics.Text = Lang.GetStr("Main.mnuViewStatistics", "Filter-&Statistik...");
      mnuViewServerLog.Text = Lang.GetStr("Main.mnuViewServerLog", "Server-&Protokoll...");
      mnuViewClientLog.Text = Lang.GetStr("Main.mnuViewClientLog", "&Client-Protokoll...");
      mnuViewMessageLog.Text = Lang.GetStr("Main.mnuViewMessageLog", "&Filter-Protokoll...");
      mnuViewBayesTrain.Text = Lang.GetStr("Main.mnuViewBayesTrain", "&Bayes-Filter korrigieren...");
      mnuExtras.Text = Lang.GetStr("Main.mnuExtras", "&Extras");
      mnuExtrasReload.Text = Lang.GetStr("Main.mnuExtrasReload", "Alle Filter &neu laden");
      // Keeps the English word on the language menu so it can still be found after switching to an
      // unreadable language: "Sprache" becomes "Sprache / Language", while a translation that is
      // exactly "Language" stays as it is.
      string langStr = Lang.GetStr("Main.mnuLanguage", "Sprache");
      if (langStr != "Language") langStr += " / Language";
      mnuLanguage.Text = langStr;
      mnuExtrasSettings.Text = Lang.GetStr("Main.mnuExtrasSettings", "&Einstellungen...");
      mnuHelp.Text = Lang.GetStr("Main.mnuHelp", "&Hilfe");
      mnuHelpHelp.Text = Lang.GetStr("Main.mnuHelpHelp", "&Hilfe...");
      mnuHelpWebsite.Text = Lang.GetStr("Main.mnuHelpWebsite", "&Produktseite besuchen...");
      mnuHelpEMail.Text = Lang.GetStr("Main.mnuHelpEMail", "E-&Mail an den Autor...");
      mnuHelpAbout.Text = Lang.GetStr("Main.mnuHelpAbout", "&Über Phalanx");

      // The tray menu items reuse the main menu's keys where both menus have the same command, so
      // one translation serves both.
      pmnuNotifyShow.Text = Lang.GetStr("Main.pmnuNotifyShow", "&Anzeigen");
      pmnuNotifyBayesTrain.Text = Lang.GetStr("Main.mnuViewBayesTrain", "&Bayes-Filter korrigieren...");
      pmnuNotifySettings.Text = Lang.GetStr("Main.mnuExtrasSettings", "&Einstellungen...");
      pmnuNotifyReload.Text = Lang.GetStr("Main.mnuExtrasReload", "Alle Filter &neu laden");
      pmnuNotifyFilteringDisabled.Text = Lang.GetStr("Main.mnuFileFilteringDisabled", "&Filterung deaktivieren");
      pmnuNotifyQuickEdit.Text = Lang.GetStr("Main.pmnuNotifyQuickEdit", "A&dressen bearbeiten");
      pmnuNotifyQuickEditWhite.Text = Lang.GetStr("Main.pmnuNotifyQuickEditWhite", "&Bekannte Absender");
      pmnuNotifyQuickEditBlack.Text = Lang.GetStr("Main.pmnuNotifyQuickEditBlack", "&Geblockte Absender");
      pmnuNotifyQuickEditMailing.Text = Lang.GetStr("Main.pmnuNotifyQuickEditMailing", "&Mailing-Listen");
      pmnuNotifyExit.Text = Lang.GetStr("Main.mnuFileExit", "B&eenden");

      grpStatusInfo.Text = Lang.GetStr("Main.grpStatusInfo", "Status");
      lblStatusConCountTitle.Text = Lang.GetStr("Main.lblStatusConCountTitle", "Aktive Verbindungen zum Phalanx-Server:");
      grpBayes.Text = Lang.GetStr("Main.grpBayes", "Bayes-Filter");
      lblStatusBayesUndoCountTitle.Text = Lang.GetStr("Main.lblStatusBayesUndoCountTitle", "Anzahl der korrigierbaren Nachrichten:");
      lblStatusBayesSpamTitle.Text = Lang.GetStr("Main.lblStatusBayesSpamTitle", "Spam-Nachrichten in der Datenbank:");
      lblStatusBayesHamTitle.Text = Lang.GetStr("Main.lblStatusBayesHamTitle", "Ham-Nachrichten in der Datenbank:");
    }

    // ============================================================
    // NEW
    // ============================================================
    public formMain() {
      // Builds all controls and wires the event handlers; the server is not started until Load.
      InitializeComponent();
    }

    // ============================================================
    // EVENTS: FORM
    // ============================================================
    private bool bLoaded = false;
    /// <summary>
    /// Startup order: show a stopped status, subscribe to status events, initialise, then apply the
    /// window state and language; any exception is only written to the server log, and the form
    /// stays open.
    /// </summary>
    private void formMain_Load(object sender, System.EventArgs e) {
      // Mono raises Load again when ShowInTaskbar recreates the window: start only once
      if (bLoaded) return;
      bLoaded = true;
      try {
        // This call happens before the handlers are subscribed, so it writes straight to the
        // status bar.
        SetStatus(2, "Starting server...", HlpMain.StateIcon.Stop);
        // Both sources may raise these events from other threads; SetStatus handles that by
        // invoking itself on the UI thread.
        HlpMain.SetStatus += new HlpMain.SetStatusDelegate(SetStatus);
        HlpMain.ThreadPoolServer.SetStatus += new TPoolSvr.SetStatusDelegate(SetStatus);

        // A failed init without a config file is treated as a cancelled setup and closes the form;
        // with a config file present the form stays open and shows an error status.
        if (!HlpMain.PhalanxInit()) {
          // setup cancelled: Mono's ExitThread does not dispose a form that is still loading
          if (!System.IO.File.Exists(HlpMain.Config.AppPath + "Phalanx.cfg")) { notifyMain.Visible = false; Dispose(); return; }
          SetStatus(2, "Configuration error.", HlpMain.StateIcon.Error);
          return;
        }//if

        // Setting Minimized raises SizeChanged, which hides the window into the tray.
        if (!HlpMain.Settings.StartMinimized) this.WindowState = FormWindowState.Normal;
        else this.WindowState = FormWindowState.Minimized;

        // The language entries have to exist before UpdateLanguage runs; each entry gets
        // mnuLanguageItem_Click as its handler.
        Lang.UpdateLanguageListMenu(mnuLanguage, new EventHandler(mnuLanguageItem_Click));
        UpdateLanguage();
      } catch (Exception err) { HlpMain.SvrLog.WriteLine("ERROR: formMain_Load failed (" + err.Message + " [" + err.StackTrace.Trim() + "])"); }
    }//sub

    /// <summary>
    /// Load may have disposed the form after a cancelled setup; returning here avoids touching the
    /// disposed controls.
    /// </summary>
    private void formMain_Shown(object sender, System.EventArgs e) {
      if (IsDisposed) return;
      // Brings the menu check mark in line with the stored filter setting.
      mnuFileFilteringDisabled.Checked = !HlpMain.Settings.Filter.Enabled;
      notifyMain.Visible = true;
      // Labels 101 and 102 read their values from the Bayes data; the icon argument only matters
      // for label 2.
      SetStatus(101, "", HlpMain.StateIcon.None);
      SetStatus(102, "", -2);
    }//sub

    /// <summary>
    /// Only closes by the user are confirmed; shutdown, task manager and closes from the program
    /// itself go straight to logging. A cancelled close returns before anything is logged.
    /// </summary>
    private void formMain_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e) {
      // User closing
      if (e.CloseReason == CloseReason.UserClosing) {
        // With open connections the warning always appears, whatever the settings and modifier
        // keys say; it defaults to Cancel, and any answer except OK keeps the program running.
        int con_count = Connection.GetConnectionCount();

        // connections still active?
        if (con_count > 0) {
          if (MessageBox.Show(Lang.GetStr("Main.MsgCloseActiveConText", "Es sind noch {0} Verbindungen aktiv.\\wBeim Beendet werden diese Verbindungen getrennt.\\wDies kann zu Datenverlust führen.", con_count.ToString()), Lang.GetStr("Main.MsgCloseActiveConTitle", "Phalanx beenden"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK) {
            e.Cancel = true;
            return;
          }//if
        } else {
          // The comparison is exact, so only Ctrl held alone skips the question; Ctrl+Shift still
          // asks. Any answer except Yes, including Cancel, keeps the program running.
          if (!HlpMain.Settings.ExitNoWarnMsg && Control.ModifierKeys != Keys.Control) {
            if (MessageBox.Show(Lang.GetStr("Main.MsgCloseNoMailText", "Wenn Sie Phalanx beenden können möglicherweise keine E-Mails mehr empfangen werden.\\wMöchten Sie das Programm dennoch beenden?"), Lang.GetStr("Main.MsgCloseNoMailTitle", "Phalanx beenden"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) {
              e.Cancel = true;
              return;
            }//if
          }//if
        }//if
      }//if
      // The reason is written to the server log only once the close is certain.
      if (e.CloseReason == CloseReason.UserClosing) {
        HlpMain.SvrLog.WriteLine("Phalanx closed by user.");
      } else if (e.CloseReason == CloseReason.ApplicationExitCall) {
        HlpMain.SvrLog.WriteLine("Phalanx closed programmatically by itself.");
      } else if (e.CloseReason == CloseReason.TaskManagerClosing) {
        HlpMain.SvrLog.WriteLine("Phalanx closed by Task Manager.");
      } else if (e.CloseReason == CloseReason.WindowsShutDown) {
        HlpMain.SvrLog.WriteLine("Phalanx closed by system before shutting down.");
      } else {
        HlpMain.SvrLog.WriteLine("Phalanx closed.");
      }//if
    }//sub

    /// <summary>
    /// Runs after the close is final; the tray icon is hidden last so it does not linger after the
    /// process ends.
    /// </summary>
    private void formMain_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
      HlpMain.PhalanxCleanup();
      notifyMain.Visible = false;
    }//sub

    /// <summary>
    /// KeyPreview is set on the form, so Escape reaches here even when a child control has focus;
    /// minimizing then hides to the tray through SizeChanged.
    /// </summary>
    private void formMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
      if (e.KeyCode == Keys.Escape) this.WindowState = FormWindowState.Minimized;
    }//sub

    // ============================================================
    // EVENTS: MENU: FILE
    // ============================================================
#region MENU: FILE
    private void mnuFileExit_Click(System.Object sender, System.EventArgs e) {
      // Close reports CloseReason.UserClosing, so both Exit menu items go through the
      // confirmations in FormClosing.
      this.Close();
    }//sub
#endregion

    // ============================================================
    // EVENTS: MENU: VIEW
    // ============================================================
#region MENU: VIEW
    private void mnuViewStatistics_Click(object sender, EventArgs e) {
      // Modeless and without an owner, so several statistics windows can be open at the same time.
      formStatistics frm = new formStatistics();
      frm.Show();
      return;
    } // sub

    /// <summary>
    /// Each of the three log items opens its own modeless viewer with a log file path and a
    /// matching type.
    /// </summary>
    private void mnuViewServerLog_Click(object sender, System.EventArgs e) {
      formLogView frm_logview = new formLogView();
      frm_logview.pubLogFile = HlpMain.Config.LogFilePath + "Server.log";
      frm_logview.pubLogFileType = HlpMain.LogFileType.Server;
      frm_logview.Show();
    }//sub

    private void mnuViewClientLog_Click(object sender, System.EventArgs e) {
      formLogView frm_logview = new formLogView();
      frm_logview.pubLogFile = HlpMain.Config.LogFilePath + "Client.log";
      frm_logview.pubLogFileType = HlpMain.LogFileType.Client;
      frm_logview.Show();
    }//sub

    private void mnuViewMessageLog_Click(object sender, System.EventArgs e) {
      formLogView frm_logview = new formLogView();
      frm_logview.pubLogFile = HlpMain.Config.LogFilePath + "Message.log";
      frm_logview.pubLogFileType = HlpMain.LogFileType.Message;
      frm_logview.Show();
    }//sub

    /// <summary>
    /// Records whether the window was minimized before ShowMainForm restores it, so that the modal
    /// dialog has a visible owner; the minimized state is put back afterwards.
    /// </summary>
    private void mnuViewBayesTrain_Click(object sender, EventArgs e) {
      // Deactivates database while running this form only...
      HlpMain.CheckIdleStatus(false, false, false);

      bool bWasMinimized = WindowState == FormWindowState.Minimized;
      this.ShowMainForm();
      formBayesTrain frmBayesTrain = new formBayesTrain();
      frmBayesTrain.ShowDialog(this);
      frmBayesTrain.Dispose();

      if (bWasMinimized) this.WindowState = FormWindowState.Minimized;

      // The undo count is reset to -1 and both Bayes labels are then redrawn from the current
      // values.
      CBayesCheck.BayesUndoCount = -1;
      SetStatus(101, "", HlpMain.StateIcon.None);
      SetStatus(102, "", HlpMain.StateIcon.None);
    }//sub
#endregion

    // ============================================================
    // EVENTS: MENU: EXTRAS
    // ============================================================
#region MENU: EXTRAS
    private void mnuExtrasReload_Click(System.Object sender, System.EventArgs e) {
      // Using connections?
      if (Connection.GetConnectionCount() != 0) {
        // With open connections the reload is only queued; answering Cancel leaves everything
        // unchanged.
        if (MessageBox.Show(Lang.GetStr("Main.MsgReloadFilterText", "Die Filter werden neu geladen, sobald alle Verbindungen geschlossen wurden."), Lang.GetStr("Main.MsgReloadFilterTitle", "Filter neu laden"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel) return;
      }//if

      // Filter ALWAYS has to be active...
      HlpMain.RefreshDataPending = true;
      // Unlike the other handlers, this passes true for all three arguments.
      HlpMain.CheckIdleStatus(true, true, true);
    }//sub

    /// <summary>
    /// The dialog works on a copy made just before it opens; the live settings are only swapped in
    /// through the pending flags below.
    /// </summary>
    private void mnuExtrasSettings_Click(System.Object sender, System.EventArgs e) {
      // Deactivates database while running this form...
      HlpMain.CheckIdleStatus(false, false, false);
      // The copy is made after CheckIdleStatus and before the dialog, so the dialog starts from
      // the current values.
      HlpMain.CopySettings(HlpMain.Settings, ref HlpMain.TempSettings);

      bool bWasMinimized = WindowState == FormWindowState.Minimized;

      ShowMainForm();
      formSettings frm_settings = new formSettings();
      if (frm_settings.ShowDialog(this) == DialogResult.OK) {
        // Using connections?
        if (Connection.GetConnectionCount() == 0 || MessageBox.Show(Lang.GetStr("Main.MsgChangeSettingsText", "Die Einstellungen werden geändert, sobald alle Verbindungen geschlossen wurden."), Lang.GetStr("Main.MsgChangeSettingsTitle", "Einstellungen ändern"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Cancel) {
          HlpMain.RefreshDataPending = true;
          HlpMain.RefreshSettingsPending = true;
          HlpMain.CheckIdleStatus(false, false, false);
        }//if
      }//if
      // The Bayes labels are refreshed whether or not the dialog was confirmed.
      frm_settings.Dispose();
      CBayesCheck.BayesUndoCount = -1;
      SetStatus(101, "", HlpMain.StateIcon.None);
      SetStatus(102, "", HlpMain.StateIcon.None);
      if (bWasMinimized) WindowState = FormWindowState.Minimized;
    }//sub
#endregion

    // ============================================================
    // EVENTS: MENU: HELP
    // ============================================================
#region MENU: HELP
    private void mnuHelpHelp_Click(object sender, System.EventArgs e) {
      // The help file comes from the current language; if the key is empty or the file is missing,
      // Phalanx.chm in the application folder is used.
      string helpfile = Lang.LanguagePath + Lang.GetStr("Language.HelpFile", "");
      if (helpfile == "" || !System.IO.File.Exists(helpfile)) {
        helpfile = HlpMain.Config.AppPath + "Phalanx.chm";
      }//if
      try {
        Process proc = new Process();
        // The help viewer is started with the file as its only argument; any failure to start
        // shows the path that was tried.
        proc.StartInfo.FileName = "hh.exe";
        proc.StartInfo.Arguments = helpfile; 
        proc.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
        proc.StartInfo.UseShellExecute = true;
        proc.Start();
      } catch {
        MessageBox.Show(this, Lang.GetStr("General.MsgNoHelpText", "Die Hilfedatei \"{0}\" konnte nicht geöffnet werden.", helpfile), Lang.GetStr("General.MsgNoHelpTitle", "Hilfe"), (MessageBoxButtons.OK), (MessageBoxIcon.Error));
      }//try
    }//sub

    private void mnuHelpWebsite_Click(System.Object sender, System.EventArgs e) {
      // Shell execution hands the URL to the default browser; if that fails, an error box is shown
      // instead of throwing.
      try {
        System.Diagnostics.Process proc = new System.Diagnostics.Process();
        proc.StartInfo.FileName = "http://www.vendor-site.example/";
        proc.StartInfo.UseShellExecute = true;
        proc.Start();
      } catch {
        MessageBox.Show(this, Lang.GetStr("General.MsgNoDefaultBrowserText", "Ihr Standard-Webbrowser konnte nicht geöffnet werden."), Lang.GetStr("General.MsgNoDefaultBrowserTitle", "Standard-Webbrowser nicht gefunden"), (MessageBoxButtons.OK), (MessageBoxIcon.Error));
      }//try
    }//sub

    private void mnuHelpEMail_Click(System.Object sender, System.EventArgs e) {
      try {
        // The subject is built from the product name and version of the running executable.
        FileVersionInfo info = FileVersionInfo.GetVersionInfo(HlpMain.Config.AppExeFile);
        Process proc = new Process();
        string subject = string.Format("{0} {1}", info.ProductName, info.ProductVersion);
        // UrlEncode writes spaces as "+", which mail clients would keep literally; a literal "+"
        // is already encoded as %2b, so only spaces change, for example "Phalanx 1.2" becomes
        // "Phalanx+1.2" and then "Phalanx%201.2".
        subject = HttpUtility.UrlEncode(subject).Replace("+", "%20");
        proc.StartInfo.FileName = "mailto:info@vendor-site.example?subject=" + subject;
        proc.StartInfo.UseShellExecute = true;
        proc.Start();
      } catch {
        MessageBox.Show(this, Lang.GetStr("General.MsgNoStdMailerText", "Ihr Standard-Mailclient konnte nicht geöffnet werden."), Lang.GetStr("General.MsgNoStdMailerTitle", "Standard-Mailclient nicht gefunden"), (MessageBoxButtons.OK), (MessageBoxIcon.Error));
      }//try
    }//sub

    /// <summary>
    /// The dialog is owned by whichever form of the application is active when the item is clicked,
    /// and it is disposed once it closes.
    /// </summary>
    private void mnuHelpAbout_Click(System.Object sender, System.EventArgs e) {
      formInfo frm_info = new formInfo();
      frm_info.ShowDialog(formMain.ActiveForm);
      frm_info.Dispose();
    }//sub
#endregion

    // ============================================================
    // EVENTS: MAIN: SYSTRAY
    // ============================================================
    private void notifyMain_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
      // Only a left click restores the window; a right click opens the tray menu attached in the
      // designer.
      if (e.Button == MouseButtons.Left) {
        ShowMainForm();
      }//if
    }//sub

    private void pmnuNotifyShow_Click(System.Object sender, System.EventArgs e) {
      ShowMainForm();
    }//sub

    /// <summary>
    /// Minimizing takes the window off the taskbar and hides it, leaving only the tray icon; any
    /// other state puts the taskbar button back.
    /// </summary>
    private void formMain_SizeChanged(System.Object sender, System.EventArgs e) {
      if (WindowState == FormWindowState.Minimized) {
        // Remove the main form from the taskbar
        this.ShowInTaskbar = false;
        this.Visible = false;
        this.notifyMain.Visible = true;
      } else {
        this.ShowInTaskbar = true;
      }//if
    }//sub

    /// <summary>
    /// Visible is set first because a minimized window was hidden; then it is restored, raised and
    /// given focus. Any later SetStatus call shows the tray icon again.
    /// </summary>
    private void ShowMainForm() {
      // Restore the window
      this.Visible = true;
      if (WindowState == FormWindowState.Minimized) this.WindowState = FormWindowState.Normal;
      this.BringToFront();
      this.Activate();
      // Remove the systray icon
      this.notifyMain.Visible = false;
    }//sub

    // ============================================================
    // SET STATUS
    // ============================================================
    // one tray icon per image of ilNotify, made once: each GetHicon makes a native icon that nothing destroys
    private System.Drawing.Icon[] notifyIcons = new System.Drawing.Icon[4];
    /// <summary>
    /// Indexes 0 to 3 match the four images in ilNotify; each native icon is built only on first
    /// use.
    /// </summary>
    private System.Drawing.Icon NotifyIconOf(int iImage) {
      if (notifyIcons[iImage] == null) notifyIcons[iImage] = System.Drawing.Icon.FromHandle(((Bitmap)ilNotify.Images[iImage]).GetHicon());
      return notifyIcons[iImage];
    }//sub

    /// <summary>
    /// Label ids: 1 is the connection count, 2 the status bar, 101 the Bayes undo count, 102 the
    /// spam and ham totals; any other id changes no label but still redraws and shows the tray
    /// icon.
    /// </summary>
    public void SetStatus(byte btLabelId, string sText, int iIcon) {
      try {
        // Invoke is synchronous, so a worker thread waits until the UI thread has run the update;
        // errors on either side end up in the catch and are only logged.
        if (sbMain.InvokeRequired) {
          SetStatusCallback setstatuscallback = new SetStatusCallback(SetStatus);
          sbMain.Invoke(setstatuscallback, new object[] { btLabelId, sText, iIcon });
        } else {
          switch (btLabelId) {
            case 1:
              // The text is shown as given, and the same text decides the icon: with filtering on,
              // "3" picks image 1 and "0" picks image 0.
              lblStatusConCount.Text = sText;

              int iImage = 0;
              // ACTIVE...
              if (HlpMain.Settings.Filter.Enabled) {
                // CONNECTED...
                if (sText != "0") {
                  iImage = 1;
                } else {
                  iImage = 0;
                }//if
              }//if
              // With filtering off this case still picks image 0, so whichever of case 1 or case 2
              // ran last decides the tray icon.
              notifyMain.Icon = NotifyIconOf(iImage);
              break;

            case 2:
              slStatus.Text = sText;
              // Any negative icon index, such as the -2 sent from Shown, clears the status bar
              // image.
              if (iIcon > -1) slStatus.Image = ilState.Images[iIcon]; else slStatus.Image = null;

              iImage = 0;
              // Tray image: filtering off gives 3; filtering on gives 2 for an error or stop icon
              // and 0 for anything else.
              if (HlpMain.Settings.Filter.Enabled) {
                if (iIcon == HlpMain.StateIcon.Error || iIcon == HlpMain.StateIcon.Stop) {
                  iImage = 2;
                }//if
              } else {
                iImage = 3;
              }//if
              notifyMain.Icon = NotifyIconOf(iImage);
              break;

            case 101:
              // The group separator follows the current culture: 12345 shows as "12,345" or
              // "12.345".
              lblStatusBayesUndoCount.Text = CBayesCheck.BayesUndoCount.ToString("#,##0");
              break;

            case 102:
              lblStatusBayesSpam.Text = HlpMain.BayesDB.SpamMessages.ToString("#,##0");
              lblStatusBayesHam.Text = HlpMain.BayesDB.HamMessages.ToString("#,##0");
              lblStatusBayesSpam.ForeColor = SystemColors.ControlText;
              lblStatusBayesHam.ForeColor = SystemColors.ControlText;
              // The smaller count is coloured by ratio: ham 600 and spam 200 give 3.0, so spam
              // turns maroon; ham 1200 and spam 200 give 6.0, so it turns red. Spam at zero gives
              // an infinite ratio and red, with no exception.
              if (HlpMain.BayesDB.HamMessages > HlpMain.BayesDB.SpamMessages) {
                double qBayes = (double)HlpMain.BayesDB.HamMessages / (double)HlpMain.BayesDB.SpamMessages;
                if (qBayes > 2.5) lblStatusBayesSpam.ForeColor = Color.Maroon;
                if (qBayes > 5.0) lblStatusBayesSpam.ForeColor = Color.Red;
              } else if (HlpMain.BayesDB.HamMessages < HlpMain.BayesDB.SpamMessages) {
                double qBayes = (double)HlpMain.BayesDB.SpamMessages / (double)HlpMain.BayesDB.HamMessages;
                if (qBayes > 2.5) lblStatusBayesHam.ForeColor = Color.Maroon;
                if (qBayes > 5.0) lblStatusBayesHam.ForeColor = Color.Red;
              }//if
              // These thresholds run last and override the ratio colours: ham 600 and spam 90 is
              // red by ratio, but spam under 100 sets it back to maroon.
              if (HlpMain.BayesDB.SpamMessages < 100) lblStatusBayesSpam.ForeColor = Color.Maroon;
              if (HlpMain.BayesDB.SpamMessages < 50) lblStatusBayesSpam.ForeColor = Color.Red;
              if (HlpMain.BayesDB.HamMessages < 100) lblStatusBayesHam.ForeColor = Color.Maroon;
              if (HlpMain.BayesDB.HamMessages < 50) lblStatusBayesHam.ForeColor = Color.Red;
              break;
          }//switch

          // Runs after every label id, so the tray icon becomes visible again even while the
          // window is shown.
          sbMain.Refresh();
          notifyMain.Visible = true;
        }//if
      } catch (Exception err) { HlpMain.SvrLog.WriteLine("ERROR: SetStatus failed (" + err.Message + " [" + err.StackTrace.Trim() + "])"); }
    }//sub

    /// <summary>
    /// The setting can change elsewhere, such as in the settings dialog, so both check marks are
    /// read from it every time the tray menu opens.
    /// </summary>
    private void pmnuNotify_Opening(object sender, CancelEventArgs e) {
      pmnuNotifyFilteringDisabled.Checked = !HlpMain.Settings.Filter.Enabled;
      mnuFileFilteringDisabled.Checked = !HlpMain.Settings.Filter.Enabled;
    }//sub

    /// <summary>
    /// Both Filter menu items call this handler; it flips the main menu check mark, because Opening
    /// keeps that one in step with the setting, and derives the setting from it.
    /// </summary>
    private void mnuFileFilteringDisabled_Click(object sender, EventArgs e) {
      mnuFileFilteringDisabled.Checked = !mnuFileFilteringDisabled.Checked;
      HlpMain.Settings.Filter.Enabled = !mnuFileFilteringDisabled.Checked;

      // Both check marks are written back from the setting so the two menus show the same state.
      pmnuNotifyFilteringDisabled.Checked = !HlpMain.Settings.Filter.Enabled;
      mnuFileFilteringDisabled.Checked = !HlpMain.Settings.Filter.Enabled;

      // A status-bar update also sets the tray icon: image 0 when filtering is on, image 3 when it
      // is off.
      if (HlpMain.Settings.Filter.Enabled) {
        SetStatus(2, Lang.GetStr("Main.slStatus.Ready", "Bereit."), HlpMain.StateIcon.OK);
      } else {
        SetStatus(2, Lang.GetStr("Main.slStatus.FilteringDisabled", "Filterung deaktiviert."), HlpMain.StateIcon.Info);
      }//if
    }//sub

    /// <summary>
    /// Clears every check mark in the language menu and marks the clicked entry, so only one is
    /// checked.
    /// </summary>
    private void mnuLanguageItem_Click(object sender, EventArgs e) {
      foreach (ToolStripMenuItem item in mnuLanguage.DropDownItems) {
        if (item.Checked) item.Checked = false;
      }//foreach
      ((ToolStripMenuItem)sender).Checked = true;
      // ToString of a menu item returns its text, so the visible entry name is passed to the
      // language loader.
      Lang.LoadLanguage(sender.ToString());
      // The language actually loaded, read back from Lang, is stored in the settings before the
      // texts are redrawn.
      HlpMain.Settings.Language = Lang.CurrentLanguage;
      UpdateLanguage();
    }//sub

    /// <summary>
    /// The list is loaded from the whitelist text file into the editor, and it is written back only
    /// when the dialog returns OK.
    /// </summary>
    private void pmnuNotifyQuickEditWhite_Click(object sender, EventArgs e) {
      // Deactivates database while running this form...
      HlpMain.CheckIdleStatus(false, false, false);

      bool bWasMinimized = WindowState == FormWindowState.Minimized;
      ShowMainForm();
      formBWEdit frm_bwedit = new formBWEdit();
      frm_bwedit.Text = Lang.GetStr("BWEdit.Form.Title.Whitelist.Edit", "Bekannte Absender bearbeiten");
      frm_bwedit.pubAddrs = Fnc.LoadTextFile(HlpMain.Config.UserDataPath + "Whitelist.txt");

      if (frm_bwedit.ShowDialog(this) == DialogResult.OK) {
        // The saved file always ends with a line break: "x\r\ny" becomes "x\r\ny\r\n", and an
        // empty list becomes "\r\n".
        if (!frm_bwedit.pubAddrs.EndsWith("\r\n")) frm_bwedit.pubAddrs += "\r\n";
        Fnc.SaveTextFile(HlpMain.Config.UserDataPath + "Whitelist.txt", frm_bwedit.pubAddrs);
        // The list is only marked for reloading; CheckIdleStatus is then called with the same
        // arguments as before the dialog.
        HlpMain.RefreshWhitelistsPending = true;
        HlpMain.RefreshDataPending = true;
        HlpMain.CheckIdleStatus(false, false, false);
      }//if

      frm_bwedit.Dispose();
      if (bWasMinimized) WindowState = FormWindowState.Minimized;
    }//sub

    /// <summary>
    /// Same steps as the whitelist editor, applied to the blacklist file and its refresh flag.
    /// </summary>
    private void pmnuNotifyQuickEditBlack_Click(object sender, EventArgs e) {
      // Deactivates database while running this form...
      HlpMain.CheckIdleStatus(false, false, false);

      bool bWasMinimized = WindowState == FormWindowState.Minimized;
      ShowMainForm();
      formBWEdit frm_bwedit = new formBWEdit();
      frm_bwedit.Text = Lang.GetStr("BWEdit.Form.Title.Blacklist.Edit", "Geblockte Absender bearbeiten");
      frm_bwedit.pubAddrs = Fnc.LoadTextFile(HlpMain.Config.UserDataPath + "Blacklist.txt");

      if (frm_bwedit.ShowDialog(this) == DialogResult.OK) {
        if (!frm_bwedit.pubAddrs.EndsWith("\r\n")) frm_bwedit.pubAddrs += "\r\n";
        Fnc.SaveTextFile(HlpMain.Config.UserDataPath + "Blacklist.txt", frm_bwedit.pubAddrs);
        HlpMain.RefreshBlacklistsPending = true;
        HlpMain.RefreshDataPending = true;
        HlpMain.CheckIdleStatus(false, false, false);
      }//if

      frm_bwedit.Dispose();
      if (bWasMinimized) WindowState = FormWindowState.Minimized;
    }//sub

    /// <summary>
    /// Same steps as the whitelist editor, applied to the mailing-list file and its refresh flag.
    /// </summary>
    private void pmnuNotifyQuickEditMailing_Click(object sender, EventArgs e) {
      // Deactivates database while running this form...
      HlpMain.CheckIdleStatus(false, false, false);

      bool bWasMinimized = WindowState == FormWindowState.Minimized;
      ShowMainForm();
      formBWEdit frm_bwedit = new formBWEdit();
      frm_bwedit.Text = Lang.GetStr("BWEdit.Form.Title.Mailinglist.Edit", "Mailing-Listen bearbeiten");
      frm_bwedit.pubAddrs = Fnc.LoadTextFile(HlpMain.Config.UserDataPath + "MailingList.txt");

      if (frm_bwedit.ShowDialog(this) == DialogResult.OK) {
        if (!frm_bwedit.pubAddrs.EndsWith("\r\n")) frm_bwedit.pubAddrs += "\r\n";
        Fnc.SaveTextFile(HlpMain.Config.UserDataPath + "MailingList.txt", frm_bwedit.pubAddrs);
        HlpMain.RefreshMailinglistsPending = true;
        HlpMain.RefreshDataPending = true;
        HlpMain.CheckIdleStatus(false, false, false);
      }//if

      frm_bwedit.Dispose();
      if (bWasMinimized) WindowState = FormWindowState.Minimized;
    }//sub
  }//class
}//ns
