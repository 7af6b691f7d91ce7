using UnityEngine;

/// <summary>
/// The HUD's menu button (ResourceGUI): leaves the level for the main menu, out of any pause, the
/// level saved to be continued.
/// </summary>
public class QuitToMenu : MonoBehaviour
{
    public void OnButtonClicked()
    {
        PauseManager.Instance().SetPause(false);
        LevelLoader.Instance.SaveGame();
        LoadLevelHelper.LoadLevel("Menu");
    }
}
