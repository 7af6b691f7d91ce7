using System;
using UnityEngine;

/// <summary>
/// A button laid out in a prefab, with its own renderer and collider: raises OnClick when a click
/// reaches it.
/// </summary>
public class CustomButton : MonoBehaviour
{
    public event Action OnClick;

    /// <summary>
    /// Makes a sprite clickable: a collider of its size on its object, and the button returned.
    /// </summary>
    public static CustomButton AddTo(Sprite sprite)
    {
        sprite.GetGameObject().AddComponent<BoxCollider>().size = new Vector3(sprite.width, sprite.height, 1.0f);
        return sprite.GetGameObject().AddComponent<CustomButton>();
    }

    private void OnHitByRayCast()
    {
        if (OnClick != null)
        {
            OnClick();
        }
    }
}
