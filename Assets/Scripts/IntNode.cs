using UnityEngine;

/// <summary>
/// A value written as a whole number.
/// </summary>
public class IntNode : ValueNode
{
    public int intValue;
}
