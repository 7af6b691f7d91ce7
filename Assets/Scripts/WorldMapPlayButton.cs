using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world map's play control ("PlayiPad" under RadioButtonsAndFriends), on a Button: a click
/// loads the level selected on the map (the last level played) through the loading screen into
/// LevelLoader, numbering it after the levels of the episodes before this one, as resuming does;
/// the level starts afresh, which ends a saved game.
/// </summary>
[RequireComponent(typeof(Button))]
public class WorldMapPlayButton : MonoBehaviour
{
    private void OnButtonClicked()
    {
        int level = SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.LastLevelPlayed;
        for (int i = 0; i < EpisodesManager.Instance.SelectedContent.SaveGameIndex; i++)
        {
            level += ProgressManager.Episodes[EpisodesManager.Instance.ContentList[i].ProductIdentifier].MaxLevel;
        }
        LoadLevelHelper.GetOrCreateParamObject().mLevelToLoad = level;
        SavedGame.End();
        WorldMapPageHandler.Instance().UpdateCinematicUnlockValue();
        LoadLevelHelper.LoadLevel("LevelLoader", new List<LoadingScreenWaitableObject>(), true);
    }
}
