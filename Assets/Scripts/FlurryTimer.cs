using UnityEngine;

/// <summary>
/// Times a Flurry event from Start until the component is disabled.
/// </summary>
public class FlurryTimer : MonoBehaviour
{
	public string FlurryTag = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
		FlurryLibBinding.LogTimedEvent (FlurryTag);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	/// <summary>
	/// Fires on every disable, so re-enabling does not restart the timer, since Start runs only
	/// once.
	/// </summary>
	void OnDisable ()
	{
		FlurryLibBinding.LogEndTimedEvent (FlurryTag);
	}
	
}
