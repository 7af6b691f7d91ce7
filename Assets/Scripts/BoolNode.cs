using UnityEngine;

/// <summary>
/// A value written as true or false.
/// </summary>
public class BoolNode : ValueNode
{
    public bool boolValue;
}
