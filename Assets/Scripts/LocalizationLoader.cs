/*
 * Loads a language's locale text asynchronously and passes it to LocalizationManager. CreateLoader
 * makes a host object that survives scene loads and runs Init on it as a coroutine. Init destroys
 * that host after localization is initialised.
 */
using System.Collections;
using UnityEngine;

public class LocalizationLoader : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public IEnumerator Init(string language)
    {
        string localeText = string.Empty;
        string[] paths = {
                            "Locale/" + LanguageBinding.LanguageToCode[language] + "/Localizable-IOS." + LanguageBinding.LanguageToCode[language]
                        };
        foreach (string path in paths)
        {
            WWW loadingFile = ExternalData.LoadAsyncWWW(path + ".txt");
            yield return loadingFile;
            // Text from all paths is concatenated in order before it is parsed as one file.
            localeText += loadingFile.text;
        }

        LocalizationManager.InitLocalization(localeText);
        Destroy(gameObject);
        yield return null;
    }

    public static void CreateLoader(string language)
    {
        GameObject go = new GameObject(typeof(LocalizationLoader).ToString());
        go.AddComponent<LocalizationLoader>();
        LocalizationLoader loader = go.GetComponent<LocalizationLoader>();
        loader.StartCoroutine(loader.Init(language));
    }
}
