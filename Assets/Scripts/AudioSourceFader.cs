using UnityEngine;

/// <summary>
/// Moves the source volume linearly toward a target, then removes itself or its game object.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioSourceFader : MonoBehaviour {

	private float targetVolume = 1.0f;
	private float volumeVariationPerSecond;
	private bool isDestroyedWhenDone;
	private Timer time = new Timer();

	/// <summary>
	/// Starts a new fade from fromVolume to targetVolume during duration time.
	/// </summary>
	/// <param name="fromVolume">
	/// The volume to start with
	/// </param>
	/// <param name="targetVolume">
	/// The volume to end up with
	/// </param>
	/// <param name="duration">
	/// The duration in seconds
	/// </param>
	public void InitFade(float fromVolume, float targetVolume, float duration, bool destroyWhenDone) {

		isDestroyedWhenDone = destroyWhenDone;
		// A zero duration or no change finishes at once, at the target volume.
		if (duration <= float.Epsilon || fromVolume == targetVolume) {
			audio.volume = targetVolume;
			if (destroyWhenDone)
			        Destroy(this.gameObject);
			else Destroy(this);
			return;
		}

		this.targetVolume = targetVolume; 
		audio.volume = fromVolume;
		// Fading from 0 to 1 over 0.5 seconds gives +2 volume per second.
		volumeVariationPerSecond = (targetVolume - fromVolume) / duration;
	}
	
	public void InitFade(float targetVolume, float duration, bool destroyWhenDone) {

		InitFade(audio.volume, targetVolume, duration, destroyWhenDone);
	}
	
	void Start () {
		time.resetTime();
		time.startTime();
	}
	
	void Update () {
		time.Update();

		audio.volume += time.getElapsed() * volumeVariationPerSecond;
		
		// While fading in
		if (audio.volume >= targetVolume && volumeVariationPerSecond > 0) {
			audio.volume = targetVolume;
            if (isDestroyedWhenDone)
			{
                Debug.Log("Destroying game object");
				Destroy(this.gameObject);
			}
			else Destroy (this);
		}
		
		// While fading out
		else if (audio.volume <= targetVolume && volumeVariationPerSecond < 0) {
			audio.volume = targetVolume;
			if (isDestroyedWhenDone )
				Destroy(this.gameObject);
			else Destroy (this);
		}
	}
}
