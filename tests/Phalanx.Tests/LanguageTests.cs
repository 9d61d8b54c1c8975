/*
 * Checks that clicking the fallback language in the main window's language menu switches the
 * window's texts to English and stores the choice in the settings. The default language is loaded
 * before the test and again afterwards, so later tests see it too.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Phalanx;
using Xunit;

namespace Phalanx.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void LanguageMenuSwitchesTheMainWindowToEnglish()
        {
            // The language folder is taken from beside the program assembly, and the path is given
            // with a trailing separator.
            Lang.LanguagePath = Path.Combine(Path.GetDirectoryName(typeof(formMain).Assembly.Location), "Language") + Path.DirectorySeparatorChar;
            Lang.LoadLanguage(Lang.DefaultLanguageName);
            try
            {
                using (formMain frm = new formMain())
                {
                    ToolStripMenuItem mnuLanguage = TestProgram.Field<ToolStripMenuItem>(frm, "mnuLanguage");
                    // The menu items get the form's own private click handler, bound by name, so a
                    // click runs the same code as in the program.
                    Lang.UpdateLanguageListMenu(mnuLanguage, (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), frm, "mnuLanguageItem_Click"));
                    ToolStripItem itemEnglish = mnuLanguage.DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == Lang.FallbackLanguageName);

                    itemEnglish.PerformClick();
                    Assert.Equal("English", HlpMain.Settings.Language);
                    Assert.Equal("&File", TestProgram.Field<ToolStripMenuItem>(frm, "mnuFile").Text);
                    Assert.Equal("Bayes filter", TestProgram.Field<GroupBox>(frm, "grpBayes").Text);
                }
            }
            finally
            {
                Lang.LoadLanguage(Lang.DefaultLanguageName);
            }
        }
    }
}
