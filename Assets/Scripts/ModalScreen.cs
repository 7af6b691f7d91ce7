/*
 * A modal confirmation dialog. Start disables the buttons under "RadioButtonsAndFriends", finds
 * the menu camera, adds a translucent backdrop sprite and begins a scale-up tween. SetScreen fills
 * in the localized labels, body text and click handlers for either the Facebook post prompt or the
 * quit prompt. Update advances the tween each frame and destroys the object once a closing tween
 * completes; OnDestroy then re-enables those buttons and frees the backdrop. Render queues 7997 to
 * 8000 stack the backdrop, background, buttons and text in that order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ModalScreen : MonoBehaviour
{
	public enum ScreenType : int {
		AskForPost
		, AskForQuit
	};
	
	private GameObject cam;
	
	private Transform Button_Positive;
    private Transform Button_Negative;
	
	private GameObject ScreenText;
	
	private GameObject Background;
	
	private Sprite mBackgroundSprite;
	
	private float TweenTimeStarted;
	
	private bool IsClosing = false;
	
	private bool IsOpening = false;
	
	/// <summary>
	/// Length in seconds of both the opening and the closing tween; the time elapsed since
	/// TweenTimeStarted is measured against it.
	/// </summary>
	private float TweenDuration = 0.3f;
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start ()
	{
		transform.name = "ModalScreen";
		
		SetButtonEnable(false);
		
		cam = GameObject.Find("AutoAdjustingCamera_menu");
		if(cam == null)
			cam = GameObject.Find("AutoAdjustingCamera");
		
		//creating fader
		CreateFilter();
		
		TweenTimeStarted = Time.time;
		// Starts at 1% scale so the dialog shows collapsed until Update grows it.
		transform.localScale = new Vector3(0.01f, 0.01f, 1);
		transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, -750);
		IsOpening = true;
		
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update ()
	{
		// Escape acts like the negative button.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnCancel();
		}
		
		// Progress is recomputed from elapsed time each frame. Once it reaches 1 the opening phase
		// is over, and a closing dialog is destroyed.
		float TweenValue = Equations.ChangeFloat(Time.time-TweenTimeStarted, 0, 1, TweenDuration, Ease.Linear);
		UpdateTween(TweenValue);
		if(TweenValue >= 1) {
			IsOpening = false;
		}
		
		if(IsClosing && TweenValue >= 1) {
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// Maps progress to a uniform scale: opening uses it directly and closing uses its complement,
	/// so 0.25 gives scale 0.25 when opening and 0.75 when closing.
	/// </summary>
	void UpdateTween(float tweenValue) {
		if(tweenValue <= 1) {
			if(!IsClosing)	
				transform.localScale = new Vector3(1, 1, 1)*tweenValue;
			else transform.localScale = new Vector3(1, 1, 1)*(1-tweenValue);
		} else if(!IsClosing) {
			transform.localScale = new Vector3(1, 1, 1);
		} else {
			transform.localScale = new Vector3(1, 1, 1)/10;
		}
	}
	
	/// <summary>
	/// SetScreen runs this first because SetButton and CreateBodyText use these child references.
	/// </summary>
	void Init () {
        Button_Positive = transform.FindChild("Button_Positive");
        Button_Negative = transform.FindChild("Button_Negative");

        ScreenText = transform.FindChild("ScreenText").gameObject;
        Background = transform.FindChild("Background").gameObject;

        Background.renderer.material.renderQueue = 7998;
	}
	
	/// <summary>
	/// Static, and it touches only the shared button root. Each direct child with a RadioButton is
	/// toggled through ButtonIsEnabled, otherwise a Button through SetEnabled; deeper descendants
	/// are not visited and a missing root is ignored.
	/// </summary>
	static void SetButtonEnable (bool Value) {
		// Parse Root for Radio Buttons
        if (GameObject.Find("RadioButtonsAndFriends") == null) return;

        Transform root = GameObject.Find("RadioButtonsAndFriends").transform;
        for (int i=0; i<root.GetChildCount(); i++)
        {
            if (root.GetChild(i).GetComponent<RadioButton>())
            {
                root.GetChild(i).GetComponent<RadioButton>().ButtonIsEnabled = Value;
            }
            else if (root.GetChild(i).GetComponent<Button>())
            {
                root.GetChild(i).GetComponent<Button>().SetEnabled(Value);
            }
        }
	}
	
    public void SetScreen (ScreenType screenType) {
		Init();
		
		switch(screenType)
		{
		case ScreenType.AskForPost:
			SetButton("FACEBOOK_POST_POSITIVE_BUTTON", Button_Positive, OnPost);
			SetButton("Cancel_button_title_Facebook", Button_Negative, OnCancel);
			
			// The body text key ends in the chapter number, e.g. chapter 2 reads
			// "FACEBOOK_POST_MESSAGE2".
			int chapter = ProgressManager.CurrentProgress.episode.GetChapterOfLevel( SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.FacebookPostLevel );
			
			CreateBodyText ("FACEBOOK_POST_MESSAGE"+chapter);
		
			break;
		case ScreenType.AskForQuit:
			SetButton("QUIT", Button_Positive, OnQuit);
			SetButton("Cancel_button_title", Button_Negative, OnCancel);
			CreateBodyText("CONFIRM_QUIT");
			break;
		}
	}
	
	void CreateBodyText(string LocalID) {
		ScreenText.GetComponent<TextMesh>().text = LocalizationManager.GetLocalizedText(LocalID).str;
		ScreenText.renderer.material.color = GUIConstant.BLACK;
		// Wraps to two thirds of the background's x scale, e.g. a scale of 600 gives a width of
		// 400.
		StringUtils.WrapText(ScreenText.GetComponent<TextMesh>(), Background.transform.localScale.x*2f/3f);
		
		// Render text on the topmost layer
		ScreenText.renderer.material.renderQueue = 8000;
	}
	
	/// <summary>
	/// Subscribes the click handler, sets the localized red label, and raises the button and its
	/// label above the backdrop's queue.
	/// </summary>
	static void SetButton(string LocalID, Transform button, Action OnClickCall) {
		button.GetComponent<CustomButton>().OnClick += OnClickCall;
		button.renderer.material.renderQueue = 7999;	// The button should be rendered on second topmost layer
		
		button.FindChild("text").GetComponent<TextMesh>().text = LocalizationManager.GetLocalizedText(LocalID).str;
		
		// Render text on the topmost layer - above the ModalScreen mask layer
		button.FindChild("text").renderer.material.renderQueue = 8000;
		
        button.FindChild("text").renderer.material.color = GUIConstant.RED_CONTINUE;
	}
	
	void CreateFilter () {
		
		mBackgroundSprite = SpriteSet.InstanciateSprite("PauseMenuBackground");
        mBackgroundSprite.SetSizeXY(2048, 2048);
        mBackgroundSprite.SetCenterPosition(cam.transform.position.x, -cam.transform.position.y);
        mBackgroundSprite.SetZ(-725);
        mBackgroundSprite.hidden = false;
        mBackgroundSprite.SetDrawLayer(0);
        // Alpha 92/255, about 0.36, leaves the scene behind partly visible.
        mBackgroundSprite.SetColor(new Color(1, 1, 1, 92f/255));
		mBackgroundSprite.manager.material.renderQueue = 7997;							// The filter should be rendered on third topmost layer
	}
	
	/// <summary>
	/// Runs on every Destroy of this dialog, including the quit and post paths, so the underlying
	/// buttons come back on any exit.
	/// </summary>
	void OnDestroy() {
		SetButtonEnable(true);
		
		// free sprite
		mBackgroundSprite.FreeSprite();
	}
	
	public void OnCancel()
	{
		// Cancelling mid-tween reverses direction at the same point. With 0.3 s duration and 0.1 s
		// elapsed, the start moves to 0.2 s ago, so closing resumes at 2/3 progress, whose scale
		// 1/3 matches the opening scale.
		if(IsClosing || IsOpening) {
			TweenTimeStarted = Time.time-(TweenDuration-(Time.time-TweenTimeStarted));
			IsClosing = !IsClosing;
		}
			
		else {
			TweenTimeStarted = Time.time;
			IsClosing = true;
		}
	}
	
	public void OnQuit()
	{
        // stop the billing service to prevent a leaked connection warning
        IABAndroid.stopBillingService();
		
		// proceeds to quit
		StartCoroutine(QuitAtEndOfFrame());
	}
	
	public IEnumerator QuitAtEndOfFrame()
	{
		// Lets the current frame finish before the dialog is destroyed and the Android activity is
		// sent to the background with moveTaskToBack, which leaves the app running.
		yield return new WaitForEndOfFrame();
		
		Destroy(this.gameObject);

		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call<bool>("moveTaskToBack", true);
	}
	
	public void OnPost ()
	{
		if(FacebookWrapper.IsSessionValid())
		{
			PostOnWall();
		}
		else
		{
			FacebookWrapper.LoginWithRequestedPermissions(new string[] { "publish_stream" });
		}
		
		// The dialog closes on both paths; this method does not post after a login request.
		Destroy (this.gameObject);
	}
	
	public static void PostOnWall ()
	{		
		int chapter = ProgressManager.CurrentProgress.episode.GetChapterOfLevel( SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.FacebookPostLevel );
		
		// Send only once to Facebook
		if(!SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.FacebookPostSent[chapter])
		{
			// Posts at most once per chapter; the flag is set and saved before the request, so the
			// chapter counts as sent whatever the request's outcome.
			SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.FacebookPostSent[chapter] = true;
			SaveGameGlobals.Instance.Save();
			
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("access_token", FacebookWrapper.GetSessionToken());
			parameters.Add("message", LocalizationManager.GetLocalizedText("Facebook_Chapter"+chapter).str);
			parameters.Add("picture", GlobalConfig.FacebookChapterPictures);
			parameters.Add("link", GlobalConfig.FacebookPage);
			parameters.Add("name", "Pyramid Rising - Android");
			
			FacebookWrapper.GraphRequest("feed", "POST", parameters);
			
			//green button - send message to Facebook on level completed
            MetricsManagerScript.Trigger(Metrics.Event.EEpisodeSent);
		}
		}
			
}
