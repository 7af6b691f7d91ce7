using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sprite sheet in the loaded scene, under Configs/SpriteSets: it makes the sprites of its
/// sheet, plays their animations and applies their state every frame. While the sheet's own
/// renderer is off (TutorialAnimation's pause), none of its sprites draws.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class SpriteManager : MonoBehaviour
{
    /// <summary>
    /// Keeps every sprite of the sheet from drawing, whatever its own hidden state.
    /// </summary>
    public bool forceDisabledrenderers;
    public Material material;

    private readonly List<Sprite> mSprites = new List<Sprite>();

    public void Init(SpriteManagerInfo info)
    {
        material = info.CreateMaterial();
    }

    public Sprite AddSprite(string name, SpriteInfo info)
    {
        Sprite sprite = new Sprite(this, name, info);
        mSprites.Add(sprite);
        return sprite;
    }

    public void RemoveSprite(Sprite sprite)
    {
        mSprites.Remove(sprite);
    }

    private void Update()
    {
        // An anim-complete delegate may free or make sprites.
        foreach (Sprite sprite in mSprites.ToArray())
        {
            sprite.UpdateAnim(Time.deltaTime);
        }
    }

    private void LateUpdate()
    {
        // Sprites destroyed with a parent object (a button, a dialog) are dropped.
        mSprites.RemoveAll(sprite => sprite.GetGameObject() == null);
        foreach (Sprite sprite in mSprites)
        {
            sprite.Transform();
        }
    }
}
