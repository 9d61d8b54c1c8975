using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Text.RegularExpressions;

/// <summary>
/// Sprachfunktionen für alle Phalanx- und PhalanxAPI-Klassen.
/// </summary>
class Lang
{
    /// <summary>
    /// Name der internen Standardsprache (Deutsch)
    /// </summary>
    public const string DefaultLanguageName = "Deutsch (intern)";

    /// <summary>
    /// Name der Fallback-Sprache (English)
    /// </summary>
    public const string FallbackLanguageName = "English";

    /// <summary>
    /// Hash-Tabelle mit den aus der Sprachdatei geladenen Strings.
    /// </summary>
    private static Hashtable htLanguage = new Hashtable();

    /// <summary>
    /// Sprachdateien-Ordner.
    /// </summary>
    public static string LanguagePath = "";

    /// <summary>
    /// Ausgewählte Sprache.
    /// </summary>
    public static string CurrentLanguage = "";

    /// <summary>
    /// Sprachmenü aktualisieren.
    /// </summary>
    /// <param name="mnuItem">Zu aktualisierender Sprachmenü-Eintrag (Unterknoten: Languages).</param>
    /// <param name="onClick">Methode des Event-Handlers, der beim Auswählen einer Sprache aufgerufen werden soll.</param>
    public static void UpdateLanguageListMenu(ToolStripMenuItem mnuItem, EventHandler onClick)
    {
        // The internal language entry is added before the folder is read, so the menu is never
        // empty. An entry is checked only when its text equals CurrentLanguage exactly.
        string[] sFileNames = null;
        string sItemName;
        ToolStripItem mnuNewItem;

        // Alle vorhandenen Menüeinträge entfernen
        mnuItem.DropDownItems.Clear();

        // Interne Sprache immer hinzufügen
        mnuNewItem = mnuItem.DropDownItems.Add(DefaultLanguageName, null, onClick);
        ((ToolStripMenuItem)mnuNewItem).Checked = (CurrentLanguage == DefaultLanguageName);

        // Sprachen im Languages-Ordner filtern
        try
        {
            // An empty or missing LanguagePath makes Directory.GetFiles throw; the empty catch
            // then leaves only the internal entry.
            sFileNames = GetFiles(LanguagePath, "*.lng", SearchOption.TopDirectoryOnly);
            foreach (string sFileName in sFileNames)
            {
                // Endung ".lng" entfernen und ggf. Pfad
                sItemName = sFileName.Substring(0, sFileName.Length - 4);
                // LastIndexOf returns -1 when there is no separator, so +1 keeps the whole name;
                // "C:\Lang\English.lng" becomes "English".
                sItemName = sItemName.Substring(sItemName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                // Menüeintrag hinzufügen
                mnuNewItem = mnuItem.DropDownItems.Add(sItemName, null, onClick);
                ((ToolStripMenuItem)mnuNewItem).Checked = (sItemName == CurrentLanguage);
            }
        }
        catch { }
    }

    /// <summary>
    /// Sprachliste aktualisieren.
    /// </summary>
    /// <param name="cmbComboBox">Zu aktualisierende ComboBox für Sprachen.</param>
    public static void UpdateLanguageListComboBox(ComboBox cmbComboBox)
    {
        string[] sFileNames = null;
        string sItemName;
        int iIndex;

        // Alle vorhandenen Menüeinträge entfernen
        cmbComboBox.Items.Clear();

        // Interne Sprache immer hinzufügen
        cmbComboBox.Items.Add(DefaultLanguageName);

        // Sprachen im Languages-Ordner filtern
        try
        {
            sFileNames = GetFiles(LanguagePath, "*.lng", SearchOption.TopDirectoryOnly);
            foreach (string sFileName in sFileNames)
            {
                // Endung ".lng" entfernen und ggf. Pfad
                sItemName = sFileName.Substring(0, sFileName.Length - 4);
                sItemName = sItemName.Substring(sItemName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                // Menüeintrag hinzufügen
                cmbComboBox.Items.Add(sItemName);
            }
        }
        catch { }
        // When CurrentLanguage is not among the items, index 0 (the internal language) is
        // selected, so the box always has a selection.
        iIndex = cmbComboBox.Items.IndexOf(CurrentLanguage);
        if (iIndex < 0 || iIndex >= cmbComboBox.Items.Count) iIndex = 0;
        cmbComboBox.SelectedIndex = iIndex;
    }

    /// <summary>
    /// Lädt die Sprachdatei sLanguageName (Dateierweiterung: .lng) nach. 
    /// Wird die Datei nicht gefunden, wird die Standardsprache verwendet.
    /// </summary>
    /// <param name="sLanguageName">Sprachdateiname</param>
    /// <returns>True bei Erfolg.</returns>
    public static bool LoadLanguage(string sLanguageName)
    {
        // English is loaded underneath, so keys missing from the chosen file keep their English
        // text.
        return LoadLanguage(sLanguageName, FallbackLanguageName);
    }

    /// <summary>
    /// Lädt die Sprachdatei sLanguageName (Dateierweiterung: .lng) nach. 
    /// Wird die Datei nicht gefunden, wird die Standardsprache verwendet.
    /// </summary>
    /// <param name="sLanguageName">Sprachdateiname</param>
    /// <param name="sFallbackLanguageName">Fallback-Sprachdateiname</param>
    /// <returns>True bei Erfolg.</returns>
    public static bool LoadLanguage(string sLanguageName, string sFallbackLanguageName)
    {
        // Null names count as empty. The internal language only clears the table, so GetStr
        // returns the defaults. Otherwise the fallback is loaded first with clearing and the
        // chosen file second without it, so the chosen file's keys overwrite the fallback's. A
        // fallback equal to the chosen name, ignoring case, is dropped so the file is read once.
        // The result reports only the chosen file.
        if (sLanguageName == null) sLanguageName = "";
        if (sFallbackLanguageName == null) sFallbackLanguageName = "";

        // Interne Sprache?
        if (sLanguageName.Equals(DefaultLanguageName, StringComparison.InvariantCultureIgnoreCase))
        {
            return LoadLanguage("", true);
        }

        // Gleiche Sprache?
        if (sLanguageName.Equals(
            sFallbackLanguageName, StringComparison.InvariantCultureIgnoreCase))
            sFallbackLanguageName = "";

        // Fallback-Sprache wird benötigt?
        if (sFallbackLanguageName != "")
        {
            // Fallback-Sprache laden
            LoadLanguage(sFallbackLanguageName, true);
            // Gewählte Sprache laden (ggf. mit Ergänzungen der Fallback-Sprache)
            return LoadLanguage(sLanguageName, false);
        }
        else
        {
            // Nur die gewählte Sprache laden
            return LoadLanguage(sLanguageName, true);
        }
    }

    /// <summary>
    /// Lädt die Sprachdatei sLanguageName (Dateierweiterung: .lng) nach. 
    /// Wird die Datei nicht gefunden, wird die Standardsprache verwendet.
    /// </summary>
    /// <param name="sLanguageName">Sprachdateiname</param>
    /// <param name="bClearLanguageStrings">Bereits geladene Strings vorher verwerfen.</param>
    /// <returns>True bei Erfolg.</returns>
    public static bool LoadLanguage(string sLanguageName, bool bClearLanguageStrings)
    {
        // CurrentLanguage names the file only after a complete read. Every early return leaves it
        // at the internal language, even when fallback strings remain in the table.
        CurrentLanguage = DefaultLanguageName;
        if (sLanguageName == null) sLanguageName = "";
        // LanguagePath is prepended unchanged, so it must end with a separator; "C:\Lang\" plus
        // "English" gives "C:\Lang\English.lng".
        string sFileName = LanguagePath + sLanguageName + ".lng";

        if (bClearLanguageStrings)
            htLanguage.Clear();

        // Clearing happens before this check, so a missing file loaded with clearing leaves the
        // table empty.
        if (!File.Exists(sFileName)) return false;

        try
        {
            string sLine, sKey, sVal;
            int iPos;
            StreamReader sr = new StreamReader(sFileName);

            while (!sr.EndOfStream)
            {
                // Zeile einlesen
                sLine = sr.ReadLine().TrimStart();

                // Zeile auswerten
                if (sLine == "")
                {
                    // Leere Zeile
                    continue;
                }
                // Only leading whitespace is removed, so indented comment markers are recognised
                // and trailing spaces stay in the value.
                if (sLine.StartsWith("#"))
                {
                    // Kommentar (#)
                    continue;
                }
                if (sLine.StartsWith("//"))
                {
                    // Kommentar (//)
                    continue;
                }
                if (sLine.StartsWith("'"))
                {
                    // Kommentar (')
                    continue;
                }

                // '=' suchen
                iPos = sLine.IndexOf('=');
                if (iPos < 0)
                {
                    // Ungültig
                    continue;
                }

                // Key und Value ermitteln
                sKey = sLine.Substring(0, iPos);
                // Only the first '=' splits the line, so values may contain '='. The key is not
                // trimmed: "Title = Hi" is stored under "Title " with the value "Hi".
                sVal = sLine.Substring(iPos + 1).TrimStart();
                sVal = FormatLangStr(sVal);

                // Eintragen
                try
                {
                    // A key that repeats in the file, or is already present from the fallback,
                    // keeps the last value read.
                    if (htLanguage.ContainsKey(sKey))
                    {
                        htLanguage[sKey] = sVal;
                    }
                    else
                    {
                        htLanguage.Add(sKey, sVal);
                    }
                }
                catch { }
            }
            sr.Close();
        }
        catch
        {
            // A read error returns false but keeps the lines already added.
            return false;
        }

        CurrentLanguage = sLanguageName;
        return true;
    }

    /// <summary>
    /// Gibt den in der aktuellen Locale übersetzten String zurück.
    /// </summary>
    /// <param name="sId">String-ID (Case-Sensitive!)</param>
    /// <param name="sDefault">Standardtext, falls der String nicht gefunden wird.</param>
    /// <returns>Der in der aktuellen Locale übersetzte String oder der Standardtext.</returns>
    public static string GetStr(string sId, string sDefault)
    {
        // Stored values already went through FormatLangStr when they were loaded, so only the
        // default needs it here. The lookup is case-sensitive.
        if (htLanguage.Count < 1) return FormatLangStr(sDefault);
        string sString = (string)htLanguage[sId];
        if (sString == null) sString = FormatLangStr(sDefault);
        return sString;
    }

    /// <summary>
    /// Gibt den in der aktuellen Locale übersetzten String zurück.
    /// </summary>
    /// <param name="sId">String-ID (Case-Sensitive!)</param>
    /// <param name="sDefault">Standardtext (mit ggf. Platzhaltern {0}, {1}, {2}, ...), falls der String nicht gefunden wird.</param>
    /// <param name="sParams">Parameter, die für die Platzhalter eingesetzt werden (mit \0 trennen).</param>
    /// <returns>Der in der aktuellen Locale übersetzte String oder der Standardtext.</returns>
    public static string GetStr(string sId, string sDefault, string sParams)
    {
        string sString = GetStr(sId, sDefault);
        // "{{}" and "{}}" produce literal braces. They are parked as characters 1 and 2 so the
        // loop cannot match them, then restored, so "{{}0{}}" comes out as "{0}". Characters 1 and
        // 2 already in the text also come out as braces.
        sString = sString.Replace("{{}", ((char)1).ToString());
        sString = sString.Replace("{}}", ((char)2).ToString());
        // sParams must not be null. Parameters are separated by '\0', so "a\0b" fills {0} with "a"
        // and {1} with "b". Replacement runs in order, so a parameter containing "{1}" is itself
        // replaced by the next step.
        string[] sParamArray = sParams.Split(new char[] { '\0' });
        if (sParamArray.Length > 0)
        {
            for (int iArg = 0; iArg < sParamArray.Length; iArg++)
            {
                sString = sString.Replace("{" + iArg.ToString() + "}", sParamArray[iArg]);
            }
        }
        sString = sString.Replace(((char)1).ToString(), "{");
        sString = sString.Replace(((char)2).ToString(), "}");
        return sString;
    }

    /// <summary>
    /// Formatiert den vorhandenen String anhand eines Regelsatzes.
    /// </summary>
    /// <param name="sString">Vorhandener String</param>
    /// <returns></returns>
    private static string FormatLangStr(string sString)
    {
        // Escapes in language files are two characters, a backslash and a letter, and "\w" yields
        // CR+LF; "A\wB" becomes "A", CR, LF, "B". A null input throws.
        sString = sString.Replace(@"\s", " ");	// Split-Tag
        sString = sString.Replace(@"\r", "\r");	// CR
        sString = sString.Replace(@"\n", "\n");	// LF
        sString = sString.Replace(@"\t", "\t");	// TAB
        sString = sString.Replace(@"\w", "\r\n");	// CR+LF
        return sString;
    }

    /// <summary>
    /// Ruft Dateinamen mit dem Suchmuster der angegebenen Suchoption im angegebenen Verzeichnis ab.
    /// </summary>
    /// <param name="sPath">Das zu durchsuchende Verzeichnis.</param>
    /// <param name="sFileMask">Das zu vergleichende Suchmuster.</param>
    /// <param name="soSearchOption">Ggf. Unterverzeichnisse einbeziehen.</param>
    /// <returns>Die Dateinamen mit Pfad, die dem Suchmuster entsprechen.</returns>
    public static string[] GetFiles(string sPath, string sFileMask, SearchOption soSearchOption)
    {
        string[] sFiles = new string[0];
        // Directory.GetFiles with a three-letter extension pattern also returns longer extensions
        // such as ".lngx", so the regex below keeps only full matches. Errors from the directory
        // access reach the caller.
        sFiles = Directory.GetFiles(sPath, sFileMask, soSearchOption);
        if (sFiles.Length == 0) return sFiles;

        // Windows-Wildcard in regulären Ausdruck umsetzen
        sFileMask = sFileMask.Replace("*", ".*");
        sFileMask = sFileMask.Replace("?", ".?");
        // The pattern is anchored at both ends and matched against the full path, ignoring case;
        // "*.lng" becomes "^.*.lng$".
        sFileMask = "^" + sFileMask + "$";

        // Ausgabearray aufbauen
        Regex regMask = new Regex(sFileMask,
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
        ArrayList alBuildFiles = new ArrayList();
        foreach (string sFile in sFiles)
        {
            if (regMask.IsMatch(sFile)) alBuildFiles.Add(sFile);
        }
        return (string[])alBuildFiles.ToArray(typeof(string));
    }
}
