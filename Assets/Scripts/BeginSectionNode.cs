using UnityEngine;

/// <summary>
/// Start of a section; name is the section's name.
/// </summary>
public class BeginSectionNode : Node
{
}
