using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's sprites by name. The sprite-set configs (Configs/SpriteSets, plain text) list each
/// sheet ("sheet NAME") and under it its sprites, one a line: "name width height", then for an
/// animated sprite its animations as "Name:seconds". Each sheet is, in the loaded scene, the
/// SpriteManager at Configs/SpriteSets/NAME, added there unless the scene holds it, the first time
/// one of its sprites is made.
/// </summary>
public static class SpriteSet
{
    /// <summary>
    /// The sheet and size given to a sprite the configs do not list.
    /// </summary>
    private const float DefaultSize = 64.0f;
    private static readonly SpriteManagerInfo mDefaultSheet = new SpriteManagerInfo("Default");

    private static readonly Dictionary<string, SpriteInfo> mSprites = new Dictionary<string, SpriteInfo>();
    private static readonly Dictionary<string, SpriteManagerInfo> mSheets = new Dictionary<string, SpriteManagerInfo>();
    private static readonly Dictionary<string, SpriteManager> mManagers = new Dictionary<string, SpriteManager>();

    /// <summary>
    /// Reads the sprite-set configs.
    /// </summary>
    public static void Init()
    {
        mSprites.Clear();
        mSheets.Clear();
        SpriteManagerInfo sheet = mDefaultSheet;
        foreach (string line in AssetLoader.Load<TextAsset>("Configs/SpriteSets").text.Split('\n'))
        {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            if (words[0] == "sheet")
            {
                sheet = new SpriteManagerInfo(words[1]);
                mSheets[words[1]] = sheet;
                continue;
            }
            SpriteInfo info = new SpriteInfo(words[0], sheet, float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
            for (int i = 3; i < words.Length; ++i)
            {
                string[] anim = words[i].Split(':');
                info.AddAnim(anim[0], float.Parse(anim[1], CultureInfo.InvariantCulture));
            }
            mSprites[words[0]] = info;
        }
    }

    /// <summary>
    /// Forgets the sheets of the scene being left; its objects go with it.
    /// </summary>
    public static void Clear()
    {
        mManagers.Clear();
    }

    public static void OnLevelWasLoaded(int level)
    {
        Clear();
    }

    /// <summary>
    /// Sets up every sheet in the loaded scene now, so that none is made while the level plays.
    /// </summary>
    public static void DoPreloadInGame()
    {
        foreach (SpriteManagerInfo sheet in mSheets.Values)
        {
            GetManager(sheet);
        }
    }

    public static Sprite InstanciateSprite(string name)
    {
        SpriteInfo info = GetSpriteInfo(name);
        return GetManager(info.ManagerInfo).AddSprite(name, info);
    }

    /// <summary>
    /// Animated sprites are listed in the same configs, with their animations.
    /// </summary>
    public static Sprite InstanciateAnimatedSprite(string name)
    {
        return InstanciateSprite(name);
    }

    /// <summary>
    /// A name missing from the configs logs a warning once and gets the default size.
    /// </summary>
    public static SpriteInfo GetSpriteInfo(string name)
    {
        SpriteInfo info;
        if (!mSprites.TryGetValue(name, out info))
        {
            Debug.LogWarning("Sprite " + name + " is not in the sprite-set configs");
            info = new SpriteInfo(name, mDefaultSheet, DefaultSize, DefaultSize);
            mSprites[name] = info;
        }
        return info;
    }

    private static SpriteManager GetManager(SpriteManagerInfo sheet)
    {
        SpriteManager manager;
        if (mManagers.TryGetValue(sheet.materialName, out manager) && manager != null)
        {
            return manager;
        }
        // A scene may hold some of its sheets already; the others are added to it.
        GameObject sheetObject = GameObject.Find("Configs/SpriteSets/" + sheet.materialName);
        if (sheetObject == null)
        {
            sheetObject = new GameObject(sheet.materialName, typeof(SpriteManager));
            sheetObject.transform.parent = GetSpriteSetsRoot();
        }
        manager = sheetObject.GetComponent<SpriteManager>();
        manager.Init(sheet);
        mManagers[sheet.materialName] = manager;
        return manager;
    }

    private static Transform GetSpriteSetsRoot()
    {
        GameObject root = GameObject.Find("Configs/SpriteSets");
        if (root == null)
        {
            GameObject configs = GameObject.Find("Configs");
            if (configs == null)
            {
                configs = new GameObject("Configs");
            }
            root = new GameObject("SpriteSets");
            root.transform.parent = configs.transform;
        }
        return root.transform;
    }
}
