using UnityEngine;

public class MyGUI : MonoBehaviour {
	
	public GUISkin thisismynewskin;
	
    // Use this for initialization
    void Start () {
	
    }
	
    // Update is called once per frame
    void Update () {
	
    }
	void OnGUI()
	{
		// The skin applies only to controls drawn after this assignment, so the box and Level 1
		// button use it.
		GUI.skin = thisismynewskin;	//demande a ce que tous les elements utilisent la nouvelle db
		GUI.Box (new Rect(10,10, 100,90), "Loader Menu");
		
		if(GUI.Button(new Rect(20,40,80,20),new GUIContent("Level 1")))
		{
			Application.LoadLevel(1);
		}
		
		//passe a la db par default
		GUI.skin = null;	
		// Drawn after the skin is reset, so this button uses the default look.
		if(GUI.Button(new Rect(20,70,80,20),"Level 2"))
			Application.LoadLevel(2);
	}
}
