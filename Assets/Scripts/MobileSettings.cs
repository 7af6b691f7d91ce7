using UnityEngine;

/// <summary>
/// Base of the per-platform build settings assets.
/// </summary>
public class MobileSettings : ScriptableObject
{
}
