using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Web;
using PhalanxAPI;

namespace Phalanx
{
    public partial class formInfo : Form
    {
        public formInfo() { InitializeComponent(); }

        /// <summary>
        /// Run on each Load, so texts reflect the language active when the dialog opens.
        /// </summary>
        private void UpdateLanguage()
        {
            // The executable named in the config supplies ProductName, ProductVersion and
            // LegalCopyright below.
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(HlpMain.Config.AppExeFile);
            int iFontSize;

            // A non-integer value such as "8.5" makes Convert throw, so the size falls back to 8.
            try { iFontSize = Convert.ToInt32(Lang.GetStr("General.Font.Size", "8")); }
            catch { iFontSize = 8; }

            this.Font = new Font(Lang.GetStr("General.Font.Name", "Tahoma"), iFontSize);
            lblProdName.Font = new Font(Lang.GetStr("General.Font.Name", "Tahoma"), iFontSize, FontStyle.Bold);
            // The language label reuses the same bold Font object as the product name.
            lblLanguage.Font = lblProdName.Font;
            // The {0} placeholder receives the product name from the version resource.
            this.Text = Lang.GetStr("About.Form.Title", "Über {0}", fvi.ProductName);

            lblProdName.Text = fvi.ProductName;
            lblDesc.Text = Lang.GetStr("About.lblDesc", "POP3 Spam-Filter");
            lblVersion.Text = Lang.GetStr("About.lblVersion", "Version {0}", fvi.ProductVersion);
            lblCopy.Text = fvi.LegalCopyright;
            lblRights.Text = Lang.GetStr("About.lblRights", "Alle Rechte vorbehalten.");

            grpAuthor.Text = Lang.GetStr("About.grpAuthor", "Autor");
            lblWebsite.Text = Lang.GetStr("About.lblWebsite", "Webseite:");
            lblEMail.Text = Lang.GetStr("About.lblEMail", "E-Mail:");

            grpLang.Text = Lang.GetStr("About.grpLang", "Übersetzung");

            lblLanguage.Text = Lang.CurrentLanguage;
            // An empty language name means no language file is loaded and the built-in texts are
            // used.
            if (Lang.CurrentLanguage == "") lblLanguage.Text = "Deutsch (intern)";

            lblTranslator.Text = Lang.GetStr("About.lblTranslator", "Übersetzer:");
            lblTranslatorName.Text = Lang.GetStr("Language.Translator.Name", "Jan Beispiel");
            lblLangWebsite.Text = Lang.GetStr("About.lblWebsite", "Webseite:");
            lblLangEMail.Text = Lang.GetStr("About.lblEMail", "E-Mail:");
            lnkLangWebsite.Text = Lang.GetStr("Language.Translator.Website", "www.author-site.example");
            lnkLangEMail.Text = Lang.GetStr("Language.Translator.EMail", "info@author-site.example");

            string flag = Lang.GetStr("Language.FlagImageFile", "");
            
            // The designer's resource flag is kept unless the key is non-empty and the file
            // exists; LanguagePath is joined without a separator, so it must end with one.
            if ((flag != "") && File.Exists(Lang.LanguagePath + flag))
            {
                // Image.FromFile keeps the file open until the image is disposed, which Dispose
                // does for picLang.Image.
                picLang.Image = Image.FromFile(Lang.LanguagePath + flag);
                // With AutoSize, Width is now the image width, so the flag stays right-aligned at
                // x=104: a 47-pixel flag gets Left 57, the designer position.
                picLang.Left = 104 - picLang.Width;
            }

            grpReg.Text = Lang.GetStr("About.grpReg", "Registrierung");

            // Without license data, a free-version text from the language file is shown instead.
            if (HlpMain.LicData == "")
            {
                txtReg.Text = Lang.GetStr("About.txtRegDefault", "Kostenlose Version\\w\\w(Keine gültige Lizenzdatei)");
            }
            else
            {
                txtReg.Text = HlpMain.LicData;
            }

            btnClose.Text = Lang.GetStr("General.Button.Close", "Schließen");
        }

        private void formInfo_Load(object sender, System.EventArgs e)
        {
            UpdateLanguage();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void formInfo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Reaches the form even when a child control has focus because KeyPreview is set.
            if (e.KeyCode == Keys.Escape) Close();
        }

        private void lnkWebsite_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process p = new Process();
                // Uses a fixed address, not the link label's text.
                p.StartInfo.FileName = "http://www.author-site.example/";
                p.StartInfo.UseShellExecute = true;
                p.Start();
            }
            catch
            {
                // Any failure to start the process, whatever the cause, shows this same message.
                MessageBox.Show(this, Lang.GetStr("General.MsgNoDefaultBrowserText", "Ihr Standard-Webbrowser konnte nicht geöffnet werden."), Lang.GetStr("General.MsgNoDefaultBrowserTitle", "Standard-Webbrowser nicht gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lnkEMail_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(HlpMain.Config.AppExeFile);

                Process p = new Process();
                string sSubject = string.Format("{0} {1}", fvi.ProductName, fvi.ProductVersion);
                // UrlEncode turns spaces into '+', which a mailto subject would show literally; so
                // "A 1.0" becomes "A%201.0".
                sSubject = HttpUtility.UrlEncode(sSubject).Replace("+", "%20");
                p.StartInfo.FileName = "mailto:info@author-site.example?subject=" + sSubject;
                p.StartInfo.UseShellExecute = true;
                p.Start();
            }
            catch
            {
                MessageBox.Show(this, Lang.GetStr("General.MsgNoStdMailerText", "Ihr Standard-Mailclient konnte nicht geöffnet werden."), Lang.GetStr("General.MsgNoStdMailerTitle", "Standard-Mailclient nicht gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lnkLangWebsite_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = "http://" + Lang.GetStr("Language.Translator.Website", "www.author-site.example");
                p.StartInfo.UseShellExecute = true;
                p.Start();
            }
            catch
            {
                MessageBox.Show(this, Lang.GetStr("General.MsgNoDefaultBrowserText", "Ihr Standard-Webbrowser konnte nicht geöffnet werden."), Lang.GetStr("General.MsgNoDefaultBrowserTitle", "Standard-Webbrowser nicht gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lnkLangEMail_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The version is read from the running assembly's file, not from the configured
                // executable as above.
                FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location);
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(fi.FullName);

                Process p = new Process();
                string sSubject = string.Format("Language file for {0}", fvi.ProductName);
                sSubject = HttpUtility.UrlEncode(sSubject).Replace("+", "%20");
                // The address comes from the language file and is inserted without encoding.
                p.StartInfo.FileName = "mailto:" + Lang.GetStr("Language.Translator.EMail", "info@author-site.example") + "?subject=" + sSubject;
                p.StartInfo.UseShellExecute = true;
                p.Start();
            }
            catch
            {
                MessageBox.Show(this, Lang.GetStr("General.MsgNoStdMailerText", "Ihr Standard-Mailclient konnte nicht geöffnet werden."), Lang.GetStr("General.MsgNoStdMailerTitle", "Standard-Mailclient nicht gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
