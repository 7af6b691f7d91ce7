/*
 * Runs when an episode starts: Awake places a localized loading label, and Start shows an activity
 * indicator, which OnDisable hides again. Start then either plays the first unlocked cinematic not
 * yet watched and logs that view, or updates the world map's cinematic unlock value and loads the
 * meta-goal or world map scene for the selected content.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

public class EpisodeInitState : MonoBehaviour
{
	#region utils

	/// <summary>
	/// Checks cinematics 1 through HighestCinematicPlayable in order and starts the first unplayed
	/// one. For example, with 1 and 2 played and 3 unplayed, it plays 3 and returns true. It
	/// returns false when the episode has no cinematics, when cinematics are disabled, or when
	/// every one up to the limit has been played.
	/// </summary>
	private static bool PlayNonPlayedUnlockedAnimation()
	{
		if (ProgressManager.CurrentProgress.episode.MaxCinematics == 0) return false;
		if (!ConfigSwitcher.IsCinematicDisabled)
		{
			for (int i = 1; i <= ProgressManager.CurrentProgress.HighestCinematicPlayable; ++i)
			{
				if (!ProgressManager.CurrentProgress.IsCinematicPlayed(i))
                {
                    // The rating prompt flag is set only for cinematics after the first, and only
                    // when isFreemium is 0.
                    if (i != 1 && SaveGameGlobals.Instance.isFreemium == 0)
                    {
                        // trigger rate prompt on next world map
                        RatingPromptLauncher.ShowPromptRatingOnNextWorldMap = true;
                    }
					LoadLevelHelper.PlayCinematic(i);	
					return true;
				}
			}
		}
		
		
		return false;
	}
	#endregion

	#region MonoBehaviour
	public void Awake()
	{
		GameObject loading_txt = LocalizationManager.CreateTextMeshFromLocale("LOADING", "TextLithosBlack");
		loading_txt.renderer.material.color = GUIConstant.RED_CONTINUE;
		loading_txt.name = "LOADING";
		loading_txt.transform.position = new Vector3(500, -475, 0);
		loading_txt.layer = 11;
	}

	[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	public void Start()
	{
		EtceteraWrapper.showActivityView(LocalizationManager.GetLocalizedText("ACTIVITY_VIEW").str, false);

		if (PlayNonPlayedUnlockedAnimation())
		{
			CinematicLoader.FirstTime = true;
			FlurryLibBinding.LogEvent("WORLD_MAP_CINEMATIC");
			MetricsManagerScript.Trigger (Metrics.Event.LC_PopupCinematicViewed);
		}
		else
		{
			WorldMapPageHandler.Instance ().UpdateCinematicUnlockValue ();
		    // When the last level's gold has just been unlocked, the meta-goal scene replaces the
		    // world map. Both scene names end in the selected content's save index.
		    if (ProgressManager.CurrentProgress.LastLevelGoldJustUnlocked)
		    {
		        LoadLevelHelper.LoadLevel("MetaGoal_" + EpisodesManager.Instance.SelectedContent.SaveGameIndex);
		    }
		    else
		    {
				LoadLevelHelper.LoadLevel("WorldMap_" + EpisodesManager.Instance.SelectedContent.SaveGameIndex);
			}
		}
	}

	[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	public void OnDisable()
	{
		EtceteraWrapper.hideActivityView();
	}
	#endregion
}
