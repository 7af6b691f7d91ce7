using UnityEngine;

/// <summary>
/// The meta-goal screen's way out when nothing is being unlocked: its button (and the Escape key,
/// through MetaGoalGUI) goes back to the menu.
/// </summary>
public class MetaGoalBackButton : MonoBehaviour
{
    public void OnButtonClicked()
    {
        LoadLevelHelper.LoadLevel("Menu");
    }
}
