// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class PlatformConfig
{
    public static PlatformConfig.Ratio RatioEnum;
    public static bool IsHiDef;
    public static bool IsiPhoneiPod;
    public static float ViewW;
    public static float ViewH;
    public static float RealRatio;
    public static float RatioScaleW;
    public static float RatioScaleH;
    public static Vector3 RatioScaleOffset;
    public static float RatioScaleOffsetW;
    public static float RatioScaleOffsetH;
    public static string GameSavePath;
    public static string[] AssetPrefix;
    public enum Ratio
    {
        iPad
    }
}
