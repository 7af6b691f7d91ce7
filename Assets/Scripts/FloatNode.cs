using UnityEngine;

/// <summary>
/// A value written as a number with a decimal point, e.g. 2.5.
/// </summary>
public class FloatNode : ValueNode
{
    public float floatValue;
}
