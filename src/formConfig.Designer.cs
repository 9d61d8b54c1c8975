namespace Phalanx
{
    partial class formConfig
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formConfig));
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.grpUserData = new System.Windows.Forms.GroupBox();
            this.lblUserDataDesc = new System.Windows.Forms.Label();
            this.btnUserDataUserDef = new System.Windows.Forms.Button();
            this.txtUserDataUserDef = new System.Windows.Forms.TextBox();
            this.rbUserDataUserDef = new System.Windows.Forms.RadioButton();
            this.rbUserDataAppData = new System.Windows.Forms.RadioButton();
            this.rbUserDataProgram = new System.Windows.Forms.RadioButton();
            this.dlgFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.grpUserData.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(9, 204);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(108, 24);
            this.btnHelp.TabIndex = 23;
            this.btnHelp.Text = "Hilfe";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(432, 204);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(108, 24);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(321, 204);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(108, 24);
            this.btnOk.TabIndex = 21;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // grpUserData
            // 
            this.grpUserData.Controls.Add(this.lblUserDataDesc);
            this.grpUserData.Controls.Add(this.btnUserDataUserDef);
            this.grpUserData.Controls.Add(this.txtUserDataUserDef);
            this.grpUserData.Controls.Add(this.rbUserDataUserDef);
            this.grpUserData.Controls.Add(this.rbUserDataAppData);
            this.grpUserData.Controls.Add(this.rbUserDataProgram);
            this.grpUserData.Location = new System.Drawing.Point(9, 39);
            this.grpUserData.Name = "grpUserData";
            this.grpUserData.Size = new System.Drawing.Size(531, 150);
            this.grpUserData.TabIndex = 24;
            this.grpUserData.TabStop = false;
            this.grpUserData.Text = "Benutzerdaten";
            // 
            // lblUserDataDesc
            // 
            this.lblUserDataDesc.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblUserDataDesc.Location = new System.Drawing.Point(9, 18);
            this.lblUserDataDesc.Name = "lblUserDataDesc";
            this.lblUserDataDesc.Size = new System.Drawing.Size(510, 30);
            this.lblUserDataDesc.TabIndex = 33;
            this.lblUserDataDesc.Text = "Die Benutzerdaten umfassen die Programmeinstellungen, Regelset, Plugin-Einstellunge" +
                "n, die Protokolle und die Bayes-Datenbanken.";
            // 
            // btnUserDataUserDef
            // 
            this.btnUserDataUserDef.Image = global::Phalanx.Properties.Resources.FolderSel;
            this.btnUserDataUserDef.Location = new System.Drawing.Point(495, 116);
            this.btnUserDataUserDef.Name = "btnUserDataUserDef";
            this.btnUserDataUserDef.Size = new System.Drawing.Size(27, 23);
            this.btnUserDataUserDef.TabIndex = 4;
            this.btnUserDataUserDef.UseVisualStyleBackColor = true;
            this.btnUserDataUserDef.Click += new System.EventHandler(this.btnUserDataUserDef_Click);
            // 
            // txtUserDataUserDef
            // 
            this.txtUserDataUserDef.Location = new System.Drawing.Point(27, 117);
            this.txtUserDataUserDef.Name = "txtUserDataUserDef";
            this.txtUserDataUserDef.Size = new System.Drawing.Size(468, 21);
            this.txtUserDataUserDef.TabIndex = 3;
            // 
            // rbUserDataUserDef
            // 
            this.rbUserDataUserDef.AutoSize = true;
            this.rbUserDataUserDef.Location = new System.Drawing.Point(9, 99);
            this.rbUserDataUserDef.Name = "rbUserDataUserDef";
            this.rbUserDataUserDef.Size = new System.Drawing.Size(179, 17);
            this.rbUserDataUserDef.TabIndex = 2;
            this.rbUserDataUserDef.Text = "Benutzerdefiniertes Verzeichnis:";
            this.rbUserDataUserDef.UseVisualStyleBackColor = true;
            this.rbUserDataUserDef.CheckedChanged += new System.EventHandler(this.rbUserDataUserDef_CheckedChanged);
            // 
            // rbUserDataAppData
            // 
            this.rbUserDataAppData.AutoSize = true;
            this.rbUserDataAppData.Checked = true;
            this.rbUserDataAppData.Location = new System.Drawing.Point(9, 57);
            this.rbUserDataAppData.Name = "rbUserDataAppData";
            this.rbUserDataAppData.Size = new System.Drawing.Size(347, 17);
            this.rbUserDataAppData.TabIndex = 1;
            this.rbUserDataAppData.TabStop = true;
            this.rbUserDataAppData.Text = "Ordner für Anwendungsdaten des aktuellen Benutzers (empfohlen)";
            this.rbUserDataAppData.UseVisualStyleBackColor = true;
            // 
            // rbUserDataProgram
            // 
            this.rbUserDataProgram.AutoSize = true;
            this.rbUserDataProgram.Location = new System.Drawing.Point(9, 78);
            this.rbUserDataProgram.Name = "rbUserDataProgram";
            this.rbUserDataProgram.Size = new System.Drawing.Size(389, 17);
            this.rbUserDataProgram.TabIndex = 0;
            this.rbUserDataProgram.Text = "Programmordner von Phalanx (für externe Datenträger wie z.B. USB-Sticks)";
            this.rbUserDataProgram.UseVisualStyleBackColor = true;
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Location = new System.Drawing.Point(9, 12);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(107, 13);
            this.lblLanguage.TabIndex = 28;
            this.lblLanguage.Text = "Sprache / Language:";
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Location = new System.Drawing.Point(168, 9);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(234, 21);
            this.cmbLanguage.TabIndex = 27;
            this.cmbLanguage.SelectedIndexChanged += new System.EventHandler(this.cmbLanguage_SelectedIndexChanged);
            // 
            // formConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(550, 238);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.cmbLanguage);
            this.Controls.Add(this.grpUserData);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Phalanx einrichten";
            this.Load += new System.EventHandler(this.formConfig_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.formConfig_KeyDown);
            this.grpUserData.ResumeLayout(false);
            this.grpUserData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox grpUserData;
        private System.Windows.Forms.Button btnUserDataUserDef;
        private System.Windows.Forms.TextBox txtUserDataUserDef;
        private System.Windows.Forms.RadioButton rbUserDataUserDef;
        private System.Windows.Forms.RadioButton rbUserDataAppData;
        private System.Windows.Forms.RadioButton rbUserDataProgram;
        private System.Windows.Forms.Label lblUserDataDesc;
        private System.Windows.Forms.FolderBrowserDialog dlgFolder;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.ComboBox cmbLanguage;
    }
}
