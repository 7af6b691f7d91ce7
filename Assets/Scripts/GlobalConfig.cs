/*
 * Loads Configs/GlobalConfig on the first GetOrCreate call and keeps each value's raw text by
 * name. A getter parses that text to int or float with the invariant culture only when it is
 * called.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Game-wide tuning values (achievement goals, rating prompt frequency) read once from
/// Configs/GlobalConfig.
/// </summary>
public class GlobalConfig
{
    public const string FacebookPage = "YOUR_FACEBOOK_PAGE_URL";
    public const string FacebookChapterPictures = "YOUR_FACEBOOK_CHAPTER_PICTURES_URL";

    private static GlobalConfig mInstance;

    /// <summary>
    /// Sections are flattened here, so a name repeated anywhere in the file keeps only its last
    /// value.
    /// </summary>
    private Dictionary<string, string> mValues = new Dictionary<string, string>();

    private GlobalConfig()
    {
        foreach (Node node in ConfigManager.getConfig(AssetLoader.Load<TextAsset>("Configs/GlobalConfig")))
        {
            if (node is ValueNode)
            {
                mValues[node.name] = ((ValueNode)node).value;
            }
        }
    }

    public static GlobalConfig GetOrCreate()
    {
        if (mInstance == null)
        {
            mInstance = new GlobalConfig();
        }
        return mInstance;
    }

    public int GetIntValue(string key)
    {
        // A missing key throws KeyNotFoundException, and text such as "2.5" throws FormatException
        // here.
        return int.Parse(mValues[key], CultureInfo.InvariantCulture);
    }

    public float GetFloatValue(string key)
    {
        return float.Parse(mValues[key], CultureInfo.InvariantCulture);
    }
}
