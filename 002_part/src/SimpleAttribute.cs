using System;

/// <summary>
/// Marks a field of a character's state (ThiefCharacter) that is kept as it is; nothing reads the
/// mark yet.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class SimpleAttribute : Attribute
{
}
