/*
 * Dialog that creates or edits one filter rule held in pubRuleRec. Load fills all texts and list
 * entries from Lang, then either sets defaults for a new rule or spreads the record's Header,
 * Options, Score, Rule and Comment over the controls. On OK the inputs are checked in turn and
 * written back into pubRuleRec, which is created if it is null. Options keeps the search method in
 * its first character and an optional spam or ham mark in its second. Word-based rules switch
 * between a stored form that uses spaces and a displayed form that uses '*', in both directions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Phalanx
{
	public partial class formRuleEdit : System.Windows.Forms.Form
	{
        #region Variablen
        /// <summary>
        /// Both the input and the result of the dialog: null opens the form with defaults for a new
        /// rule, otherwise its fields fill the controls; btnOk_Click writes into it and creates a
        /// new record when it is null.
        /// </summary>
        public CRules.CRuleRecord pubRuleRec = null;
        #endregion

        #region Konstruktor
        public formRuleEdit()
		{
			// Erforderlich für die Windows Form-Designerunterstützung
			InitializeComponent();	
		}
        #endregion

        #region Form Load
        private void formRuleEdit_Load(object sender, EventArgs e)
        {
            // Must run before the indices below are set, because it clears and refills both combo
            // boxes, and those indices refer to the order in which it adds the items.
            UpdateLanguage();

            if (pubRuleRec == null)
            {
                // Index 2 is the subject entry in the order UpdateLanguage adds; index 0 in
                // cmbOptions is plain text search.
                cmbData.SelectedIndex = 2;
                cmbOptions.SelectedIndex = 0;
                txtComment.Text = "RULE_";
            }
            else
            {
                string tmpHeader = HlpMain.HeaderNameToDisplayName(pubRuleRec.Header);
                // IndexOf compares the display name with the item texts, so it matches only a text
                // equal to one added in UpdateLanguage; on -1 cmbData keeps no selection.
                int idxA = cmbData.Items.IndexOf(tmpHeader);

                if (idxA > -1) cmbData.SelectedIndex = idxA;

                // An empty Options is handled like "S", which means plain text search with a
                // score.
                if (pubRuleRec.Options == "") pubRuleRec.Options = "S";

                // Only a leading 'R' selects regular expressions; any other first character is
                // shown as plain text search.
                if (pubRuleRec.Options.IndexOf('R') == 0)
                {
                    cmbOptions.SelectedIndex = 1;
                }
                else
                {
                    cmbOptions.SelectedIndex = 0;
                }

                // The search starts at index 1 so that a leading method character 'S' is not read
                // as the spam mark: "SS" gives spam, "RH" gives ham, and "S" or "R" alone gives a
                // score.
                if (pubRuleRec.Options.IndexOf('S', 1) > -1)
                    rbMarkAsSpam.Checked = true;
                else if (pubRuleRec.Options.IndexOf('H', 1) > -1)
                    rbMarkAsHam.Checked = true;
                else
                    rbScore.Checked = true;

                // The stored Score must lie within the designer range of -100000 to 100000, since
                // NumericUpDown rejects values outside Minimum and Maximum.
                nudScore.Value = pubRuleRec.Score;

                string tmpRule = pubRuleRec.Rule;

                if (pubRuleRec.Options.Length > 0)
                {
                    // "Special Word Rules"
                    if (pubRuleRec.Options.IndexOf('S', 0) == 0)
                    {
                        // For headers starting with "Spam" or ending with "Word", spaces in the
                        // stored rule mark word boundaries, and the dialog shows '*' instead: a
                        // side without a space gets a '*', so a stored "viagra" is shown as
                        // "*viagra*", and a boundary space is trimmed off.
                        if (pubRuleRec.Header.StartsWith("Spam", StringComparison.OrdinalIgnoreCase) ||
                            pubRuleRec.Header.EndsWith("Word", StringComparison.OrdinalIgnoreCase))
                        {
                            if (tmpRule.StartsWith(" "))
                                tmpRule = Fnc.StrMid(tmpRule, 1);
                            else
                                tmpRule = "*" + tmpRule;

                            if (tmpRule.EndsWith(" "))
                                tmpRule = Fnc.StrLeft(tmpRule, tmpRule.Length - 1);
                            else
                                tmpRule += "*";
                        }
                    }
                }

                txtRule.Text = tmpRule;
                txtComment.Text = pubRuleRec.Comment;
                // An empty stored comment gets the same "RULE_" prefix as a new rule; btnOk_Click
                // rejects the comment while it is still only this prefix.
                if (txtComment.Text.Length == 0) txtComment.Text = "RULE_";

                //Label setzen
                lblInfo.Width = grpScore.Width;

            }
        }

        private void formRuleEdit_Shown(object sender, EventArgs e)
        {
            // Focus is set here rather than in Load, because a control can take focus only after
            // the form is shown.
            txtRule.Focus();
        }
        #endregion

        #region Private Methoden zur Sprachanpassung
        private void UpdateLanguage()
        {
            int TmpInt;
            try
            {
                // Convert.ToInt32 throws on text that is not an integer, and the catch then falls
                // back to size 8.
                TmpInt = Convert.ToInt32(Lang.GetStr("General.Font.Size", "8"));
            }
            catch
            {
                TmpInt = 8;
            }
            this.Font = new Font(Lang.GetStr("General.Font.Name", "Tahoma"), TmpInt);
            lblData.Text = Lang.GetStr("RuleEdit.lblData", "Suchen in:");
            // Header names are recovered from the selected text through
            // HlpMain.DisplayNameToHeader, so the texts and order here decide which header a
            // selection stands for and which index Load picks.
            cmbData.Items.Clear();
            cmbData.Items.Add(Lang.GetStr("RuleEdit.Headers.From", "Absender"));
            cmbData.Items.Add(Lang.GetStr("RuleEdit.Headers.To", "Empfänger"));
            cmbData.Items.Add(Lang.GetStr("RuleEdit.Headers.Subject", "Betreff"));
            cmbData.Items.Add(Lang.GetStr("RuleEdit.Headers.Text", "Text"));
            cmbData.Items.Add(Lang.GetStr("RuleEdit.Headers.SubjText", "Betreff und Text"));
            cmbData.Items.Add(Lang.GetStr("RuleEdit.Headers.HtmlPart", "HTML-Quellcode"));
            cmbData.Items.Add(Lang.GetStr("RuleEdit.Headers.Header", "Kopfdaten"));
            cmbData.Items.Add(Lang.GetStr("RuleEdit.Headers.RawMsg", "Originalnachricht"));
            cmbData.Items.Add(Lang.GetStr("RuleEdit.Headers.SubjWord", "Wörter im Betreff"));
            cmbData.Items.Add(Lang.GetStr("RuleEdit.Headers.TextWord", "Wörter im Text"));
            cmbData.Items.Add(Lang.GetStr("RuleEdit.Headers.SubjTextWord", "Wörter im Betreff und Text"));
            cmbData.Items.Add(Lang.GetStr("RuleEdit.Headers.SpamSubj", "Verfremdete Wörter im Betreff"));
            cmbData.Items.Add(Lang.GetStr("RuleEdit.Headers.SpamText", "Verfremdete Wörter im Text"));
            cmbData.Items.Add(Lang.GetStr("RuleEdit.Headers.SpamSubjText", "Verfremdete Wörter im Betreff und Text"));

            lblOptions.Text = Lang.GetStr("RuleEdit.lblOptions", "Suchmethode:");
            // In btnOk_Click and Load, index 0 maps to the option character 'S' and index 1 maps
            // to 'R'.
            cmbOptions.Items.Clear();
            cmbOptions.Items.Add(Lang.GetStr("RuleEdit.cmbOptions.Text", "Einfache Textsuche"));
            cmbOptions.Items.Add(Lang.GetStr("RuleEdit.cmbOptions.RegExp", "Regulärer Ausdruck"));
            lblRule.Text = Lang.GetStr("RuleEdit.lblRule", "Suchen nach (Regel):");
            lblComment.Text = Lang.GetStr("RuleEdit.lblComment", "Kommentar (z.B. \"RULE_VIAGRA: Subject contains Viagra\"):");
            grpScore.Text = Lang.GetStr("RuleEdit.grpScore", "Score");
            rbMarkAsSpam.Text = Lang.GetStr("RuleEdit.rbMarkAsSpam", "Nachricht als Spam markieren");
            rbMarkAsHam.Text = Lang.GetStr("RuleEdit.rbMarkAsHam", "Nachricht als Ham markieren");
            rbScore.Text = Lang.GetStr("RuleEdit.rbScore", "Score vergeben:");

            btnOk.Text = Lang.GetStr("General.Button.Ok", "Ok");
            btnCancel.Text = Lang.GetStr("General.Button.Cancel", "Abbrechen");
        }
        #endregion

        #region Controls Events

        private void formRuleEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so Return and Escape reach the form even while a
            // text box has focus, and they act as the two buttons.
            if (e.KeyCode == Keys.Return)
                btnOk_Click(sender, e);

            if (e.KeyCode == Keys.Escape)
                btnCancel_Click(sender, e);
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            string myOptions = "";

            // The checks run in this order and stop at the first failure. Each failure sets
            // DialogResult to None, because btnOk carries DialogResult.OK from the designer, and
            // that would otherwise close the modal dialog.
            if (txtRule.Text.Length < 1)
            {
                MessageBox.Show(Lang.GetStr("RuleEdit.MsgMissingRuleText", "Bitte geben Sie eine Regel an."),
                                Lang.GetStr("RuleEdit.MsgMissingTitle", "Fehlende Angabe"),
                                MessageBoxButtons.OK, MessageBoxIcon.Stop);
                txtRule.Focus();
                this.DialogResult = DialogResult.None;
            }
            else if (txtComment.Text.Length < 1 || txtComment.Text == "RULE_")
            {
                MessageBox.Show(Lang.GetStr("RuleEdit.MsgMissingCommentText", "Bitte geben Sie ein Kommentar an."),
                                Lang.GetStr("RuleEdit.MsgMissingTitle", "Fehlende Angabe"),
                                MessageBoxButtons.OK, MessageBoxIcon.Stop);
                txtComment.Focus();
                this.DialogResult = DialogResult.None;
            }
            else if (rbScore.Checked && nudScore.Value == 0)
            {
                // A zero score is rejected only in score mode; the spam and ham choices set their
                // own score further down.
                MessageBox.Show(Lang.GetStr("RuleEdit.MsgWrongScoreText", "Bitte geben Sie einen Score kleiner oder größer Null an."),
                                Lang.GetStr("RuleEdit.MsgWrongTitle", "Falsche Angabe"),
                                MessageBoxButtons.OK, MessageBoxIcon.Stop);
                nudScore.Focus();
                this.DialogResult = DialogResult.None;
            }
            else if (HlpMain.DisplayNameToHeader(cmbData.Text).StartsWith("Spam") && cmbOptions.SelectedIndex == 1)
            {
                // For headers starting with "Spam" only plain text search is accepted.
                MessageBox.Show(Lang.GetStr("RuleEdit.MsgWrongSpamRegExText", "Wenn Sie nach verfremdeten Wörtern suchen, sind reguläre Ausdrücke nicht möglich."),
                                Lang.GetStr("RuleEdit.MsgWrongTitle", "Falsche Angabe"),
                                MessageBoxButtons.OK, MessageBoxIcon.Stop);
                cmbOptions.Focus();
                this.DialogResult = DialogResult.None;
            }
            else
            {
                // A new record is created only for a new rule; an existing record is changed in
                // place.
                if (pubRuleRec == null) pubRuleRec = new CRules.CRuleRecord();

                pubRuleRec.Connect = ' ';
                pubRuleRec.Header = HlpMain.DisplayNameToHeader(cmbData.Text);

                switch (cmbOptions.SelectedIndex)
                {
                    case 0:
                        myOptions = "S";
                        break;
                    case 1:
                        myOptions = "R";
                        break;
                    default:
                        myOptions = "S";
                        break;
                }

                // The mark is added as a second option character and fixes the score at 100 for
                // spam and 0 for ham. For example, a regular expression marked as spam gives "RS"
                // with Score 100, which Load reads back as a regular expression marked as spam.
                if (rbMarkAsSpam.Checked)
                {
                    myOptions += "S";
                    pubRuleRec.Score = 100;
                }
                else if (rbMarkAsHam.Checked)
                {
                    myOptions += "H";
                    pubRuleRec.Score = 0;
                }
                else
                {
                    pubRuleRec.Score = (int)nudScore.Value;
                }

                pubRuleRec.Options = myOptions;

                string tmpRule = txtRule.Text;

                if (pubRuleRec.Options.Length > 0)
                {
                    // "Special Word Rules"
                    if (pubRuleRec.Options.IndexOf('S', 0) == 0)
                    {
                        // Reverse of the mapping in Load: a '*' at either side is trimmed off,
                        // otherwise a space is added there as a word boundary, so a typed "viagra"
                        // is stored as " viagra ". Rules whose Options start with 'R' are stored
                        // as typed.
                        if (pubRuleRec.Header.StartsWith("Spam", StringComparison.OrdinalIgnoreCase) ||
                            pubRuleRec.Header.EndsWith("Word", StringComparison.OrdinalIgnoreCase))
                        {
                            if (tmpRule.StartsWith("*"))
                                tmpRule = Fnc.StrMid(tmpRule, 1);
                            else
                                tmpRule = " " + tmpRule;

                            if (tmpRule.EndsWith("*"))
                                tmpRule = Fnc.StrLeft(tmpRule, tmpRule.Length - 1);
                            else
                                tmpRule += " ";
                        }
                    }
                }
                pubRuleRec.Rule = tmpRule;

                pubRuleRec.Comment = txtComment.Text;

                // Set explicitly because this method also runs from formRuleEdit_KeyDown, where
                // the button's own DialogResult does not apply.
                this.DialogResult = DialogResult.OK;

                this.Close();
            }

        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Set explicitly for the same reason as in btnOk_Click, since Escape reaches this
            // method through formRuleEdit_KeyDown.
            this.DialogResult = DialogResult.Cancel;

            this.Close();
        }

        private void cmbData_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The hint depends on both selections, so both combo handlers compute it. The '*'
            // wildcard note appears only for plain text search, where Load and btnOk_Click
            // translate '*'. Setting SelectedIndex in Load raises these handlers too, so the hint
            // matches the record when the form opens.
            if (HlpMain.DisplayNameToHeader(cmbData.Text).StartsWith("Spam") ||
                HlpMain.DisplayNameToHeader(cmbData.Text).EndsWith("Word"))
            {
                lblInfo.Text = Lang.GetStr("RuleEdit.lblInfo.WordSpace", "HINWEIS: Die Wörter in den ausgewählten Daten werden mit Leerzeichen getrennt.");

                if (cmbOptions.SelectedIndex == 0)
                    lblInfo.Text += " " + Lang.GetStr("RuleEdit.lblInfo.WordJoker", "Sie können mit einem Stern (*) nach Wortteilen suchen.");
            }
            else
            {
                lblInfo.Text = "";
            }
        }

        private void cmbOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same logic as cmbData_SelectedIndexChanged, so the hint follows a change of search
            // method.
            if (HlpMain.DisplayNameToHeader(cmbData.Text).StartsWith("Spam") ||
                HlpMain.DisplayNameToHeader(cmbData.Text).EndsWith("Word"))
            {
                lblInfo.Text = Lang.GetStr("RuleEdit.lblInfo.WordSpace", "HINWEIS: Die Wörter in den ausgewählten Daten werden mit Leerzeichen getrennt.");

                if (cmbOptions.SelectedIndex == 0)
                    lblInfo.Text += " " + Lang.GetStr("RuleEdit.lblInfo.WordJoker", "Sie können mit einem Stern (*) nach Wortteilen suchen.");
            }
            else
            {
                lblInfo.Text = "";
            }
        }

        private void rbScore_CheckedChanged(object sender, EventArgs e)
        {
            // The radio buttons share grpScore, so this handler also runs when rbScore loses its
            // check. The score field can be edited only in score mode.
            nudScore.Enabled = rbScore.Checked;
        }

        #endregion
    }
}
