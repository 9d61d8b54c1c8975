/*
 * A modal dialog for one blacklist server entry: its name, its timeout and its score. The caller
 * sets pubServerRec before showing it, and Load copies that record into the controls after setting
 * the language texts. OK validates the name and replaces pubServerRec with a newly built
 * CBLServer; Cancel or a rejected name leaves the field as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Phalanx
{
	public class formDnsUrlBLEdit : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.TextBox txtServer;
		private System.Windows.Forms.Label lblTimeout;
		private System.Windows.Forms.NumericUpDown nudTimeout;
		private System.Windows.Forms.GroupBox grpScore;
		private System.Windows.Forms.RadioButton rbMarkAsSpam;
		private System.Windows.Forms.RadioButton rbMarkAsHam;
		private System.Windows.Forms.RadioButton rbScore;
		private System.Windows.Forms.NumericUpDown nudScore;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Works both ways. If it is null at load, the designer defaults stay (250 ms, mark as
		/// spam). After OK it refers to a new object, so the caller must read it back rather than
		/// keep its old reference.
		/// </summary>
		public CBLServer pubServerRec = null;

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
			this.lblServer = new System.Windows.Forms.Label();
			this.txtServer = new System.Windows.Forms.TextBox();
			this.lblTimeout = new System.Windows.Forms.Label();
			this.nudTimeout = new System.Windows.Forms.NumericUpDown();
			this.grpScore = new System.Windows.Forms.GroupBox();
			this.rbMarkAsSpam = new System.Windows.Forms.RadioButton();
			this.rbMarkAsHam = new System.Windows.Forms.RadioButton();
			this.rbScore = new System.Windows.Forms.RadioButton();
			this.nudScore = new System.Windows.Forms.NumericUpDown();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nudTimeout)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScore)).BeginInit();
			this.grpScore.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblServer
			// 
			this.lblServer.Location = new System.Drawing.Point(6, 9);
			this.lblServer.Name = "lblServer";
			this.lblServer.Size = new System.Drawing.Size(300, 16);
			this.lblServer.Text = "Server:";
			// 
			// txtServer
			// 
			this.txtServer.Location = new System.Drawing.Point(6, 27);
			this.txtServer.Name = "txtServer";
			this.txtServer.Size = new System.Drawing.Size(300, 21);
			this.txtServer.TabIndex = 0;
			// 
			// lblTimeout
			// 
			this.lblTimeout.Location = new System.Drawing.Point(6, 58);
			this.lblTimeout.Name = "lblTimeout";
			this.lblTimeout.Size = new System.Drawing.Size(200, 16);
			this.lblTimeout.Text = "Timeout (ms):";
			// 
			// nudTimeout
			// 
			this.nudTimeout.Location = new System.Drawing.Point(206, 56);
			this.nudTimeout.Maximum = new decimal(10000);
			this.nudTimeout.Minimum = new decimal(1);
			this.nudTimeout.Name = "nudTimeout";
			this.nudTimeout.Size = new System.Drawing.Size(100, 21);
			this.nudTimeout.TabIndex = 1;
			this.nudTimeout.Value = new decimal(250);
			// 
			// grpScore
			// 
			this.grpScore.Controls.Add(this.rbMarkAsSpam);
			this.grpScore.Controls.Add(this.rbMarkAsHam);
			this.grpScore.Controls.Add(this.rbScore);
			this.grpScore.Controls.Add(this.nudScore);
			this.grpScore.Location = new System.Drawing.Point(6, 86);
			this.grpScore.Name = "grpScore";
			this.grpScore.Size = new System.Drawing.Size(300, 94);
			this.grpScore.TabIndex = 2;
			this.grpScore.TabStop = false;
			this.grpScore.Text = "Score";
			// 
			// rbMarkAsSpam
			// 
			this.rbMarkAsSpam.Checked = true;
			this.rbMarkAsSpam.Location = new System.Drawing.Point(10, 18);
			this.rbMarkAsSpam.Name = "rbMarkAsSpam";
			this.rbMarkAsSpam.Size = new System.Drawing.Size(280, 20);
			this.rbMarkAsSpam.TabIndex = 0;
			this.rbMarkAsSpam.TabStop = true;
			this.rbMarkAsSpam.Text = "Nachricht als Spam markieren";
			// 
			// rbMarkAsHam
			// 
			this.rbMarkAsHam.Location = new System.Drawing.Point(10, 42);
			this.rbMarkAsHam.Name = "rbMarkAsHam";
			this.rbMarkAsHam.Size = new System.Drawing.Size(280, 20);
			this.rbMarkAsHam.TabIndex = 1;
			this.rbMarkAsHam.Text = "Nachricht als Ham markieren";
			// 
			// rbScore
			// 
			this.rbScore.Location = new System.Drawing.Point(10, 66);
			this.rbScore.Name = "rbScore";
			this.rbScore.Size = new System.Drawing.Size(180, 20);
			this.rbScore.TabIndex = 2;
			this.rbScore.Text = "Score vergeben:";
			this.rbScore.CheckedChanged += new System.EventHandler(this.rbScore_CheckedChanged);
			// 
			// nudScore
			// 
			this.nudScore.Enabled = false;
			this.nudScore.Location = new System.Drawing.Point(194, 65);
			this.nudScore.Maximum = new decimal(100000);
			this.nudScore.Minimum = new decimal(-100000);
			this.nudScore.Name = "nudScore";
			this.nudScore.Size = new System.Drawing.Size(96, 21);
			this.nudScore.TabIndex = 3;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(198, 188);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(108, 24);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(87, 188);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(108, 24);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// formDnsUrlBLEdit
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(312, 219);
			this.Controls.Add(this.lblServer);
			this.Controls.Add(this.txtServer);
			this.Controls.Add(this.lblTimeout);
			this.Controls.Add(this.nudTimeout);
			this.Controls.Add(this.grpScore);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "formDnsUrlBLEdit";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Server bearbeiten";
			this.Load += new System.EventHandler(this.formDnsUrlBLEdit_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudTimeout)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScore)).EndInit();
			this.grpScore.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#region region UpdateLanguage

		private void UpdateLanguage()
		{
			int iSize;

			try
			{
				// A size that is not a whole number, such as "8.5" or "", makes Convert throw, and
				// the size falls back to 8.
				iSize = Convert.ToInt32(Lang.GetStr("General.Font.Size", "8"));
			}
			catch
			{
				iSize = 8;
			}
			this.Font = new System.Drawing.Font(Lang.GetStr("General.Font.Name", "Tahoma"), iSize);

			lblServer.Text = Lang.GetStr("DnsUrlBLEdit.lblServer", "Server:");
			lblTimeout.Text = Lang.GetStr("DnsUrlBLEdit.lblTimeout", "Timeout (ms):");
			grpScore.Text = Lang.GetStr("DnsUrlBLEdit.grpScore", "Score");
			rbMarkAsSpam.Text = Lang.GetStr("DnsUrlBLEdit.rbMarkAsSpam", "Nachricht als Spam markieren");
			rbMarkAsHam.Text = Lang.GetStr("DnsUrlBLEdit.rbMarkAsHam", "Nachricht als Ham markieren");
			rbScore.Text = Lang.GetStr("DnsUrlBLEdit.rbScore", "Score vergeben:");
			btnOk.Text = Lang.GetStr("General.Button.Ok", "Ok");
			btnCancel.Text = Lang.GetStr("General.Button.Cancel", "Abbrechen");
		}

		#endregion

		public formDnsUrlBLEdit()
		{
			InitializeComponent();
		}

		private void formDnsUrlBLEdit_Load(object sender, EventArgs e)
		{
			UpdateLanguage();

			if (pubServerRec == null) return;

			txtServer.Text = pubServerRec.Server;
			// Setting Value outside the control's range throws, so the stored timeout is clamped
			// to 1..10000: 0 becomes 1, and 30000 becomes 10000.
			nudTimeout.Value = Math.Max(nudTimeout.Minimum, Math.Min(nudTimeout.Maximum, pubServerRec.Timeout));

			// Only a score equal to one of the two special values selects a mark option. Any other
			// score checks rbScore, whose CheckedChanged handler enables nudScore, and is clamped
			// to -100000..100000.
			if (pubServerRec.Score == HlpMain.Score_Spam)
				rbMarkAsSpam.Checked = true;
			else if (pubServerRec.Score == HlpMain.Score_Ham)
				rbMarkAsHam.Checked = true;
			else
			{
				rbScore.Checked = true;
				nudScore.Value = Math.Max(nudScore.Minimum, Math.Min(nudScore.Maximum, pubServerRec.Score));
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			string sServer = txtServer.Text.Trim();

			if (sServer.Length < 1 || sServer.IndexOf(':') > -1)
			{
				MessageBox.Show(Lang.GetStr("DnsUrlBLEdit.MsgWrongServerText", "Bitte geben Sie einen Servernamen ohne \":\" an."),
								Lang.GetStr("DnsUrlBLEdit.MsgWrongTitle", "Falsche Angabe"),
								MessageBoxButtons.OK, MessageBoxIcon.Stop);
				txtServer.Focus();
				// btnOk has DialogResult OK, which would close the form after this handler;
				// resetting it to None keeps the dialog open for correction.
				this.DialogResult = DialogResult.None;
				return;
			}

			CBLServer Rec = new CBLServer();
			// The new record is always active, whatever the loaded record held.
			Rec.Active = true;
			Rec.Server = sServer;
			Rec.Timeout = (int)nudTimeout.Value;
			if (rbMarkAsSpam.Checked)
				Rec.Score = HlpMain.Score_Spam;
			else if (rbMarkAsHam.Checked)
				Rec.Score = HlpMain.Score_Ham;
			else
				Rec.Score = (long)nudScore.Value;

			pubServerRec = Rec;
		}

		private void rbScore_CheckedChanged(object sender, EventArgs e)
		{
			// nudScore starts disabled to match the initially checked spam option, and from then
			// on follows rbScore.
			nudScore.Enabled = rbScore.Checked;
		}
	}
}
