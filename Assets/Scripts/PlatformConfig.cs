using UnityEngine;

/// <summary>
/// Screen and asset settings of this build: Android, on a 4:3 screen, with the iPad-size (high
/// definition) art. The game's view is 1024 x 768 units.
/// </summary>
public static class PlatformConfig
{
    public enum Ratio
    {
        iPad
    }

    public static readonly Ratio RatioEnum = Ratio.iPad;
    public static readonly bool IsHiDef = true;
    public static readonly bool IsiPhoneiPod = false;

    public static readonly float ViewW = 1024f;
    public static readonly float ViewH = 768f;
    public static readonly float RealRatio = (float)Screen.width / Screen.height;
    /// <summary>
    /// Screen pixels per view unit.
    /// </summary>
    public static readonly float RatioScaleW = Screen.width / ViewW;
    public static readonly float RatioScaleH = Screen.height / ViewH;
    /// <summary>
    /// Share of the 3:2 screen offsets (Extensions.Offset3_2) to apply: none on a 4:3 screen.
    /// </summary>
    public static readonly Vector3 RatioScaleOffset = Vector3.zero;
    public static readonly float RatioScaleOffsetW = 0f;
    public static readonly float RatioScaleOffsetH = 0f;

    public static readonly string GameSavePath = Application.persistentDataPath + ConfigSwitcher.GameSavePathSuffix;
    /// <summary>
    /// Resource folders searched in order by AssetLoader.
    /// </summary>
    public static readonly string[] AssetPrefix = ResourceRootFolders.Folders[Platform.Android];
}
