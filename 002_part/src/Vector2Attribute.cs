using System;

/// <summary>
/// Marks a Vector2 field of a character's state (ThiefCharacter), kept as its two coordinates;
/// nothing reads the mark yet.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class Vector2Attribute : Attribute
{
}
