using UnityEngine;

// An example of a class to receive messages from GameCenter and act accordingly.
// Used here to test our bindings.
public class GCTestObject : MonoBehaviour {
	public GUIText statusText;
	
	/// <summary>
	/// Renamed to its type name, GCTestObject, so messages sent to that object name reach
	/// receiveTime.
	/// </summary>
	void Awake() {
		// Give this a unique name. Used for receiving messages.
		gameObject.name = this.GetType().ToString();
	}
	
	//Receive Time over Internet
	public void receiveTime(string data) {
		// The received text replaces whatever statusText showed before.
		statusText.text = data;
	}
}
