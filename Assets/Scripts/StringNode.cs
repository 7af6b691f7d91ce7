using UnityEngine;

/// <summary>
/// Any other value, or one written in double quotes (the quotes are not kept).
/// </summary>
public class StringNode : ValueNode
{
    public string stringValue;
}
