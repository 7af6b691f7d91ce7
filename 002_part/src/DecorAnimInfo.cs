// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DecorAnimInfo
{
    public string spriteName;
    public string animName;
    public string actionSoundName;
    public string loopSoundName;
    public string randomSoundName;
    public int randomSoundMinFrequency;
    public int randomSoundMaxFrequency;
    public Vector2 position;
    public Vector2 destination;
    public bool loop;
    public int minFrequency;
    public int maxFrequency;
    public int layer;
    public float speedVariation;
}
