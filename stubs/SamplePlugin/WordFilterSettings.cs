// Sample plug-in: stands in for the third-party plug-ins that Phalanx loads through its plug-in API.
// The settings of the word filter: the score and the list of words, kept in "SamplePlugin.txt"
// in the Phalanx user-data folder. File format (UTF-8): first line the score, then one word per line.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SamplePlugin
{
    /// <summary>Immutable snapshot of the word filter settings.</summary>
    public sealed class WordFilterSettings
    {
        public const string FileName = "SamplePlugin.txt";
        public const long DefaultScore = 50;
        public static readonly string[] DefaultWords = { "viagra", "lottery" };

        public long Score { get; }
        public IReadOnlyList<string> Words { get; }

        public WordFilterSettings(long score, IEnumerable<string> words)
        {
            Score = score;
            Words = (words ?? Enumerable.Empty<string>())
                .Select(w => (w ?? "").Trim())
                .Where(w => w.Length > 0)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToArray();
        }

        public static WordFilterSettings Defaults => new WordFilterSettings(DefaultScore, DefaultWords);

        /// <summary>
        /// Full path of the settings file in the given folder. The Phalanx paths end with a separator
        /// ("\" as the program writes them), which is trimmed so that the path also works under Mono.
        /// </summary>
        public static string GetFilePath(string folder)
        {
            folder = (folder ?? "").TrimEnd('\\', '/');
            return folder.Length == 0 ? FileName : Path.Combine(folder, FileName);
        }

        /// <summary>Reads the settings file; a missing file gives the defaults.</summary>
        public static WordFilterSettings Load(string filePath)
        {
            if (!File.Exists(filePath))
                return Defaults;

            string[] lines = File.ReadAllLines(filePath, Encoding.UTF8);
            if (lines.Length == 0)
                return Defaults;

            if (!long.TryParse(lines[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long score))
                throw new FormatException("The first line of \"" + filePath + "\" must be the score (a whole number), not \"" + lines[0] + "\".");

            return new WordFilterSettings(score, lines.Skip(1));
        }

        public void Save(string filePath)
        {
            string dir = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);

            var lines = new List<string> { Score.ToString(CultureInfo.InvariantCulture) };
            lines.AddRange(Words);
            File.WriteAllLines(filePath, lines, new UTF8Encoding(false));
        }
    }
}
