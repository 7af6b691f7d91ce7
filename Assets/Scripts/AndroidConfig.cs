/*
 * Holds build options set in the Unity Inspector: a config text asset, feature flags that default
 * to false, and product identifiers.
 */
using UnityEngine;

public class AndroidConfig : MonoBehaviour
{
    public TextAsset configFile;
    public bool CheatEnabled = false;
    public bool ScenarioDisabled = false;
    public bool Freemium = false;
    public bool iPad = false;
    public string AchievementSuffix;
    public string FreemiumProductIdentifier;
    public string NileChaosProductIdentifier;
}
