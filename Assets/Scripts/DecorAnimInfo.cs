using UnityEngine;

/// <summary>
/// An animated decor of the level data (DECORS_ANIM): its sprite and animation, where it plays and
/// where it goes, how often, and its sounds.
/// </summary>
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
