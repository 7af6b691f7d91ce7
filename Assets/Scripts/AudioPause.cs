using UnityEngine;

/// <summary>
/// Pauses the audio sources on its own game object while either the app or a menu is paused.
/// </summary>
public class AudioPause : MonoBehaviour
{
	bool menuPaused;
	bool appPaused;
	
	private void OnApplicationFocus(bool focus)
	{
	}
	
	/// <summary>
	/// Pause this application, this will pause all audio sources as well
	/// </summary>
	/// <param name="pause"></param>
	private void OnApplicationPause(bool pause)
	{
	    appPaused = pause;
	    DoPause();
	}

	public void OnMenuPause(bool pause)
	{
	    menuPaused = pause;
        DoPause();
	}

	void DoPause()
	{
	    AudioSource[] sources = GetComponents<AudioSource>();

		// Audio resumes only when both flags are clear, so closing the menu while the app is
		// paused keeps sounds paused.
		if (appPaused || menuPaused)
		{
            foreach (AudioSource s in sources)
            {
                s.Pause();
            }
		}
		else
		{
            foreach (AudioSource s in sources)
            {
                if (s.enabled) s.Play();
            }
		}
	}
}
