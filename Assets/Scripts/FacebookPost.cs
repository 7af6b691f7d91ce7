/*
 * Once a GameObject named AutoAdjustingCamera_menu exists, this shows a ModalScreen of type
 * AskForPost and then listens for FacebookWrapperManager's auth and graph events. A successful
 * auth calls ModalScreen.PostOnWall. Every auth or graph outcome, success or failure, destroys
 * this GameObject. Handlers are added in OnEnable and removed in OnDisable, so destroying the
 * object also detaches them.
 */
using System;
using UnityEngine;

public class FacebookPost : MonoBehaviour
{
	/// <summary>
	/// Set on the first frame the menu camera is found, so the modal is created only once.
	/// </summary>
	private bool Shown = false;
	
	public FacebookPost(){}
	
	private void Start()
	{
		gameObject.name = "FacebookPost";
	}
	
	private void Update()
	{
		// GameObject.Find runs on every frame until AutoAdjustingCamera_menu exists.
		if(GameObject.Find("AutoAdjustingCamera_menu") && Shown == false)
		{
			Shown = true;
			
			GameObject modal = Instantiate(AssetLoader.Load<UnityEngine.Object>("ModalScreen")) as GameObject;
			ModalScreen scrn = modal.GetComponent<ModalScreen>();
			
			scrn.SetScreen(ModalScreen.ScreenType.AskForPost);
		}
	}
	
	
	private void OnEnable()
    {
        FacebookWrapperManager.authDidSucceedEvent += authDidSucceedEvent;
        FacebookWrapperManager.authDidFailedEvent += authDidFailedEvent;
        FacebookWrapperManager.graphRequestDidSucceedEvent += graphDidSucceedEvent;
        FacebookWrapperManager.graphRequestDidFailEvent += graphDidFailedEvent;
    }
 
	
    private void OnDisable()
    {
        FacebookWrapperManager.authDidSucceedEvent -= authDidSucceedEvent;
        FacebookWrapperManager.authDidFailedEvent -= authDidFailedEvent;
        FacebookWrapperManager.graphRequestDidSucceedEvent -= graphDidSucceedEvent;
        FacebookWrapperManager.graphRequestDidFailEvent -= graphDidFailedEvent;
    }
	
	
	/// <summary>
	/// After a successful login, the wall post goes through ModalScreen.PostOnWall, and then this
	/// helper object is removed.
	/// </summary>
	private void authDidSucceedEvent()
	{
		ModalScreen.PostOnWall();
		
        Destroy(this.gameObject);
	}
	
	private void authDidFailedEvent(object error)
	{
		Debug.Log("authDidFail : " + error);
		
		Destroy(this.gameObject);
	}
	
	private void graphDidSucceedEvent(object value)
	{
		Destroy(this.gameObject);
	}
	
	private void graphDidFailedEvent(object error)
	{
		Debug.Log("graphDidFailed : " + error);
		
		Destroy(this.gameObject);
	}
}
