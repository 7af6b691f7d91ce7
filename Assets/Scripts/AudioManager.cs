/*
 * Central static audio service: sound effects play on AudioSource components added to two
 * persistent owner objects created by Init. Background music lives in a jukebox of named game
 * objects, each with an AudioSource and a Music component, and at most one of them is tracked as
 * current. Sound and music levels are integer steps from 0 to 10, mirrored into SaveGameGlobals.
 * The sound step times VolumeMultiplier drives AudioListener.volume, while music sources ignore
 * the listener and get MusicVolume written directly. Init must run before any SFX call, and most
 * playback calls return early when ConfigSwitcher.IsSoundsDisabled is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager
{
	#region Fields & Properties
	/// <summary>
	/// Scales the listener volume on top of the user's sound step; the setter applies it at once
	/// through SoundDirty, which also writes to SaveGameGlobals.Instance.
	/// </summary>
	static float mVolumeMultiplier = 1.0f;
	/// <summary>
	/// Volume steps are kept in the range 0 to 10; Init replaces these defaults with the saved
	/// values.
	/// </summary>
	static int mSoundVolume = 10;
	static int mMusicVolume = 10;
	
	public static float VolumeMultiplier 
	{ 
		get 
		{
			return mVolumeMultiplier;
		}
		set
		{
			mVolumeMultiplier = value;
			SoundDirty();
		}
	} 
	
	public static float SoundVolume 
	{ 
		get 
		{ 
			// Maps the step to the range 0 to 1, e.g. step 7 gives 0.7.
			return mSoundVolume / 10.0f; 
		} 
	}

	public static int GetSoundVolume ()
	{
		return mSoundVolume;
	}

	/// <summary>
	/// Music objects keyed by clip name. Only Preload with music set adds entries, and only
	/// FadeOutAndDestroyBGM removes them, so stopped tracks stay loaded for reuse.
	/// </summary>
	static Dictionary<string, GameObject> jukebox = new Dictionary<string, GameObject>();
	
	/// <summary>
	/// The pausable owner also carries AudioPause, which pauses every AudioSource on that object
	/// together.
	/// </summary>
	static GameObject soundOwner;
	static GameObject pausableSoundOwner;
	#endregion

	#region Sound and Volume methods
	public static void Init()
	{
		mMusicVolume = SaveGameGlobals.Instance.MusicVolume;
		mSoundVolume = SaveGameGlobals.Instance.SoundVolume;

		soundOwner = new GameObject("Sound Owner",
		                            typeof(DontDestroyOnLoadBehavior),
		                            typeof(AudioSourceFadeOutAndDestroy));
		pausableSoundOwner = new GameObject("Pausable Sound Owner",
		                                    typeof(DontDestroyOnLoadBehavior),
		                                    typeof(AudioSourceFadeOutAndDestroy),
		                                    typeof(AudioPause));

		SoundDirty();
	}

    public static void IncreaseSoundVolume()
    {
        // Clamped at the limits rather than wrapping, so repeated presses at 10 or 0 leave the
        // step unchanged.
        mSoundVolume = mSoundVolume == 10 ? 10 : mSoundVolume + 1;
        SoundDirty();
    }

    public static void DecreaseSoundVolume()
    {
        mSoundVolume = mSoundVolume == 0 ? 0 : mSoundVolume - 1;
        SoundDirty();
    }

	static void SoundDirty ()
    {
		SaveGameGlobals.Instance.SoundVolume = mSoundVolume;
		// Music sources set ignoreListenerVolume, so this affects only SFX; e.g. step 7 with
		// multiplier 0.5 gives 0.35.
		AudioListener.volume = SoundVolume * VolumeMultiplier;
	}
	#endregion

	#region SFX methods

    /// <summary>
    /// Plays a one-shot SFX that is paused together with the pausable audio.
    /// </summary>
    /// <param name="name">
    /// A <see cref="System.String"/>
    /// </param>
    public static void PlaySFX(string name)
    {
        PlaySFX(name,true);
    }

    public static void PlaySFX(string name,
                               bool affectedByPause)
    {
		if (ConfigSwitcher.IsSoundsDisabled) return;

	    AudioSource audiosource;

        if (affectedByPause)
        {
	        // Each call adds a fresh AudioSource, so overlapping effects each get their own
	        // source.
	        audiosource = pausableSoundOwner.AddComponent<AudioSource>();
        }
        else
        {
	        audiosource = soundOwner.AddComponent<AudioSource>();
        }

        AudioClip clip = AssetLoader.Load<AudioClip>(name);
        
        audiosource.PlayOneShot(clip);
        
        // The source is removed once the clip length has passed (at once with no clip), so
        // one-shot sources do not pile up on the owner.
        UnityEngine.Object.Destroy(audiosource, clip != null ? clip.length : 0f);
	}

	/// <summary>
	/// Returns a reference to an AudioSource attached to a game object which plays the SFX.
	/// 
	/// The SFX wil only be destroyed on StopLoopingSFX(...) or FadeOutAndDestroyLoopingSFX(...)
	/// is manually called.
	/// </summary>
	/// <param name="name">
	/// A <see cref="System.String"/>
	/// </param>
	/// <returns>
	/// A <see cref="AudioSource"/>
	/// </returns>
	public static AudioSource PlayLoopingSFX(string name)
    {
		return PlayLoopingSFX(name, true);
    }

    public static AudioSource PlayLoopingSFX(string name,
                                             bool affectedByPause)
    {
		// Callers get null here; the stop and fade methods both skip a null source.
		if (ConfigSwitcher.IsSoundsDisabled) return null;

        AudioSource audiosource;
        if (affectedByPause)
        {
			audiosource = pausableSoundOwner.AddComponent<AudioSource>();
        }
        else
        {
			audiosource = soundOwner.AddComponent<AudioSource>();
        }

        audiosource.clip = AssetLoader.Load<AudioClip>(name);
        audiosource.playOnAwake = false;
        // Looping sources are not removed on a timer. They play until passed to StopLoopingSFX or
        // FadeOutAndDestroyLoopingSFX, or until OnLevelWasLoaded destroys their owner.
        audiosource.loop = true;
        audiosource.volume = 1.0f;
        audiosource.Play();

	    return audiosource;
	}

	public static void StopLoopingSFX(AudioSource audiosource)
    {
		if (ConfigSwitcher.IsSoundsDisabled) return;

        if (audiosource != null)
		{
			// Destroys only this component, leaving the shared owner and its other sources alive.
			UnityEngine.Object.Destroy(audiosource);
		}
	}

	public static void FadeOutAndDestroyLoopingSFX(AudioSource audiosource, float duration)
	{
		if (ConfigSwitcher.IsSoundsDisabled) return;

        if (audiosource != null)
        {
        	// The owner's fader lowers volume by volume/duration per second and then destroys the
        	// source. For example, 1.0 over 2 seconds drops 0.5 per second. A zero duration or an
        	// already silent source is destroyed at once.
        	audiosource.gameObject.GetComponent<AudioSourceFadeOutAndDestroy>().Fade(audiosource, duration);
        }
	}

	#endregion
	#region BGM methods

	// We should only play one BGM at a time.  Store the string so we know what we are currently playing.
	public static string current_BGM { get; private set; }
    public static float MusicVolume
    {
        get
        {
            // Same mapping as SoundVolume; written straight into music sources because they ignore
            // the listener volume.
            return mMusicVolume / 10.0f;
        }
    }

    public static int GetMusicVolume()
    {
        return mMusicVolume;
    }

    public static void IncreaseMusicVolume()
    {
        mMusicVolume = mMusicVolume == 10 ? 10 : mMusicVolume + 1;
        MusicDirty();
    }

    public static void DecreaseMusicVolume()
    {
        mMusicVolume = mMusicVolume == 0 ? 0 : mMusicVolume - 1;
        MusicDirty();
    }

	static void MusicDirty ()
	{
        SaveGameGlobals.Instance.MusicVolume = mMusicVolume;
        
        if (current_BGM != null)
	    {
	        // Both the Music component's stored volume and the live source volume are set, because
	        // Music starts its fades from the stored value.
	        jukebox[current_BGM].GetComponent<Music>().volume = MusicVolume;
	        jukebox[current_BGM].audio.volume = MusicVolume;

	        // Raising the step from 0 starts the track here, since PlayBGM does not start playback
	        // at step 0. Playback is skipped while MediaPlayerBinding.IsMusicPlaying reports true.
	        if (!jukebox[current_BGM].audio.isPlaying
	            && !MediaPlayerBinding.IsMusicPlaying())
	        {
	            jukebox[current_BGM].audio.Play();
	        }
	    }
	}

    public static void PauseBGM()
    {
		if (ConfigSwitcher.IsSoundsDisabled) return;

        if (current_BGM == null)
        {
            return;
        }
        jukebox[current_BGM].audio.Pause();
    }

    public static void ResumeBGM()
    {
		if (ConfigSwitcher.IsSoundsDisabled) return;

        if (current_BGM == null)
        {
            return;
        }
        if (!MediaPlayerBinding.IsMusicPlaying()
            && !jukebox[current_BGM].audio.isPlaying)
        {
            jukebox[current_BGM].audio.Play();
        }
    }

    public static bool PlayBGM(string name)
    {
		if (ConfigSwitcher.IsSoundsDisabled) return false;

        // Asking for the current track reports success without restarting it.
        if (name == current_BGM)
        {
            return true;
        }
        
        if (current_BGM != null)
        {
            // The previous track is stopped but stays in the jukebox.
            StopBGM();
        }

        if (!jukebox.ContainsKey(name))
        {
            // Unknown names are loaded on demand as looping, persistent music objects.
            Preload(name, true, true, true);
        }

        jukebox[name].audio.volume = MusicVolume;
        jukebox[name].GetComponent<Music>().volume = MusicVolume;
        // At step 0 the track becomes current without playing; MusicDirty starts it once the
        // volume is raised.
        if (mMusicVolume > 0)
        {
            jukebox[name].GetComponent<Music>().Play(MusicVolume);
        }
        current_BGM = name;

        return true;
    }

    public static void StopBGM()
    {
		if (ConfigSwitcher.IsSoundsDisabled) return;

        if (current_BGM != null)
        {
            jukebox[current_BGM].GetComponent<Music>().Stop();
        }
        current_BGM = null;
    }

    public static void FadeOutAndDestroyBGM(float duration)
    {
		if (ConfigSwitcher.IsSoundsDisabled) return;

        if (current_BGM != null
            && jukebox[current_BGM] != null)
        {
            // The stored volume is refreshed first because Music.FadeOut fades from it, not from
            // the live source volume.
            jukebox[current_BGM].GetComponent<Music>().volume = MusicVolume;
            jukebox[current_BGM].GetComponent<Music>().FadeOut(true, duration);
            // With true, the fader destroys the whole music object, so the entry is removed now
            // and a later PlayBGM of this name preloads it again.
            jukebox.Remove(current_BGM);
        }
        current_BGM = null;
    }

    public static void FadeOutBGM(float duration)
    {
        if (ConfigSwitcher.IsSoundsDisabled) return;

        if (current_BGM != null)
        {
            jukebox[current_BGM].GetComponent<Music>().volume = MusicVolume;
            // Here the fader removes only itself and the silent object stays in the jukebox.
            // Clearing current_BGM lets a later PlayBGM of this name replay it without stopping
            // anything first.
            jukebox[current_BGM].GetComponent<Music>().FadeOut(false, duration);
        }
        current_BGM = null;
    }

    public static void FadeInBGM(float targetvol, float duration)
    {
		if (ConfigSwitcher.IsSoundsDisabled) return;

        if (current_BGM != null)
        {
            jukebox[current_BGM].GetComponent<Music>().FadeIn(targetvol, duration);
        }
    }

	static void AddClipToParent(GameObject soundGO, bool nonDisposable)
	{
		// Parents are found by name and created on first use. Only the Audio parent is marked
		// DontDestroyOnLoad, so AudioDisposable and its children go with the scene.
		string parentName = nonDisposable ? "Audio" : "AudioDisposable";
		GameObject parent = GameObject.Find(parentName);
		
		if (parent == null)
		{
			parent = new GameObject();

			if (nonDisposable)
			{
				GameObject.DontDestroyOnLoad(parent);
			}

			parent.name = parentName;
		}
		soundGO.transform.parent = parent.transform;
		// Expects at least one enabled camera, since it indexes the first entry of
		// Camera.allCameras.
		soundGO.transform.position = Camera.allCameras[0].transform.position;

	}

	public static void Preload(string name, bool loop, bool nonDisposable, bool music)
	{
        Preload(AssetLoader.Load< AudioClip >(name), name, loop, nonDisposable, music);
	}

	public static void Preload(AudioClip clip, string name, bool loop, bool nonDisposable, bool music)
	{
        GameObject soundGO = new GameObject();
		soundGO.AddComponent<AudioSource>();

		// A missing clip is logged, but the object is still built and, for music, registered. A
		// later PlayBGM of that name then finds it and plays nothing.
		if (clip)
		{
			soundGO.audio.clip = clip;
		}
		else
		{
            Debug.LogError("Sound: " + name + " Does not exist in platform audio folder (mono or stereo) or in common");
		}

        if (music)
        {
            soundGO.AddComponent<Music>();
        }

	    soundGO.name = name;
        soundGO.audio.playOnAwake = false;
        soundGO.audio.loop = loop;

		AddClipToParent(soundGO, nonDisposable);

        if (music)
        {
            // Dictionary.Add throws if the name is already present; PlayBGM checks ContainsKey
            // before preloading.
            jukebox.Add(name,soundGO);
        }
	}
	#endregion

	public static void OnLevelWasLoaded(int level)
	{
		// Destroying the owners also ends every SFX source on them, looping ones included; fresh
		// owners are then built as in Init.
		UnityEngine.Object.Destroy(soundOwner);
		UnityEngine.Object.Destroy(pausableSoundOwner);
		
		soundOwner = new GameObject("Sound Owner",
		                            typeof(DontDestroyOnLoadBehavior),
		                            typeof(AudioSourceFadeOutAndDestroy));
		
		pausableSoundOwner = new GameObject("Pausable Sound Owner",
		                                    typeof(DontDestroyOnLoadBehavior),
		                                    typeof(AudioSourceFadeOutAndDestroy),
		                                    typeof(AudioPause));
		if (ConfigSwitcher.IsSoundsDisabled) return;
	}
	
	public static void OnAudioClipPreloaded(AudioClip clip, string assetpath)
	{
	}
}
