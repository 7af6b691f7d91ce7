using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the sprite-set configs say of one sprite: its sheet, its still frame and its animations.
/// </summary>
public class SpriteInfo
{
    /// <summary>
    /// The length given to an animation the configs do not list.
    /// </summary>
    private const float DefaultAnimLength = 1.0f;

    public SpriteAnimInfo DefaultAnim;
    public SpriteManagerInfo ManagerInfo;

    private readonly string mName;
    private readonly List<SpriteAnimInfo> mAnims = new List<SpriteAnimInfo>();

    public SpriteInfo(string name, SpriteManagerInfo managerInfo, float width, float height)
    {
        mName = name;
        ManagerInfo = managerInfo;
        DefaultAnim = new SpriteAnimInfo(string.Empty, 0.0f, new Spriteoid[] { new Spriteoid(width, height) });
    }

    public void AddAnim(string name, float length)
    {
        mAnims.Add(new SpriteAnimInfo(name, length, DefaultAnim.Spriteoids));
    }

    /// <summary>
    /// An animation missing from the configs logs a warning once and gets the default length.
    /// </summary>
    public SpriteAnimInfo GetAnim(string name)
    {
        foreach (SpriteAnimInfo anim in mAnims)
        {
            if (anim.Name == name)
            {
                return anim;
            }
        }
        Debug.LogWarning("Sprite " + mName + " has no animation " + name + " in the sprite-set configs");
        AddAnim(name, DefaultAnimLength);
        return mAnims[mAnims.Count - 1];
    }
}
