// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParamsObject : MonoBehaviour
{
    public int mLevelToLoad;
    public string mMenuToLoad;
    public string mSceneToLoad;
    public bool mContinueGame;
    public bool mGameFinished;
    public bool mCameFromWorldMap;
}
