// Sample plug-in: stands in for the third-party plug-ins that Phalanx loads through its plug-in API.
// The configuration dialog of the word filter, built in code: the words (one per line) and the score.

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SamplePlugin
{
    public class WordFilterConfigForm : Form
    {
        private readonly TextBox txtWords;
        private readonly NumericUpDown nudScore;

        public WordFilterConfigForm(WordFilterSettings settings)
        {
            Text = "Sample Word Filter";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 300);

            var lblWords = new Label { Text = "Words (one per line):", Location = new Point(12, 12), AutoSize = true };
            txtWords = new TextBox
            {
                Name = "txtWords",
                Multiline = true,
                AcceptsReturn = true,
                ScrollBars = ScrollBars.Vertical,
                Location = new Point(12, 32),
                Size = new Size(296, 180),
                Text = string.Join(Environment.NewLine, settings.Words),
            };

            var lblScore = new Label { Text = "Score:", Location = new Point(12, 226), AutoSize = true };
            nudScore = new NumericUpDown
            {
                Name = "nudScore",
                Minimum = -1000,
                Maximum = 1000,
                Location = new Point(80, 222),
                Width = 80,
            };
            nudScore.Value = Math.Max(nudScore.Minimum, Math.Min(nudScore.Maximum, settings.Score));

            var btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(152, 262), Size = new Size(75, 25) };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(233, 262), Size = new Size(75, 25) };
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            Controls.AddRange(new Control[] { lblWords, txtWords, lblScore, nudScore, btnOK, btnCancel });
        }

        public string[] Words =>
            txtWords.Lines.Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();

        public long Score => (long)nudScore.Value;
    }
}
