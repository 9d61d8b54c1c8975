namespace Phalanx
{
    partial class formInfo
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
            if (disposing && picLang.Image != null)
            {
                picLang.Image.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formInfo));
            this.btnClose = new System.Windows.Forms.Button();
            this.lblProdName = new System.Windows.Forms.Label();
            this.lblDesc = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblCopy = new System.Windows.Forms.Label();
            this.lblRights = new System.Windows.Forms.Label();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.lnkEMail = new System.Windows.Forms.LinkLabel();
            this.lnkWebsite = new System.Windows.Forms.LinkLabel();
            this.lblEMail = new System.Windows.Forms.Label();
            this.lblWebsite = new System.Windows.Forms.Label();
            this.grpAuthor = new System.Windows.Forms.GroupBox();
            this.grpReg = new System.Windows.Forms.GroupBox();
            this.txtReg = new System.Windows.Forms.TextBox();
            this.grpLang = new System.Windows.Forms.GroupBox();
            this.picLang = new System.Windows.Forms.PictureBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.lblTranslatorName = new System.Windows.Forms.Label();
            this.lblTranslator = new System.Windows.Forms.Label();
            this.lblLangWebsite = new System.Windows.Forms.Label();
            this.lnkLangEMail = new System.Windows.Forms.LinkLabel();
            this.lblLangEMail = new System.Windows.Forms.Label();
            this.lnkLangWebsite = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.grpAuthor.SuspendLayout();
            this.grpReg.SuspendLayout();
            this.grpLang.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLang)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnClose.Location = new System.Drawing.Point(273, 360);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(123, 24);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Schließen";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblProdName
            // 
            this.lblProdName.AutoSize = true;
            this.lblProdName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProdName.Location = new System.Drawing.Point(66, 9);
            this.lblProdName.Name = "lblProdName";
            this.lblProdName.Size = new System.Drawing.Size(16, 13);
            this.lblProdName.TabIndex = 6;
            this.lblProdName.Text = "#";
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(66, 24);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(15, 13);
            this.lblDesc.TabIndex = 7;
            this.lblDesc.Text = "#";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(66, 39);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(15, 13);
            this.lblVersion.TabIndex = 8;
            this.lblVersion.Text = "#";
            // 
            // lblCopy
            // 
            this.lblCopy.AutoSize = true;
            this.lblCopy.Location = new System.Drawing.Point(9, 63);
            this.lblCopy.Name = "lblCopy";
            this.lblCopy.Size = new System.Drawing.Size(164, 13);
            this.lblCopy.TabIndex = 9;
            this.lblCopy.Text = "Copyright © Jan Beispiel";
            // 
            // lblRights
            // 
            this.lblRights.AutoSize = true;
            this.lblRights.Location = new System.Drawing.Point(9, 78);
            this.lblRights.Name = "lblRights";
            this.lblRights.Size = new System.Drawing.Size(126, 13);
            this.lblRights.TabIndex = 10;
            this.lblRights.Text = "Alle Rechte vorbehalten.";
            // 
            // picIcon
            // 
            this.picIcon.Image = ((System.Drawing.Image)(resources.GetObject("picIcon.Image")));
            this.picIcon.Location = new System.Drawing.Point(18, 15);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(32, 32);
            this.picIcon.TabIndex = 11;
            this.picIcon.TabStop = false;
            // 
            // lnkEMail
            // 
            this.lnkEMail.ActiveLinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lnkEMail.AutoSize = true;
            this.lnkEMail.DisabledLinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lnkEMail.LinkColor = System.Drawing.SystemColors.ControlText;
            this.lnkEMail.Location = new System.Drawing.Point(114, 33);
            this.lnkEMail.Name = "lnkEMail";
            this.lnkEMail.Size = new System.Drawing.Size(74, 13);
            this.lnkEMail.TabIndex = 19;
            this.lnkEMail.TabStop = true;
            this.lnkEMail.Text = "info@author-site.example";
            this.lnkEMail.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            this.lnkEMail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkEMail_LinkClicked);
            // 
            // lnkWebsite
            // 
            this.lnkWebsite.ActiveLinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lnkWebsite.AutoSize = true;
            this.lnkWebsite.DisabledLinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lnkWebsite.LinkColor = System.Drawing.SystemColors.ControlText;
            this.lnkWebsite.Location = new System.Drawing.Point(114, 18);
            this.lnkWebsite.Name = "lnkWebsite";
            this.lnkWebsite.Size = new System.Drawing.Size(74, 13);
            this.lnkWebsite.TabIndex = 18;
            this.lnkWebsite.TabStop = true;
            this.lnkWebsite.Text = "www.author-site.example";
            this.lnkWebsite.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            this.lnkWebsite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWebsite_LinkClicked);
            // 
            // lblEMail
            // 
            this.lblEMail.AutoSize = true;
            this.lblEMail.Location = new System.Drawing.Point(9, 33);
            this.lblEMail.Name = "lblEMail";
            this.lblEMail.Size = new System.Drawing.Size(39, 13);
            this.lblEMail.TabIndex = 17;
            this.lblEMail.Text = "E-Mail:";
            // 
            // lblWebsite
            // 
            this.lblWebsite.AutoSize = true;
            this.lblWebsite.Location = new System.Drawing.Point(9, 18);
            this.lblWebsite.Name = "lblWebsite";
            this.lblWebsite.Size = new System.Drawing.Size(56, 13);
            this.lblWebsite.TabIndex = 16;
            this.lblWebsite.Text = "Webseite:";
            // 
            // grpAuthor
            // 
            this.grpAuthor.Controls.Add(this.lblWebsite);
            this.grpAuthor.Controls.Add(this.lnkEMail);
            this.grpAuthor.Controls.Add(this.lblEMail);
            this.grpAuthor.Controls.Add(this.lnkWebsite);
            this.grpAuthor.Location = new System.Drawing.Point(9, 99);
            this.grpAuthor.Name = "grpAuthor";
            this.grpAuthor.Size = new System.Drawing.Size(387, 57);
            this.grpAuthor.TabIndex = 20;
            this.grpAuthor.TabStop = false;
            this.grpAuthor.Text = "Autor";
            // 
            // grpReg
            // 
            this.grpReg.Controls.Add(this.txtReg);
            this.grpReg.Location = new System.Drawing.Point(9, 261);
            this.grpReg.Name = "grpReg";
            this.grpReg.Padding = new System.Windows.Forms.Padding(6);
            this.grpReg.Size = new System.Drawing.Size(387, 90);
            this.grpReg.TabIndex = 23;
            this.grpReg.TabStop = false;
            this.grpReg.Text = "Registrierung";
            // 
            // txtReg
            // 
            this.txtReg.BackColor = System.Drawing.SystemColors.Control;
            this.txtReg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtReg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtReg.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtReg.Location = new System.Drawing.Point(6, 20);
            this.txtReg.Multiline = true;
            this.txtReg.Name = "txtReg";
            this.txtReg.ReadOnly = true;
            this.txtReg.Size = new System.Drawing.Size(375, 64);
            this.txtReg.TabIndex = 0;
            this.txtReg.WordWrap = false;
            // 
            // grpLang
            // 
            this.grpLang.Controls.Add(this.picLang);
            this.grpLang.Controls.Add(this.lblLanguage);
            this.grpLang.Controls.Add(this.lblTranslatorName);
            this.grpLang.Controls.Add(this.lblTranslator);
            this.grpLang.Controls.Add(this.lblLangWebsite);
            this.grpLang.Controls.Add(this.lnkLangEMail);
            this.grpLang.Controls.Add(this.lblLangEMail);
            this.grpLang.Controls.Add(this.lnkLangWebsite);
            this.grpLang.Location = new System.Drawing.Point(9, 162);
            this.grpLang.Name = "grpLang";
            this.grpLang.Size = new System.Drawing.Size(387, 93);
            this.grpLang.TabIndex = 24;
            this.grpLang.TabStop = false;
            this.grpLang.Text = "Übersetzung";
            // 
            // picLang
            // 
            this.picLang.Image = ((System.Drawing.Image)(resources.GetObject("picLang.Image")));
            this.picLang.Location = new System.Drawing.Point(57, 19);
            this.picLang.Name = "picLang";
            this.picLang.Size = new System.Drawing.Size(47, 11);
            this.picLang.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLang.TabIndex = 22;
            this.picLang.TabStop = false;
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLanguage.Location = new System.Drawing.Point(114, 18);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(53, 13);
            this.lblLanguage.TabIndex = 22;
            this.lblLanguage.Text = "Deutsch";
            // 
            // lblTranslatorName
            // 
            this.lblTranslatorName.AutoSize = true;
            this.lblTranslatorName.Location = new System.Drawing.Point(114, 36);
            this.lblTranslatorName.Name = "lblTranslatorName";
            this.lblTranslatorName.Size = new System.Drawing.Size(101, 13);
            this.lblTranslatorName.TabIndex = 21;
            this.lblTranslatorName.Text = "Jan Beispiel";
            // 
            // lblTranslator
            // 
            this.lblTranslator.AutoSize = true;
            this.lblTranslator.Location = new System.Drawing.Point(9, 36);
            this.lblTranslator.Name = "lblTranslator";
            this.lblTranslator.Size = new System.Drawing.Size(64, 13);
            this.lblTranslator.TabIndex = 20;
            this.lblTranslator.Text = "Übersetzer:";
            // 
            // lblLangWebsite
            // 
            this.lblLangWebsite.AutoSize = true;
            this.lblLangWebsite.Location = new System.Drawing.Point(9, 54);
            this.lblLangWebsite.Name = "lblLangWebsite";
            this.lblLangWebsite.Size = new System.Drawing.Size(56, 13);
            this.lblLangWebsite.TabIndex = 16;
            this.lblLangWebsite.Text = "Webseite:";
            // 
            // lnkLangEMail
            // 
            this.lnkLangEMail.ActiveLinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lnkLangEMail.AutoSize = true;
            this.lnkLangEMail.DisabledLinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lnkLangEMail.LinkColor = System.Drawing.SystemColors.ControlText;
            this.lnkLangEMail.Location = new System.Drawing.Point(114, 69);
            this.lnkLangEMail.Name = "lnkLangEMail";
            this.lnkLangEMail.Size = new System.Drawing.Size(74, 13);
            this.lnkLangEMail.TabIndex = 19;
            this.lnkLangEMail.TabStop = true;
            this.lnkLangEMail.Text = "info@author-site.example";
            this.lnkLangEMail.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            this.lnkLangEMail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLangEMail_LinkClicked);
            // 
            // lblLangEMail
            // 
            this.lblLangEMail.AutoSize = true;
            this.lblLangEMail.Location = new System.Drawing.Point(9, 69);
            this.lblLangEMail.Name = "lblLangEMail";
            this.lblLangEMail.Size = new System.Drawing.Size(39, 13);
            this.lblLangEMail.TabIndex = 17;
            this.lblLangEMail.Text = "E-Mail:";
            // 
            // lnkLangWebsite
            // 
            this.lnkLangWebsite.ActiveLinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lnkLangWebsite.AutoSize = true;
            this.lnkLangWebsite.DisabledLinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lnkLangWebsite.LinkColor = System.Drawing.SystemColors.ControlText;
            this.lnkLangWebsite.Location = new System.Drawing.Point(114, 54);
            this.lnkLangWebsite.Name = "lnkLangWebsite";
            this.lnkLangWebsite.Size = new System.Drawing.Size(74, 13);
            this.lnkLangWebsite.TabIndex = 18;
            this.lnkLangWebsite.TabStop = true;
            this.lnkLangWebsite.Text = "www.author-site.example";
            this.lnkLangWebsite.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            this.lnkLangWebsite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLangWebsite_LinkClicked);
            // 
            // formInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(402, 390);
            this.Controls.Add(this.grpLang);
            this.Controls.Add(this.grpReg);
            this.Controls.Add(this.grpAuthor);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.lblRights);
            this.Controls.Add(this.lblCopy);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.lblProdName);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Info über";
            this.Load += new System.EventHandler(this.formInfo_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.formInfo_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.grpAuthor.ResumeLayout(false);
            this.grpAuthor.PerformLayout();
            this.grpReg.ResumeLayout(false);
            this.grpReg.PerformLayout();
            this.grpLang.ResumeLayout(false);
            this.grpLang.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLang)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblProdName;
        private System.Windows.Forms.Label lblDesc;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblCopy;
        private System.Windows.Forms.Label lblRights;
        private System.Windows.Forms.PictureBox picIcon;
        private System.Windows.Forms.LinkLabel lnkEMail;
        private System.Windows.Forms.LinkLabel lnkWebsite;
        private System.Windows.Forms.Label lblEMail;
        private System.Windows.Forms.Label lblWebsite;
        private System.Windows.Forms.GroupBox grpAuthor;
        private System.Windows.Forms.GroupBox grpReg;
        private System.Windows.Forms.TextBox txtReg;
        private System.Windows.Forms.GroupBox grpLang;
        private System.Windows.Forms.PictureBox picLang;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.Label lblTranslatorName;
        private System.Windows.Forms.Label lblTranslator;
        private System.Windows.Forms.Label lblLangWebsite;
        private System.Windows.Forms.LinkLabel lnkLangEMail;
        private System.Windows.Forms.Label lblLangEMail;
        private System.Windows.Forms.LinkLabel lnkLangWebsite;
    }
}
