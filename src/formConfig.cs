/*
 * Lets the user pick where user data lives (the program folder, the current user's application
 * data folder or a custom folder) and which UI language to use. On load it loads English strings,
 * fills the language combo box and checks the radio button that matches
 * HlpMain.Config.UserDataPath. OK stores the chosen path in HlpMain.Config, saves and reloads the
 * configuration, then copies six default files from Setup\Default into that folder. Changing the
 * combo box reloads the strings, stores the language in HlpMain.Settings and relabels every
 * control through UpdateLanguage.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using PhalanxAPI;
using Phalanx.Properties;

namespace Phalanx
{
    /// <summary>
    /// Einrichtungsmaske für Phalanx
    /// </summary>
    public partial class formConfig : Form
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der Klasse formConfig.
        /// </summary>
        public formConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Einrichtungsmaske wird geladen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void formConfig_Load(object sender, EventArgs e)
        {
            // English is passed as both language and fallback, so Lang treats them as the same,
            // clears its table and loads only English.lng. If that file is missing,
            // CurrentLanguage stays at the internal German name and every GetStr call returns its
            // German default. The combo box fill then selects CurrentLanguage, or index 0 if it is
            // not listed.
            Lang.LoadLanguage("English");
            Lang.UpdateLanguageListComboBox(cmbLanguage);
            UpdateLanguage();

            // Einrichtungsmaske anzeigen und Einstellungen laden
            if (HlpMain.Config.UserDataPath == HlpMain.Config.AppPath + "UserData" + Path.DirectorySeparatorChar)
                rbUserDataProgram.Checked = true;
            else if (HlpMain.Config.UserDataPath == Environment.ExpandEnvironmentVariables("%APPDATA%" + Path.DirectorySeparatorChar + "Phalanx" + Path.DirectorySeparatorChar))
                rbUserDataAppData.Checked = true;
            else
            {
                // The path comparisons above are exact string equality, so a path that differs
                // only in case or in its trailing separator lands here as a custom folder.
                rbUserDataUserDef.Checked = true;
                txtUserDataUserDef.Text = HlpMain.Config.UserDataPath;
            }
            // Called by hand because CheckedChanged fires only when the value changes. When the
            // AppData or Program branch is taken, the custom button never changes state, so the
            // text box and browse button would otherwise keep their designer state.
            rbUserDataUserDef_CheckedChanged(sender, e);
            // Leaves the same margin on both sides. For example, a client width of 525 and Left of
            // 9 give a width of 507.
            lblUserDataDesc.Width = grpUserData.ClientSize.Width - lblUserDataDesc.Left * 2;
        }

        private void formConfig_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
        }
        
        private void rbUserDataUserDef_CheckedChanged(object sender, EventArgs e)
        {
            txtUserDataUserDef.Enabled = rbUserDataUserDef.Checked;
            btnUserDataUserDef.Enabled = rbUserDataUserDef.Checked;
        }

        /// <summary>
        /// OK-Button wurde betätigt.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Phalanx einrichten. Settings werden geladen.
            if (rbUserDataUserDef.Checked)
            {
                // An empty custom entry falls back to the unexpanded %APPDATA% form, which is the
                // same value the application-data branch stores.
                HlpMain.Config.UserDataPath = txtUserDataUserDef.Text.Trim();
                if (HlpMain.Config.UserDataPath == "")
                    HlpMain.Config.UserDataPath = "%APPDATA%" + Path.DirectorySeparatorChar + "Phalanx" + Path.DirectorySeparatorChar;
            }
            else if (rbUserDataProgram.Checked)
            {
                HlpMain.Config.UserDataPath = HlpMain.Config.AppPath + "UserData" + Path.DirectorySeparatorChar;
            }
            else
            {
                HlpMain.Config.UserDataPath = "%APPDATA%" + Path.DirectorySeparatorChar + "Phalanx" + Path.DirectorySeparatorChar;
            }

            // The configuration is saved first and then reloaded, so the copies below read
            // UserDataPath as it stands after the reload.
            HlpMain.SaveConfig();
            HlpMain.LoadConfig(true);

            // Dateien in den Zielordner kopieren
            File.Copy(HlpMain.Config.AppPath + "Setup" + Path.DirectorySeparatorChar + "Default" + Path.DirectorySeparatorChar + @"Blacklist.txt",
                HlpMain.Config.UserDataPath + "Blacklist.txt", true);
            // Each copy overwrites an existing file of the same name. A missing source file or
            // target folder makes File.Copy throw out of this handler, and the remaining files are
            // not copied.
            File.Copy(HlpMain.Config.AppPath + "Setup" + Path.DirectorySeparatorChar + "Default" + Path.DirectorySeparatorChar + @"Whitelist.txt",
                HlpMain.Config.UserDataPath + "Whitelist.txt", true);
            File.Copy(HlpMain.Config.AppPath + "Setup" + Path.DirectorySeparatorChar + "Default" + Path.DirectorySeparatorChar + @"MailingList.txt",
                HlpMain.Config.UserDataPath + "MailingList.txt", true);
            File.Copy(HlpMain.Config.AppPath + "Setup" + Path.DirectorySeparatorChar + "Default" + Path.DirectorySeparatorChar + @"DnsblServer.lst",
                HlpMain.Config.UserDataPath + "DnsblServer.lst", true);
            File.Copy(HlpMain.Config.AppPath + "Setup" + Path.DirectorySeparatorChar + "Default" + Path.DirectorySeparatorChar + @"UrlblServer.lst",
                HlpMain.Config.UserDataPath + "UrlblServer.lst", true);
            File.Copy(HlpMain.Config.AppPath + "Setup" + Path.DirectorySeparatorChar + "Default" + Path.DirectorySeparatorChar + @"UserDef.rules",
                HlpMain.Config.UserDataPath + "UserDef.rules", true);
        }

        private void btnUserDataUserDef_Click(object sender, EventArgs e)
        {
            dlgFolder.Description = Lang.GetStr("Config.DlgFolderUserDefText", 
                "Bitte wählen Sie den Ordner aus, in dem die Benutzerdaten gespeichert werden sollen.");
            // On Cancel the text box keeps its previous value.
            if (dlgFolder.ShowDialog(this) == DialogResult.Cancel)
                return;
            txtUserDataUserDef.Text = Fnc.AddPathSlash(dlgFolder.SelectedPath);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                Process PrcHelp = new Process();
                PrcHelp.StartInfo.FileName = "hh.exe";
                // The quotes keep an application path that contains spaces together as one
                // argument. The part after "::" names a page and anchor inside the compiled help
                // file.
                PrcHelp.StartInfo.Arguments = "\"" + HlpMain.Config.AppPath + "Phalanx.chm::/install.html#config\"";
                PrcHelp.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                PrcHelp.StartInfo.UseShellExecute = true;
                PrcHelp.Start();
            }
            catch
            {
                // The third argument replaces {0}, giving the message 'Die Hilfedatei
                // "Phalanx.chm" konnte nicht geöffnet werden.' when no translation is loaded.
                MessageBox.Show(Lang.GetStr("Config.MsgHelpErrText",
                    "Die Hilfedatei \"{0}\" konnte nicht geöffnet werden.", 
                    "Phalanx.chm"), 
                    Lang.GetStr("Config.MsgHelpErrTitle", "Hilfe"), 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing "Deutsch (intern)" clears the table and returns to the built-in defaults.
            // Any other name loads English first and then overlays the chosen file, so keys the
            // file lacks keep their English text. If loading fails, CurrentLanguage is the
            // internal name, and that is what gets stored.
            Lang.LoadLanguage(cmbLanguage.Text);
            HlpMain.Settings.Language = Lang.CurrentLanguage;
            UpdateLanguage();
        }

        private void UpdateLanguage()
        {
            // Allgemein
            int iFontSize;
            try
            {
                // A value that is not an integer, such as "8.5", makes Convert.ToInt32 throw, and
                // the size falls back to 8.
                iFontSize = Convert.ToInt32(Lang.GetStr("General.Font.Size", "8"));
            }
            catch
            {
                iFontSize = 8;
            }
            Font = new Font(Lang.GetStr("General.Font.Name", "Tahoma"), iFontSize);

            // Titel
            Text = Lang.GetStr("Config.Form.Title", "{0} einrichten", "Phalanx");
            string sLang = Lang.GetStr("Main.mnuLanguage", "Sprache");
            // A translation such as "Sprache" becomes "Sprache / Language:". When the translated
            // word is already "Language", the suffix is skipped to avoid "Language / Language".
            if (sLang != "Language") sLang += " / Language";
            lblLanguage.Text = sLang + ":";

            // Benutzerdaten
            grpUserData.Text = Lang.GetStr("Config.grpUserData", "Benutzerdaten");
            lblUserDataDesc.Text = Lang.GetStr("Config.lblUserDataDesc", "Die Benutzerdaten umfassen die Programmeinstellungen, Regelset, Plugin-Einstellungen, die Protokolle und die Bayes-Datenbanken.");
            rbUserDataAppData.Text = Lang.GetStr("Config.rbUserDataAppData", "Ordner für Anwendungsdaten des aktuellen Benutzers (empfohlen)");
            rbUserDataProgram.Text = Lang.GetStr("Config.rbUserDataProgram", "Programmordner von Phalanx (für externe Datenträger wie z.B. USB-Sticks)");
            rbUserDataUserDef.Text = Lang.GetStr("Config.rbUserDataUserDef", "Benutzerdefiniertes Verzeichnis:");

            // Buttons
            btnHelp.Text = Lang.GetStr("Config.btnHelp", "Hilfe");
            btnOk.Text = Lang.GetStr("General.Button.Ok", "Ok");
            btnCancel.Text = Lang.GetStr("General.Button.Cancel", "Abbrechen");
        }
    }
}
