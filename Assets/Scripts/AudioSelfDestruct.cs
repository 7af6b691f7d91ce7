/*
 * Destroys its game object once the attached AudioSource's clip length has elapsed, timed by a
 * coroutine started in Start.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class AudioSelfDestruct : MonoBehaviour {
	
	private float length;
	
	void Start () {
		length = audio.clip.length;
		DontDestroyOnLoad(this);
		StartCoroutine(selfDestruct());
	}
	private IEnumerator selfDestruct()
	{
		yield return new WaitForSeconds(length);
		Destroy(this.gameObject);
	}
}
