using UnityEngine;

public class AttachCamera : MonoBehaviour {

	public	GameObject AttachTo;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the target position every frame; rotation is left unchanged.
		transform.position = AttachTo.transform.position + new Vector3(0,0,0);
	}
}
