// Stand-in for the publisher's BFG SDK configuration: not a demo build; a flag reads what the SDK's own prompts stored (in PlayerPrefs), else the default.
using UnityEngine;

public static class BFGConfig
{
    public static readonly bool AppleDemoBuild = false;

    public static bool GetBool(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    internal static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        PlayerPrefs.Save();
    }
}
