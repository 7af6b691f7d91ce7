// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingScreenParams : MonoBehaviour
{
    public string NextLevel;
    public IList<LoadingScreenWaitableObject> WaitableObjectsList;
    public bool isLevelLoader;
    public bool loadDefaultTexture;
}
