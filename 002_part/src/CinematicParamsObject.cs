// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CinematicParamsObject
{
    public int cinematicIndex;
    public string AttachToName;
    public string AssetToLoad;
    public string SubtitleAsset;
    public string SoundAsset;
    public CinematicLoader.LoadWorldMap onAnimationFinished;
    public static CinematicParamsObject GetOrCreate() { throw new System.NotImplementedException(); }
}
