using System;
using UnityEngine;

/// <summary>
/// Holds the texts of the current language. Init picks the language and starts a
/// LocalizationLoader, which hands the locale file back through InitLocalization.
/// </summary>
public static class LocalizationManager
{
    private static ILocalization mLocalization;
    private static string mLanguage;

    /// <summary>
    /// Setting the language loads its locale file; the texts already loaded stay in use until it
    /// has arrived.
    /// </summary>
    public static string Language
    {
        get
        {
            return mLanguage;
        }
        set
        {
            mLanguage = value;
            LocalizationLoader.CreateLoader(value);
        }
    }

    /// <summary>
    /// Uses the language of the save; on the first start, the device's language when the game
    /// supports it, else English, which the save then keeps.
    /// </summary>
    public static void Init()
    {
        if (SaveGameGlobals.Instance.Language == string.Empty)
        {
            ConfigSwitcher.Locale.Language language;
            bool supported = Enum.TryParse(LanguageBinding.DeviceLanguage, out language) && ConfigSwitcher.Locale.IsLanguageSupported(language);
            SaveGameGlobals.Instance.Language = supported ? language.ToString() : "English";
        }
        Language = SaveGameGlobals.Instance.Language;
    }

    public static void InitLocalization(string localeText)
    {
        mLocalization = new Localization(localeText);
        Debug.Log("Locale loaded: " + mLanguage);
    }

    public static bool IsLocaleInitialized()
    {
        return mLocalization != null;
    }

    public static StringSizePair GetLocalizedText(string id)
    {
        return mLocalization.TranslateText(id);
    }

    /// <summary>
    /// Instantiates the text prefab GUI/prefab showing the text of id ("@@" as line breaks),
    /// scaled by the text's font size.
    /// </summary>
    public static GameObject CreateTextMeshFromLocale(string id, string prefab)
    {
        StringSizePair text = GetLocalizedText(id);
        GameObject textObject = AssetLoader.Instantiate<GameObject>("GUI/" + prefab);
        textObject.GetComponent<TextMesh>().text = text.str.Replace("@@", "\n");
        textObject.transform.localScale = Vector3.one * text.FontScale();
        return textObject;
    }
}
