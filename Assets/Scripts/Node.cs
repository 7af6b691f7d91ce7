using UnityEngine;

/// <summary>
/// One entry of a config read by ConfigManager: a value or the start or end of a section.
/// </summary>
public class Node
{
    public string name;
}
