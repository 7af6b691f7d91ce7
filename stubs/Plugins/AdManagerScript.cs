// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class AdManagerScript
{
    public static bool IsBannerActive;
    public static void ShowAd() { throw new System.NotImplementedException(); }
    public static void HideAd() { throw new System.NotImplementedException(); }
}
