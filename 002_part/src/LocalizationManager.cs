// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class LocalizationManager
{
    public static string Language;
    public static void Init() { throw new System.NotImplementedException(); }
    public static void InitLocalization(string localeText) { throw new System.NotImplementedException(); }
    public static bool IsLocaleInitialized() { throw new System.NotImplementedException(); }
    public static StringSizePair GetLocalizedText(string id) { throw new System.NotImplementedException(); }
    public static GameObject CreateTextMeshFromLocale(string id, string prefab) { throw new System.NotImplementedException(); }
}
