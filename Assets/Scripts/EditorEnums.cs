using UnityEngine;

/// <summary>
/// The editor's Android build setting types, as AndroidSettings names them; the game reads none of
/// their values.
/// </summary>
public class EditorEnums
{
    public enum AndroidSdkVersions
    {
    }

    public enum AndroidTargetDevice
    {
    }

    public enum AndroidTargetGraphics
    {
    }
}
