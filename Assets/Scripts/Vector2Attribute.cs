using System;

/// <summary>
/// Marks a Vector2 field of a character's state (ThiefCharacter) that a saved game keeps as its two
/// coordinates (SavedGame).
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class Vector2Attribute : Attribute
{
}
