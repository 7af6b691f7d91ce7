/*
 * Keeps its GameObject alive across scene loads, starting from Awake.
 */
using UnityEngine;

public class DontDestroyOnLoadBehavior : MonoBehaviour {
	void Awake()
	{
 		DontDestroyOnLoad( this.gameObject );
	}
}
