/*
 * Stores a done-loading flag and a progress value that other components set and poll; neither
 * value is checked or clamped.
 */
using UnityEngine;

public class LoadingScreenWaitableObject : MonoBehaviour {

	private bool mIsDoneLoading;
	private float mProgress = 0.0f;

	public bool IsDoneLoading () {
		return mIsDoneLoading;
	}

	public float GetProgress(){
		return mProgress;
	}

	public void SetDoneLoaded(bool isDone){
		mIsDoneLoading = isDone;
	}

	public void SetProgress(float p){
		mProgress = p;
	}
}
