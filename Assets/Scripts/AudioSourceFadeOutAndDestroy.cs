using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fades many sources on one object, each at its own rate, then destroys each source at silence.
/// </summary>
public class AudioSourceFadeOutAndDestroy : MonoBehaviour
{
	private Timer time = new Timer();
	private Dictionary<AudioSource, float> fade = new Dictionary<AudioSource, float>();

	/// <summary>
	/// Fades an audio source out and destroys the audio source at the end.
	/// </summary>
	/// <param name="src">
	/// The audio source
	/// </param>
	/// <param name="duration">
	/// The duration
	/// </param>
	public void Fade(AudioSource src, float duration)
	{
		if ((src.volume <= float.Epsilon) || (duration <= float.Epsilon))
		{
			Destroy(src);
		}
		else
		{
			// The rate is in volume per second: volume 0.8 over 2 seconds drops 0.4 each second.
			fade[src] = src.volume / duration;
		}
	}
	
	void Start () {
		time.resetTime();
		time.startTime();
	}

	void Update()
	{
		time.Update();

		float deltaTime = time.getElapsed();
		
		// Finished sources are gathered first because removing from the dictionary while iterating
		// it would throw.
		IList<AudioSource> finished = new List<AudioSource>();
        foreach (KeyValuePair<AudioSource, float> entry in fade)
        {
			entry.Key.volume -= deltaTime * entry.Value;
			
			if (entry.Key.volume <= float.Epsilon)
			{
				finished.Add(entry.Key);
			}
        }
		foreach (AudioSource source in finished)
		{
			fade.Remove(source);
			Destroy(source);
		}
	}
}
