namespace Phalanx
{
   partial class formStatistics
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formStatistics));
         System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Kopfzeilen", System.Windows.Forms.HorizontalAlignment.Left);
         System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Nachrichten", System.Windows.Forms.HorizontalAlignment.Left);
         System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Bayes", System.Windows.Forms.HorizontalAlignment.Left);
         System.Windows.Forms.ListViewGroup listViewGroup4 = new System.Windows.Forms.ListViewGroup("Bayes-Datenbank", System.Windows.Forms.HorizontalAlignment.Left);
         this.sbStat = new System.Windows.Forms.StatusStrip();
         this.slState = new System.Windows.Forms.ToolStripStatusLabel();
         this.ilStat = new System.Windows.Forms.ImageList(this.components);
         this.pnlStatFormBack = new System.Windows.Forms.Panel();
         this.tcStat = new System.Windows.Forms.TabControl();
         this.tabStat = new System.Windows.Forms.TabPage();
         this.lvStat = new System.Windows.Forms.ListView();
         this.colStatNone = new System.Windows.Forms.ColumnHeader();
         this.colStatName = new System.Windows.Forms.ColumnHeader();
         this.colStatValue = new System.Windows.Forms.ColumnHeader();
         this.pnlStatBottom = new System.Windows.Forms.Panel();
         this.btnStatReset = new System.Windows.Forms.Button();
         this.tabHits = new System.Windows.Forms.TabPage();
         this.lvHits = new System.Windows.Forms.ListView();
         this.colRules = new System.Windows.Forms.ColumnHeader();
         this.colRuleCount = new System.Windows.Forms.ColumnHeader();
         this.pnlHitSearch = new System.Windows.Forms.Panel();
         this.btnSearch = new System.Windows.Forms.Button();
         this.txtSearch = new System.Windows.Forms.TextBox();
         this.lblSearch = new System.Windows.Forms.Label();
         this.lblHitsText = new System.Windows.Forms.Label();
         this.tabDnsblUrlbl = new System.Windows.Forms.TabPage();
         this.lvDnsblUrlbl = new System.Windows.Forms.ListView();
         this.colBLServer = new System.Windows.Forms.ColumnHeader();
         this.colBLQueries = new System.Windows.Forms.ColumnHeader();
         this.colBLHits = new System.Windows.Forms.ColumnHeader();
         this.colBLTime = new System.Windows.Forms.ColumnHeader();
         this.colBLTimeouts = new System.Windows.Forms.ColumnHeader();
         this.sbStat.SuspendLayout();
         this.pnlStatFormBack.SuspendLayout();
         this.tcStat.SuspendLayout();
         this.tabStat.SuspendLayout();
         this.pnlStatBottom.SuspendLayout();
         this.tabHits.SuspendLayout();
         this.pnlHitSearch.SuspendLayout();
         this.tabDnsblUrlbl.SuspendLayout();
         this.SuspendLayout();
         // 
         // sbStat
         // 
         this.sbStat.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.slState});
         this.sbStat.Location = new System.Drawing.Point(0, 494);
         this.sbStat.Name = "sbStat";
         this.sbStat.Size = new System.Drawing.Size(517, 22);
         this.sbStat.TabIndex = 3;
         this.sbStat.Text = "statusStrip1";
         // 
         // slState
         // 
         this.slState.Name = "slState";
         this.slState.Size = new System.Drawing.Size(85, 17);
         this.slState.Text = "                          ";
         // 
         // ilStat
         // 
         this.ilStat.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilStat.ImageStream")));
         this.ilStat.TransparentColor = System.Drawing.Color.Transparent;
         this.ilStat.Images.SetKeyName(0, "OptRules.gif");
         this.ilStat.Images.SetKeyName(1, "OptDnsbl.gif");
         this.ilStat.Images.SetKeyName(2, "OptUrlbl.gif");
         // 
         // pnlStatFormBack
         // 
         this.pnlStatFormBack.Controls.Add(this.tcStat);
         this.pnlStatFormBack.Dock = System.Windows.Forms.DockStyle.Fill;
         this.pnlStatFormBack.Location = new System.Drawing.Point(0, 0);
         this.pnlStatFormBack.Name = "pnlStatFormBack";
         this.pnlStatFormBack.Padding = new System.Windows.Forms.Padding(6);
         this.pnlStatFormBack.Size = new System.Drawing.Size(517, 494);
         this.pnlStatFormBack.TabIndex = 6;
         // 
         // tcStat
         // 
         this.tcStat.Controls.Add(this.tabStat);
         this.tcStat.Controls.Add(this.tabHits);
         this.tcStat.Controls.Add(this.tabDnsblUrlbl);
         this.tcStat.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tcStat.Location = new System.Drawing.Point(6, 6);
         this.tcStat.Name = "tcStat";
         this.tcStat.SelectedIndex = 0;
         this.tcStat.Size = new System.Drawing.Size(505, 482);
         this.tcStat.TabIndex = 6;
         this.tcStat.SelectedIndexChanged += new System.EventHandler(this.tcStat_SelectedIndexChanged);
         // 
         // tabStat
         // 
         this.tabStat.Controls.Add(this.lvStat);
         this.tabStat.Controls.Add(this.pnlStatBottom);
         this.tabStat.Location = new System.Drawing.Point(4, 22);
         this.tabStat.Name = "tabStat";
         this.tabStat.Padding = new System.Windows.Forms.Padding(6);
         this.tabStat.Size = new System.Drawing.Size(497, 456);
         this.tabStat.TabIndex = 0;
         this.tabStat.Text = "Statistiken";
         this.tabStat.UseVisualStyleBackColor = true;
         // 
         // lvStat
         // 
         this.lvStat.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colStatNone,
            this.colStatName,
            this.colStatValue});
         this.lvStat.Dock = System.Windows.Forms.DockStyle.Fill;
         this.lvStat.FullRowSelect = true;
         listViewGroup1.Header = "Kopfzeilen";
         listViewGroup1.Name = "lvgHeaders";
         listViewGroup2.Header = "Nachrichten";
         listViewGroup2.Name = "lvgMessages";
         listViewGroup3.Header = "Bayes";
         listViewGroup3.Name = "lvgBayes";
         listViewGroup4.Header = "Bayes-Datenbank";
         listViewGroup4.Name = "lvgBayesDB";
         this.lvStat.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2,
            listViewGroup3,
            listViewGroup4});
         this.lvStat.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
         this.lvStat.Location = new System.Drawing.Point(6, 6);
         this.lvStat.Name = "lvStat";
         this.lvStat.Size = new System.Drawing.Size(485, 417);
         this.lvStat.TabIndex = 0;
         this.lvStat.UseCompatibleStateImageBehavior = false;
         this.lvStat.View = System.Windows.Forms.View.Details;
         // 
         // colStatNone
         // 
         this.colStatNone.Text = "";
         this.colStatNone.Width = 25;
         // 
         // colStatName
         // 
         this.colStatName.Text = "";
         this.colStatName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.colStatName.Width = 150;
         // 
         // colStatValue
         // 
         this.colStatValue.Text = "";
         this.colStatValue.Width = 200;
         // 
         // pnlStatBottom
         // 
         this.pnlStatBottom.Controls.Add(this.btnStatReset);
         this.pnlStatBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.pnlStatBottom.Location = new System.Drawing.Point(6, 423);
         this.pnlStatBottom.Name = "pnlStatBottom";
         this.pnlStatBottom.Size = new System.Drawing.Size(485, 27);
         this.pnlStatBottom.TabIndex = 1;
         // 
         // btnStatReset
         // 
         this.btnStatReset.Location = new System.Drawing.Point(0, 3);
         this.btnStatReset.Name = "btnStatReset";
         this.btnStatReset.Size = new System.Drawing.Size(192, 23);
         this.btnStatReset.TabIndex = 0;
         this.btnStatReset.Text = "Statistiken zurücksetzen";
         this.btnStatReset.UseVisualStyleBackColor = true;
         this.btnStatReset.Click += new System.EventHandler(this.btnStatReset_Click);
         // 
         // tabHits
         // 
         this.tabHits.Controls.Add(this.lvHits);
         this.tabHits.Controls.Add(this.pnlHitSearch);
         this.tabHits.Controls.Add(this.lblHitsText);
         this.tabHits.Location = new System.Drawing.Point(4, 22);
         this.tabHits.Name = "tabHits";
         this.tabHits.Padding = new System.Windows.Forms.Padding(6);
         this.tabHits.Size = new System.Drawing.Size(497, 456);
         this.tabHits.TabIndex = 1;
         this.tabHits.Text = "Treffer-Statistik";
         this.tabHits.UseVisualStyleBackColor = true;
         // 
         // lvHits
         // 
         this.lvHits.BackColor = System.Drawing.Color.White;
         this.lvHits.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colRules,
            this.colRuleCount});
         this.lvHits.Dock = System.Windows.Forms.DockStyle.Fill;
         this.lvHits.FullRowSelect = true;
         this.lvHits.HideSelection = false;
         this.lvHits.LabelWrap = false;
         this.lvHits.Location = new System.Drawing.Point(6, 33);
         this.lvHits.MultiSelect = false;
         this.lvHits.Name = "lvHits";
         this.lvHits.ShowGroups = false;
         this.lvHits.ShowItemToolTips = true;
         this.lvHits.Size = new System.Drawing.Size(485, 399);
         this.lvHits.TabIndex = 5;
         this.lvHits.UseCompatibleStateImageBehavior = false;
         this.lvHits.View = System.Windows.Forms.View.Details;
         this.lvHits.VirtualMode = true;
         this.lvHits.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvHits_ColumnClick);
         this.lvHits.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvHits_RetrieveVirtualItem);
         // 
         // colRules
         // 
         this.colRules.Tag = "RULE";
         this.colRules.Text = "Regel";
         this.colRules.Width = 400;
         // 
         // colRuleCount
         // 
         this.colRuleCount.Tag = "COUNT";
         this.colRuleCount.Text = "Treffer";
         this.colRuleCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.colRuleCount.Width = 55;
         // 
         // pnlHitSearch
         // 
         this.pnlHitSearch.Controls.Add(this.btnSearch);
         this.pnlHitSearch.Controls.Add(this.txtSearch);
         this.pnlHitSearch.Controls.Add(this.lblSearch);
         this.pnlHitSearch.Dock = System.Windows.Forms.DockStyle.Top;
         this.pnlHitSearch.Location = new System.Drawing.Point(6, 6);
         this.pnlHitSearch.Name = "pnlHitSearch";
         this.pnlHitSearch.Size = new System.Drawing.Size(485, 27);
         this.pnlHitSearch.TabIndex = 7;
         this.pnlHitSearch.Resize += new System.EventHandler(this.pnlHitSearch_Resize);
         // 
         // btnSearch
         // 
         this.btnSearch.Image = global::Phalanx.Properties.Resources.Search;
         this.btnSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.btnSearch.Location = new System.Drawing.Point(336, 2);
         this.btnSearch.Name = "btnSearch";
         this.btnSearch.Size = new System.Drawing.Size(138, 23);
         this.btnSearch.TabIndex = 2;
         this.btnSearch.Text = "Suchen";
         this.btnSearch.UseVisualStyleBackColor = true;
         this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
         // 
         // txtSearch
         // 
         this.txtSearch.Location = new System.Drawing.Point(105, 3);
         this.txtSearch.Name = "txtSearch";
         this.txtSearch.Size = new System.Drawing.Size(222, 21);
         this.txtSearch.TabIndex = 1;
         this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
         // 
         // lblSearch
         // 
         this.lblSearch.AutoSize = true;
         this.lblSearch.Location = new System.Drawing.Point(0, 6);
         this.lblSearch.Name = "lblSearch";
         this.lblSearch.Size = new System.Drawing.Size(66, 13);
         this.lblSearch.TabIndex = 0;
         this.lblSearch.Text = "Suchbegriff:";
         // 
         // lblHitsText
         // 
         this.lblHitsText.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.lblHitsText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblHitsText.Location = new System.Drawing.Point(6, 432);
         this.lblHitsText.Name = "lblHitsText";
         this.lblHitsText.Size = new System.Drawing.Size(485, 18);
         this.lblHitsText.TabIndex = 6;
         this.lblHitsText.Text = "Bitte warten...";
         this.lblHitsText.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
         // 
         // tabDnsblUrlbl
         // 
         this.tabDnsblUrlbl.Controls.Add(this.lvDnsblUrlbl);
         this.tabDnsblUrlbl.Location = new System.Drawing.Point(4, 22);
         this.tabDnsblUrlbl.Name = "tabDnsblUrlbl";
         this.tabDnsblUrlbl.Padding = new System.Windows.Forms.Padding(6);
         this.tabDnsblUrlbl.Size = new System.Drawing.Size(497, 456);
         this.tabDnsblUrlbl.TabIndex = 2;
         this.tabDnsblUrlbl.Text = "DNSBL- und URLBL-Statistik";
         this.tabDnsblUrlbl.UseVisualStyleBackColor = true;
         // 
         // lvDnsblUrlbl
         // 
         this.lvDnsblUrlbl.BackColor = System.Drawing.Color.White;
         this.lvDnsblUrlbl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colBLServer,
            this.colBLQueries,
            this.colBLHits,
            this.colBLTime,
            this.colBLTimeouts});
         this.lvDnsblUrlbl.Dock = System.Windows.Forms.DockStyle.Fill;
         this.lvDnsblUrlbl.FullRowSelect = true;
         this.lvDnsblUrlbl.GridLines = true;
         this.lvDnsblUrlbl.HideSelection = false;
         this.lvDnsblUrlbl.LabelWrap = false;
         this.lvDnsblUrlbl.Location = new System.Drawing.Point(6, 6);
         this.lvDnsblUrlbl.MultiSelect = false;
         this.lvDnsblUrlbl.Name = "lvDnsblUrlbl";
         this.lvDnsblUrlbl.ShowGroups = false;
         this.lvDnsblUrlbl.ShowItemToolTips = true;
         this.lvDnsblUrlbl.Size = new System.Drawing.Size(485, 444);
         this.lvDnsblUrlbl.StateImageList = this.ilStat;
         this.lvDnsblUrlbl.TabIndex = 6;
         this.lvDnsblUrlbl.UseCompatibleStateImageBehavior = false;
         this.lvDnsblUrlbl.View = System.Windows.Forms.View.Details;
         this.lvDnsblUrlbl.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvDnsblUrlbl_ColumnClick);
         // 
         // colBLServer
         // 
         this.colBLServer.Tag = "SERVER";
         this.colBLServer.Text = "Server";
         this.colBLServer.Width = 200;
         // 
         // colBLQueries
         // 
         this.colBLQueries.Tag = "QUERIES";
         this.colBLQueries.Text = "Anfragen";
         this.colBLQueries.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.colBLQueries.Width = 65;
         // 
         // colBLHits
         // 
         this.colBLHits.Tag = "HITS";
         this.colBLHits.Text = "Treffer";
         this.colBLHits.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.colBLHits.Width = 65;
         // 
         // colBLTime
         // 
         this.colBLTime.Tag = "TIME";
         this.colBLTime.Text = "Zeit (ms)";
         this.colBLTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.colBLTime.Width = 65;
         // 
         // colBLTimeouts
         // 
         this.colBLTimeouts.Tag = "TIMEOUTS";
         this.colBLTimeouts.Text = "Timeouts";
         this.colBLTimeouts.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.colBLTimeouts.Width = 65;
         // 
         // formStatistics
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.ClientSize = new System.Drawing.Size(517, 516);
         this.Controls.Add(this.pnlStatFormBack);
         this.Controls.Add(this.sbStat);
         this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.KeyPreview = true;
         this.Name = "formStatistics";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "Filter-Statistik";
         this.Load += new System.EventHandler(this.formStatistics_Load);
         this.Shown += new System.EventHandler(this.formStatistics_Shown);
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.formStatistics_FormClosing);
         this.Resize += new System.EventHandler(this.formStatistics_Resize);
         this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.formStatistics_KeyDown);
         this.sbStat.ResumeLayout(false);
         this.sbStat.PerformLayout();
         this.pnlStatFormBack.ResumeLayout(false);
         this.tcStat.ResumeLayout(false);
         this.tabStat.ResumeLayout(false);
         this.pnlStatBottom.ResumeLayout(false);
         this.tabHits.ResumeLayout(false);
         this.pnlHitSearch.ResumeLayout(false);
         this.pnlHitSearch.PerformLayout();
         this.tabDnsblUrlbl.ResumeLayout(false);
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion

      private System.Windows.Forms.StatusStrip sbStat;
      private System.Windows.Forms.ToolStripStatusLabel slState;
      private System.Windows.Forms.ImageList ilStat;
      private System.Windows.Forms.Panel pnlStatFormBack;
      private System.Windows.Forms.TabControl tcStat;
      private System.Windows.Forms.TabPage tabStat;
      private System.Windows.Forms.ListView lvStat;
      private System.Windows.Forms.ColumnHeader colStatName;
      private System.Windows.Forms.ColumnHeader colStatValue;
      private System.Windows.Forms.TabPage tabHits;
      private System.Windows.Forms.ListView lvHits;
      private System.Windows.Forms.ColumnHeader colRules;
      private System.Windows.Forms.ColumnHeader colRuleCount;
      private System.Windows.Forms.TabPage tabDnsblUrlbl;
      private System.Windows.Forms.ListView lvDnsblUrlbl;
      private System.Windows.Forms.ColumnHeader colBLServer;
      private System.Windows.Forms.ColumnHeader colBLQueries;
      private System.Windows.Forms.ColumnHeader colBLHits;
      private System.Windows.Forms.ColumnHeader colBLTime;
      private System.Windows.Forms.ColumnHeader colBLTimeouts;
      private System.Windows.Forms.ColumnHeader colStatNone;
      private System.Windows.Forms.Label lblHitsText;
      private System.Windows.Forms.Panel pnlStatBottom;
      private System.Windows.Forms.Button btnStatReset;
      private System.Windows.Forms.Panel pnlHitSearch;
      private System.Windows.Forms.Button btnSearch;
      private System.Windows.Forms.TextBox txtSearch;
      private System.Windows.Forms.Label lblSearch;
   }
}
