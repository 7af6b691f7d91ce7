using UnityEngine;

[RequireComponent(typeof(LoadingScreenWaitableObject))]
public class LoadingTimer : MonoBehaviour {

	/// <summary>
	/// Seconds the loading screen stays up before it reports done; shortened when a cinematic is
	/// pending.
	/// </summary>
	private float MIN_LOADING_TIME = 2.5f;
	private Timer mTimer  = new Timer();
	// Use this for initialization
	void Start () {
		// A CinematicParamObject in the scene means a cinematic follows, so the wait drops to one
		// second.
		if (GameObject.Find("CinematicParamObject") != null){
			MIN_LOADING_TIME = 1.0f;
		}
		mTimer.resetTime();
		mTimer.startTime();
	}
	
	// Update is called once per frame
	void Update () {
		mTimer.Update();
	// Progress only reaches done after the minimum time has passed, even if nothing else is
	// loading.
	if (mTimer.getTime() > MIN_LOADING_TIME)
	{ 
			GetComponent<LoadingScreenWaitableObject>().SetProgress(100f);
			GetComponent<LoadingScreenWaitableObject>().SetDoneLoaded(true);
	}else {
			// Percent while waiting, e.g. 1.25 s of 2.5 s gives 50, and 100 once done.
			GetComponent<LoadingScreenWaitableObject>().SetProgress(100f * mTimer.getTime()/MIN_LOADING_TIME);
	}
	}
}
