using System;
using UnityEngine;

/// <summary>
/// A button laid out in a prefab, with its own renderer and collider: raises OnClick when a click
/// reaches it.
/// </summary>
public class CustomButton : MonoBehaviour
{
    public event Action OnClick;

    private void OnHitByRayCast()
    {
        if (OnClick != null)
        {
            OnClick();
        }
    }
}
