/*
 * Shows the rating prompt once the flag is raised, unless BFGConfig records a decline or a rating
 * of this version, and then clears the flag.
 */
using UnityEngine;

public class RatingPromptLauncher : MonoBehaviour
{
	public static bool ShowPromptRatingOnNextWorldMap = false;
	
	public static void ShowRatingPrompt()
	{
		if( ShowPromptRatingOnNextWorldMap && !BFGConfig.GetBool( "kbfgRatingDeclinedToRate", false ) && !BFGConfig.GetBool( "kbfgRatingRatedCurrentVersion", false ) )
		{
			BFGRatingBinding.Immediate();
			ShowPromptRatingOnNextWorldMap = false;
		}
	}
}
