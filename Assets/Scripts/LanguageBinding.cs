using System.Collections.Generic;
using UnityEngine;

public static class LanguageBinding
{
    /// <summary>
    /// Folder and file code of each language's locale file, e.g. Locale/en/Localizable-IOS.en.txt.
    /// </summary>
    public static readonly Dictionary<string, string> LanguageToCode = new Dictionary<string, string>()
    {
        { "English", "en" },
        { "French", "fr" },
        { "German", "de" },
        { "Spanish", "es" },
        { "Italian", "it" },
        { "Dutch", "nl" },
        { "Portuguese", "pt" },
        { "Swedish", "sv" },
        { "Danish", "da" },
        { "Japanese", "ja" },
    };

    /// <summary>
    /// The device's language, named as in LanguageToCode; on Android the one the engine reports.
    /// </summary>
    public static string DeviceLanguage
    {
        get
        {
            return Application.systemLanguage.ToString();
        }
    }
}
