/*
 * A WinForms log viewer that reads a text log into privLogList and shows it in a virtual ListView,
 * which calls lvLog_RetrieveVirtualItem for each row it paints. That handler splits a leading
 * bracketed timestamp from the message and colours the row with rules chosen by pubLogFileType.
 * The caller sets pubLogFile and pubLogFileType before showing the form: Load localizes the form
 * and sets the title, Shown loads the file, and the Open menu replaces both fields and reloads.
 * Search scans privLogList without regard to case, forward from the selection or backward with
 * Shift held, wrapping around once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;


namespace Phalanx
{
	/// <summary>
	/// Zusammenfassung für LogView.
	/// </summary>
	public class formLogView : System.Windows.Forms.Form
	{
		/// <summary>
		/// Path of the log to show, read by Load, LoadLogFile and Refresh; if the file does not
		/// exist, the status bar shows an error text instead of counts.
		/// </summary>
		public string pubLogFile = "";
		/// <summary>
		/// Compared with HlpMain.LogFileType.Server, Client and Message to choose row colours and
		/// whether the time column is shown; the Open menu overwrites it based on the file name.
		/// </summary>
		public int pubLogFileType = 0;
		// 0 = Phalanx-Log
		// 1 = Client-Session-Log
		// 2 = Message-Log

		private List<string> privLogList = new List<string>();

		private System.Windows.Forms.StatusStrip sbLog;
		private System.Windows.Forms.ListView lvLog;
		private System.Windows.Forms.ColumnHeader colText;
		private System.Windows.Forms.ColumnHeader colTime;
		private System.Windows.Forms.ToolStripStatusLabel slState;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.TextBox txtSearch;
		private System.Windows.Forms.Label lblSearch;
		private System.Windows.Forms.MenuStrip mnuLog;
		private System.Windows.Forms.ToolStripMenuItem mnuLogLog;
		private System.Windows.Forms.ToolStripMenuItem mnuLogLogOpen;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem mnuLogLogRefresh;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem mnuLogLogClose;
		private OpenFileDialog dlgOpen;
		private ToolStripMenuItem mnuEdit;
		private ToolStripMenuItem mnuEditCopy;

		//notwendig für Designerunterstützung
		private System.ComponentModel.IContainer components = null;

		// Internationalisierung ============================================================================
		private void UpdateLanguage()
		{
			// Any failure converting the configured size, such as a non-numeric string, falls back
			// to 8.
			int iFontSize;
			try { iFontSize = Convert.ToInt32(Lang.GetStr("General.Font.Size", "8")); }
			catch { iFontSize = 8; }
			this.Font = new Font(Lang.GetStr("General.Font.Name", "Tahoma"), iFontSize);

			mnuLogLog.Text = Lang.GetStr("LogView.mnuLogLog", "&Protokoll");
			mnuLogLogOpen.Text = Lang.GetStr("LogView.mnuLogLogOpen", "&Öffnen...");
			mnuLogLogRefresh.Text = Lang.GetStr("LogView.mnuLogLogRefresh", "&Aktualisieren");
			mnuLogLogClose.Text = Lang.GetStr("LogView.mnuLogLogClose", "&Schließen");
			mnuEdit.Text = Lang.GetStr("LogView.mnuEdit", "&Bearbeiten");
			mnuEditCopy.Text = Lang.GetStr("LogView.mnuEditCopy", "&Kopieren");

			lblSearch.Text = Lang.GetStr("LogView.lblSearch", "Suchbegriff:");
			btnSearch.Text = Lang.GetStr("LogView.btnSearch", "Suchen");

			colText.Text = Lang.GetStr("LogView.colText", "Text");
			colTime.Text = Lang.GetStr("LogView.colTime", "Datum / Zeit");
		}


		public formLogView()
		{
			// Only builds the controls and wires events; texts are localized later, in Load.
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// VirtualMode means lvLog holds no items itself: it needs VirtualListSize plus the
		/// RetrieveVirtualItem handler. KeyPreview lets the form's KeyDown see Esc and F3 before
		/// the focused control does.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formLogView));
			this.sbLog = new System.Windows.Forms.StatusStrip();
			this.slState = new System.Windows.Forms.ToolStripStatusLabel();
			this.lvLog = new System.Windows.Forms.ListView();
			this.colText = new System.Windows.Forms.ColumnHeader();
			this.colTime = new System.Windows.Forms.ColumnHeader();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.btnSearch = new System.Windows.Forms.Button();
			this.txtSearch = new System.Windows.Forms.TextBox();
			this.lblSearch = new System.Windows.Forms.Label();
			this.mnuLog = new System.Windows.Forms.MenuStrip();
			this.mnuLogLog = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuLogLogOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuLogLogRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuLogLogClose = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
			this.sbLog.SuspendLayout();
			this.pnlTop.SuspendLayout();
			this.mnuLog.SuspendLayout();
			this.SuspendLayout();
			// 
			// sbLog
			// 
			this.sbLog.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.slState});
			this.sbLog.Location = new System.Drawing.Point(0, 409);
			this.sbLog.Name = "sbLog";
			this.sbLog.Size = new System.Drawing.Size(632, 22);
			this.sbLog.TabIndex = 1;
			this.sbLog.Text = "statusStrip1";
			// 
			// slState
			// 
			this.slState.Name = "slState";
			this.slState.Size = new System.Drawing.Size(72, 17);
			this.slState.Text = "0 Zeilen, 0 KB";
			// 
			// lvLog
			// 
			this.lvLog.BackColor = System.Drawing.Color.White;
			this.lvLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colText,
			this.colTime});
			this.lvLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvLog.FullRowSelect = true;
			this.lvLog.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvLog.HideSelection = false;
			this.lvLog.LabelWrap = false;
			this.lvLog.Location = new System.Drawing.Point(0, 51);
			this.lvLog.Name = "lvLog";
			this.lvLog.ShowGroups = false;
			this.lvLog.ShowItemToolTips = true;
			this.lvLog.Size = new System.Drawing.Size(632, 358);
			this.lvLog.TabIndex = 2;
			this.lvLog.UseCompatibleStateImageBehavior = false;
			this.lvLog.View = System.Windows.Forms.View.Details;
			this.lvLog.VirtualMode = true;
			this.lvLog.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvLog_RetrieveVirtualItem);
			// 
			// colText
			// 
			this.colText.Text = "Text";
			this.colText.Width = 400;
			// 
			// colTime
			// 
			this.colTime.Text = "Datum / Zeit";
			this.colTime.Width = 145;
			// 
			// pnlTop
			// 
			this.pnlTop.Controls.Add(this.btnSearch);
			this.pnlTop.Controls.Add(this.txtSearch);
			this.pnlTop.Controls.Add(this.lblSearch);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 24);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(632, 27);
			this.pnlTop.TabIndex = 3;
			this.pnlTop.Resize += new System.EventHandler(this.pnlTop_Resize);
			// 
			// btnSearch
			// 
			this.btnSearch.Image = global::Phalanx.Properties.Resources.Search;
			this.btnSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnSearch.Location = new System.Drawing.Point(408, 2);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(138, 23);
			this.btnSearch.TabIndex = 2;
			this.btnSearch.Text = "Suchen";
			this.btnSearch.UseVisualStyleBackColor = true;
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// txtSearch
			// 
			this.txtSearch.Location = new System.Drawing.Point(111, 3);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(294, 21);
			this.txtSearch.TabIndex = 1;
			this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
			// 
			// lblSearch
			// 
			this.lblSearch.AutoSize = true;
			this.lblSearch.Location = new System.Drawing.Point(6, 6);
			this.lblSearch.Name = "lblSearch";
			this.lblSearch.Size = new System.Drawing.Size(66, 13);
			this.lblSearch.TabIndex = 0;
			this.lblSearch.Text = "Suchbegriff:";
			// 
			// mnuLog
			// 
			this.mnuLog.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuLogLog,
			this.mnuEdit});
			this.mnuLog.Location = new System.Drawing.Point(0, 0);
			this.mnuLog.Name = "mnuLog";
			this.mnuLog.Size = new System.Drawing.Size(632, 24);
			this.mnuLog.TabIndex = 4;
			this.mnuLog.Text = "menuStrip1";
			// 
			// mnuLogLog
			// 
			this.mnuLogLog.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuLogLogOpen,
			this.toolStripSeparator1,
			this.mnuLogLogRefresh,
			this.toolStripMenuItem1,
			this.mnuLogLogClose});
			this.mnuLogLog.Name = "mnuLogLog";
			this.mnuLogLog.Size = new System.Drawing.Size(60, 20);
			this.mnuLogLog.Text = "&Protokoll";
			// 
			// mnuLogLogOpen
			// 
			this.mnuLogLogOpen.Image = global::Phalanx.Properties.Resources.Open;
			this.mnuLogLogOpen.Name = "mnuLogLogOpen";
			this.mnuLogLogOpen.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
			this.mnuLogLogOpen.Size = new System.Drawing.Size(174, 22);
			this.mnuLogLogOpen.Text = "&Öffnen...";
			this.mnuLogLogOpen.Click += new System.EventHandler(this.mnuLogLogOpen_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(171, 6);
			// 
			// mnuLogLogRefresh
			// 
			this.mnuLogLogRefresh.Image = global::Phalanx.Properties.Resources.Refresh;
			this.mnuLogLogRefresh.Name = "mnuLogLogRefresh";
			this.mnuLogLogRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.mnuLogLogRefresh.Size = new System.Drawing.Size(174, 22);
			this.mnuLogLogRefresh.Text = "&Aktualisieren";
			this.mnuLogLogRefresh.Click += new System.EventHandler(this.mnuLogLogRefresh_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(171, 6);
			// 
			// mnuLogLogClose
			// 
			this.mnuLogLogClose.Image = global::Phalanx.Properties.Resources.Exit;
			this.mnuLogLogClose.Name = "mnuLogLogClose";
			this.mnuLogLogClose.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4;
			this.mnuLogLogClose.Size = new System.Drawing.Size(174, 22);
			this.mnuLogLogClose.Text = "&Schließen";
			this.mnuLogLogClose.Click += new System.EventHandler(this.mnuLogLogClose_Click);
			// 
			// mnuEdit
			// 
			this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuEditCopy});
			this.mnuEdit.Name = "mnuEdit";
			this.mnuEdit.Size = new System.Drawing.Size(71, 20);
			this.mnuEdit.Text = "&Bearbeiten";
			// 
			// mnuEditCopy
			// 
			this.mnuEditCopy.Image = global::Phalanx.Properties.Resources.Copy;
			this.mnuEditCopy.Name = "mnuEditCopy";
			this.mnuEditCopy.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
			this.mnuEditCopy.Size = new System.Drawing.Size(169, 22);
			this.mnuEditCopy.Text = "&Kopieren";
			this.mnuEditCopy.Click += new System.EventHandler(this.mnuEditCopy_Click);
			// 
			// dlgOpen
			// 
			this.dlgOpen.DefaultExt = "log";
			this.dlgOpen.Filter = "Phalanx-Protokolle (*.log)|*.log";
			this.dlgOpen.RestoreDirectory = true;
			this.dlgOpen.ShowReadOnly = true;
			this.dlgOpen.SupportMultiDottedExtensions = true;
			// 
			// formLogView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(632, 431);
			this.Controls.Add(this.lvLog);
			this.Controls.Add(this.pnlTop);
			this.Controls.Add(this.sbLog);
			this.Controls.Add(this.mnuLog);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.KeyPreview = true;
			this.MainMenuStrip = this.mnuLog;
			this.Name = "formLogView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Phalanx-Protokoll";
			this.Load += new System.EventHandler(this.formLogView_Load);
			this.Shown += new System.EventHandler(this.formLogView_Shown);
			this.Resize += new System.EventHandler(this.formLogView_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.formLogView_KeyDown);
			this.sbLog.ResumeLayout(false);
			this.sbLog.PerformLayout();
			this.pnlTop.ResumeLayout(false);
			this.pnlTop.PerformLayout();
			this.mnuLog.ResumeLayout(false);
			this.mnuLog.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private void formLogView_Load(object sender, System.EventArgs e)
		{
			UpdateLanguage();

			// A missing file only changes the status text here; Shown still calls LoadLogFile,
			// which checks again.
			if (!File.Exists(pubLogFile))
				slState.Text = Lang.GetStr("LogView.slState.Error", "Protokoll kann nicht geladen werden.");
			else
			{
				System.IO.FileInfo fDI = new System.IO.FileInfo(pubLogFile);
				// Only the file name, without its directory, goes into the title.
				this.Text = Lang.GetStr("LogView.Form.Title", "{0} - Phalanx Protokollansicht", fDI.Name);
			}
		}

		private void formLogView_Shown(object sender, EventArgs e)
		{
			// Loading runs after the form is first displayed, so the loading text that LoadLogFile
			// sets and repaints is visible. pnlTop_Resize then lays out the search row and moves
			// focus to the search box.
			LoadLogFile(pubLogFile);
			pnlTop_Resize(sender, e);
		}

		private void formLogView_KeyDown(object sender, KeyEventArgs e)
		{
			// F3 repeats the search with the current text; Shift+F3 searches backward, because
			// btnSearch_Click reads Control.ModifierKeys itself.
			if (e.KeyCode == Keys.Escape)
				Close();
			if (e.KeyCode == Keys.F3)
				btnSearch_Click(sender, e);
		}

		private void formLogView_Resize(object sender, EventArgs e)
		{
			// Spaltenbreite anpassen
			if (pubLogFileType == HlpMain.LogFileType.Message)
				colTime.Width = 0;
			else
				colTime.Width = 145;
			// The text column takes whatever client width is left. For message logs the time
			// column is 0 wide, so the text fills the whole view.
			colText.Width = lvLog.ClientSize.Width - colTime.Width;
		}

		private void lvLog_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			// A new item is built on every request and nothing is cached, so colouring rules apply
			// again each time a row is painted.
			ListViewItem li = new ListViewItem();

			string sText = privLogList[e.ItemIndex];
			string sTextMessage;
			string sTextTime;

			// Feststellen, ob ein Präfix in eckigen Klammern am Anfang vorkommt
			int iSplitPoint = -1;
			// iSplitPoint is the zero-based index of the first ']', for example 2 in "[t] x". A
			// line that does not start with '[' or has no ']' keeps -1 and is shown whole with an
			// empty time.
			if (sText.StartsWith("["))
				iSplitPoint = sText.IndexOf(']');
			if (iSplitPoint > -1)
			{
				// The offsets skip the ']' and the character after it for the message and the '['
				// for the time. Their exact meaning follows Fnc.StrMid.
				sTextMessage = Fnc.StrMid(sText, (iSplitPoint + 2));
				sTextTime = Fnc.StrMid(sText, 1, iSplitPoint - 1);
			}
			else
			{
				sTextMessage = sText;
				sTextTime = "";
			}

			// Farben für Eintragstypen setzen
			if (sTextMessage == "Phalanx log file")
			{
				// The banner line is greyed whatever the log type, but a type rule below can still
				// change its colour.
				li.ForeColor = Color.DarkGray;
				li.Font = new Font(li.Font, FontStyle.Italic);
			}

			// Phalanx-Log
			if (pubLogFileType == HlpMain.LogFileType.Server)
			{
				// The first matching test wins, so order matters: "Phalanx POP3 server " must be
				// tested before the broader "Phalanx " or it would get DimGray.
				if (sTextMessage.Contains(" Message filtering "))
					li.ForeColor = Color.BlueViolet;
				else if (sTextMessage.Contains(" Partial message filtering "))
					li.ForeColor = Color.BlueViolet;
				else if (sTextMessage.Contains(" Receiving message header first"))
					li.ForeColor = Color.BlueViolet;
				else if (sTextMessage.StartsWith("Connection "))
					li.ForeColor = Color.DarkCyan;
				else if (sTextMessage.StartsWith("Phalanx POP3 server "))
					li.ForeColor = Color.DarkMagenta;
				else if (sTextMessage.StartsWith("Phalanx "))
					li.ForeColor = Color.DimGray;
				else if (sTextMessage.StartsWith("Incoming connection handling "))
					li.ForeColor = Color.DarkMagenta;
				else if (sTextMessage.StartsWith("Update: "))
					li.ForeColor = Color.DimGray;
				else if (sTextMessage.StartsWith("Init: "))
					li.ForeColor = Color.DimGray;
				else if (sTextMessage.StartsWith("Final: "))
					li.ForeColor = Color.DimGray;
				else if (sTextMessage.Contains(" < "))
					li.ForeColor = Color.DarkGreen;
				else if (sTextMessage.Contains(" > "))
					li.ForeColor = Color.Navy;
			}

			// Client-Log 
			else if (pubLogFileType == HlpMain.LogFileType.Client)
			{
				// Client lines are coloured by their leading direction marker, "< " or "> ".
				if (sTextMessage.StartsWith("Connection "))
					li.ForeColor = Color.DarkCyan;
				else if (sTextMessage.StartsWith("< "))
					li.ForeColor = Color.DarkGreen;
				else if (sTextMessage.StartsWith("> "))
					li.ForeColor = Color.Navy;
			}

			// Message-Log
			else if (pubLogFileType == HlpMain.LogFileType.Message)
			{
				// The regex "^\s\s.+: " is tested before StartsWith("  "), so indented lines
				// containing ": " get DimGray and other indented lines get Olive.
				if (sTextMessage.StartsWith("=== MESSAGE "))
					li.ForeColor = Color.BlueViolet;

				else if (Regex.Match(sTextMessage, "^Header .+ added by last rule\\.").Success)
					li.ForeColor = Color.Chocolate;
				else if (sTextMessage.StartsWith("Processing aborted by "))
					li.ForeColor = Color.Chocolate;

				else if (Regex.Match(sTextMessage, @"^\s\s.+: ").Success)
					li.ForeColor = Color.DimGray;
				else if (sTextMessage.StartsWith("DNSBL-Check: "))
					li.ForeColor = Color.Olive;
				else if (sTextMessage.StartsWith("URLBL-Check: "))
					li.ForeColor = Color.Olive;
				else if (sTextMessage.StartsWith("Match: "))
					li.ForeColor = Color.Navy;
				else if (sTextMessage.StartsWith("Message marked as HAM"))
					li.ForeColor = Color.Chocolate;
				else if (sTextMessage.StartsWith("Message reached the minimum score "))
					li.ForeColor = Color.Chocolate;
				else if (sTextMessage.StartsWith("Message marked as SPAM"))
					li.ForeColor = Color.Chocolate;
				else if (sTextMessage.StartsWith("Message reached the maximum score "))
					li.ForeColor = Color.Chocolate;
				else if (sTextMessage.StartsWith("Bayes "))
					li.ForeColor = Color.Olive;
				else if (sTextMessage.StartsWith("  "))
					li.ForeColor = Color.Olive;
				else if (sTextMessage.StartsWith("Final score: "))
				{
					// The final score line is coloured by the verdict tag it contains; with
					// neither tag it is black.
					if (sTextMessage.Contains(" (SPAM), "))
						li.ForeColor = Color.DarkRed;
					else if (sTextMessage.Contains(" (HAM), "))
						li.ForeColor = Color.DarkGreen;
					else
						li.ForeColor = Color.Black;
				}
			}

			// Fehler ueberschreibt alles
			if (sTextMessage.StartsWith("ERROR: "))
				li.ForeColor = Color.Red;


			// The message fills the first column and the time becomes the subitem for the second
			// column.
			li.Text = sTextMessage;
			li.SubItems.Add(sTextTime);
			e.Item = li;
		}


		private void LoadLogFile(string sFileName)
		{
			// LoadLogFile always reads pubLogFile.
			slState.Text = Lang.GetStr("LogView.slState.Loading", "Protokoll wird geladen...");
			// Forces the status strip to repaint before the read, which blocks the UI thread.
			sbLog.Refresh();

			// With the size set to 0 first, the view requests no rows from privLogList while it is
			// being refilled.
			lvLog.VirtualListSize = 0;			
			Fnc.LoadTextFileToStringList(pubLogFile, ref privLogList, false, true);
			lvLog.VirtualListSize = privLogList.Count;

			// Focuses and scrolls to the last line, so the end of the log is visible after each
			// load or refresh.
			if (lvLog.Items.Count > 0)
			{
				lvLog.Items[lvLog.Items.Count - 1].Focused = true;
				lvLog.Items[lvLog.Items.Count - 1].EnsureVisible();
			}

			// Spaltenbreite anpassen
			if (pubLogFileType == HlpMain.LogFileType.Message)
				colTime.Width = 0;
			else if (lvLog.Items.Count > 0)
				colTime.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
			// The time column is sized to its content only when rows exist; with an empty list it
			// keeps its previous width.
			colText.Width = lvLog.ClientSize.Width - colTime.Width;

			// The file is checked again after reading, so a missing file shows the error text and
			// no size figures.
			if (!File.Exists(pubLogFile))
			{
				slState.Text = Lang.GetStr("LogView.slState.Error", "Protokoll kann nicht geladen werden.");
				return;
			}
			System.IO.FileInfo fDI = new System.IO.FileInfo(pubLogFile);
			// The three values are passed as one string separated by '\0' characters. For example,
			// 2500 lines and 1572864 bytes give 2,500, 1,536 and 1.50, with separators depending
			// on the culture; the KB value is truncated by integer division.
			slState.Text = Lang.GetStr("LogView.slState.Info", "{0} Zeilen ({1} KB / {2} MB) geladen.", privLogList.Count.ToString("#,##0") + "\0" + (fDI.Length / 1024).ToString("#,##0") + "\0" + (fDI.Length / 1024.0 / 1024.0).ToString("#,##0.00"));
		}


		private void pnlTop_Resize(object sender, System.EventArgs e)
		{
			// Right-aligns the button with a 3-pixel margin and stretches the text box up to 3
			// pixels before it. At a panel width of 632, the button's Left is 491 and the box
			// width is 377.
			btnSearch.Left = pnlTop.ClientSize.Width - btnSearch.Width - 3;
			txtSearch.Width = btnSearch.Left - txtSearch.Left - 3;
			txtSearch.Focus();
		}

		private void txtSearch_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter arrives as character 13 ('\r'), which equals (char)Keys.Enter.
			if (e.KeyChar == (char)Keys.Enter)
				btnSearch_Click(sender, e);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// An empty search term does nothing and shows no message.
			if (txtSearch.Text.Length == 0)
				return;

			// Alle Einträge durchsuchen
			int iStartPos = 0;
			// Holding Shift reverses the search direction.
			if (Control.ModifierKeys != Keys.Shift)
			{
				// Zeile ermitteln, ab der gesucht werden soll
				if (lvLog.SelectedIndices.Count > 0)
					iStartPos = lvLog.SelectedIndices[0] + 1;
				// Searching starts just after the selection; past the last row it wraps to 0. For
				// example, with 10 rows and row 9 selected, the start becomes 0.
				if (iStartPos > (lvLog.Items.Count - 1))
					iStartPos = 0;

				// Alle Zeilen nach Suchtext durchsuchen (und bei Fund aufhören)
				for (int i = iStartPos; i < privLogList.Count; i++)
				{
					// The raw line is tested, including its bracketed time, so a term can also
					// match timestamps.
					if (privLogList[i].IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) > -1)
					{
						// The old selection is cleared, so exactly one row is selected after a
						// hit.
						lvLog.SelectedIndices.Clear();
						lvLog.EnsureVisible(i);
						lvLog.Items[i].Selected = true;
						lvLog.Items[i].Focused = true;
						return;
					}
				}

				// Nix gefunden, also alle nach Zeilen davor
				// (falls Suche nicht mit der ersten Zeile begonnen hat, ansonsten externe Schleife wird NICHT durchlaufen!)
				for (int i = 0; i < iStartPos; i++)
				{
					if (privLogList[i].IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) > -1)
					{
						lvLog.SelectedIndices.Clear();
						lvLog.EnsureVisible(i);
						lvLog.Items[i].Selected = true;
						lvLog.Items[i].Focused = true;
						return;
					}
				}
			}
			else
			{
				// Zeile ermitteln, ab der Rückwärts gesucht werden soll
				if (lvLog.SelectedIndices.Count > 0)
					iStartPos = lvLog.SelectedIndices[0] - 1;
				else
					iStartPos = privLogList.Count - 1;

				// Alle Zeilen nach Suchtext durchsuchen (und bei Fund aufhören)
				if (iStartPos > -1)
				{
					// With row 0 selected the start is -1, so this loop is skipped and the wrap
					// loop below covers every row from the last down to 0.
					for (int i = iStartPos; i > -1; i--)
					{
						if (privLogList[i].IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) > -1)
						{
							lvLog.SelectedIndices.Clear();
							lvLog.EnsureVisible(i);
							lvLog.Items[i].Selected = true;
							lvLog.Items[i].Focused = true;
							return;
						}
					}
				}

				// Nix gefunden, also alle Zeilen danach
				// (falls Suche nicht mit der letzten Zeile begonnen hat, ansonsten externe Schleife wird NICHT durchlaufen!)
				for (int i = (privLogList.Count - 1); i > iStartPos; i--)
				{
					// Wraps from the last row down to just above the start row, so each row is
					// tested at most once.
					if (privLogList[i].IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) > -1)
					{
						lvLog.SelectedIndices.Clear();
						lvLog.EnsureVisible(i);
						lvLog.Items[i].Selected = true;
						lvLog.Items[i].Focused = true;
						return;
					}
				}
			}


			// hier unten kommt man nur hin, wenn nix gefunden wurde ...
			MessageBox.Show(Lang.GetStr("LogView.MsgSearchNoHitText", "Der Suchbegriff \"{0}\" wurde nicht gefunden.", txtSearch.Text), Lang.GetStr("LogView.MsgSearchNoHitTitle", "Suchen"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void mnuLogLogRefresh_Click(object sender, EventArgs e)
		{
			LoadLogFile(pubLogFile);
		}

		private void mnuLogLogOpen_Click(object sender, EventArgs e)
		{
			// The dialog opens in the configured log folder.
			dlgOpen.InitialDirectory = HlpMain.Config.LogFilePath;
			if (dlgOpen.ShowDialog() == DialogResult.OK)
			{
				pubLogFile = dlgOpen.FileName;
				pubLogFileType = HlpMain.LogFileType.Server;

				// The type is guessed from the start of the file name, ignoring case: "client"
				// means Client, "message" means Message, and anything else stays Server.
				if (Fnc.GetFileName(pubLogFile).StartsWith("client", StringComparison.OrdinalIgnoreCase))
					pubLogFileType = HlpMain.LogFileType.Client;
				if (Fnc.GetFileName(pubLogFile).StartsWith("message", StringComparison.OrdinalIgnoreCase))
					pubLogFileType = HlpMain.LogFileType.Message;

				// LoadLogFile also resets the column widths and the status text for the new type.
				LoadLogFile(pubLogFile);
			}
		}

		private void mnuLogLogClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void mnuEditCopy_Click(object sender, EventArgs e)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			// Visits every row index and copies the raw line from privLogList, so the timestamp
			// keeps its bracket form and each line ends in CRLF.
			for (int i = 0; i < lvLog.Items.Count; i++)
			{
				if (lvLog.Items[i].Selected)
				{
					sb.Append(privLogList[i] + "\r\n");
				}
			}

			// The clipboard is set only when at least one line was selected.
			if (sb.Length > 0)
				Clipboard.SetText(sb.ToString());
		}
	}
}
