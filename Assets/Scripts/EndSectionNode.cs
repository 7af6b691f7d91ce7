using UnityEngine;

/// <summary>
/// End of a section; name is the name of the section it closes.
/// </summary>
public class EndSectionNode : Node
{
}
