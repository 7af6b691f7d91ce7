using UnityEngine;

/// <summary>
/// The world map's My City control ("MyCityiPad" under RadioButtonsAndFriends), on a Button: a
/// click opens the selected episode's city, its MetaGoal scene.
/// </summary>
[RequireComponent(typeof(Button))]
public class WorldMapMyCityButton : MonoBehaviour
{
    private void OnButtonClicked()
    {
        LoadLevelHelper.LoadLevel("MetaGoal_" + EpisodesManager.Instance.SelectedContent.SaveGameIndex);
    }
}
