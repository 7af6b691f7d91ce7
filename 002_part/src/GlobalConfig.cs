// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GlobalConfig
{
    public static string FacebookPage;
    public static string FacebookChapterPictures;
    public static GlobalConfig GetOrCreate() { throw new System.NotImplementedException(); }
    public int GetIntValue(string key) { throw new System.NotImplementedException(); }
    public float GetFloatValue(string key) { throw new System.NotImplementedException(); }
}
