/*
 * Provides a test screen for PushSystemScript. Start finds the script on pushSystemObject and
 * subscribes to its tag-sent and notification events. OnGUI draws full-screen buttons that log the
 * notification identifier, fetch tags through a callback, clear or set the tags, and log the
 * notification settings.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class PushSystemTestLogic : MonoBehaviour {

	public GameObject pushSystemObject;
	private PushSystemScript pushSystem;
	
	void Start() {
		// pushSystemObject must carry a PushSystemScript, because every button and both
		// subscriptions dereference pushSystem.
		pushSystem = pushSystemObject.GetComponent<PushSystemScript>();
		pushSystem.tagsSentEvent += OnTagsSent;
		pushSystem.notificationReceivedEvent += OnNotificationReceived;
	}

	void OnGUI() {
		GUILayoutOption[] Options = { GUILayout.MaxWidth(Screen.width), GUILayout.MaxHeight(Screen.height) };
		
		GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
		
		if (GUILayout.Button("Get Notification ID", Options)) {
			Debug.Log("Notification ID: " + pushSystem.notificationIdentifier);
		}
		
		if (GUILayout.Button("Get current tags", Options)) {
			// The tags come back through the callback, which hands them to OnTagsReceived for
			// logging.
			pushSystem.FetchTags((tags) => OnTagsReceived(tags));
		}
		
		if (GUILayout.Button("Clear current tags", Options)) {
			pushSystem.tags = new string[] { };
		}
		
		if (GUILayout.Button("Set current tags", Options)) {
			pushSystem.tags = new string[] { "hello", "world" };
		}
		
		if (GUILayout.Button("Get push notification flags", Options)) {
			var b = new StringBuilder();
			// Each pair is formatted as " (key=value)". For example, settings {a=1, b=0} log
			// "Notification Settings:  (a=1) (b=0)".
			foreach (var entry in pushSystem.NotificationSettings) {
				b.AppendFormat(" ({0}={1})", entry.Key, entry.Value);
			}
			Debug.Log("Notification Settings: " + b.ToString());
		}
		
		GUILayout.EndArea();
	}
	
	void OnTagsSent() {
		Debug.Log("Tags set");
	}
	
	void OnTagsReceived(string[] tags) {
		// The tags are joined with ", ", so {"hello","world"} logs "Current tags: hello, world".
		Debug.Log("Current tags: " + string.Join(", ", tags));
	}
	
	void OnNotificationReceived(Dictionary<string, string> dico) {
		var b = new StringBuilder();
		// This uses the same " (key=value)" format as the settings button, so notification
		// payloads and settings read alike in the log.
		foreach (var entry in dico) {
			b.AppendFormat(" ({0}={1})", entry.Key, entry.Value);
		}
		Debug.Log("Notification Received: " + b.ToString());
	}
}
