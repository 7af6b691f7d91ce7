using UnityEngine;

/// <summary>
/// A NAME = value entry. value holds the text as written; the subclass holds it typed.
/// </summary>
public class ValueNode : Node
{
    public string value;
}
