using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the materials of the baked background (BackgroundBaker), which the level's eclipse
/// darkens.
/// </summary>
public class EclipseHandler
{
    private static EclipseHandler mInstance;

    private readonly List<Material> mMaterials = new List<Material>();

    public static EclipseHandler Instance()
    {
        if (mInstance == null)
        {
            mInstance = new EclipseHandler();
        }
        return mInstance;
    }

    public static void OnLevelWasLoaded(int level)
    {
        mInstance = null;
    }

    public void RegisterMaterial(Material material)
    {
        mMaterials.Add(material);
    }
}
