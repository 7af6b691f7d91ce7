/*
 * Each frame, shows the number of Update calls and the progress of the scene's LoadingScreen in
 * the attached GUIText. The text is red at zero or below, yellow below 100 and green otherwise.
 * Without a GUIText, the component disables itself at Start.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

public class ProgressTracker : MonoBehaviour
{
	int nbframes = 0;
	LoadingScreen mLoadingScreen;
	
	[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	public void Awake()
	{
	}
	
    void Start () {
		if (!guiText) {
			Debug.Log ("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}

		mLoadingScreen = GameObject.Find("LoadingScreen").GetComponent<LoadingScreen>();
    }
	
	void Update () {
		float percent = mLoadingScreen.GetProgress();
		nbframes++;
		string progress = System.String.Format("{0:F2} %", percent);
		guiText.text = nbframes.ToString() + "   " + progress;
		
		if (percent <= 0.0f)
			guiText.material.color = Color.red;
		else if (percent < 100.0f)
			guiText.material.color = Color.yellow;
		else
			guiText.material.color = Color.green; 
	}
}
