using System;

/// <summary>
/// Marks a field of the level's state (a building's, a character's, the resources') that a saved
/// game keeps as it is (SavedGame).
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class SimpleAttribute : Attribute
{
}
