namespace Phalanx
{
    partial class formRuleEdit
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
            this.lblData = new System.Windows.Forms.Label();
            this.lblOptions = new System.Windows.Forms.Label();
            this.lblRule = new System.Windows.Forms.Label();
            this.txtRule = new System.Windows.Forms.TextBox();
            this.cmbOptions = new System.Windows.Forms.ComboBox();
            this.cmbData = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.lblComment = new System.Windows.Forms.Label();
            this.grpScore = new System.Windows.Forms.GroupBox();
            this.nudScore = new System.Windows.Forms.NumericUpDown();
            this.rbScore = new System.Windows.Forms.RadioButton();
            this.rbMarkAsHam = new System.Windows.Forms.RadioButton();
            this.rbMarkAsSpam = new System.Windows.Forms.RadioButton();
            this.lblInfo = new System.Windows.Forms.Label();
            this.grpScore.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudScore)).BeginInit();
            this.SuspendLayout();
            // 
            // lblData
            // 
            this.lblData.AutoSize = true;
            this.lblData.Location = new System.Drawing.Point(9, 9);
            this.lblData.Name = "lblData";
            this.lblData.Size = new System.Drawing.Size(57, 13);
            this.lblData.TabIndex = 0;
            this.lblData.Text = "Suchen in:";
            // 
            // lblOptions
            // 
            this.lblOptions.AutoSize = true;
            this.lblOptions.Location = new System.Drawing.Point(288, 9);
            this.lblOptions.Name = "lblOptions";
            this.lblOptions.Size = new System.Drawing.Size(76, 13);
            this.lblOptions.TabIndex = 1;
            this.lblOptions.Text = "Suchmethode:";
            // 
            // lblRule
            // 
            this.lblRule.AutoSize = true;
            this.lblRule.Location = new System.Drawing.Point(9, 54);
            this.lblRule.Name = "lblRule";
            this.lblRule.Size = new System.Drawing.Size(110, 13);
            this.lblRule.TabIndex = 2;
            this.lblRule.Text = "Suchen nach (Regel):";
            // 
            // txtRule
            // 
            this.txtRule.Location = new System.Drawing.Point(9, 69);
            this.txtRule.Name = "txtRule";
            this.txtRule.Size = new System.Drawing.Size(474, 21);
            this.txtRule.TabIndex = 2;
            // 
            // cmbOptions
            // 
            this.cmbOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOptions.FormattingEnabled = true;
            this.cmbOptions.Location = new System.Drawing.Point(288, 24);
            this.cmbOptions.MaxDropDownItems = 10;
            this.cmbOptions.Name = "cmbOptions";
            this.cmbOptions.Size = new System.Drawing.Size(195, 21);
            this.cmbOptions.TabIndex = 1;
            this.cmbOptions.SelectedIndexChanged += new System.EventHandler(this.cmbOptions_SelectedIndexChanged);
            // 
            // cmbData
            // 
            this.cmbData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbData.FormattingEnabled = true;
            this.cmbData.Location = new System.Drawing.Point(9, 24);
            this.cmbData.Name = "cmbData";
            this.cmbData.Size = new System.Drawing.Size(270, 21);
            this.cmbData.TabIndex = 0;
            this.cmbData.SelectedIndexChanged += new System.EventHandler(this.cmbData_SelectedIndexChanged);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(264, 246);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(108, 24);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(375, 246);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(108, 24);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtComment
            // 
            this.txtComment.Location = new System.Drawing.Point(9, 114);
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(474, 21);
            this.txtComment.TabIndex = 3;
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new System.Drawing.Point(9, 99);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(294, 13);
            this.lblComment.TabIndex = 8;
            this.lblComment.Text = "Kommentar (z.B. \"RULE_VIAGRA: Subject contains Viagra\"):";
            // 
            // grpScore
            // 
            this.grpScore.Controls.Add(this.nudScore);
            this.grpScore.Controls.Add(this.rbScore);
            this.grpScore.Controls.Add(this.rbMarkAsHam);
            this.grpScore.Controls.Add(this.rbMarkAsSpam);
            this.grpScore.Location = new System.Drawing.Point(9, 144);
            this.grpScore.Name = "grpScore";
            this.grpScore.Size = new System.Drawing.Size(474, 60);
            this.grpScore.TabIndex = 4;
            this.grpScore.TabStop = false;
            this.grpScore.Text = "Score";
            // 
            // nudScore
            // 
            this.nudScore.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudScore.Location = new System.Drawing.Point(399, 24);
            this.nudScore.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudScore.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.nudScore.Name = "nudScore";
            this.nudScore.Size = new System.Drawing.Size(66, 21);
            this.nudScore.TabIndex = 3;
            // 
            // rbScore
            // 
            this.rbScore.AutoSize = true;
            this.rbScore.Checked = true;
            this.rbScore.Location = new System.Drawing.Point(258, 24);
            this.rbScore.Name = "rbScore";
            this.rbScore.Size = new System.Drawing.Size(105, 17);
            this.rbScore.TabIndex = 2;
            this.rbScore.TabStop = true;
            this.rbScore.Text = "Score vergeben:";
            this.rbScore.UseVisualStyleBackColor = true;
            this.rbScore.CheckedChanged += new System.EventHandler(this.rbScore_CheckedChanged);
            // 
            // rbMarkAsHam
            // 
            this.rbMarkAsHam.AutoSize = true;
            this.rbMarkAsHam.Location = new System.Drawing.Point(9, 36);
            this.rbMarkAsHam.Name = "rbMarkAsHam";
            this.rbMarkAsHam.Size = new System.Drawing.Size(160, 17);
            this.rbMarkAsHam.TabIndex = 1;
            this.rbMarkAsHam.Text = "Nachricht als Ham markieren";
            this.rbMarkAsHam.UseVisualStyleBackColor = true;
            // 
            // rbMarkAsSpam
            // 
            this.rbMarkAsSpam.AutoSize = true;
            this.rbMarkAsSpam.Location = new System.Drawing.Point(9, 18);
            this.rbMarkAsSpam.Name = "rbMarkAsSpam";
            this.rbMarkAsSpam.Size = new System.Drawing.Size(165, 17);
            this.rbMarkAsSpam.TabIndex = 0;
            this.rbMarkAsSpam.Text = "Nachricht als Spam markieren";
            this.rbMarkAsSpam.UseVisualStyleBackColor = true;
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(9, 210);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(474, 27);
            this.lblInfo.TabIndex = 9;
            // 
            // formRuleEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(493, 280);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.grpScore);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.cmbData);
            this.Controls.Add(this.cmbOptions);
            this.Controls.Add(this.txtRule);
            this.Controls.Add(this.lblRule);
            this.Controls.Add(this.lblOptions);
            this.Controls.Add(this.lblData);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formRuleEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Regel bearbeiten";
            this.Load += new System.EventHandler(this.formRuleEdit_Load);
            this.Shown += new System.EventHandler(this.formRuleEdit_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.formRuleEdit_KeyDown);
            this.grpScore.ResumeLayout(false);
            this.grpScore.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudScore)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblData;
        private System.Windows.Forms.Label lblOptions;
        private System.Windows.Forms.Label lblRule;
        private System.Windows.Forms.TextBox txtRule;
        private System.Windows.Forms.ComboBox cmbOptions;
        private System.Windows.Forms.ComboBox cmbData;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.GroupBox grpScore;
        private System.Windows.Forms.RadioButton rbScore;
        private System.Windows.Forms.RadioButton rbMarkAsHam;
        private System.Windows.Forms.RadioButton rbMarkAsSpam;
        private System.Windows.Forms.NumericUpDown nudScore;
        private System.Windows.Forms.Label lblInfo;
    }
}
