namespace Phalanx
{
	partial class formBayesTrain
	{
		private System.Windows.Forms.ListView lvMails;
		private System.Windows.Forms.ColumnHeader colSH;
		private System.Windows.Forms.ColumnHeader colFrom;
		private System.Windows.Forms.ColumnHeader colTo;
		private System.Windows.Forms.ColumnHeader colSubject;
		private System.Windows.Forms.ColumnHeader colDateRcv;
		private System.Windows.Forms.ToolStrip tbMails;
		private System.Windows.Forms.StatusStrip sbMails;
		private System.Windows.Forms.ContextMenuStrip pmnuMails;
		private System.Windows.Forms.ToolStripMenuItem pmnuMailsAsHam;
		private System.Windows.Forms.ToolStripMenuItem pmnuMailsAsSpam;
		private System.Windows.Forms.ImageList ilMails;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem pmnuMailsSave;
		private System.Windows.Forms.ToolStripMenuItem pmnuMailsRemove;
		private System.Windows.Forms.ToolStripStatusLabel slStatus;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem pmnuMailsSelAll;
		private System.Windows.Forms.ToolStripMenuItem pmnuMailsRemoveAll;
		private System.Windows.Forms.ToolStripButton tbMailsAsHam;
		private System.Windows.Forms.ToolStripButton tbMailsAsSpam;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton tbMailsSave;
		private System.Windows.Forms.ToolStripButton tbMailsRemove;
		private System.Windows.Forms.ToolStripButton tbMailsRemoveAll;
		private System.Windows.Forms.ColumnHeader colScore;
		private System.Windows.Forms.ToolStripButton tbMailsAsNone;
		private System.Windows.Forms.ToolStripMenuItem pmnuMailsAsNone;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formBayesTrain));
			this.lvMails = new System.Windows.Forms.ListView();
			this.colSH = new System.Windows.Forms.ColumnHeader();
			this.colScore = new System.Windows.Forms.ColumnHeader();
			this.colFrom = new System.Windows.Forms.ColumnHeader();
			this.colTo = new System.Windows.Forms.ColumnHeader();
			this.colSubject = new System.Windows.Forms.ColumnHeader();
			this.colDateRcv = new System.Windows.Forms.ColumnHeader();
			this.pmnuMails = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.pmnuMailsAsSpam = new System.Windows.Forms.ToolStripMenuItem();
			this.pmnuMailsAsHam = new System.Windows.Forms.ToolStripMenuItem();
			this.pmnuMailsAsNone = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.pmnuMailsSave = new System.Windows.Forms.ToolStripMenuItem();
			this.pmnuMailsRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.pmnuMailsRemoveAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.pmnuMailsSelAll = new System.Windows.Forms.ToolStripMenuItem();
			this.ilMails = new System.Windows.Forms.ImageList(this.components);
			this.tbMails = new System.Windows.Forms.ToolStrip();
			this.tbMailsAsSpam = new System.Windows.Forms.ToolStripButton();
			this.tbMailsAsHam = new System.Windows.Forms.ToolStripButton();
			this.tbMailsAsNone = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tbMailsSave = new System.Windows.Forms.ToolStripButton();
			this.tbMailsRemove = new System.Windows.Forms.ToolStripButton();
			this.tbMailsRemoveAll = new System.Windows.Forms.ToolStripButton();
			this.sbMails = new System.Windows.Forms.StatusStrip();
			this.slStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.pmnuMails.SuspendLayout();
			this.tbMails.SuspendLayout();
			this.sbMails.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvMails
			// 
			this.lvMails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.colSH,
				this.colScore,
				this.colFrom,
				this.colTo,
				this.colSubject,
				this.colDateRcv});
			this.lvMails.ContextMenuStrip = this.pmnuMails;
			this.lvMails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMails.FullRowSelect = true;
			this.lvMails.HideSelection = false;
			this.lvMails.Location = new System.Drawing.Point(0, 25);
			this.lvMails.Name = "lvMails";
			this.lvMails.ShowGroups = false;
			this.lvMails.ShowItemToolTips = true;
			this.lvMails.Size = new System.Drawing.Size(763, 437);
			this.lvMails.StateImageList = this.ilMails;
			this.lvMails.TabIndex = 0;
			this.lvMails.UseCompatibleStateImageBehavior = false;
			this.lvMails.View = System.Windows.Forms.View.Details;
			this.lvMails.VirtualMode = true;
			this.lvMails.Resize += new System.EventHandler(this.lvMails_Resize);
			this.lvMails.VirtualItemsSelectionRangeChanged += new System.Windows.Forms.ListViewVirtualItemsSelectionRangeChangedEventHandler(this.lvMails_VirtualItemsSelectionRangeChanged);
			this.lvMails.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvMails_ColumnClick);
			this.lvMails.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvMails_RetrieveVirtualItem);
			this.lvMails.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvMails_ItemSelectionChanged);
			// 
			// colSH
			// 
			this.colSH.Tag = "SH";
			this.colSH.Text = "S / H / N";
			// 
			// colScore
			// 
			this.colScore.Tag = "SCORE";
			this.colScore.Text = "Score";
			this.colScore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colScore.Width = 43;
			// 
			// colFrom
			// 
			this.colFrom.Tag = "FROM";
			this.colFrom.Text = "Absender";
			this.colFrom.Width = 125;
			// 
			// colTo
			// 
			this.colTo.Tag = "TO";
			this.colTo.Text = "Empfänger";
			this.colTo.Width = 125;
			// 
			// colSubject
			// 
			this.colSubject.Tag = "SUBJECT";
			this.colSubject.Text = "Betreff";
			this.colSubject.Width = 200;
			// 
			// colDateRcv
			// 
			this.colDateRcv.Tag = "DATERCV";
			this.colDateRcv.Text = "Datum / Zeit";
			this.colDateRcv.Width = 115;
			// 
			// pmnuMails
			// 
			this.pmnuMails.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.pmnuMailsAsSpam,
				this.pmnuMailsAsHam,
				this.pmnuMailsAsNone,
				this.toolStripMenuItem1,
				this.pmnuMailsSave,
				this.pmnuMailsRemove,
				this.pmnuMailsRemoveAll,
				this.toolStripMenuItem2,
				this.pmnuMailsSelAll});
			this.pmnuMails.Name = "pmnuMails";
			this.pmnuMails.Size = new System.Drawing.Size(302, 170);
			// 
			// pmnuMailsAsSpam
			// 
			this.pmnuMailsAsSpam.Image = ((System.Drawing.Image)(resources.GetObject("pmnuMailsAsSpam.Image")));
			this.pmnuMailsAsSpam.Name = "pmnuMailsAsSpam";
			this.pmnuMailsAsSpam.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.S)));
			this.pmnuMailsAsSpam.Size = new System.Drawing.Size(301, 22);
			this.pmnuMailsAsSpam.Text = "Als \"Spam\" einstufen";
			this.pmnuMailsAsSpam.Click += new System.EventHandler(this.pmnuMailsAsSpam_Click);
			// 
			// pmnuMailsAsHam
			// 
			this.pmnuMailsAsHam.Image = ((System.Drawing.Image)(resources.GetObject("pmnuMailsAsHam.Image")));
			this.pmnuMailsAsHam.Name = "pmnuMailsAsHam";
			this.pmnuMailsAsHam.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.H)));
			this.pmnuMailsAsHam.Size = new System.Drawing.Size(301, 22);
			this.pmnuMailsAsHam.Text = "Als \"Ham\" einstufen";
			this.pmnuMailsAsHam.Click += new System.EventHandler(this.pmnuMailsAsHam_Click);
			// 
			// pmnuMailsAsNone
			// 
			this.pmnuMailsAsNone.Image = global::Phalanx.Properties.Resources.MailNone;
			this.pmnuMailsAsNone.Name = "pmnuMailsAsNone";
			this.pmnuMailsAsNone.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.N)));
			this.pmnuMailsAsNone.Size = new System.Drawing.Size(301, 22);
			this.pmnuMailsAsNone.Text = "Nicht lernen";
			this.pmnuMailsAsNone.Click += new System.EventHandler(this.pmnuMailsAsNone_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(298, 6);
			// 
			// pmnuMailsSave
			// 
			this.pmnuMailsSave.Image = global::Phalanx.Properties.Resources.Save;
			this.pmnuMailsSave.Name = "pmnuMailsSave";
			this.pmnuMailsSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.pmnuMailsSave.Size = new System.Drawing.Size(301, 22);
			this.pmnuMailsSave.Text = "Speichern";
			this.pmnuMailsSave.Click += new System.EventHandler(this.pmnuMailsSave_Click);
			// 
			// pmnuMailsRemove
			// 
			this.pmnuMailsRemove.Image = global::Phalanx.Properties.Resources.Remove;
			this.pmnuMailsRemove.Name = "pmnuMailsRemove";
			this.pmnuMailsRemove.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
			this.pmnuMailsRemove.Size = new System.Drawing.Size(301, 22);
			this.pmnuMailsRemove.Text = "Bestätigen";
			this.pmnuMailsRemove.Click += new System.EventHandler(this.pmnuMailsRemove_Click);
			// 
			// pmnuMailsRemoveAll
			// 
			this.pmnuMailsRemoveAll.Image = global::Phalanx.Properties.Resources.RemoveAll;
			this.pmnuMailsRemoveAll.Name = "pmnuMailsRemoveAll";
			this.pmnuMailsRemoveAll.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.R)));
			this.pmnuMailsRemoveAll.Size = new System.Drawing.Size(301, 22);
			this.pmnuMailsRemoveAll.Text = "Alle bestätigen";
			this.pmnuMailsRemoveAll.Click += new System.EventHandler(this.pmnuMailsRemoveAll_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(298, 6);
			// 
			// pmnuMailsSelAll
			// 
			this.pmnuMailsSelAll.Name = "pmnuMailsSelAll";
			this.pmnuMailsSelAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.pmnuMailsSelAll.Size = new System.Drawing.Size(301, 22);
			this.pmnuMailsSelAll.Text = "Alle Nachrichten auswählen";
			this.pmnuMailsSelAll.Click += new System.EventHandler(this.pmnuMailsSelAll_Click);
			// 
			// ilMails
			// 
			this.ilMails.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilMails.ImageStream")));
			this.ilMails.TransparentColor = System.Drawing.Color.Transparent;
			this.ilMails.Images.SetKeyName(0, "MailNone.gif");
			this.ilMails.Images.SetKeyName(1, "MailSpam.gif");
			this.ilMails.Images.SetKeyName(2, "MailHam.gif");
			// 
			// tbMails
			// 
			this.tbMails.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tbMailsAsSpam,
				this.tbMailsAsHam,
				this.tbMailsAsNone,
				this.toolStripSeparator1,
				this.tbMailsSave,
				this.tbMailsRemove,
				this.tbMailsRemoveAll});
			this.tbMails.Location = new System.Drawing.Point(0, 0);
			this.tbMails.Name = "tbMails";
			this.tbMails.Size = new System.Drawing.Size(763, 25);
			this.tbMails.TabIndex = 1;
			this.tbMails.Text = "toolStrip1";
			// 
			// tbMailsAsSpam
			// 
			this.tbMailsAsSpam.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbMailsAsSpam.Image = ((System.Drawing.Image)(resources.GetObject("tbMailsAsSpam.Image")));
			this.tbMailsAsSpam.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbMailsAsSpam.Name = "tbMailsAsSpam";
			this.tbMailsAsSpam.Size = new System.Drawing.Size(23, 22);
			this.tbMailsAsSpam.ToolTipText = "Nachricht als \"Spam\" einstufen";
			this.tbMailsAsSpam.Click += new System.EventHandler(this.pmnuMailsAsSpam_Click);
			// 
			// tbMailsAsHam
			// 
			this.tbMailsAsHam.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbMailsAsHam.Image = global::Phalanx.Properties.Resources.MailHam;
			this.tbMailsAsHam.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbMailsAsHam.Name = "tbMailsAsHam";
			this.tbMailsAsHam.Size = new System.Drawing.Size(23, 22);
			this.tbMailsAsHam.ToolTipText = "Nachricht als \"Ham\" einstufen";
			this.tbMailsAsHam.Click += new System.EventHandler(this.pmnuMailsAsHam_Click);
			// 
			// tbMailsAsNone
			// 
			this.tbMailsAsNone.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbMailsAsNone.Image = global::Phalanx.Properties.Resources.MailNone;
			this.tbMailsAsNone.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbMailsAsNone.Name = "tbMailsAsNone";
			this.tbMailsAsNone.Size = new System.Drawing.Size(23, 22);
			this.tbMailsAsNone.ToolTipText = "Nachricht nicht lernen";
			this.tbMailsAsNone.Click += new System.EventHandler(this.pmnuMailsAsNone_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// tbMailsSave
			// 
			this.tbMailsSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbMailsSave.Image = global::Phalanx.Properties.Resources.Save;
			this.tbMailsSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbMailsSave.Name = "tbMailsSave";
			this.tbMailsSave.Size = new System.Drawing.Size(23, 22);
			this.tbMailsSave.ToolTipText = "Speichern";
			this.tbMailsSave.Click += new System.EventHandler(this.pmnuMailsSave_Click);
			// 
			// tbMailsRemove
			// 
			this.tbMailsRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbMailsRemove.Image = global::Phalanx.Properties.Resources.Remove;
			this.tbMailsRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbMailsRemove.Name = "tbMailsRemove";
			this.tbMailsRemove.Size = new System.Drawing.Size(23, 22);
			this.tbMailsRemove.ToolTipText = "Bestätigen";
			this.tbMailsRemove.Click += new System.EventHandler(this.pmnuMailsRemove_Click);
			// 
			// tbMailsRemoveAll
			// 
			this.tbMailsRemoveAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbMailsRemoveAll.Image = global::Phalanx.Properties.Resources.RemoveAll;
			this.tbMailsRemoveAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbMailsRemoveAll.Name = "tbMailsRemoveAll";
			this.tbMailsRemoveAll.Size = new System.Drawing.Size(23, 22);
			this.tbMailsRemoveAll.ToolTipText = "Alle bestätigen";
			this.tbMailsRemoveAll.Click += new System.EventHandler(this.pmnuMailsRemoveAll_Click);
			// 
			// sbMails
			// 
			this.sbMails.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.slStatus});
			this.sbMails.Location = new System.Drawing.Point(0, 462);
			this.sbMails.Name = "sbMails";
			this.sbMails.Size = new System.Drawing.Size(763, 22);
			this.sbMails.TabIndex = 2;
			this.sbMails.Text = "statusStrip1";
			// 
			// slStatus
			// 
			this.slStatus.Name = "slStatus";
			this.slStatus.Size = new System.Drawing.Size(106, 17);
			this.slStatus.Text = "                                 ";
			// 
			// formBayesTrain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(763, 484);
			this.Controls.Add(this.lvMails);
			this.Controls.Add(this.sbMails);
			this.Controls.Add(this.tbMails);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimizeBox = false;
			this.Name = "formBayesTrain";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Bayes-Filter korrigieren";
			this.Load += new System.EventHandler(this.formBayesTrain_Load);
			this.Shown += new System.EventHandler(this.formBayesTrain_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.formBayesTrain_FormClosing);
			this.Resize += new System.EventHandler(this.formBayesTrain_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.formBayesTrain_KeyDown);
			this.pmnuMails.ResumeLayout(false);
			this.tbMails.ResumeLayout(false);
			this.tbMails.PerformLayout();
			this.sbMails.ResumeLayout(false);
			this.sbMails.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
