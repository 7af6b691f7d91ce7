using UnityEngine;

/// <summary>
/// The texts of one language, looked up by id.
/// </summary>
public interface ILocalization
{
    StringSizePair TranslateText(string id);
}
