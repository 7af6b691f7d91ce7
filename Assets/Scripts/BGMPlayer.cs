/*
 * Chooses a music track from the level number in LoadLevelHelper's parameter object when the
 * behaviour starts and plays it through AudioManager with a one-second fade-in. When the behaviour
 * is disabled, it fades out and unloads the current music.
 */
using UnityEngine;

public class BGMPlayer : MonoBehaviour
{
    string SoundName;

// Play the appropriate BGM/ambient track depending on level.
    void Start()
    {
        
			int level = LoadLevelHelper.GetOrCreateParamObject().mLevelToLoad;

			switch (level)
			{
				// Level 1-1 ~ 1-12
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
					SoundName = "chap1";
					break;
				// Level 2-1 ~ 2-10
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					SoundName = "chap2";
					break;
				// Level 3-1 ~ 3-10
				case 23:
				case 24:
				case 25:
				case 26:
				case 27:
				case 28:
				case 29:
				case 30:
				case 31:
				case 32:
					SoundName = "chap3";
					break;
				// Level 4-1 ~ 4-7
				case 33:
				case 34:
				case 35:
				case 36:
				case 37:
				case 38:
				case 39:
					SoundName = "chap4_instru";
					break;
				case 40:
					SoundName = "chap4";
					break;
				case 41:
				case 42:
				case 43:
					SoundName = "chap4";
					break;
				case 44:
				case 45:
				case 46:
				case 47:
					SoundName = "chap3";
					break;
				case 48:
				case 49:
				case 50:
				case 51:
				case 52:
					SoundName = "chap2";
					break;
				case 53:
				case 54:
				case 55:
					SoundName = "PRchap1_Voice";
					break;
          		
			    // Level numbers outside 1 to 55, including 0, fall back to chap4_instru.
			    default:
					SoundName = "chap4_instru";
					break;
			}
		

		if (!string.IsNullOrEmpty (SoundName))
		{
			AudioManager.PlayBGM (SoundName);
			// PlayBGM sets the music volume first; FadeInBGM then drops it to 0 and ramps it back
			// to MusicVolume over one second, even when the track was already playing.
			AudioManager.FadeInBGM (AudioManager.MusicVolume, 1.0f);
		} else
		{
			AudioManager.StopBGM ();
		} 
    }

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	public void OnDisable()
	{
		// This removes the track from the jukebox, so the next PlayBGM of it preloads it again.
		AudioManager.FadeOutAndDestroyBGM(0.5f);
	}
}
