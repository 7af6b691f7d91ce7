using UnityEngine;

/// <summary>
/// A sprite sheet: its material, named after the sheet, and the scale from its logical sizes to
/// screen units.
/// </summary>
public class SpriteManagerInfo
{
    public string materialName;
    public float Scale = 1.0f;

    public SpriteManagerInfo(string name)
    {
        materialName = name;
    }

    public Material CreateMaterial()
    {
        return AssetLoader.Load<Material>(materialName);
    }
}
