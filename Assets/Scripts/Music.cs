/*
 * Wraps a music AudioSource: it stores the intended volume, pauses and resumes with the
 * application, and runs fades by adding AudioSourceFader components.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class Music : MonoBehaviour
{
	bool isPlaying;
	float time = 0.0f;
	public float volume = 1.0f;

	public void Awake()
	{
		// Music is thus not scaled by AudioListener.volume, which AudioManager uses for sound
		// effects.
		audio.ignoreListenerVolume = true;
	}
	
	private void OnApplicationFocus(bool focus)
	{
	}

	/// <summary>
	/// Pause this application, this will pause all of the music.
	/// </summary>
	/// <param name="pause"></param>
	private void OnApplicationPause(bool pause)
	{
		// While PauseManager's pause is active, application pause events are ignored.
		if (PauseManager.Instance().IsPauseActivated())
		{
			return;
		}

		if (isPlaying)
		{
			if (pause)
			{
				// The position is saved so playback resumes where it stopped; it is not restarted
				// while MediaPlayerBinding reports music playing.
				time = audio.time;
				audio.Pause();
			}
			else
			{
				audio.time = time;

				if (!MediaPlayerBinding.IsMusicPlaying())
				{
					audio.Play();
				}
			}
		}
	}

    IEnumerator restoreVolume()
    {
        yield return new WaitForSeconds(0.75f);
        this.audio.volume = 0f;
        gameObject.AddComponent<AudioSourceFader>().InitFade(0f, volume, 0.5f,false);
    }
    public void Play(float musicVolume)
    {
        volume = musicVolume;
        isPlaying = true;
        audio.volume = musicVolume;
        if (!MediaPlayerBinding.IsMusicPlaying())
        {
            audio.Play();
        }
    }

    public void Stop()
    {
        isPlaying = false;
        audio.Stop();
    }

    public void FadeOut(bool unloadWhenDone, float duration)
    {
        // Fades from the stored volume, not the live one; with unloadWhenDone the fader destroys
        // the whole game object.
        gameObject.AddComponent<AudioSourceFader>().InitFade(volume, 0f, duration, unloadWhenDone);
    }

    public void FadeIn(float targetvol, float duration)
    {
        audio.volume = 0;
        gameObject.AddComponent<AudioSourceFader>().InitFade(0, targetvol, duration, false);
    }
}
