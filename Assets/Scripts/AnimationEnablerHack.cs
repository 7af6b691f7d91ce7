/*
 * Removes its own GameObject at the end of the first frame that runs Update.
 */
using UnityEngine;
using System.Collections;

public class AnimationEnablerHack: MonoBehaviour {
	private IEnumerator SelfDestruct() {
		yield return new WaitForEndOfFrame();
		Destroy(gameObject);
	}
	
	void Update () {
		StartCoroutine(SelfDestruct());
	}
}
