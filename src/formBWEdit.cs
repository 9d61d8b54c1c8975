/*
 * Modal dialog for editing an address list as free text. The caller sets pubAddrs before showing
 * it; Load copies the value into the text box with the caret at the end, and OK writes the text
 * back, while Cancel or Escape leave pubAddrs unchanged. Import parses a plain list or LDIF file
 * through HlpMain helpers and inserts the result at the caret under a header line. F1 opens the
 * help file topic.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace Phalanx
{
	public class formBWEdit : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.TextBox txtAddrs;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.OpenFileDialog dlgOpen;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Both input and result; it changes only when OK is clicked.
        /// </summary>
        public string pubAddrs = "";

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
            this.btnImport = new System.Windows.Forms.Button();
            this.txtAddrs = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(6, 441);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(132, 24);
            this.btnImport.TabIndex = 25;
            this.btnImport.Text = "Importieren...";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // txtAddrs
            // 
            this.txtAddrs.Location = new System.Drawing.Point(6, 6);
            this.txtAddrs.Multiline = true;
            this.txtAddrs.Name = "txtAddrs";
            this.txtAddrs.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtAddrs.Size = new System.Drawing.Size(411, 429);
            this.txtAddrs.TabIndex = 24;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(309, 441);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(108, 24);
            this.btnCancel.TabIndex = 27;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(198, 441);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(108, 24);
            this.btnOk.TabIndex = 26;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // dlgOpen
            // 
            this.dlgOpen.DefaultExt = "txt";
            this.dlgOpen.Filter = "Textdateien (*.txt)|*.txt|LDIF-Dateien (*.ldif)|*.ldif|Alle Dateien (*.*)|*.*";
            this.dlgOpen.ShowReadOnly = true;
            this.dlgOpen.Title = "E-Mail Adressen importieren";
            // 
            // formBWEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(424, 472);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.txtAddrs);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formBWEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Interne Liste bearbeiten";
            this.Load += new System.EventHandler(this.formBWEdit_Load);
            this.Shown += new System.EventHandler(this.formBWEdit_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.formBWEdit_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


    #region region UpdateLanguage

    private void UpdateLanguage()
		{
			int iSize;
			
			try
			{
				// A non-numeric size string makes Convert throw, so the size falls back to 8.
				iSize = Convert.ToInt32(Lang.GetStr("General.Font.Size","8"));
			}
			catch 
			{ 
				iSize = 8; 
			}
			this.Font = new System.Drawing.Font(Lang.GetStr("General.Font.Name","Tahoma"), iSize);

			btnImport.Text = Lang.GetStr("BWEdit.btnImport", "Importieren...");
			btnOk.Text = Lang.GetStr("General.Button.Ok", "Ok");
			btnCancel.Text = Lang.GetStr("General.Button.Cancel", "Abbrechen");
  		}

		#endregion

		public formBWEdit()
		{
			InitializeComponent();		
		}

		private void formBWEdit_Load(object sender, EventArgs e)
		{
			UpdateLanguage();
			// Makes the bottom gap equal the left margin: with the designer values, 441 - 6 - 6 =
			// 429.
			txtAddrs.Height = btnOk.Top - txtAddrs.Top - txtAddrs.Left;
			txtAddrs.Text = pubAddrs;
			// Caret at the end lets ScrollToCaret in Shown display the end of a long list.
			txtAddrs.SelectionStart = txtAddrs.Text.Length;
			txtAddrs.SelectionLength = 0;
		}
		private void formBWEdit_Shown(object sender, EventArgs e)
		{
			txtAddrs.Focus();
			txtAddrs.ScrollToCaret();
		}

		private void btnImport_Click(object sender, EventArgs e)
		{
			if (dlgOpen.ShowDialog(this) == DialogResult.OK)
			{
				string sResult = "";
				// FilterIndex is 1-based: 2 is the LDIF filter, while 1 and "all files" are both
				// parsed as a plain list.
				switch (dlgOpen.FilterIndex)
				{
					case 1: sResult = HlpMain.ExtractAddrsFromAddrList(dlgOpen.FileName); break;
					case 2: sResult = HlpMain.ExtractAddrsFromLDIF(dlgOpen.FileName); break;
					default: sResult = HlpMain.ExtractAddrsFromAddrList(dlgOpen.FileName); break;
				}
				// SelectedText replaces any selection at the caret; the leading line break keeps
				// the header off the current line.
				txtAddrs.SelectedText = "\r\n" 
					+ Lang.GetStr("BWEdit.Import.Header", "# *** Importiert von {0} ***", Fnc.GetFileName(dlgOpen.FileName)) + "\r\n"
					+ sResult;

				txtAddrs.Focus();
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// btnOk carries DialogResult.OK, so the form closes after this handler.
			pubAddrs = txtAddrs.Text;
		}

		private void formBWEdit_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview lets the form see Escape and F1 before the text box does.
			if (e.KeyCode == Keys.Escape)
			{
				this.Close();
			}

			// Hilfe
			else if (e.KeyCode == Keys.F1)
			{
				try
				{
					System.Diagnostics.Process p = new System.Diagnostics.Process();
					p.StartInfo.FileName = "hh.exe";
					// The chm::/page#anchor form opens the settings topic in the compiled help
					// file.
					p.StartInfo.Arguments = "\"" + HlpMain.Config.AppPath + "Phalanx.chm::/settings.html#bwinternallist\"";
					p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;
					p.StartInfo.UseShellExecute = true;
					p.Start();
					p.Dispose();
				}
				catch
				{
					MessageBox.Show(this,
						Lang.GetStr("General.MsgNoHelpText", "Die Hilfedatei \"Phalanx.chm\" konnte nicht geöffnet werden."), 
						Lang.GetStr("General.MsgNoHelpTitle", "Hilfe"), 
						MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}
	}
}
