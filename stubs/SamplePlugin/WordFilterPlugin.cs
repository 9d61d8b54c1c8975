// Sample plug-in: stands in for the third-party plug-ins that Phalanx loads through its plug-in API.
// A word filter: a message whose subject or body text holds one of the configured words gets the
// configured score. Phalanx finds this public class by its interface "PhalanxAPI.IPlugin".

using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PhalanxAPI;

namespace SamplePlugin
{
    public class WordFilterPlugin : IPlugin
    {
        public const string UniqueId = "SampleWordFilter";

        // Replaced as a whole, so the POP3 threads always see one consistent snapshot.
        private volatile WordFilterSettings settings = WordFilterSettings.Defaults;

        public IPhalanx Phalanx { get; set; }

        private string SettingsFilePath =>
            WordFilterSettings.GetFilePath(Phalanx?.GetPhalanxDataString(PluginUtils.Phalanx.UserDataPath));

        public int Initialize(ref string sErrorMessage)
        {
            sErrorMessage = "";
            if (Phalanx == null)
            {
                sErrorMessage = UniqueId + ": no Phalanx interface was handed to the plug-in.";
                return PluginUtils.InitResult.Error;
            }
            try
            {
                settings = WordFilterSettings.Load(SettingsFilePath);
                return PluginUtils.InitResult.OK;
            }
            catch (Exception ex)
            {
                sErrorMessage = UniqueId + ": cannot read the settings: " + ex.Message;
                return PluginUtils.InitResult.Error;
            }
        }

        public int Configure(IWin32Window owner)
        {
            using (var dlg = new WordFilterConfigForm(settings))
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK)
                    return PluginUtils.ConfigResult.Cancel;

                var newSettings = new WordFilterSettings(dlg.Score, dlg.Words);
                try
                {
                    newSettings.Save(SettingsFilePath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(owner, "The settings could not be saved:\n" + ex.Message, dlg.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return PluginUtils.ConfigResult.Error;
                }
                settings = newSettings;
                return PluginUtils.ConfigResult.OK;
            }
        }

        public string GetPluginDataString(int DataId)
        {
            switch (DataId)
            {
                case PluginUtils.Plugin.UniqueID: return UniqueId;
                case PluginUtils.PlugInfo.Name: return "Sample Word Filter";
                case PluginUtils.PlugInfo.Version: return "1.0.0.0";
                case PluginUtils.PlugInfo.Description: return "Scores a message whose subject or body text contains one of the configured words.";
                case PluginUtils.PlugInfo.Author: return "Phalanx sample plug-in";
                case PluginUtils.PlugInfo.EMail: return "plugins@example.org";
                case PluginUtils.PlugInfo.Website: return "https://example.org/phalanx/plugins/";
                case PluginUtils.Filter.RuleName: return "SAMPLE_WORD_FILTER";
                case PluginUtils.Filter.Options: return "";
                case PluginUtils.Filter.Comment: return "Message contains a listed word";
                case PluginUtils.Filter.Score: return settings.Score.ToString(System.Globalization.CultureInfo.InvariantCulture);
                default: return PluginUtils.DefResult.InvalidString;
            }
        }

        public long GetPluginDataLong(int DataId)
        {
            if (DataId == PluginUtils.Filter.Score)
                return settings.Score;
            return PluginUtils.DefResult.InvalidLong;
        }

        public bool GetPluginDataBool(int DataId)
        {
            switch (DataId)
            {
                case PluginUtils.Plugin.IsFilter: return true;
                case PluginUtils.Plugin.ConfigAvail: return true;
                default: return false;
            }
        }

        public bool ProcessMessage(object Parser, CRuleParam Param, ref CRuleResult Result)
        {
            if (Result == null)
                Result = new CRuleResult();
            Result.Options = Result.Options ?? "";
            Result.Comment = Result.Comment ?? "";
            Result.LogOutput = "";
            Result.ErrorText = "";
            Result.IsError = false;

            try
            {
                WordFilterSettings current = settings;
                string subject = Phalanx.GetMsgDataString(Parser, "SUBJECT") ?? "";
                string text = Phalanx.GetMsgDataString(Parser, "TEXT") ?? "";   // plain part + text of the HTML part

                foreach (string word in current.Words)
                {
                    string where = Contains(subject, word) ? "subject" : Contains(text, word) ? "body" : null;
                    if (where == null)
                        continue;

                    Result.Score = current.Score;
                    Result.Comment = "Message contains the word \"" + word + "\"";
                    Result.LogOutput = UniqueId + ": word \"" + word + "\" found in the " + where + ", score " + current.Score + ".";
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Result.IsError = true;
                Result.ErrorText = ex.Message;
                return false;
            }
        }

        // Whole word, case-insensitive.
        private static bool Contains(string haystack, string word) =>
            haystack.Length > 0 &&
            Regex.IsMatch(haystack, @"(?<!\w)" + Regex.Escape(word) + @"(?!\w)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        public void Dispose()
        {
            Phalanx = null;
        }
    }
}
