/*
 * Runs the menu scene as a state machine built from nested screen classes. Start first does
 * one-time bookkeeping: it sends a download metric and merges saved store transactions into the
 * purchase flags. It then builds the widgets that stay across screens: the title, the profile
 * label, the clickable cat mouth, and the rate, Facebook and newsletter buttons. Finally it picks
 * the first screen from the level-load parameter object or from the save state, and holds it
 * inside WaitForEndOfAnim until the GUI manager reports that its intro animation has ended.
 * ChangeState calls LeaveState on the old screen before EnterState on the new one, and Unity's
 * Update, OnGUI and OnHitByRayCast go to whichever screen is current. Screens build their buttons
 * through the manager's factory methods, keep them in fields and free them in LeaveState, while
 * reading and writing the shared SaveGameGlobals, EpisodesManager and LoadLevelHelper singletons.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuManager : MonoBehaviour
{
	#region Properties

	/// <summary>
	/// Upper bound on profile name length. EnterName applies it when it trims the default name,
	/// Validate applies it when it rejects longer input, and the iOS keyboard handler applies it
	/// when it truncates typed text. For example, a ten-character default name is cut to its first
	/// eight characters.
	/// </summary>
	private const int maxLength = 8;

	/// <summary>
	/// Dark red built from RGB 125, 5, 0 out of 255 at full alpha. The PC name field uses it for
	/// text and cursor, while most labels in this class repeat the same numbers inline instead of
	/// reading this field.
	/// </summary>
	private static readonly Color textColor = new Color(125.0f / 255.0f, 5.0f / 255.0f, 0.0f, 1.0f);

	/// <summary>
	/// Stays null when the game has already been rated, because CreateAndroidButtons then skips the
	/// rate button. SetBFGButtonsVisible tests this field before touching any of the three buttons,
	/// so in that case the Facebook and newsletter buttons keep their current active state.
	/// </summary>
	private UnityEngine.GameObject ratebutton;
	private UnityEngine.GameObject newsletterbutton;
	private UnityEngine.GameObject FacebookButton;

	/// <summary>
	/// Display's the game title.
	/// </summary>
	private TextLabel title;

	/// <summary>
	/// The gui manager to update any piece of sprites or buttons to display
	/// </summary>
	private MenuGUIManager mGUIManager;

	/// <summary>
	/// Holds the object named "ProfileLabel". ToggleMenuAssets and EpisodeDetail find it again by
	/// that name with GameObject.Find, so the name given in CreateProfileLabel must stay as it is.
	/// </summary>
	private UnityEngine.GameObject mProfileDisplay;

	/// <summary>
	/// Six menu slots that share one x and sit 64 units apart vertically. Screens fill them in
	/// order with a running index: MainMenu uses up to slot 4 and Profile uses slots 0 to 4.
	/// Question puts Yes and No in slots 3 and 4, and EnterName and CorruptedWarning put OK in slot
	/// 4. A screen needing a seventh slot would index past the array.
	/// </summary>
	private readonly Vector2[] ButtonPositions = new Vector2[]
	{
		new Vector2(615.0f, 176.0f),
		new Vector2(615.0f, 240.0f),
		new Vector2(615.0f, 304.0f),
		new Vector2(615.0f, 368.0f),
		new Vector2(615.0f, 432.0f),
		new Vector2(615.0f, 496.0f)
	};

	/// <summary>
	/// Starts as a do-nothing state, so Update and OnGUI have a target before Start calls
	/// ChangeState. The first ChangeState then runs StateNull.LeaveState, which does nothing.
	/// </summary>
	private State mCurrentState = new StateNull();
	/// <summary>
	/// Renderers gathered by ToggleMenuAssets across all its calls. Because this is a set, calling
	/// it again does not add duplicates.
	/// </summary>
	private HashSet<Renderer> rend = new HashSet<Renderer>();
	#endregion /* Properties */

	#region Button Callbacks

	/// <summary>
	/// Changes the GUI state.
	/// </summary>
	/// <param name="newState">New state.</param>
	private void ChangeState(State newState)
	{
		// Unwind the previous state if there is one.
		if (mCurrentState != null)
		{
			// Runs while mCurrentState still names the old screen, so the old screen removes its
			// buttons and labels before the new one creates any. A screen that calls ChangeState
			// from its own button handler ends its own life here.
			mCurrentState.LeaveState(this);
		}

		// Assigned before EnterState. If the new screen's EnterState itself leads to another
		// ChangeState, the nested call leaves the later state current and nothing overwrites it
		// afterwards.
		mCurrentState = newState;

		// Play enter the new state if successful.
		if (mCurrentState != null)
		{
			mCurrentState.EnterState(this);
		}
	}
	#endregion /* Button Callbacks */

	#region Logic State Callbacks
	/// <summary>
	/// True when the global save, any profile, or any episode inside any profile reports
	/// corruption. The walk stops at the first hit and returns false when there are no profiles.
	/// CorruptedWarning.EnterState walks the same tree again and also re-saves each corrupted part.
	/// </summary>
	private bool IsSaveCorrupted
	{
		get
		{
			if (SaveGameGlobals.Instance.IsCorrupted)
			{
				return true;
			}
			foreach (SaveGameProfile p in SaveGameGlobals.Instance.Profiles.Values)
			{
				if (p.IsCorrupted)
				{
					return true;
				}
				foreach (SaveGameProfileEpisode e in p.Episodes.Values)
				{
					if (e.IsCorrupted)
					{
						return true;
					}
				}
			}
			return false;
		}
	}

	/// <summary>
	/// A click on the cat makes it purr: its mouth plays again.
	/// </summary>
	private void OnCatClicked()
	{
		// Plays the mouth animation first and then reports the click to AchievementManager through
		// EventOnKittyPurr, so every click on the cat is reported.
		ForceCatMouthAnim();
		AchievementManager.Instance().EventOnKittyPurr();
	}

	/// <summary>
	/// Public so it can be triggered from outside the class. It flags every entry of the cat-mouth
	/// animation's mAnimationArray with ForceAnim rather than starting one clip.
	/// </summary>
	public void ForceCatMouthAnim()
	{
		// Reads the array through GetValue and casts each element to
		// MenuGUIAnimatedObject.MenuAnimation, so every element must be of that type or the cast
		// throws.
		for (int i = 0; i < mGUIManager.GetCatMouthAnimation().mAnimationArray.Length; ++i)
		{
			((MenuGUIAnimatedObject.MenuAnimation)(mGUIManager.GetCatMouthAnimation().mAnimationArray.GetValue(i))).ForceAnim = true;
		}
	}
	#endregion /* Logic State Callbacks */

	#region Main State Callbacks

	/// <summary>
	/// Creates the title.
	/// </summary>
	private void CreateTitle()
	{
		// Builds the title label, which lives for the whole scene. It starts empty, and each
		// screen's EnterState replaces its text through SetTitle.
		GameObject titleObject = new GameObject("Title");
		titleObject.transform.position = new Vector3(737.0f, -138.0f, 0.0f);
		title = titleObject.AddComponent<TextLabel>();
		title.text = string.Empty;
		title.characterSize = 32;
		// Starts false because the text is empty; SetTitle sets it again for each value it
		// receives.
		title.textFromLocal = false;
		title.textMeshPrefab = "Prefabs/ButtonText";
		title.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
		title.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
		title.color = new Color(125.0f / 255.0f, 5.0f / 255.0f, 0.0f, 1.0f);
		title.WrapText = false;
		title.MaxWidth = 0.0f;
		title.Recreate();
	}

	private static void SendDownloaderMetrics()
	{
		// Both keys live in PlayerPrefs, so the sent flag belongs to the device rather than to a
		// save profile. A state of -1 means no download state has been recorded.
		int sent = PlayerPrefs.GetInt("GooglePlay.HasSentMetric", 0);
		int state = PlayerPrefs.GetInt("GooglePlay.HasPreDownloaded", -1);
		// Sends at most once, and only after a state was recorded. With sent 0 and state 1, the
		// metric fires with value 1 and the flag is stored as 1, so later launches skip it. With
		// state still at -1, nothing is sent and the flag stays 0, leaving a later launch free to
		// send.
		if (sent == 0 && state > -1)
		{
			MetricsManagerScript.Trigger(Metrics.Integer.DOWNLOAD_NOT_REQUIRED_OR_PREDOWNLOADED, state);
			PlayerPrefs.SetInt("GooglePlay.HasSentMetric", 1);
			// PlayerPrefs.Save writes the preferences to disk now, so the sent flag is stored even
			// if the app ends before Unity writes them by itself.
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		// Both run before any widget or screen is built, so buttons created afterwards read
		// DLCPurchased with the restored transactions already merged in.
		SendDownloaderMetrics();
		RestorePurchases();

		// The GUI manager has to exist before the cat hookup on the next line and before the first
		// Update, which calls it without a null check.
		mGUIManager = new MenuGUIManager();
		// Attaches a CustomButton to the cat mouth sprite so that clicking the cat runs
		// OnCatClicked.
		CustomButton.AddTo(mGUIManager.GetCatMouthAnimation().GetSprite()).OnClick += OnCatClicked;
		CreateTitle();
		CreateProfileLabel();
		CreateAndroidButtons();

		// The requested menu is read and then cleared on the next line. A request is therefore
		// used once, and a later return to this scene without a new request falls through to the
		// default case.
		string menuToLoad = (LoadLevelHelper.GetOrCreateParamObject()).mMenuToLoad;
		(LoadLevelHelper.GetOrCreateParamObject()).mMenuToLoad = string.Empty;
		State nextState = null;
		// Named requests jump straight to that screen. The two EpisodeDetail requests enter at
		// once and return, skipping the intro wait and PushTags, while Credits, Extra and Episodes
		// still go through WaitForEndOfAnim.
		switch (menuToLoad)
		{

			case "Credits":
				nextState = new Credits();
				break;
			case "Extra":
				nextState = new Extra();
				break;
			case "Episodes":
				nextState = new Episodes();
				break;
			case "EpisodeDetail":
				// Opens the detail screen for the currently selected content, with a fresh
				// MainMenu as its back target. Passing purchaseonly false lets the demo button
				// appear for the base content when it is not bought.
				ChangeState(new EpisodeDetail(EpisodesManager.Instance.SelectedContent, new MainMenu(), false));
				EtceteraWrapper.hideActivityView();
				return;
			case "NileChaos":
				// Same as the case above, but for the second entry of ContentList whatever the
				// current selection is.
				ChangeState(new EpisodeDetail(EpisodesManager.Instance.ContentList[1], new MainMenu(), false));
				EtceteraWrapper.hideActivityView();
				return;
			default:
				// Default order of checks: corruption is reported first, then an empty current
				// slot leads to name entry for that slot, and only then is the main menu shown.
				if (IsSaveCorrupted)
				{
					nextState = new CorruptedWarning();
				}
				else if (SaveGameGlobals.Instance.CurrentProfile == null)
				{
					// EnterName's constructor puts a placeholder profile at this index and makes
					// it current, so the slot is filled before the screen appears.
					nextState = new EnterName(SaveGameGlobals.Instance.CurrentProfileIndex);
				}
				else
				{
					nextState = new MainMenu();
				}
				break;
		}
		// The chosen screen waits inside WaitForEndOfAnim. The GUI manager's endOfAnimation
		// delegate calls EndOfAnim, which switches to that screen. The delegate is assigned and
		// the wait state is entered in the same call, so the wait state already holds its manager
		// before any later Update can fire the delegate.
		var endOfAnim = new WaitForEndOfAnim(nextState);
		mGUIManager.endOfAnimation = new MenuGUIManager.EndOfAnimation(endOfAnim.EndOfAnim);
		ChangeState(endOfAnim);
		EtceteraWrapper.hideActivityView();

		// Reached only on the path through WaitForEndOfAnim, because both EpisodeDetail cases
		// return earlier.
		SaveGameGlobals.Instance.PushTags();
	}

	private void CreateAndroidButtons()
	{
		// HasRatedGame becomes 1 once RateScreen's rate button has been used, so the rate button
		// is not created again on later visits.
		if (SaveGameGlobals.Instance.HasRatedGame != 1)
		{
			ratebutton = CreateRateButton(
				new Vector2(0.0f, 573.0f),
				new Button.ButtonEmptyDelegate(OnRateClicked));
		}
		// The Facebook and newsletter buttons are prefabs carrying a CustomButton and are switched
		// with the active flag. The rate button goes through CreateRateButton and the shared
		// Button type instead.
		FacebookButton = (GameObject)Instantiate(AssetLoader.Load<GameObject>("Prefabs/Facebook_Button"));
		FacebookButton.transform.position = new Vector3(970.0f, -52.0f, -650.0f).Offset3_2(new Vector3(0.0f, -64.0f, 0.0f));
		FacebookButton.GetComponent<CustomButton>().OnClick += new System.Action(OnFacebookClicked);
		newsletterbutton = (GameObject)Instantiate(AssetLoader.Load<GameObject>("Prefabs/Newsletter_Button"));
		newsletterbutton.transform.position = new Vector3(972.0f, -136.0f, -650.0f).Offset3_2(new Vector3(0.0f, -64.0f, 0.0f));
		newsletterbutton.GetComponent<CustomButton>().OnClick += new System.Action(OnNewsletterbuttonClicked);
	}

	private void Update()
	{
		// mCurrentState is dereferenced here and in OnGUI without a check, so callers must never
		// pass null to ChangeState, even though ChangeState itself allows it.
		mCurrentState.Update(this);
		mGUIManager.Update();
	}
	#endregion /* Main State Callbacks */

	#region Button Callbacks

	/// <summary>
	/// Yields WaitForSeconds(0), which resumes on a later frame rather than at once, and then shows
	/// the rate, Facebook and newsletter buttons again. It is started after the splash,
	/// achievements and leaderboard views open, and when RateScreen is left.
	/// </summary>
	private System.Collections.IEnumerator invalidateBFGButtons()
	{
		yield return new WaitForSeconds(0.0f);
		SetBFGButtonsVisible(true);
	}

	private void OnRateClicked(Button button)
	{
		// Stops the ad binding before leaving for RateScreen, which receives a fresh MainMenu as
		// the screen to return to.
		BFGAdBinding.Stop();
		FlurryLibBinding.LogEvent("Rate_btn_pressed_MainMenu");
		ChangeState(new RateScreen(new MainMenu()));
	}

	private void OnFacebookClicked()
	{
		EtceteraWrapper.showWebView(GlobalConfig.FacebookPage);
	}

	private void OnNewsletterbuttonClicked()
	{
		Newsletter.Instance.Subscribe();
	}

	private void OnSplashClicked(Button button)
	{
		FlurryLibBinding.LogEvent("iSplash_btn_pressed");
		// Checks run in order. With no network the network alert appears; otherwise, a device
		// without email gets the email alert. Only when both checks pass are the buttons scheduled
		// to reappear, the ad binding stopped and the splash started.
		if (!NetworkUtils.isNetworkAvailable())
		{
			EtceteraWrapper.showAlertWithTitleMessageAndButton(LocalizationManager.GetLocalizedText("NETWORK_UNAVAILABLE_TITLE").str, LocalizationManager.GetLocalizedText("NETWORK_UNAVAILABLE_BODY").str, LocalizationManager.GetLocalizedText("NETWORK_UNAVAILABLE_BUTTON").str);
		}
		else if (!EtceteraWrapper.isEmailAvailable())
		{
			EtceteraWrapper.showAlertWithTitleMessageAndButton(LocalizationManager.GetLocalizedText("EMAIL_UNAVAILABLE_TITLE").str, LocalizationManager.GetLocalizedText("EMAIL_UNAVAILABLE_BODY").str, LocalizationManager.GetLocalizedText("EMAIL_UNAVAILABLE_BUTTON").str);
		}
		else
		{
			StartCoroutine(invalidateBFGButtons());
			BFGAdBinding.Stop();
			BFGSplashBinding.StartSplash();
		}
	}

	/// <summary>
	/// The logged Status is 3 when the newsletter button must be shown, otherwise 2 when offline
	/// and 1 when online. An offline device that must show the button reports 3, because the
	/// newsletter test comes first.
	/// </summary>
	public void InvalidateButtons(string empty)
	{
		StartCoroutine(invalidateBFGButtons());
		bool mustShowNewsLetterSubscriptionButton = iOSIconsBinding.MustShowNewsletterSubscriptionButton();
		bool isOfflineMode = !NetworkUtils.isNetworkAvailable();

		System.Collections.Hashtable eventParams = new System.Collections.Hashtable();
		eventParams.Add("Status", mustShowNewsLetterSubscriptionButton ? 3 : (isOfflineMode ? 2 : 1));
		FlurryLibBinding.LogEventWithParameters("iSplash_btn_sent", eventParams);
	}

	void OnEnable()
	{
		// Subscribing in OnEnable and removing in OnDisable keeps one handler attached while this
		// component is enabled. Mail results reported while the menu is disabled are not handled
		// here.
		EtceteraManager.mailComposerFinished += mailComposerFinished;
	}

	void OnDisable()
	{
		// Disabling the menu also stops the ad binding, as well as dropping the mail subscription.
		BFGAdBinding.Stop();
		EtceteraManager.mailComposerFinished -= mailComposerFinished;
	}

	void mailComposerFinished(string result)
	{
		// Only the exact result string "Sent" is logged as a sent mail. Any result re-evaluates
		// ads through StartAdIfRequired; OnTellAFriend stopped the ad binding before opening the
		// composer.
		if (result == "Sent")
		{
			FlurryLibBinding.LogEvent("TellFriend_sent");
		}
		StartAdIfRequired();

	}

	private void CreateRateAndSplashButtons()
	{
	}

	private void DestroyRateAndSplashButtons()
	{
	}

	private GameObject CreateSplashButton(Vector2 position, Button.ButtonEmptyDelegate buttonDelegate)
	{
		// Convenience overload with an empty label of size 0, so the button shows only its
		// sprites.
		return CreateSplashButton(position, new StringSizePair(string.Empty, 0), buttonDelegate);
	}

	/// <summary>
	/// Every button factory follows the same shape. It instantiates the "GUI/Button" prefab, calls
	/// Init with the up, down, over and disabled sprite names, the position and a prebuilt text
	/// label, then attaches handlers. Here three of the four names are the same splash sprite.
	/// </summary>
	private GameObject CreateSplashButton(Vector2 position, StringSizePair locale, Button.ButtonEmptyDelegate buttonDelegate)
	{
		GameObject buttonObject = Instantiate(AssetLoader.Load<GameObject>("GUI/Button")) as GameObject;
		Button button = buttonObject.GetComponent<Button>();
		button.Init(
			"isplash",
			"isplash_down",
			"isplash",
			"isplash",
			position,
			string.Empty,
			0,
			true,
			false,
			false,
			string.Empty,
			string.Empty,
			CreateTextLabelForButton(locale)
		);
		// Multicast delegates run in subscription order, so the shared click sound plays before
		// the caller's handler. The sound is therefore played even when that handler changes
		// screen.
		button.OnButtonClicked += OnButtonClick;
		button.OnButtonClicked += buttonDelegate;
		return buttonObject;
	}

	private GameObject CreateRateButton(Vector2 position, Button.ButtonEmptyDelegate buttonDelegate)
	{
		// Empty label of size 0, so the rate button is drawn from its icon sprite alone.
		return CreateRateButton(position, new StringSizePair(string.Empty, 0), buttonDelegate);
	}

	private GameObject CreateRateButton(Vector2 position, StringSizePair locale, Button.ButtonEmptyDelegate buttonDelegate)
	{

		GameObject buttonObject = Instantiate(AssetLoader.Load<GameObject>("GUI/Button")) as GameObject;
		Button button = buttonObject.GetComponent<Button>();
		// All four sprite slots use the same icon, so the rate button looks the same when pressed,
		// hovered or disabled.
		button.Init(
			"icon_caveman",
			"icon_caveman",
			"icon_caveman",
			"icon_caveman",
			position,
			string.Empty,
			0,
			true,
			false,
			false,
			string.Empty,
			string.Empty,
			CreateTextLabelForButton(locale)
		);
		button.OnButtonClicked += OnButtonClick;
		button.OnButtonClicked += buttonDelegate;
		return buttonObject;
	}

	private GameObject CreateButton(Vector2 position, string locale, Button.ButtonEmptyDelegate buttonDelegate)
	{
		// The key overloads look up the localized text and font size as a StringSizePair and pass
		// it on. The StringSizePair overloads are also called directly for text that is already
		// final, such as language names or profile captions.
		return CreateButton(position, LocalizationManager.GetLocalizedText(locale), buttonDelegate);
	}

	private GameObject CreateBFGButton(Vector2 position, string locale, Button.ButtonEmptyDelegate buttonDelegate)
	{
		return CreateBFGButton(position, LocalizationManager.GetLocalizedText(locale), buttonDelegate);
	}

	private GameObject CreateBuyItNowButton(Vector2 position, string locale, Button.ButtonEmptyDelegate buttonDelegate, EpisodesManager.GameContent content)
	{
		return CreateBuyItNowButton(position, LocalizationManager.GetLocalizedText(locale), buttonDelegate, content);
	}

	private GameObject CreateBuyItNowButton(Vector2 position, StringSizePair locale, Button.ButtonEmptyDelegate buttonDelegate, EpisodesManager.GameContent content)
	{
		GameObject buttonObject = Instantiate(AssetLoader.Load<GameObject>("GUI/Button")) as GameObject;
		Button button = buttonObject.GetComponent<Button>();
		var textLabel = CreateTextLabelForButton(locale);
		// CreateTextLabelForButton leaves textMeshPrefab unset, so this centred multi-line
		// paragraph prefab is the only way the buy button's label differs from the default factory
		// label.
		textLabel.textMeshPrefab = "Prefabs/MultiLineParagraphMiddleCenter";
		button.Init(
			"buy_it_now_button_up",
			"buy_it_now_button_down",
			"buy_it_now_button_over",
			"buy_it_now_button_disabled",
			position,
			string.Empty,
			0,
			true,
			false,
			false,
			string.Empty,
			string.Empty,
			textLabel
		);
		button.OnButtonClicked += OnButtonClick;
		button.OnButtonClicked += buttonDelegate;
		return buttonObject;
	}

	/// <summary>
	/// Builds an episode entry whose caption gains a progress line when the content is playable.
	/// Index 0 counts as playable without a purchase; any other index counts only when DLCPurchased
	/// holds 1. A bought episode at 45 percent reads as its name, a newline, then "45%".
	/// </summary>
	private GameObject CreateEpisodeButton(Vector2 position, StringSizePair locale, Button.ButtonEmptyDelegate buttonDelegate, EpisodesManager.GameContent content)
	{
		GameObject buttonObject = Instantiate(AssetLoader.Load<GameObject>("GUI/Button")) as GameObject;
		Button button = buttonObject.GetComponent<Button>();
		string value = string.Empty;
		string text = locale.str;
		if (SaveGameGlobals.Instance.DLCPurchased[content.SaveGameIndex] == 1 || content.SaveGameIndex == 0)
		{
			// GetEpisodePercent already returns the percentage as a string. The font size stays
			// the one from the localized name.
			value = ProgressManager.GetEpisodePercent(SaveGameGlobals.Instance.CurrentProfile, content.SaveGameIndex);
			text = locale.str + "\n" + value + "%";
		}

		button.Init(
			"buy_it_now_button_up",
			"buy_it_now_button_down",
			"buy_it_now_button_over",
			"buy_it_now_button_disabled",
			position,
			string.Empty,
			0,
			true,
			false,
			false,
			string.Empty,
			string.Empty,
			CreateEpisodeTextLabelForButton(new StringSizePair(text, locale.fontSize))
		);
		button.OnButtonClicked += OnButtonClick;
		button.OnButtonClicked += buttonDelegate;
		return buttonObject;
	}

	private GameObject CreateMediumButton(Vector2 position, string locale, Button.ButtonEmptyDelegate buttonDelegate)
	{
		return CreateMediumButton(position, LocalizationManager.GetLocalizedText(locale), buttonDelegate);
	}

	private GameObject CreateMediumButton(Vector2 position, StringSizePair locale, Button.ButtonEmptyDelegate buttonDelegate)
	{
		GameObject buttonObject = Instantiate(AssetLoader.Load<GameObject>("GUI/Button")) as GameObject;
		Button button = buttonObject.GetComponent<Button>();
		button.Init(
			"world_button_up",
			"world_button_down",
			"world_button_over",
			"world_button_disable",
			position,
			string.Empty,
			0,
			true,
			false,
			false,
			string.Empty,
			string.Empty,
			CreateTextLabelForButton(locale)
		);
		button.OnButtonClicked += OnButtonClick;
		button.OnButtonClicked += buttonDelegate;
		return buttonObject;
	}

	private GameObject CreateButton(Vector2 position, StringSizePair locale, Button.ButtonEmptyDelegate buttonDelegate)
	{

		GameObject buttonObject = Instantiate(AssetLoader.Load<GameObject>("GUI/Button")) as GameObject;
		Button button = buttonObject.GetComponent<Button>();
		button.Init(
			"large_button_up",
			"large_button_down",
			"large_button_over",
			"large_button_disable",
			position,
			string.Empty,
			0,
			true,
			false,
			false,
			string.Empty,
			string.Empty,
			CreateTextLabelForButton(locale)
		);
		button.OnButtonClicked += OnButtonClick;
		button.OnButtonClicked += buttonDelegate;
		return buttonObject;
	}

	private GameObject CreateBFGButton(Vector2 position, StringSizePair locale, Button.ButtonEmptyDelegate buttonDelegate)
	{

		GameObject buttonObject = Instantiate(AssetLoader.Load<GameObject>("GUI/Button")) as GameObject;
		Button button = buttonObject.GetComponent<Button>();
		var textLabel = CreateTextLabelForButton(locale);
		// Unlike the other factories, the BFG label is shifted 32 units left of the button's
		// origin.
		textLabel.position.x -= 32.0f;
		button.Init(
			"bfg_button_up",
			"bfg_button_down",
			"large_button_over",
			"large_button_disable",
			position,
			string.Empty,
			0,
			true,
			false,
			false,
			string.Empty,
			string.Empty,
			textLabel
		);
		button.OnButtonClicked += OnButtonClick;
		button.OnButtonClicked += buttonDelegate;
		return buttonObject;
	}

	/// <summary>
	/// Back buttons sit at one fixed position with the "RETURN_TO_MENU" caption, and an empty
	/// disabled sprite name.
	/// </summary>
	private GameObject CreateBackButton(Button.ButtonEmptyDelegate buttonDelegate)
	{

		GameObject buttonObject = Instantiate(AssetLoader.Load<GameObject>("GUI/Button")) as GameObject;
		Button button = buttonObject.GetComponent<Button>();
		button.Init(
			"world_button_up",
			"world_button_down",
			"world_button_over",
			string.Empty,
			new Vector2(651.0f, 497.0f),
			string.Empty,
			0,
			true,
			false,
			false,
			string.Empty,
			string.Empty,
			CreateTextLabelForButton(LocalizationManager.GetLocalizedText("RETURN_TO_MENU"))
		);
		button.OnButtonClicked += OnButtonClick;
		button.OnButtonClicked += buttonDelegate;
		return buttonObject;
	}

	/// <summary>
	/// Null-safe, so screens can pass optional buttons they may never have created, such as
	/// MainMenu's buy button or Settings' language button. FreeButton is called while the component
	/// still exists; Destroy itself takes effect at the end of the frame.
	/// </summary>
	private void DestroyButton(GameObject buttonObject)
	{
		if (buttonObject == null)
		{
			return;
		}

		Button button = buttonObject.GetComponent<Button>();
		button.FreeButton();
		Destroy(buttonObject);
	}

	/// <summary>
	/// Default label for menu buttons. Size and text are taken from the pair as given, the label is
	/// centred on the button origin and scaled to 0.9 when pressed, and textFromLocal is false
	/// because callers pass text that is already resolved.
	/// </summary>
	private static Button.TextLabel CreateTextLabelForButton(StringSizePair locale)
	{
		Button.TextLabel label = new Button.TextLabel();
		label.characterSize = locale.fontSize;
		label.text = locale.str;
		label.color = new Color(125.0f / 255.0f, 5.0f / 255.0f, 0.0f);
		label.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
		label.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
		label.position = new Vector2(0.0f, 0.0f);
		label.pressedPositionScale = 0.9f;
		label.pressedScale = 0.9f;
		label.textFromLocal = false;
		return label;
	}

	/// <summary>
	/// Same defaults as CreateTextLabelForButton, plus the centred multi-line prefab, which is used
	/// here because episode captions carry a newline before the percentage.
	/// </summary>
	private static Button.TextLabel CreateEpisodeTextLabelForButton(StringSizePair locale)
	{
		Button.TextLabel label = new Button.TextLabel();
		label.characterSize = locale.fontSize;
		label.text = locale.str;
		label.color = new Color(125.0f / 255.0f, 5.0f / 255.0f, 0.0f);
		label.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
		label.textMeshPrefab = "Prefabs/MultiLineParagraphMiddleCenter";
		label.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
		label.position = new Vector2(0.0f, 0.0f);
		label.pressedPositionScale = 0.9f;
		label.pressedScale = 0.9f;
		label.textFromLocal = false;
		return label;
	}

	#endregion /* Button Callbacks */

	#region Helper Methods

	/// <summary>
	/// Builds the label once, at Start; UpdateProfileLabel later only rewrites its text.
	/// </summary>
	private void CreateProfileLabel()
	{
		StringSizePair profileLabel = LocalizationManager.GetLocalizedText("CURRENT_PROFILE_ON_WAX");
		float percentage = ProgressManager.GetProfileProgressPercent(SaveGameGlobals.Instance.CurrentProfile);

		// Values strictly between 99 and 100 are forced to 99 so that rounding cannot show 100
		// early. For example, 99.6 would round to 100 but shows as 99, while exactly 100 is left
		// alone and 98.7 still rounds to 99.
		if (percentage < 100 && percentage > 99)
		{
			percentage = 99.0f;
		}
		string labelText;
		// With no current profile, the name argument is an empty string and only the percentage is
		// filled in.
		if (SaveGameGlobals.Instance.CurrentProfile != null)
		{
			// The profile name is format argument 0 and the rounded percentage is argument 1.
			labelText = string.Format(profileLabel.str, SaveGameGlobals.Instance.CurrentProfile.ProfileName, Mathf.RoundToInt(percentage));
		}
		else
		{
			labelText = string.Format(profileLabel.str, (""), Mathf.RoundToInt(percentage));
		}

		float canvasOffsetY = Extensions.Offset3_2Y(0.0f, 8.0f);
		mProfileDisplay = new GameObject("ProfileLabel");
		mProfileDisplay.transform.position = new Vector3(302.0f, -660.0f + canvasOffsetY, 0.0f);

		TextLabel textLabel = mProfileDisplay.AddComponent<TextLabel>();
		textLabel.text = labelText;
		textLabel.characterSize = profileLabel.fontSize;
		textLabel.textFromLocal = false;
		textLabel.textMeshPrefab = "Prefabs/MultiLineParagraphCenter";
		textLabel.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
		textLabel.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
		textLabel.color = new Color(117.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f, 1.0f);
		textLabel.WrapText = false;
		textLabel.MaxWidth = 0.0f;
		textLabel.Recreate();

	}

	private void UpdateProfileLabel()
	{
		StringSizePair profileLabel = LocalizationManager.GetLocalizedText("CURRENT_PROFILE_ON_WAX");
		// Unlike CreateProfileLabel, this passes the raw float percentage without the 99 clamp or
		// rounding, and it reads CurrentProfile without a null check, so callers must have a
		// current profile.
		string labelText = string.Format(profileLabel.str, SaveGameGlobals.Instance.CurrentProfile.ProfileName, ProgressManager.GetProfileProgressPercent(SaveGameGlobals.Instance.CurrentProfile));
		mProfileDisplay.GetComponent<TextLabel>().text = labelText;
		mProfileDisplay.GetComponent<TextLabel>().Recreate();
	}

	/// <summary>
	/// textFromLocal is set only for non-empty values, so passing string.Empty both blanks the
	/// title and clears the flag.
	/// </summary>
	private void SetTitle(string locale)
	{
		title.textFromLocal = locale != string.Empty;
		title.Text = locale;
	}

	private void OnButtonClick(Button button)
	{
		// Shared click sound. The factories subscribe it ahead of each caller's handler.
		AudioManager.PlaySFX("01_menu_click");
	}
	#endregion /* Helper Methods */

	#region Unity Callbacks

	/// <summary>
	/// Called for every GUI event, so a state's OnGui can run several times in one frame.
	/// </summary>
	void OnGUI()
	{
		mCurrentState.OnGui(this);
	}

	/// <summary>
	/// Raises the hit by ray cast event when clicked by mouse.
	/// </summary>
	void OnHitByRayCast()
	{
		// Passed on to the current screen. EnterName's iOS input uses it to reopen the keyboard
		// when its name collider is hit.
		mCurrentState.OnHitByRayCast(this);
	}

	/// <summary>
	/// Hides or shows the menu's 3D objects, background, profile label and two sprite managers
	/// while EpisodeDetail or RateScreen covers the menu. GameObject.Find returns null for a
	/// missing name, so every name used here must exist in the scene or the call throws.
	/// </summary>
	private void ToggleMenuAssets(bool visible)
	{
		Renderer[] allChildren = GameObject.Find("3DObjectContainer").GetComponentsInChildren<Renderer>();
		foreach (Renderer child in allChildren)
		{
			rend.Add(child);
		}

		rend.Add(GameObject.Find("BackgroundScene3D").renderer);
		rend.Add(GameObject.Find("ProfileLabel").GetComponentInChildren<Renderer>());

		// The two sprite managers are switched through forceDisabledrenderers rather than through
		// renderers, so they are handled apart from the set.
		GameObject.Find("Configs/SpriteSets/MainMenuAnim").GetComponent<SpriteManager>().forceDisabledrenderers = !visible;
		GameObject.Find("Configs/SpriteSets/MainMenu").GetComponent<SpriteManager>().forceDisabledrenderers = !visible;
		foreach (Renderer child in rend)
		{
			// Entries whose objects were destroyed after being added compare equal to null and are
			// skipped.
			if (child != null)
			{
				child.enabled = visible;
			}
		}
	}

	/// <summary>
	/// Keyed on the rate button: when it was never created, the Facebook and newsletter buttons are
	/// left as they are too. The Button component is hidden through SetVisible, while the two
	/// prefab buttons are switched with the active flag.
	/// </summary>
	public void SetBFGButtonsVisible(bool visible)
	{
		if (ratebutton != null)
		{
			ratebutton.GetComponent<Button>().SetVisible(visible);
			newsletterbutton.active = visible;
			FacebookButton.active = visible;
		}
	}

	public void StartAdIfRequired()
	{
		// The channel and the banner are exclusive: the channel is enabled when configured,
		// otherwise the banner is shown only for freemium players, and kept when already up.
		if (BlooBuzzChannelEnabled)
		{
			BlooBuzzChannelContainer.Enabled = true;
		}
		else if (SaveGameGlobals.Instance.isFreemium == 1)
		{
			if (!AdManagerScript.IsBannerActive)
				AdManagerScript.ShowAd();
		}
		else
		{
			AdManagerScript.HideAd();
		}
	}
	#endregion /* Unity Callbacks */

	/// <summary>
	/// Merges saved store transactions into DLCPurchased. Each transaction is matched by product
	/// identifier against every content item, and a flag moves from 0 to 1 at most once. With two
	/// saved transactions for the same item, the first sets the flag and the second finds 1 and
	/// changes nothing. Start and EpisodeDetail.LeaveState both call this method.
	/// </summary>
	private static void RestorePurchases()
	{
		List<StoreKitTransaction> transactions = StoreKitBinding.getAllSavedTransactions();
		bool dataChanged = false;
		foreach (StoreKitTransaction transaction in transactions)
		{
			foreach (EpisodesManager.GameContent content in EpisodesManager.Instance.ContentList)
			{
				if (SaveGameGlobals.Instance.DLCPurchased[content.SaveGameIndex] == 0
					&& content.ProductIdentifier == transaction.productIdentifier)
				{
					dataChanged = true;
					SaveGameGlobals.Instance.DLCPurchased[content.SaveGameIndex] = 1;
				}
			}
		}

		if (dataChanged)
		{
			// Saves only when some flag changed, so a run with nothing new writes nothing.
			SaveGameGlobals.Instance.Save();
		}
	}

	private static void AskForNewsletterSubscriptionIfNecessary()
	{
	}

	/// <summary>
	/// Reads BCCustomParams on every access rather than caching it, so a changed parameter takes
	/// effect at the next check.
	/// </summary>
	private static bool BlooBuzzChannelEnabled
	{
		get
		{
			return BCCustomParams.BlooBuzzChannelEnabled;
		}
	}

	#region Nested Classes

	/// <summary>
	/// Every screen implements these five callbacks. The manager is passed to each call, and most
	/// screens also keep it from EnterState for use in their button handlers.
	/// </summary>
	public interface State
	{
		void EnterState(MenuManager eh);
		void Update(MenuManager eh);
		void OnGui(MenuManager eh);
		void LeaveState(MenuManager eh);
		void OnHitByRayCast(MenuManager eh);
	}

	/// <summary>
	/// Tells the player that the active profile cannot be deleted. Both OK and Escape return to a
	/// fresh Profile screen.
	/// </summary>
	private class CannotDeleteProfile : State
	{
		protected GameObject messageObject;
		private GameObject okButton;
		protected MenuManager mm;
		protected string title = string.Empty;
		protected string message = string.Empty;
		protected string param = string.Empty;
		protected Vector3 messagePosition = new Vector3(742.0f, -242.0f, 0.0f);

		#region Button Callbacks

		/// <summary>
		/// Called when the Ok button is clicked.
		/// </summary>
		/// <param name="button">Button that this was attached to.</param>
		protected void OnOkClicked(Button button)
		{
			mm.ChangeState(new Profile());
		}

		#endregion /* Button Callbacks */

		#region Helper Methods

		/// <summary>
		/// Creates a message to ask player yes/no
		/// </summary>
		/// <param name="pos">position to create the message</param>
		/// <param name="locale">message to create</param>
		private GameObject CreateMessage(Vector3 pos, string locale)
		{
			// The object is named after the key and its text is the key itself, with textFromLocal
			// set true.
			GameObject messageObject = new GameObject(locale);
			messageObject.transform.position = pos;
			TextLabel textLabel = messageObject.AddComponent<TextLabel>();
			textLabel.text = locale;
			textLabel.characterSize = 28;
			textLabel.textFromLocal = true;
			textLabel.textMeshPrefab = "Prefabs/MultiLineParagraphCenter";
			textLabel.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
			textLabel.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
			textLabel.color = new Color(125.0f / 255.0f, 5.0f / 255.0f, 0.0f, 1.0f);
			textLabel.WrapText = true;
			textLabel.MaxWidth = 308.0f;
			textLabel.Recreate();
			return messageObject;
		}
		#endregion /* Helper Methods */

		#region MenuState Callbacks

		public virtual void EnterState(MenuManager mm)
		{
			this.mm = mm;
			mm.SetTitle("TITLE_MENU_PROFILES");
			messageObject = CreateMessage(messagePosition, "CANNOT_DELETE_PROFILE");

			// CreateButton takes a Vector2, so this Vector3 is converted implicitly and its z is
			// dropped.
			okButton = mm.CreateButton(new Vector3(617.0f, 414.0f, 0.0f), "OK", OnOkClicked);
		}

		public void Update(MenuManager mm)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				mm.ChangeState(new Profile());
			}
		}
		public void OnGui(MenuManager eh)
		{
		}
		public void OnHitByRayCast(MenuManager eh)
		{
		}
		/// <summary>
		/// Removes exactly the button and message that EnterState created; the title is left for
		/// the next screen to set.
		/// </summary>
		public void LeaveState(MenuManager mm)
		{
			mm.DestroyButton(okButton);
			okButton = null;
			UnityEngine.Object.Destroy(messageObject);

		}
		#endregion /* MenuState Callbacks */
	}

	/// <summary>
	/// Asks whether to resume the saved game. EnterState selects the saved episode and fills in the
	/// question text; Yes loads the saved level, and No goes to the episode list or the world map.
	/// </summary>
	private class ContinueConfirm : Question
	{
		protected Vector3 positionofquestion = new Vector3(742.0f, -190.0f, 0.0f);

		#region Button Callbacks

		protected override void OnYesClicked(Button button)
		{
			FlurryLibBinding.LogEvent("CONTINUE_YES_CLICKED");
			MetricsManagerScript.Trigger(Metrics.Event.CONTINUE_YES_CLICKED);
			// The load runs as a coroutine on the manager, because this state is not a
			// MonoBehaviour and cannot start coroutines itself.
			mm.StartCoroutine(WaitForSoundToPlayYES());
		}

		/// <summary>
		/// After 0.05 seconds, turns the saved per-episode level into a global level number by
		/// adding the level counts of every earlier ContentList entry. For example, resuming level
		/// 5 of the content with SaveGameIndex 1, when the first episode has MaxLevel 40, loads
		/// level 45. ContentList order must match SaveGameIndex. LastLevelPlayed keeps the
		/// per-episode value 5, because it is stored before the loop.
		/// </summary>
		private System.Collections.IEnumerator WaitForSoundToPlayYES()
		{
			yield return new WaitForSeconds(0.05f);
			ParamsObject loadParams = LoadLevelHelper.GetOrCreateParamObject();
			int level = SaveGameGlobals.Instance.CurrentProfile.GameStateLevelToLoad;
			int episodeIndex = EpisodesManager.Instance.SelectedContent.SaveGameIndex;
			SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.LastLevelPlayed = level;
			for (int i = 0; i < episodeIndex; i++)
			{
				level += ProgressManager.Episodes[EpisodesManager.Instance.ContentList[i].ProductIdentifier].MaxLevel;
			}

			loadParams.mLevelToLoad = level;
			loadParams.mContinueGame = true;
			LoadLevelHelper.LoadLevel("LevelLoader", new List<LoadingScreenWaitableObject>(), true);
			WorldMapPageHandler.Instance().UpdateCinematicUnlockValue();
		}

		protected override void OnNoClicked(Button button)
		{
			FlurryLibBinding.LogEvent("CONTINUE_NO_CLICKED");
			MetricsManagerScript.Trigger(Metrics.Event.CONTINUE_NO_CLICKED);
			mm.StartCoroutine(WaitForSoundToPlayNO());
		}

		private System.Collections.IEnumerator WaitForSoundToPlayNO()
		{
			yield return new WaitForSeconds(0.05f);
			// When the new workflow is off or the player is freemium, No skips the episode list
			// and opens the world map for the first content. Otherwise the Episodes screen lets
			// the player choose.
			if (ConfigSwitcher.WIP.IsNewWorkFlowDisabled || SaveGameGlobals.Instance.isFreemium == 1)
			{
				EpisodesManager.Instance.SelectContent(EpisodesManager.Instance.ContentList[0]);
				ProgressManager.SetCurrentEpisode(EpisodesManager.Instance.SelectedContent.ProductIdentifier);
				LoadLevelHelper.LoadWorldMap();
			}
			else
			{
				mm.ChangeState(new Episodes());
			}
		}
		#endregion /* Button Callbacks */

		#region Helper Methods

		/// <summary>
		/// Creates a message to ask player yes/no
		/// </summary>
		/// <param name="pos">position to create the question</param>
		/// <param name="locale">question to create</param>
		public override GameObject CreateQuestion(Vector3 pos, string locale)
		{
			// The pos argument is replaced by positionofquestion, so this question sits at -190
			// instead of the base class's -242, whatever the caller passes.
			pos = positionofquestion;
			GameObject questionObject = new GameObject(locale);
			questionObject.transform.position = pos;
			TextLabel textLabel = questionObject.AddComponent<TextLabel>();
			textLabel.text = locale;
			textLabel.characterSize = 28;
			textLabel.textFromLocal = true;
			textLabel.textMeshPrefab = "Prefabs/MultiLineParagraphCenter";
			textLabel.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
			textLabel.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
			textLabel.color = new Color(125.0f / 255.0f, 5.0f / 255.0f, 0.0f, 1.0f);
			textLabel.WrapText = true;
			textLabel.MaxWidth = 308.0f;
			textLabel.Recreate();

			return questionObject;
		}
		#endregion /* Helper Methods */

		#region MenuState Callbacks

		public override void EnterState(MenuManager mm)
		{
			// title and question must be set before base.EnterState, which reads both to build the
			// title and the question label.
			title = "TITLE_MENU_CONTINUE";
			question = "CONTINUE_QUESTION";


			base.EnterState(mm);
			// Selects the saved episode by its stored index and makes it the current episode; the
			// index must be valid for ContentList.
			EpisodesManager.Instance.SelectContent(EpisodesManager.Instance.ContentList[SaveGameGlobals.Instance.CurrentProfile.GameStateEpisodeToLoad]);
			ProgressManager.SetCurrentEpisode(EpisodesManager.Instance.SelectedContent.ProductIdentifier);
			// Placeholders are replaced with TextFromLocal switched off, and the flag is switched
			// back on afterwards. "&&" becomes the localized episode name, "%%" the saved level
			// and "@@" a line break, so a text "Continue && at level %%?" with level 12 ends in
			// "at level 12?".
			TextLabel textLabel = questionObject.GetComponent<TextLabel>();
			textLabel.TextFromLocal = false;

			textLabel.Text = textLabel.Text.Replace("&&", LocalizationManager.GetLocalizedText(ConfigSwitcher.BuildConfig.GetEpisodeName(EpisodesManager.Instance.SelectedContent.ProductIdentifier)).str);
			textLabel.Text = textLabel.Text.Replace("%%", SaveGameGlobals.Instance.CurrentProfile.GameStateLevelToLoad.ToString());
			textLabel.Text = textLabel.Text.Replace("@@", "\n");
			textLabel.TextFromLocal = true;
		}

		/// <summary>
		/// Escape returns to the main menu rather than to the screen that opened this question.
		/// </summary>
		public override void Update(MenuManager mm)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				mm.ChangeState(new MainMenu());
			}
		}
		#endregion /* MenuState Callbacks */
	}

	/// <summary>
	/// Corrupted warning.
	/// </summary>
	private class CorruptedWarning : State
	{
		protected GameObject messageObject;
		private GameObject yesButton;
		protected MenuManager mm;
		protected readonly Vector3 messagePosition = new Vector3(737.0f, -184.0f, 0.0f);

		#region Button Callbacks

		/// <summary>
		/// Called when the Yes button is clicked.
		/// </summary>
		/// <param name="button">Button that this was attached to.</param>
		private void OnYesClicked(Button button)
		{
			// OK leads to name entry when no profile is current and otherwise to the main menu,
			// the same order Start's default case uses.
			if (SaveGameGlobals.Instance.CurrentProfile == null)
			{
				mm.ChangeState(new EnterName(SaveGameGlobals.Instance.CurrentProfileIndex));
			}
			else
			{
				mm.ChangeState(new MainMenu());
			}
		}

		#endregion /* Button Callbacks */

		#region Helper Methods

		/// <summary>
		/// Creates a message to ask player yes/no
		/// </summary>
		/// <param name="pos">position to create the message</param>
		/// <param name="locale">message to create</param>
		private GameObject CreateMessage(Vector3 pos, string locale, IList<string> corruptProfiles)
		{
			// The text is assembled here rather than resolved by key: the localized message, a
			// blank line, then each corrupted profile name in quotes on its own line. For profiles
			// Ann and Bo, the label ends with "Ann" and then "Bo", each quoted and each on its own
			// line.
			GameObject messageObject = new GameObject(locale);
			messageObject.transform.position = pos;
			TextLabel textLabel = messageObject.AddComponent<TextLabel>();
			StringSizePair msg = LocalizationManager.GetLocalizedText(locale);
			textLabel.text = msg.str + "\n";
			foreach (string profilename in corruptProfiles)
			{
				textLabel.text = textLabel.text + "\n\"" + profilename + "\"";
			}

			textLabel.characterSize = msg.fontSize;
			// textFromLocal is false because the text already holds resolved strings and quoted
			// names.
			textLabel.textFromLocal = false;
			textLabel.textMeshPrefab = "Prefabs/MultiLineParagraphCenter";
			textLabel.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
			textLabel.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
			textLabel.color = new Color(125.0f / 255.0f, 5.0f / 255.0f, 0.0f, 1.0f);
			textLabel.WrapText = true;
			textLabel.MaxWidth = 300.0f;
			textLabel.Recreate();
			return messageObject;
		}
		#endregion /* Helper Methods */

		#region MenuState Callbacks

		public virtual void EnterState(MenuManager mm)
		{
			this.mm = mm;
			mm.SetTitle("TITLE_MENU_CORRUPT");

			bool globalcorrupt = false;
			List<string> corruptProfiles = new List<string>();

			if (SaveGameGlobals.Instance.IsCorrupted)
			{
				globalcorrupt = true;
				SaveGameGlobals.Instance.Save();
			}

			foreach (SaveGameProfile p in SaveGameGlobals.Instance.Profiles.Values)
			{
				bool profileCorrupt = false;
				if (p.IsCorrupted)
				{
					profileCorrupt = true;
					p.Save();

				}
				foreach (SaveGameProfileEpisode e in p.Episodes.Values)
				{
					if (e.IsCorrupted)
					{
						profileCorrupt = true;
						e.Save();
					}
				}
				// A profile's name is listed when the profile itself or any of its episodes was
				// corrupted. Each corrupted part is written back with Save as it is found.
				if (profileCorrupt)
				{
					corruptProfiles.Add(p.ProfileName);
				}
			}
			// The key grows with what was found. Global only gives "SAVE_ERROR_GLOBAL", profiles
			// only give "SAVE_ERROR_PROFILE", both give "SAVE_ERROR_GLOBAL_PROFILE", and neither
			// leaves "SAVE_ERROR".
			string message = "SAVE_ERROR";
			if (globalcorrupt)
				message += "_GLOBAL";
			if (corruptProfiles.Count > 0)
				message += "_PROFILE";

			messageObject = CreateMessage(messagePosition, message, corruptProfiles);

			yesButton = mm.CreateButton(mm.ButtonPositions[4], "OK", OnYesClicked);
		}

		public void Update(MenuManager mm)
		{
			// Return or keypad Enter acts like the OK button; this screen has no Escape handling.
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
			{
				OnYesClicked(yesButton.GetComponent<Button>());
			}
		}
		public void OnGui(MenuManager eh)
		{
		}
		public void OnHitByRayCast(MenuManager eh)
		{
		}
		public void LeaveState(MenuManager mm)
		{
			mm.DestroyButton(yesButton);
			yesButton = null;
			UnityEngine.Object.Destroy(messageObject);
		}
		#endregion /* MenuState Callbacks */
	}

	private class Credits : State
	{
		/// <summary>
		/// Index of the next entry in creditEntries. spawn resets it to 0 after the last entry, so
		/// the roll repeats until the screen is left.
		/// </summary>
		private int creditEntriesLine;
		private UnityEngine.GameObject backButton;
		private MenuManager mm;
		/// <summary>
		/// Music that was playing before the credits; LeaveState plays it again.
		/// </summary>
		private string previousBGM;
		// Text Entries
		private List<string> creditEntries;
		/// <summary>
		/// Set in LeaveState. Pending spawn and destroyLater coroutines check it, so they neither
		/// create nor destroy labels after the screen has removed them.
		/// </summary>
		private bool quit = false;
		// Timing Characteristics
		private float spawnDelay = 0.5f;
		/// <summary>
		/// Line count of the entry spawned last. The next spawn waits spawnDelay times this, so a
		/// three-line entry delays the following one by 1.5 seconds.
		/// </summary>
		private int lineCount = 1;

		/// <summary>
		/// True for one frame after a modal is instantiated, so Update skips its focus check on
		/// that frame.
		/// </summary>
		private bool mModalScreenHasJustBeenLaunched = false;
		/// <summary>
		/// Makes sure spawn is started only once per visit; after that, each spawn schedules the
		/// next one.
		/// </summary>
		private bool mCreditHasBeenStarted = false;

		/// <summary>
		/// Live credit labels. destroyLater removes each one after six seconds, and LeaveState
		/// destroys whatever remains.
		/// </summary>
		private HashSet<GameObject> mTexts = new HashSet<GameObject>();

		/// <summary>
		/// False while the modal opened in EnterState is up. Back clicks are ignored and the roll
		/// does not start until it turns true again.
		/// </summary>
		bool mScreenHasFocus = true;

		/// <summary>
		/// Six seconds matches the length of the rise tween set in spawn.
		/// </summary>
		private System.Collections.IEnumerator destroyLater(GameObject creditObject)
		{
			yield return new WaitForSeconds(6.0f);
			// If we're leaving soon, just stop the timer... it'll destroy anyway.
			if (!quit)
			{
				mTexts.Remove(creditObject);
				UnityEngine.Object.Destroy(creditObject);
			}
		}

		/// <summary>
		/// Spawns one entry per call and then starts itself again, forming a chain that runs as
		/// long as the screen lasts.
		/// </summary>
		private System.Collections.IEnumerator spawn()
		{
			// Wait for the computed delay
			yield return new WaitForSeconds(spawnDelay * lineCount);

			// Process textual Credits
			if (creditEntriesLine >= creditEntries.Count)
			{
				// Restart the list
				creditEntriesLine = 0;
				// Raised each time the list wraps; an extra six seconds then pass before the first
				// entry comes back.
				AchievementManager.Instance().EventOnWatchedCredits();
				yield return new WaitForSeconds(6.0f);
			}

			// If we're leaving soon, just stop the timer... it'll destroy anyway.
			if (!quit)
			{
				// Create Text object with the next line
				var line = creditEntries[creditEntriesLine++];
				// A null entry ends this coroutine without scheduling another spawn.
				if (line == null) yield break;

				var split = line.Split('|');
				string text = string.Empty;
				int textSize = 26;

				// Title or simple text?
				bool isTitle = split.Length > 1;
				if (!isTitle)
				{
					// Simple text, check for switching size
					var specialSplit = line.Split('\uFFFF');
					// The part after the separator becomes the character size. The version entry
					// appended in EnterState ends with the separator and 22, so it shows at size
					// 22. A non-numeric size makes int.Parse throw, which ends the coroutine and
					// the chain.
					if (specialSplit.Length > 1)
						textSize = int.Parse(specialSplit[1]);
					// For example, "Thanks@@everyone" shows as two lines, "Thanks" and "everyone",
					// at the default size 26.
					text = specialSplit[0].Replace("@@", "\n");
				}
				else
				{
					// Get localized lines for title
					StringSizePair locale = LocalizationManager.GetLocalizedText(split[split.Length - 1]);
					text = locale.str;
					textSize = locale.fontSize;
				}

				GameObject creditObject = new GameObject("Credit");
				TextLabel textLabel = creditObject.AddComponent<TextLabel>();
				textLabel.text = text;
				textLabel.characterSize = textSize;
				textLabel.textMeshPrefab = "Prefabs/MultiLineParagraphCenter";
				textLabel.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlackInGame");
				textLabel.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
				// Alpha starts at 0 so the label is invisible until the first alpha tween brings
				// it to 1 over half a second.
				textLabel.color = new Color(120.0f / 255.0f, 79.0f / 255.0f, 32.0f / 255.0f, 0.0f);
				textLabel.WrapText = true;
				textLabel.MaxWidth = 300.0f;
				textLabel.Recreate();

				// Fade In and Out with UnityTween
				UnityTween tweenComponent = creditObject.AddComponent<UnityTween>();
				// tweenComponent is reassigned to a second UnityTween on the text mesh's object,
				// and only that one receives the alpha and position tweens below.
				tweenComponent = textLabel.textMesh.gameObject.AddComponent<UnityTween>();
				tweenComponent.alphas = new TweenAlphaObject[2];

				TweenAlphaObject tweenAlpha = new TweenAlphaObject();
				tweenAlpha.delay = 0.0f;
				tweenAlpha.ease = Ease.Linear;
				tweenAlpha.totalTime = 0.5f;
				tweenAlpha.tweenValue = 1.0f;
				tweenComponent.alphas[0] = tweenAlpha;

				tweenAlpha = new TweenAlphaObject();
				tweenAlpha.delay = 5.5f;
				tweenAlpha.ease = Ease.Linear;
				tweenAlpha.totalTime = 0.5f;
				tweenAlpha.tweenValue = 0.0f;
				tweenComponent.alphas[1] = tweenAlpha;

				// Count number of lines, calculate delay based on it
				lineCount = textLabel.Text.Split('\n').Length;
				creditObject.transform.position = new Vector3(742.0f, -473.0f, -455.0f);
				if (isTitle)
				{
					// Titles are lifted 5 units per line, so a two-line title starts 10 units
					// above the shared start point.
					creditObject.transform.position += new Vector3(0.0f, 5 * lineCount, 0.0f);
				}

				// UnityTween
				tweenComponent.positions = new TweenPositionObject[1];

				TweenPositionObject tweenPosition = new TweenPositionObject();
				tweenPosition.delay = 0.0f;
				tweenPosition.ease = Ease.Linear;
				tweenPosition.totalTime = 6.0f;
				// The rise target is 300 units above the start, reached over six seconds.
				tweenPosition.tweenValue = creditObject.transform.position + new Vector3(0.0f, 300f, 0.0f);
				tweenComponent.positions[0] = tweenPosition;

				// UnityTween end
				mm.StartCoroutine(spawn());
				mm.StartCoroutine(destroyLater(creditObject));
				mTexts.Add(creditObject);
			}
		}
		#region Button Callbacks

		private void OnBackClicked(Button button)
		{
			// Back does nothing while the modal still holds focus.
			if (mScreenHasFocus == true) {
				ParamsObject loadParams = LoadLevelHelper.GetOrCreateParamObject();
				// When the credits were opened from the world map, the flag is cleared and the
				// player goes back there. The exception is when the last cinematic was just
				// unlocked: then the game is marked finished and the scene "MetaGoal_" plus the
				// content index is loaded, for example "MetaGoal_0" for the first content.
				if (loadParams.mCameFromWorldMap)
				{
					loadParams.mCameFromWorldMap = false;
					if (WorldMapPageHandler.Instance().IsLastCinematicJustUnlocked()) {
							loadParams.mGameFinished = true;
							LoadLevelHelper.LoadLevel("MetaGoal_" + EpisodesManager.Instance.SelectedContent.SaveGameIndex);
					} else {
							LoadLevelHelper.LoadWorldMap();
					}
				} else {
					mm.ChangeState(new Extra());
				}
			}
		}

		#endregion /* Button Callbacks */

		#region MenuState Callbacks

		public void EnterState(MenuManager mm)
		{
			this.mm = mm;
			mm.SetTitle("TITLE_MENU_CREDITS");

			// The back button is created before the credits asset is loaded, so a missing asset
			// still leaves a way out. creditEntries then stays null and Update never starts the
			// roll.
			backButton = mm.CreateBackButton(OnBackClicked);

			TextAsset credits = AssetLoader.Load<TextAsset>("Configs/Credits");
			if (credits == null)
			{
				return;
			}
			// Splitting on both '\n' and '\r' turns each CRLF line break into an empty entry. Such
			// an entry spawns an empty one-line label and so adds half a second of spacing.
			creditEntries = new List<string>(credits.text.Split(new char[] { '\n', '\r' }));
			// The version text comes from the nested Settings class and carries the size marker,
			// so it is the last entry of every pass.
			creditEntries.Add(Settings.LoadVersion() + "\uFFFF22");

			previousBGM = AudioManager.current_BGM;
			// Music is scaled to a quarter through the multiplier and switched to the voice track
			// with one-second fades. LeaveState sets the multiplier back to 1 and plays the
			// previous track.
			AudioManager.VolumeMultiplier = 0.25f;
			AudioManager.FadeOutBGM(1.0f);
			AudioManager.PlayBGM("PRchap1_Voice");
			AudioManager.FadeInBGM(AudioManager.MusicVolume, 1.0f);

			// Only when the last level played is 40 in the first content does this screen record
			// the post level, save, and open the FacebookPost prompt for that chapter, and only if
			// its post was not sent yet. The prompt takes focus away until it closes.
			if (SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.LastLevelPlayed == 40
				&& EpisodesManager.Instance.SelectedContent != null
				&& EpisodesManager.Instance.SelectedContent.SaveGameIndex == 0)
			{
				SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.FacebookPostLevel = 40;
				SaveGameGlobals.Instance.Save();
				int chapter = ProgressManager.CurrentProgress.episode.GetChapterOfLevel(SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.FacebookPostLevel);
				if (SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.FacebookPostSent[chapter] == false) {
					GameObject.Instantiate(AssetLoader.Load<UnityEngine.Object>("FacebookPost"));
					mScreenHasFocus = false;
					mModalScreenHasJustBeenLaunched = true;
				}
			}
		}

		public void Update(MenuManager mm)
		{
			// Skips the launch frame so the "ModalScreen" search does not run on the frame the
			// prompt was created. Afterwards, focus returns as soon as no object named
			// "ModalScreen" exists.
			if (mModalScreenHasJustBeenLaunched == true) {
				mModalScreenHasJustBeenLaunched = false;
			} else if (mScreenHasFocus == false && (GameObject.Find ("ModalScreen") == null)) {
				mScreenHasFocus = true;
			}

			// The roll starts only once, on the first focused frame, and only with the credits
			// loaded. While a modal is open, this delays the credits until the modal is dismissed.
			if (mScreenHasFocus == true && mCreditHasBeenStarted == false && creditEntries != null) {
				mCreditHasBeenStarted = true;
				mm.StartCoroutine(spawn());
			}

			// Escape leaves for Extra even while a modal holds focus, unlike the back button.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				mm.ChangeState(new Extra());
			}
		}
		#endregion /* MenuState Callbacks */

		public void OnGui(MenuManager eh)
		{
		}
		public void OnHitByRayCast(MenuManager eh)
		{
		}
		public void LeaveState(MenuManager mm)
		{
			// Audio is restored first. Then the back button and every live label are removed and
			// quit is set, which keeps pending spawn and destroyLater coroutines from touching the
			// removed labels.
			AudioManager.FadeOutBGM(1.0f);
			AudioManager.PlayBGM(previousBGM);
			AudioManager.FadeInBGM(AudioManager.MusicVolume, 1.0f);
			AudioManager.VolumeMultiplier = 1;
			mm.DestroyButton(backButton);
			backButton = null;
			mm.StopCoroutine("spawn");
			mm.StopCoroutine("destroyLater");
			foreach (GameObject child in mTexts)
			{
				UnityEngine.Object.Destroy(child);
			}
			mTexts.Clear();
			quit = true;
		}
	}

	private class DeleteProfileConfirm : Question
	{
		/// <summary>
		/// Slot index of the profile to delete, passed in from Profile.OnProfileDelete.
		/// </summary>
		private int profileToDelete;

		public DeleteProfileConfirm(int profile)
		{
			profileToDelete = profile;
		}

		#region Button Callbacks

		/// <summary>
		/// After the deletion, if the slot was the current one, name entry opens for the current
		/// slot index; any other slot returns to the profile list.
		/// </summary>
		protected override void OnYesClicked(Button button)
		{
			FlurryLibBinding.LogEvent("PROFILE_DELETED");
			MetricsManagerScript.Trigger(Metrics.Event.PROFILE_DELETED);
			SaveGames.DeleteProfile(profileToDelete);
			if (profileToDelete == SaveGameGlobals.Instance.CurrentProfileIndex)
			{
				mm.ChangeState(new EnterName(SaveGameGlobals.Instance.CurrentProfileIndex));
			}
			else
			{
				mm.ChangeState(new Profile());
			}
		}

		protected override void OnNoClicked(Button button)
		{
			mm.ChangeState(new Profile());
		}
		#endregion /* Button Callbacks */

		#region MenuState Callbacks

		public override void EnterState(MenuManager mm)
		{
			title = "TITLE_MENU_DELETE_PROFILE";
			question = "DELETE_QUESTION";

			// title and question are set first because base.EnterState builds the title and label
			// from them.
			base.EnterState(mm);

			TextLabel textLabel = questionObject.GetComponent<TextLabel>();
			textLabel.TextFromLocal = false;
			// "@@" becomes a line break before string.Format inserts the profile name as argument
			// 0. The slot must still be in Profiles, since it is read with the indexer.
			textLabel.Text = textLabel.Text.Replace("@@", "\n");
			textLabel.Text = string.Format(textLabel.Text, SaveGameGlobals.Instance.Profiles[profileToDelete].ProfileName);

			textLabel.TextFromLocal = true;
		}

		public override void Update(MenuManager mm)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				mm.ChangeState(new Profile());
			}
		}
		#endregion /* MenuState Callbacks */

	}

	private class EnterName : State
	{
		protected GameObject questionObject;
		private GameObject errorObject;
		private GameObject yesButton;
		protected MenuManager mm;
		private Sprite mProfileLabelBackground;

		protected readonly Vector3 questionPosition = new Vector3(737.0f, -272.0f, 0.0f);
		private readonly Vector3 errorPosition = new Vector3(737.0f, -200.0f, 0.0f);
		/// <summary>
		/// Last accepted name; Validate falls back to it when an edited name is too long.
		/// </summary>
		private string lastName = string.Empty;

		/// <summary>
		/// Name entry goes through the iOS implementation, which reads text from
		/// TouchScreenKeyboard and mirrors it in a TextLabel.
		/// </summary>
		private PlatformImplementation impl = new iOS();

		/// <summary>
		/// The constructor already changes the save: it puts a new profile named "_" in the slot
		/// and makes it current before EnterState runs. Because Validate strips "_", a typed name
		/// can never equal this placeholder in IsValid's duplicate check.
		/// </summary>
		public EnterName(int index)
		{
			SaveGameProfile p = new SaveGameProfile("_");
			p.Index = index;
			SaveGameGlobals.Instance.Profiles[index] = p;
			SaveGameGlobals.Instance.CurrentProfile = p;
		}

		/// <summary>
		/// The default name is the localized pattern filled with the slot number counted from 1, so
		/// slot 0 is passed as 1.
		/// </summary>
		private static StringSizePair GetProfileLocale(int profile)
		{
			StringSizePair profileLocale = LocalizationManager.GetLocalizedText("DEFAULT_PROFILE_NAME");
			string name = string.Format(profileLocale.str, profile + 1);
			return new StringSizePair(name, profileLocale.fontSize);
		}

		#region Button Callbacks

		private void OnYesClicked(Button button)
		{
			FlurryLibBinding.LogEvent("PROFILE_CREATED");
			MetricsManagerScript.Trigger(Metrics.Event.PROFILE_CREATED);
			// The typed name reaches the profile only here; until then the profile keeps the
			// placeholder name "_". The label is refreshed after saving, and MainMenu follows.
			SaveGameGlobals.Instance.CurrentProfile.ProfileName = impl.Name;
			SaveGameGlobals.Instance.CurrentProfile.Save();
			mm.UpdateProfileLabel();
			mm.ChangeState(new MainMenu());
		}
		#endregion /* Button Callbacks */

		#region Helper Methods

		/// <summary>
		/// Creates a message to ask player yes/no
		/// </summary>
		/// <param name="pos">position to create the question</param>
		/// <param name="locale">message to create</param>
		private GameObject CreateQuestion(Vector3 pos, string locale)
		{
			GameObject questionObject = new GameObject(locale);
			questionObject.transform.position = pos;
			TextLabel textLabel = questionObject.AddComponent<TextLabel>();
			StringSizePair question = LocalizationManager.GetLocalizedText(locale);
			textLabel.text = question.str;
			textLabel.characterSize = question.fontSize;
			textLabel.textFromLocal = false;
			textLabel.textMeshPrefab = "Prefabs/MultiLineParagraphCenter";
			textLabel.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
			textLabel.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
			textLabel.color = new Color(125.0f / 255.0f, 5.0f / 255.0f, 0.0f, 1.0f);
			textLabel.WrapText = true;
			textLabel.MaxWidth = 378.0f;
			textLabel.Recreate();

			return questionObject;

		}

		/// <summary>
		/// Creates an error message.
		/// </summary>
		/// <param name="pos">Position to create the error message.</param>
		private GameObject CreateError(Vector3 pos)
		{
			GameObject errorObject = new GameObject("Error");
			errorObject.transform.position = pos;
			TextLabel textLabel = errorObject.AddComponent<TextLabel>();
			textLabel.textMeshPrefab = "Prefabs/MultiLineParagraphCenter";
			textLabel.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
			textLabel.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
			textLabel.color = new Color(125.0f / 255.0f, 5.0f / 255.0f, 0.0f, 1.0f);
			textLabel.WrapText = true;
			textLabel.MaxWidth = 378.0f;
			textLabel.textFromLocal = false;
			return errorObject;
		}

		private void CreateProfileLabelBackground()
		{
			mProfileLabelBackground = SpriteSet.InstanciateSprite("profile_label_background");
			mProfileLabelBackground.hidden = false;
			mProfileLabelBackground.SetDrawLayer(0);
			mProfileLabelBackground.SetPosition(new Vector2(597.0f, 297.0f));
			mProfileLabelBackground.SetZ(-625.0f);
		}
		#endregion /* Helper Methods */

		#region MenuState Callbacks

		public virtual void EnterState(MenuManager mm)
		{
			this.mm = mm;
			mm.SetBFGButtonsVisible(false);
			mm.SetTitle("TITLE_MENU_PROFILES");
			// CreateError must run before the first SetError call, because SetError writes into
			// errorObject's label.
			questionObject = CreateQuestion(questionPosition, "ENTER_NAME_QUESTION");
			errorObject = CreateError(errorPosition);
			SetError("ERROR_NO_ERROR");

			CreateProfileLabelBackground();

			yesButton = mm.CreateButton(mm.ButtonPositions[4], "OK", OnYesClicked);

			// The default name is trimmed to maxLength before the keyboard sees it. lastName
			// starts equal to it, so Validate has a fallback from the first frame.
			string defaultName = GetProfileLocale(SaveGameGlobals.Instance.CurrentProfile.Index).str;
			impl.Name = defaultName.Substring(0, Mathf.Min(maxLength, defaultName.Length));
			lastName = impl.Name.Substring(0, Mathf.Min(maxLength, impl.Name.Length));
			// Called last because the iOS version opens the keyboard with the default name stored
			// just above.
			impl.EnterState(this);
		}

		public void Update(MenuManager mm)
		{
			// Each frame, the platform input is read, cleaned by Validate, stored as lastName and
			// written back into impl. The OK button is enabled only for a valid name.
			impl.Update(this);

			string name = impl.Name;
			Validate(ref name);
			lastName = name;
			impl.Name = name;
			// IsValid also sets the error label, and this method calls it twice per frame with the
			// same name.
			yesButton.GetComponent<Button>().SetEnabled(IsValid(name));

			if (IsValid(name) &&
				(Input.GetKeyDown(KeyCode.Return)
				 || Input.GetKeyDown(KeyCode.KeypadEnter)
				 || impl.EnterPressed))
			{
				OnYesClicked(yesButton.GetComponent<Button>());
			}

			// Cleared every frame, so an Enter caught in OnGui counts for a single Update only.
			impl.EnterPressed = false;
		}

		private void Validate(ref string name)
		{
			// Removes every character that is not an ASCII letter or digit, so "Bob Smith!"
			// becomes "BobSmith".
			name = System.Text.RegularExpressions.Regex.Replace(name, "[^a-zA-Z0-9]", string.Empty);

			// A cleaned name longer than maxLength is rejected whole and replaced by lastName
			// rather than truncated. With lastName "BobSmith", typing "BobSmithX" keeps
			// "BobSmith".
			if (name.Length > maxLength)
			{
				name = lastName;
			}
		}

		/// <summary>
		/// Checks run in order: an empty name first, then a case-insensitive match against every
		/// stored profile, including the current placeholder. For example, "bob" is refused when
		/// "Bob" exists. Each outcome also sets the matching error text.
		/// </summary>
		private bool IsValid(string name)
		{
			if (name.Length == 0)
			{
				SetError("ERROR_EMPTY_NAME");
				return false;
			}
			foreach (SaveGameProfile profile in SaveGameGlobals.Instance.Profiles.Values)
			{
				if (name.ToLower() == profile.ProfileName.ToLower())
				{
					SetError("ERROR_DUPLICATE_NAME");
					return false;
				}
			}
			SetError("ERROR_NO_ERROR");
			return true;
		}

		/// <summary>
		/// Recreate runs on every call, and Update reaches this method each frame through IsValid.
		/// </summary>
		private void SetError(string message)
		{
			StringSizePair error = LocalizationManager.GetLocalizedText(message);
			TextLabel textLabel = errorObject.GetComponent<TextLabel>();
			textLabel.text = error.str;
			textLabel.characterSize = error.fontSize;
			textLabel.Recreate();
		}
		public void OnGui(MenuManager eh)
		{
			impl.OnGui(this);
		}
		public void OnHitByRayCast(MenuManager eh)
		{
			impl.OnHitByRayCast(this);
		}
		/// <summary>
		/// The BFG buttons come back first. The background sprite is freed only if it was created,
		/// and the platform input closes before the OK button and the labels are destroyed.
		/// </summary>
		public void LeaveState(MenuManager mm)
		{
			mm.SetBFGButtonsVisible(true);
			if (mProfileLabelBackground != null)
			{
				mProfileLabelBackground.FreeSprite();
			}
			impl.LeaveState(this);
			mm.DestroyButton(yesButton);
			yesButton = null;
			UnityEngine.Object.Destroy(questionObject);
			UnityEngine.Object.Destroy(errorObject);
		}

		#endregion /* MenuState Callbacks */

		/// <summary>
		/// Separates how the name is typed from EnterName. Name holds the current text, and
		/// EnterPressed reports an Enter keystroke for EnterName.Update to consume.
		/// </summary>
		private interface PlatformImplementation
		{
			string Name { get; set; }
			bool EnterPressed { get; set; }

			void EnterState(EnterName en);
			void Update(EnterName en);
			void LeaveState(EnterName en);
			void OnGui(EnterName en);
			void OnHitByRayCast(EnterName en);
		}

		/// <summary>
		/// Desktop input through an IMGUI TextField drawn in OnGui, which takes keyboard focus on
		/// the first frame it is drawn.
		/// </summary>
		private class PC : PlatformImplementation
		{

			private GUIStyle style;
			private string name = string.Empty;
			private bool firstFrame = true;

			public string Name
			{
				get { return name; }
				set { name = value; }
			}

			public bool EnterPressed { get; set; }

			private int FontSize
			{
				get { return 28; }
			}

			public void EnterState(EnterName en)
			{
				style = new GUIStyle();
				style.fontSize = FontSize;
				style.name = "CustomField";
				style.normal.textColor = textColor;
				style.hover.textColor = textColor;
				style.active.textColor = textColor;
				style.focused.textColor = textColor;
				style.alignment = TextAnchor.UpperCenter;
			}

			public void Update(EnterName en)
			{
				style.fontSize = FontSize;
			}

			public void LeaveState(EnterName en)
			{
			}

			public void OnGui(EnterName en)
			{
				// Selection and cursor colours are set on the shared GUI.skin, so they also apply
				// to other IMGUI controls drawn after this.
				GUI.skin.settings.selectionColor = new Color(74.0f / 255.0f, 37.0f / 255.0f, 12.0f / 255.0f, 178.0f / 255.0f);
				GUI.skin.settings.cursorFlashSpeed = 1.0f;
				GUI.skin.settings.cursorColor = textColor;
				GUI.matrix = FullScreenHandler.GuiMatrix;
				try
				{
					string backupName = name;

					GUI.SetNextControlName("MyTextField");
					// Enter is detected on the current event before TextField processes it.
					if (Event.current.Equals(Event.KeyboardEvent("[enter]")) ||
						Event.current.Equals(Event.KeyboardEvent("return")))
					{
						EnterPressed = true;
					}

					// The field rectangle starts at 570, 320 and is 342 wide, with a height equal
					// to the 28-point font size.
					name = GUI.TextField(new Rect(766f - 196f, 578f - 258f, 342.0f, FontSize), backupName, style);
					if (firstFrame)
					{
						// Focus is requested once, on the first drawn frame, so typing works
						// without a click.
						GUI.FocusControl("MyTextField");
						firstFrame = false;
					}
				}
				catch (System.ArgumentOutOfRangeException)
				{
					/* This fails very rarely, so we have a fallback
					 *  to allow input again. */
				}
			}

			public void OnHitByRayCast(EnterName en)
			{
			}
		}

		/// <summary>
		/// Touch input through the on-screen keyboard. The name is mirrored in a TextLabel, and a
		/// collider added to the manager's object reopens the keyboard when it is hit.
		/// </summary>
		private class iOS : PlatformImplementation
		{
			private BoxCollider nameCollider;
			private GameObject nameObject;
			private TouchScreenKeyboard keyboard;
			private string defaultName;
			private const int FontSize = 28;

			private readonly Vector3 namePosition = new Vector3(737.0f, -322.0f, 0.0f);

			public bool EnterPressed
			{
				get;
				set;
			}

			public string Name
			{
				// While a keyboard exists, Name returns its live text; otherwise it returns the
				// stored default. The setter updates both, so the cleaned name from Validate is
				// pushed back into the keyboard.
				get
				{
					if (keyboard != null)
					{
						return keyboard.text;
					}
					else
					{
						return defaultName;
					}
				}
				set
				{
					defaultName = value;
					if (keyboard != null)
					{
						keyboard.text = value;
					}
				}
			}

			public void EnterState(EnterName en)
			{
				keyboard = TouchScreenKeyboard.Open(defaultName, TouchScreenKeyboardType.ASCIICapable, false, false, false, false, defaultName);
				CreateNameLabel(en);
			}

			public void Update(EnterName en)
			{
				if (keyboard != null)
				{
					// Typed text longer than maxLength is cut before EnterName validates it, so
					// "Christopher" becomes "Christop".
					if (keyboard.text.Length > maxLength)
					{
						keyboard.text = keyboard.text.Substring(0, maxLength);
					}

					TextLabel textLabel = nameObject.GetComponent<TextLabel>();

					// The label is rebuilt only when its text differs from Name, so Recreate does
					// not run on unchanged frames.
					if (textLabel.text != Name)
					{
						textLabel.text = Name;
						textLabel.Recreate();
					}
				}
			}

			public void LeaveState(EnterName en)
			{
				// Destroy here is the static UnityEngine.Object method reached through the outer
				// MonoBehaviour. The collider is removed from the manager's object, and the
				// keyboard is closed by clearing active.
				Destroy(nameObject);
				Destroy(nameCollider);
				if (keyboard != null)
				{
					keyboard.active = false;
				}
			}

			public void OnGui(EnterName en)
			{
			}

			private void CreateNameLabel(EnterName en)
			{
				nameObject = new GameObject("Name");
				nameObject.transform.position = namePosition;
				TextLabel textLabel = nameObject.AddComponent<TextLabel>();
				textLabel.text = Name;
				textLabel.characterSize = FontSize;
				textLabel.textFromLocal = false;
				textLabel.textMeshPrefab = "Prefabs/MultiLineParagraphCenter";
				textLabel.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
				textLabel.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
				textLabel.color = new Color(125.0f / 255.0f, 5.0f / 255.0f, 0.0f, 1.0f);
				textLabel.WrapText = true;
				textLabel.MaxWidth = 378.0f;
				textLabel.Recreate();

				// The collider is added to the manager's own game object, the one whose
				// OnHitByRayCast forwards to this class. Its centre sits half the font size below
				// the label, at 737, -336, 0.
				nameCollider = en.mm.gameObject.AddComponent<BoxCollider>();
				nameCollider.center = namePosition + Vector3.down * FontSize / 2.0f;
				nameCollider.size = new Vector3(250.0f, 58.0f, 0.0f);
			}

			public void OnHitByRayCast(EnterName en)
			{
				// Reopens the keyboard with the current name as both the starting text and the
				// placeholder.
				keyboard = TouchScreenKeyboard.Open(Name, TouchScreenKeyboardType.ASCIICapable, false, false, false, false, Name);
			}
		}
	}

	private class EpisodeDetail : State
	{
		private TextLabel text;
		private GameObject profilelabel;
		private GameObject bg;
		private EpisodesManager.GameContent dlc;
		/// <summary>
		/// Screen entered again by the back button; the same instance is reused rather than
		/// recreated.
		/// </summary>
		private State backmenu;
		private GameObject playdemobutton;
		/// <summary>
		/// When true, the demo button is left out even for the unbought base content.
		/// </summary>
		private bool purchaseonly = false;

		/// <summary>
		/// Raised by either restore callback or by the timeout in Update, and consumed once in
		/// Update.
		/// </summary>
		private bool restorationCompleted = false;
		private Timer restorationTimer;

		private GameObject playorbuybutton;
		private GameObject alreadyPurchasedButton;
		private GameObject backButton;
		private MenuManager mm;

		private EpisodeDetail()
		{
		}

		public EpisodeDetail(EpisodesManager.GameContent dlc, State back, bool purchaseonly)
		{
			this.purchaseonly = purchaseonly;
			backmenu = back;
			this.dlc = dlc;
		}

		private void OnBackClicked(Button button)
		{
			mm.ChangeState(backmenu);
		}

		private void OnPlayDemoClicked(Button button)
		{
			// The demo always starts the first content on the world map, whatever content this
			// screen shows.
			EpisodesManager.Instance.SelectContent(EpisodesManager.Instance.ContentList[0]);
			ProgressManager.SetCurrentEpisode(EpisodesManager.Instance.SelectedContent.ProductIdentifier);
			LoadLevelHelper.LoadWorldMap();
		}

		private void OnAlreadyPurchasedClicked(Button button)
		{
			// Outside the editor, a restore request is sent, every button is disabled and the
			// timer starts. Completion arrives through the two events or the timeout in Update. In
			// the editor, the content is simply flagged as bought and saved, and the screen is
			// rebuilt.
			if (!Application.isEditor)
			{
				restorationTimer.resetTime();
				restorationTimer.startTime();
				IABAndroidManager.transactionsRestoredEvent += TransactionRestorationSucceeded;
				IABAndroidManager.transactionRestoreFailedEvent += TransactionRestorationFailed;
				IABAndroid.restoreTransactions();
				SetButtonsEnable(false);
			}
			else
			{
				SaveGameGlobals.Instance.DLCPurchased[dlc.SaveGameIndex] = 1;
				SaveGameGlobals.Instance.Save();
				Reload();
			}
		}

		public void EnterState(MenuManager mm)
		{
			// Entering the purchase screen enables the channel container when it is configured,
			// and hides the banner ad.
			if (BlooBuzzChannelEnabled)
			{
				BlooBuzzChannelContainer.Enabled = true;
			}
			AdManagerScript.HideAd();

			this.mm = mm;
			restorationTimer = new Timer();

			CreateText();

			// The background prefab is picked by content index, for example
			// "Prefabs/Background_Purchase_1" for the second content, so each content needs its
			// own prefab.
			bg = (GameObject)Instantiate(AssetLoader.Load<GameObject>("Prefabs/Background_Purchase_" + dlc.SaveGameIndex));
			bg.transform.position = new Vector3(512.0f, -512.0f, -800.0f);

			// The demo button appears only for the unbought base content, and not in purchase-only
			// mode.
			if (dlc.SaveGameIndex == 0 && SaveGameGlobals.Instance.DLCPurchased[dlc.SaveGameIndex] == 0 && !purchaseonly)
			{
				playdemobutton = mm.CreateButton(new Vector2(575.0f, 392.0f), "PLAY_DEMO", OnPlayDemoClicked);
			}

			mm.SetBFGButtonsVisible(false);
			mm.ToggleMenuAssets(false);
			mm.SetTitle(string.Empty);

			profilelabel = GameObject.Find("ProfileLabel");
			backButton = mm.CreateMediumButton(new Vector2(610.0f, 520.0f), "RETURN_TO_MENU", OnBackClicked);
			Vector2 position;

			// The play-or-buy button moves with the layout: y 416 when the content is bought, 288
			// when a demo button is present, and 352 otherwise.
			if (SaveGameGlobals.Instance.DLCPurchased[dlc.SaveGameIndex] == 1)
			{
				position = new Vector2(575.0f, 416.0f);
			}
			else if (dlc.SaveGameIndex == 0 && SaveGameGlobals.Instance.DLCPurchased[dlc.SaveGameIndex] == 0 && !purchaseonly)

			{
				position = new Vector2(575.0f, 288.0f);
			}
			else
			{
				position = new Vector2(575.0f, 352.0f);
			}

			playorbuybutton = mm.CreateBuyItNowButton(position, LocalizationManager.GetLocalizedText ("BUY_IT_NOW_DLC1"), null, dlc);

			// Initialize
			var playorbuybuttonDetail = CreateEpisodeButton(playorbuybutton);
			// The EpisodeButtonAndroid component receives the content, this screen's other buttons
			// and Reload as its reload delegate. Init runs only after every optional button has
			// been added.
			playorbuybuttonDetail.gamecontent = dlc;
			playorbuybuttonDetail.buttons.Add(backButton.GetComponent<Button>());
			playorbuybuttonDetail.reloadDelegate = Reload;
			if (playdemobutton != null)
			{
				playorbuybuttonDetail.buttons.Add(playdemobutton.GetComponent<Button>());
			}

			if (SaveGameGlobals.Instance.DLCPurchased[dlc.SaveGameIndex] == 0)
			{
				alreadyPurchasedButton = mm.CreateButton(new Vector2(575.0f, 456.0f), "ALREADY_PURCHASED", OnAlreadyPurchasedClicked);
				playorbuybuttonDetail.buttons.Add(alreadyPurchasedButton.GetComponent<Button>());
			}

			playorbuybuttonDetail.Init();

			// Update runs once here so the profile label is hidden on the entry frame as well.
			Update(mm);
		}

		private static EpisodeButton CreateEpisodeButton(GameObject buttonObject)
		{
			return buttonObject.AddComponent<EpisodeButtonAndroid>();
		}

		/// <summary>
		/// Waits for the end of the frame, then leaves this screen and enters a new one with the
		/// same content, back screen and mode, outside the callback that asked for the reload.
		/// </summary>
		private System.Collections.IEnumerator DoReload()
		{
			yield return new WaitForEndOfFrame();
			mm.ChangeState(new EpisodeDetail(dlc, backmenu, purchaseonly));
		}

		public void Reload()
		{
			mm.StartCoroutine(DoReload());
		}

		public void Update(MenuManager mm)
		{
			// Escape goes to the main menu even when backmenu is the Episodes screen.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				mm.ChangeState(new MainMenu());
			}

			// Disables the profile label's renderer every frame while this screen is up;
			// LeaveState's ToggleMenuAssets turns it back on.
			profilelabel.GetComponentInChildren<Renderer>().enabled = false;

			restorationTimer.Update();
			// Once getTime exceeds 15, the restore is treated as finished, which also ends the
			// wait when neither event arrives.
			if (restorationTimer.getTime() > 15)
			{
				restorationTimer.stopTime();
				restorationTimer.resetTime();
				restorationCompleted = true;
			}

			// Handled once per restore. The activity view is hidden and both events are
			// unsubscribed. The alert depends only on whether DLCPurchased now holds 1 for this
			// content, and then the screen is rebuilt.
			if (restorationCompleted)
			{
				restorationCompleted = false;
				EtceteraWrapper.hideActivityView();
				IABAndroidManager.transactionsRestoredEvent -= TransactionRestorationSucceeded;
				IABAndroidManager.transactionRestoreFailedEvent -= TransactionRestorationFailed;

				if (SaveGameGlobals.Instance.DLCPurchased[dlc.SaveGameIndex] == 1)
				{
					EtceteraWrapper.showAlertWithTitleMessageAndButton(LocalizationManager.GetLocalizedText("ALREADY_PURCHASED_SUCCESS_TITLE").str, LocalizationManager.GetLocalizedText("ALREADY_PURCHASED_SUCCESS_BODY").str, LocalizationManager.GetLocalizedText("ALREADY_PURCHASED_SUCCESS_BUTTON").str);
				}
				else
				{
					EtceteraWrapper.showAlertWithTitleMessageAndButton(LocalizationManager.GetLocalizedText("ALREADY_PURCHASED_FAILED_TITLE").str, LocalizationManager.GetLocalizedText("ALREADY_PURCHASED_FAILED_BODY").str, LocalizationManager.GetLocalizedText("ALREADY_PURCHASED_FAILED_BUTTON").str);
				}

				Reload();
			}
		}
		public void OnGui(MenuManager eh)
		{
		}
		public void OnHitByRayCast(MenuManager eh)
		{
		}
		public void LeaveState(MenuManager mm)
		{
			if (playdemobutton != null)
			{
				mm.DestroyButton(playdemobutton);
			}
			playdemobutton = null;
			mm.DestroyButton(playorbuybutton);
			playorbuybutton = null;
			mm.DestroyButton(backButton);
			backButton = null;
			if (alreadyPurchasedButton != null)
			{
				mm.DestroyButton(alreadyPurchasedButton);
			}
			alreadyPurchasedButton = null;

			UnityEngine.Object.Destroy(bg);
			RemoveText();

			// Menu assets and BFG buttons come back, and RestorePurchases runs again so
			// transactions saved while this screen was up are merged into DLCPurchased.
			mm.ToggleMenuAssets(true);
			mm.SetBFGButtonsVisible(true);
			RestorePurchases();
		}
		/// <summary>
		/// Enables or disables every button on this screen and skips the optional ones that were
		/// not created; the restore request calls it with false.
		/// </summary>
		private void SetButtonsEnable(bool enable)
		{
			if (playdemobutton != null)
			{
				playdemobutton.GetComponent<Button>().SetEnabled(enable);
			}

			playorbuybutton.GetComponent<Button>().SetEnabled(enable);

			if (alreadyPurchasedButton != null)
			{
				alreadyPurchasedButton.GetComponent<Button>().SetEnabled(enable);
			}

			backButton.GetComponent<Button>().SetEnabled(enable);
		}

		/// <summary>
		/// Both outcomes only raise the flag; Update decides between the success and failure alerts
		/// from DLCPurchased.
		/// </summary>
		private void TransactionRestorationSucceeded()
		{
			restorationCompleted = true;
		}

		private void TransactionRestorationFailed(string error)
		{
			restorationCompleted = true;
		}
		private void productListReceived(List<StoreKitProduct> productList)
		{
			Debug.Log("total productsReceived: " + productList.Count);

			foreach (StoreKitProduct product in productList)
			{
				if (product.productIdentifier == dlc.ProductIdentifier)
				{
				}
			}
		}

		/// <summary>
		/// Indices 0 and 1 have their own text keys. Any other index logs an error and leaves the
		/// label with its styling only.
		/// </summary>
		private void CreateText()
		{
			GameObject textObject = new GameObject("Text");
			textObject.transform.position = new Vector3(700.0f, -170.0f, 0.0f);
			text = textObject.AddComponent<TextLabel>();
			if (dlc.SaveGameIndex == 0)
			{
				text.text = LocalizationManager.GetLocalizedText("BUY_TEXT").str;
				text.characterSize = LocalizationManager.GetLocalizedText("BUY_TEXT").fontSize;
			}
			else if (dlc.SaveGameIndex == 1)
			{
				text.text = LocalizationManager.GetLocalizedText("BUY_TEXT_DLC1").str;
				text.characterSize = LocalizationManager.GetLocalizedText("BUY_TEXT_DLC1").fontSize;
			}
			else
			{
				Debug.LogError("Unknown DLC");
			}

			text.textFromLocal = false;
			text.textMeshPrefab = "Prefabs/MultiLineParagraph";
			text.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
			text.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
			text.color = new Color(125.0f / 255.0f, 5.0f / 255.0f, 0.0f, 1.0f);
			text.WrapText = true;
			text.MaxWidth = 250.0f;
			text.Recreate();
		}

		private void RemoveText()
		{
			Destroy(text.gameObject);
		}
	}

	private class Episodes : State
	{
		private GameObject backButton;
		private MenuManager mm;

		/// <summary>
		/// Filled together in CreateButtons. The map lets the shared click handler find the content
		/// behind the clicked button.
		/// </summary>
		private List<Button> purchaseButtons = new List<Button>();
		private Dictionary<Button, EpisodesManager.GameContent> buttonConfigMap = new Dictionary<Button, EpisodesManager.GameContent>();

		public Episodes()
		{
		}

		#region Button Callbacks

		private void DestroyDLCButtons()
		{
			foreach (Button button in purchaseButtons)
			{
				buttonConfigMap.Remove(button);
				button.GetComponent<Button>().FreeButton();
				UnityEngine.Object.Destroy(button.gameObject);
			}
		}

		/// <summary>
		/// Rebuilds the episode buttons so their captions are read again from the current purchase
		/// flags and progress.
		/// </summary>
		private void OnDLCUpdated()
		{
			DestroyDLCButtons();
			CreateButtons();
		}

		private void OnPlayClicked(Button button)
		{
			// A profile whose GameSaved is "None", or whose resume is invalid, goes straight to
			// the world map; otherwise ContinueConfirm is shown.
			if (SaveGameGlobals.Instance.CurrentProfile.GameSaved == "None"
				|| !SaveGameGlobals.Instance.CurrentProfile.IsValidResume)
			{
				LoadLevelHelper.LoadWorldMap();
			}
			else
			{
				mm.ChangeState(new ContinueConfirm());
			}
		}

		private void OnBackClicked(Button button)
		{
			mm.ChangeState(new MainMenu());
		}

		/// <summary>
		/// Bought content opens the world map at once. Otherwise the activity view is shown and
		/// EpisodeDetail opens in purchase-only mode, with a fresh Episodes screen to return to.
		/// </summary>
		private void OnEpisodeClicked(Button button)
		{
			EpisodesManager.Instance.SelectContent(buttonConfigMap[button]);
			ProgressManager.SetCurrentEpisode(buttonConfigMap[button].ProductIdentifier);
			if (buttonConfigMap[button].Purchased)
			{
				LoadLevelHelper.LoadWorldMap();
			}
			else
			{
				EtceteraWrapper.showActivityView(LocalizationManager.GetLocalizedText("ACTIVITY_VIEW").str, true);
				mm.ChangeState(new EpisodeDetail(buttonConfigMap[button], new Episodes(), true));
			}
		}
		#endregion /* Button Callbacks */

		private void CreateButtons()
		{
			int position = 0;
			// Three positions, 102 units apart, so ContentList must hold no more than three items.
			Vector2[] episodeButtonPositions = new Vector2[]
			{
				new Vector2(615.0f, 176.0f),
				new Vector2(615.0f, 278.0f),
				new Vector2(615.0f, 380.0f)
			};
			foreach (EpisodesManager.GameContent content in EpisodesManager.Instance.ContentList)
			{
				var buttonObject = mm.CreateEpisodeButton(episodeButtonPositions[position++], LocalizationManager.GetLocalizedText(ConfigSwitcher.BuildConfig.GetEpisodeName(content.ProductIdentifier)), OnEpisodeClicked, content);
				var button = buttonObject.GetComponent<Button>();
				purchaseButtons.Add(button);
				buttonConfigMap.Add(button, content);
			}
		}

		#region MenuState Callbacks

		public void EnterState(MenuManager mm)
		{
			this.mm = mm;
			mm.SetTitle("TITLE_MENU_EPISODES");

			backButton = mm.CreateBackButton(OnBackClicked);

			CreateButtons();
		}

		public void Update(MenuManager mm)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				mm.ChangeState(new MainMenu());
			}
		}
		public void OnGui(MenuManager eh)
		{
		}
		public void OnHitByRayCast(MenuManager eh)
		{
		}
		public void LeaveState(MenuManager mm)
		{
			DestroyDLCButtons();

			mm.DestroyButton(backButton);
			backButton = null;
		}
		#endregion /* MenuState Callbacks */
	}

	private class Extra : State
	{
		private GameObject creditsButton;
		private GameObject backButton;
		private GameObject resetAchievementGameCenterButton;
		private GameObject achievementGameCenterButton;
		private GameObject leaderboardGameCenterButton;
		private GameObject tellAFriendButton;
		private MenuManager mm;

		#region Button Callbacks

		private void OnCreditsClicked(Button button)
		{
			FlurryLibBinding.LogEvent("CREDITS_CLICKED");
			MetricsManagerScript.Trigger(Metrics.Event.CREDITS_CLICKED);
			mm.ChangeState(new Credits());
		}

		private void OnBackClicked(Button button)
		{
			mm.ChangeState(new MainMenu());
		}

		/// <summary>
		/// Each Game Center action first records and saves that the player wants Game Center. If
		/// the player is not signed in, it only starts authentication, so the action itself needs
		/// another click after sign-in.
		/// </summary>
		private void OnResetAchievementsClicked(Button button)
		{
			SaveGameGlobals.Instance.PlayerWantsGameCenter = 1;
			SaveGameGlobals.Instance.Save();
			if (!GameCenterBinding.isPlayerAuthenticated())
			{
				GameCenterBinding.authenticateLocalPlayer();
			}
			else
			{
				GameCenterBinding.resetAchievements();
			}
		}

		private void OnAchievementsClicked(Button button)
		{
			SaveGameGlobals.Instance.PlayerWantsGameCenter = 1;
			SaveGameGlobals.Instance.Save();

			if (!GameCenterBinding.isPlayerAuthenticated())
			{
				GameCenterBinding.authenticateLocalPlayer();
			}
			else
			{
				// The ad binding is stopped before the Game Center view opens, and the BFG buttons
				// are scheduled to reappear a frame later.
				BFGAdBinding.Stop();
				GameCenterBinding.showAchievements();
				mm.StartCoroutine(mm.invalidateBFGButtons());
			}
		}

		private void OnLeaderboardClicked(Button button)
		{
			SaveGameGlobals.Instance.PlayerWantsGameCenter = 1;
			SaveGameGlobals.Instance.Save();

			if (!GameCenterBinding.isPlayerAuthenticated())
			{
				GameCenterBinding.authenticateLocalPlayer();
			}
			else
			{
				BFGAdBinding.Stop();
				GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
				mm.StartCoroutine(mm.invalidateBFGButtons());
			}
		}

		private void OnTellAFriend(Button button)
		{
			FlurryLibBinding.LogEvent("TellFriend_btn_pressed");
			// Same checks as the splash, network first and then email. The composer result comes
			// back through MenuManager.mailComposerFinished, which logs a sent mail and
			// re-evaluates ads.
			if (!NetworkUtils.isNetworkAvailable())
			{
				EtceteraWrapper.showAlertWithTitleMessageAndButton(LocalizationManager.GetLocalizedText("NETWORK_UNAVAILABLE_TITLE").str, LocalizationManager.GetLocalizedText("NETWORK_UNAVAILABLE_BODY").str, LocalizationManager.GetLocalizedText("NETWORK_UNAVAILABLE_BUTTON").str);
			}
			else if (!EtceteraWrapper.isEmailAvailable())
			{
				EtceteraWrapper.showAlertWithTitleMessageAndButton(LocalizationManager.GetLocalizedText("EMAIL_UNAVAILABLE_TITLE").str, LocalizationManager.GetLocalizedText("EMAIL_UNAVAILABLE_BODY").str, LocalizationManager.GetLocalizedText("EMAIL_UNAVAILABLE_BUTTON").str);
			}
			else
			{
				BFGAdBinding.Stop();
				EtceteraWrapper.showMailComposer(string.Empty, LocalizationManager.GetLocalizedText("TELL_A_FRIEND_TITLE").str, LocalizationManager.GetLocalizedText("TELL_A_FRIEND_BODY").str, true);
			}
		}
		#endregion /* Button Callbacks */

		#region MenuState Callbacks

		public void EnterState(MenuManager mm)
		{
			this.mm = mm;
			mm.SetTitle("TITLE_MENU_EXTRAS");
			int position = 0;
			// Buttons take consecutive slots. With Game Center and no cheats, credits,
			// achievements, leaderboard and tell-a-friend use slots 0 to 3. With cheats as well,
			// the reset button takes slot 3 and tell-a-friend moves to slot 4.
			creditsButton = mm.CreateButton(mm.ButtonPositions[position++], "CREDITS", OnCreditsClicked);

			if (GameCenterBinding.isGameCenterAvailable())
			{
				achievementGameCenterButton = mm.CreateButton(mm.ButtonPositions[position++], LocalizationManager.GetLocalizedText("ACHIEVEMENTS"), OnAchievementsClicked);
				leaderboardGameCenterButton = mm.CreateButton(mm.ButtonPositions[position++], LocalizationManager.GetLocalizedText("LEADERBOARD"), OnLeaderboardClicked);
				if (ConfigSwitcher.IsCheatEnabled)
				{
					resetAchievementGameCenterButton = mm.CreateButton(mm.ButtonPositions[position++], LocalizationManager.GetLocalizedText("RESET_ACHIEVEMENTS"), OnResetAchievementsClicked);
				}
			}
			tellAFriendButton = mm.CreateButton(mm.ButtonPositions[position++], "TELL_A_FRIEND", OnTellAFriend);
			backButton = mm.CreateBackButton(OnBackClicked);
		}

		public void Update(MenuManager mm)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				mm.ChangeState(new MainMenu());
			}
		}
		public void OnGui(MenuManager eh)
		{
		}
		public void OnHitByRayCast(MenuManager eh)
		{
		}
		public void LeaveState(MenuManager mm)
		{
			mm.DestroyButton(creditsButton);
			creditsButton = null;
			mm.DestroyButton(backButton);
			backButton = null;
			mm.DestroyButton(tellAFriendButton);
			// Game Center availability and the cheat flag are checked again, so only buttons made
			// in EnterState are destroyed.
			if (GameCenterBinding.isGameCenterAvailable())
			{
				mm.DestroyButton(achievementGameCenterButton);
				mm.DestroyButton(leaderboardGameCenterButton);
				if (ConfigSwitcher.IsCheatEnabled)
				{
					mm.DestroyButton(resetAchievementGameCenterButton);
				}
			}
		}
		#endregion /* MenuState Callbacks */
	}

	private class Language : State
	{
		private GameObject backButton;
		private MenuManager mm;

		private List<GameObject> languageButtons = new List<GameObject>();

		#region Button Callbacks

		/// <summary>
		/// Changes the active language in LocalizationManager and stores it in the global save,
		/// which is written at once.
		/// </summary>
		private void SetLanguage(string language)
		{
			LocalizationManager.Language = language;
			SaveGameGlobals.Instance.Language = language;
			SaveGameGlobals.Instance.Save();
		}

		private void OnEnClicked(Button button)
		{
			SetLanguage("English");
			// Entering a fresh Language screen rebuilds the title and back button in the new
			// language.
			mm.ChangeState(new Language());
		}

		private void OnFrClicked(Button button)
		{
			SetLanguage("French");
			mm.ChangeState(new Language());
		}

		private void OnDeClicked(Button button)
		{
			SetLanguage("German");
			mm.ChangeState(new Language());
		}

		private void OnSpClicked(Button button)
		{
			SetLanguage("Spanish");
			mm.ChangeState(new Language());
		}

		private void OnItClicked(Button button)
		{
			SetLanguage("Italian");
			mm.ChangeState(new Language());
		}

		private void OnNlClicked(Button button)
		{
			SetLanguage("Dutch");
			mm.ChangeState(new Language());
		}

		private void OnPtClicked(Button button)
		{
			SetLanguage("Portuguese");
			mm.ChangeState(new Language());
		}

		private void OnSvClicked(Button button)
		{
			SetLanguage("Swedish");
			mm.ChangeState(new Language());
		}

		private void OnDaClicked(Button button)
		{
			SetLanguage("Danish");
			mm.ChangeState(new Language());
		}

		private void OnJaClicked(Button button)
		{
			SetLanguage("Japanese");
			mm.ChangeState(new Language());
		}

		private void OnBackClicked(Button button)
		{
			mm.ChangeState(new Settings());
		}

		#endregion /* Button Callbacks */

		#region MenuState Callbacks

		public void EnterState(MenuManager mm)
		{
			this.mm = mm;
			mm.SetTitle("TITLE_MENU_LANGUAGES");
			int position = 0;
			// Only supported languages get buttons, in a fixed order and in consecutive slots.
			// Captions are native language names passed as a StringSizePair of size 28, so they
			// are shown as written.
			if (ConfigSwitcher.Locale.IsLanguageSupported(ConfigSwitcher.Locale.Language.English))
			{
				languageButtons.Add(mm.CreateButton(mm.ButtonPositions[position++], new StringSizePair("English", 28), OnEnClicked));
			}
			if (ConfigSwitcher.Locale.IsLanguageSupported(ConfigSwitcher.Locale.Language.French))
			{
				languageButtons.Add(mm.CreateButton(mm.ButtonPositions[position++], new StringSizePair("Français", 28), OnFrClicked));
			}
			if (ConfigSwitcher.Locale.IsLanguageSupported(ConfigSwitcher.Locale.Language.German))
			{
				languageButtons.Add(mm.CreateButton(mm.ButtonPositions[position++], new StringSizePair("Deutsch", 28), OnDeClicked));
			}
			if (ConfigSwitcher.Locale.IsLanguageSupported(ConfigSwitcher.Locale.Language.Spanish))
			{
				languageButtons.Add(mm.CreateButton(mm.ButtonPositions[position++], new StringSizePair("Español", 28), OnSpClicked));
			}
			if (ConfigSwitcher.Locale.IsLanguageSupported(ConfigSwitcher.Locale.Language.Italian))
			{
				languageButtons.Add(mm.CreateButton(mm.ButtonPositions[position++], new StringSizePair("Italiano", 28), OnItClicked));
			}

			backButton = mm.CreateBackButton(OnBackClicked);
		}

		public void Update(MenuManager mm)
		{
		}
		public void OnGui(MenuManager eh)
		{
		}
		public void OnHitByRayCast(MenuManager eh)
		{
		}
		public void LeaveState(MenuManager mm)
		{
			foreach (GameObject button in languageButtons)
			{
				mm.DestroyButton(button);
			}
			mm.DestroyButton(backButton);
			backButton = null;
		}
		#endregion /* MenuState Callbacks */
	}

	private class MainMenu : State
	{
		private GameObject playButton;
		private GameObject extraButton;
		private GameObject profileButton;
		private GameObject settingsButton;
		private GameObject buybutton;

		private MenuManager mm;

		#region Button Callbacks

		private void OnPlayClicked(Button button)
		{
			// The play decision runs in a coroutine that starts after 0.05 seconds.
			mm.StartCoroutine(startPlay());

		}

		System.Collections.IEnumerator startPlay()
		{
			yield return new WaitForSeconds(0.05f);
			// Don't go to adventure version of the game if we don't have a game in progress.
			if (SaveGameGlobals.Instance.CurrentProfile.GameSaved == "None"
				|| !SaveGameGlobals.Instance.CurrentProfile.IsValidResume)
			{
				// Without a resumable game, the old workflow and freemium players get the first
				// content. If the highest completed level has reached LastFreemiumLevel, the
				// purchase screen opens; otherwise the world map does. For example, with a limit
				// of 10, completing level 10 leads to the purchase screen. Non-freemium players in
				// the new workflow get the Episodes list.
				if (ConfigSwitcher.WIP.IsNewWorkFlowDisabled || SaveGameGlobals.Instance.isFreemium == 1)
				{
					EpisodesManager.Instance.SelectContent(EpisodesManager.Instance.ContentList[0]);
					ProgressManager.SetCurrentEpisode(EpisodesManager.Instance.SelectedContent.ProductIdentifier);

					if (ProgressManager.HighestLevelCompleted >= ConfigSwitcher.WIP.LastFreemiumLevel)
					{
						EtceteraWrapper.showActivityView(LocalizationManager.GetLocalizedText("ACTIVITY_VIEW").str, true);
						mm.ChangeState(new EpisodeDetail(EpisodesManager.Instance.SelectedContent, new MainMenu(), false));
					}
					else
					{
						if (BlooBuzzChannelEnabled)
						{
							BlooBuzzChannelContainer.Enabled = true;
						}
						AdManagerScript.HideAd();
						LoadLevelHelper.LoadWorldMap();
					}

				}
				else
				{

					if (BlooBuzzChannelEnabled)
					{
						BlooBuzzChannelContainer.Enabled = true;
					}
					AdManagerScript.HideAd();
					mm.ChangeState(new Episodes());
				}
			}
			else //Here we have a valid resume game
			{
				if (BlooBuzzChannelEnabled)
				{
					BlooBuzzChannelContainer.Enabled = true;
				}
				AdManagerScript.HideAd();
				// A valid resume always goes through ContinueConfirm, after the channel container
				// is enabled when configured and the banner is hidden.
				mm.ChangeState(new ContinueConfirm());
			}
		}

		private void OnExtraClicked(Button button)
		{
			mm.ChangeState(new Extra());
		}

		private void OnProfileClicked(Button button)
		{
			mm.ChangeState(new Profile());
		}

		private void OnQuitClicked(Button button)
		{
			mm.ChangeState(new QuitConfirm());
		}

		private void OnSettingsClicked(Button button)
		{
			FlurryLibBinding.LogEvent("SETTINGS_CLICKED");
			MetricsManagerScript.Trigger(Metrics.Event.SETTINGS_CLICKED);
			mm.ChangeState(new Settings());
		}

		private void OnBuyClicked(Button button)
		{
			EtceteraWrapper.showActivityView(LocalizationManager.GetLocalizedText("ACTIVITY_VIEW").str, true);
			// Opens purchase-only detail for the first content, with a fresh MainMenu to return
			// to.
			mm.ChangeState(new EpisodeDetail(EpisodesManager.Instance.ContentList[0], new MainMenu(), true));
		}
		#endregion /* Button Callbacks */

		#region MenuState Callbacks

		public void EnterState(MenuManager mm)
		{
			AssetLoader.Load<UnityEngine.Object>("ModalScreen");

			// ENTER_MM fires on every entry, including returns from submenus.
			MetricsManagerScript.Trigger( Metrics.Event.ENTER_MM);
			mm.StartAdIfRequired();
			this.mm = mm;
			mm.SetTitle("TITLE_MENU_MAIN");

			int position = 0;
			playButton = mm.CreateButton(mm.ButtonPositions[position++], "PLAY", OnPlayClicked);
			profileButton = mm.CreateButton(mm.ButtonPositions[position++], "CHANGE_PROFILE", OnProfileClicked);
			settingsButton = mm.CreateButton(mm.ButtonPositions[position++], "SETTINGS", OnSettingsClicked);
			extraButton = mm.CreateButton(mm.ButtonPositions[position++], "EXTRAS", OnExtraClicked);
			// The buy button takes slot 4 only in the new workflow and only for freemium players.
			if (!ConfigSwitcher.WIP.IsNewWorkFlowDisabled && SaveGameGlobals.Instance.isFreemium == 1)
			{
				buybutton = mm.CreateButton(mm.ButtonPositions[position++], "BUY", OnBuyClicked);
			}
			// The handlers are added on every entry and removed in LeaveState, so one pair is
			// attached while the menu is shown. Automatic sign-in is tried only when Game Center
			// exists, the player is not signed in but wants it, the network is up and
			// AppleDemoBuild is off.
			GameCenterManager.playerAuthenticated += GameCenterPlayerAuthenticated;
			GameCenterManager.playerFailedToAuthenticate += GameCenterPlayerFailedToAuthenticate;
			if (GameCenterBinding.isGameCenterAvailable() && !GameCenterBinding.isPlayerAuthenticated() && SaveGameGlobals.Instance.PlayerWantsGameCenter == 1 && NetworkUtils.isNetworkAvailable() && !BFGConfig.AppleDemoBuild)
			{
				GameCenterBinding.authenticateLocalPlayer();
			}
		}

		public void Update(MenuManager mm)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// A quit prompt is created only when no object named "ModalScreen" exists, so
				// repeated Escape presses do not stack prompts.
				if(GameObject.Find("ModalScreen") == null)
				{
					GameObject screen = UnityEngine.Object.Instantiate(AssetLoader.Load<UnityEngine.Object>("ModalScreen")) as GameObject;
					screen.GetComponent<ModalScreen>().SetScreen(ModalScreen.ScreenType.AskForQuit);
				}
			}
		}

		/// <summary>
		/// Authentication results store the preference: success records 1 and failure 0, and 0
		/// stops the automatic sign-in attempt on later entries.
		/// </summary>
		private void GameCenterPlayerAuthenticated()
		{
			SaveGameGlobals.Instance.PlayerWantsGameCenter = 1;
			SaveGameGlobals.Instance.Save();
		}

		private void GameCenterPlayerFailedToAuthenticate(string error)
		{
			SaveGameGlobals.Instance.PlayerWantsGameCenter = 0;
			SaveGameGlobals.Instance.Save();
		}
		public void OnGui(MenuManager eh)
		{
		}
		public void OnHitByRayCast(MenuManager eh)
		{
		}
		public void LeaveState(MenuManager mm)
		{
			mm.DestroyButton(playButton);
			playButton = null;
			mm.DestroyButton(extraButton);
			extraButton = null;
			mm.DestroyButton(profileButton);
			profileButton = null;
			mm.DestroyButton(settingsButton);
			settingsButton = null;
			// buybutton may be null here; DestroyButton ignores null.
			mm.DestroyButton(buybutton);
			buybutton = null;
			GameCenterManager.playerAuthenticated -= GameCenterPlayerAuthenticated;
			GameCenterManager.playerFailedToAuthenticate -= GameCenterPlayerFailedToAuthenticate;
		}
		#endregion /* MenuState Callbacks */
	}

	/// <summary>
	/// State null.
	/// </summary>
	private class StateNull : State
	{

		#region MenuState Callbacks

		/// <summary>
		/// Clears the title; the other callbacks do nothing.
		/// </summary>
		public void EnterState(MenuManager eh)
		{
			eh.SetTitle(string.Empty);
		}
		public void Update(MenuManager eh)
		{
		}
		public void OnGui(MenuManager eh)
		{
		}
		public void LeaveState(MenuManager eh)
		{
		}
		public void OnHitByRayCast(MenuManager eh)
		{
		}
		#endregion /* MenuState Callbacks */
	}

	private class Profile : State
	{
		/// <summary>
		/// Four profile slots indexed by slot number. Delete buttons exist only for filled slots.
		/// </summary>
		private GameObject[] profileButton = new GameObject[4];
		private GameObject[] profileDeleteButton = new GameObject[4];
		private GameObject unlockAll;
		private GameObject backButton;
		private Dictionary<Button, int> profileOfSelectButton = new Dictionary<Button, int>();
		private Dictionary<Button, int> profileOfDeleteButton = new Dictionary<Button, int>();
		private MenuManager mm;

		#region Button Callbacks

		/// <summary>
		/// Selecting a slot makes it current and ends any valid Facebook session. An empty slot
		/// goes to name entry, which creates the profile; a filled one refreshes the label and
		/// returns to the main menu.
		/// </summary>
		private void OnProfileSelect(Button button)
		{
			int index = profileOfSelectButton[button];
			SaveGames.SetCurrentProfile(index);
			FlurryLibBinding.LogEvent("PROFILE_CHANGED");
			MetricsManagerScript.Trigger(Metrics.Event.PROFILE_CHANGED);
			if (FacebookWrapper.IsSessionValid())
			{
				FacebookWrapper.Logout();
			}
			if (!SaveGameGlobals.Instance.Profiles.ContainsKey(index))
			{
				mm.ChangeState(new EnterName(index));
			}
			else
			{
				mm.UpdateProfileLabel();
				mm.ChangeState(new MainMenu());
			}
		}

		private void OnProfileDelete(Button button)
		{
			// The current profile cannot be deleted, so its delete button leads to
			// CannotDeleteProfile instead of the confirmation.
			if (SaveGames.GetCurrentProfile() == profileOfDeleteButton[button])
			{
				mm.ChangeState(new CannotDeleteProfile());
			}
			else
			{
				mm.ChangeState(new DeleteProfileConfirm(profileOfDeleteButton[button]));
			}
		}

		private void OnBackClicked(Button button)
		{
			mm.ChangeState(new MainMenu());
		}

		private void UnlockAll(Button button)
		{
			ProgressManager.UnlockAll();
			// Entering Profile again rebuilds the buttons, so their captions show progress after
			// the unlock.
			mm.ChangeState(new Profile());
		}
		#endregion /* Button Callbacks */

		#region Helper Methods

		private StringSizePair GetProfileLocale(int profile)
		{
			StringSizePair profileLocale = LocalizationManager.GetLocalizedText("CHANGE_TO_PROFILE");

			string name;
			if (!SaveGameGlobals.Instance.Profiles.ContainsKey(profile))
			{
				// Empty slots show a row of dashes instead of the localized pattern.
				name = "----------";
			}
			else
			{
				string profileName = SaveGameGlobals.Instance.Profiles[profile].ProfileName;
				// The pattern receives the name as argument 0 and the unrounded progress as
				// argument 1.
				name = string.Format(profileLocale.str, profileName, ProgressManager.GetProfileProgressPercent(SaveGameGlobals.Instance.Profiles[profile]));
			}

			return new StringSizePair(name, profileLocale.fontSize);

		}

		private GameObject CreateDeleteButton(Vector2 position, Button.ButtonEmptyDelegate buttonDelegate)
		{

			GameObject buttonObject = Instantiate(AssetLoader.Load<GameObject>("GUI/Button")) as GameObject;
			Button button = buttonObject.GetComponent<Button>();
			button.Init(
				"profile_delete_up",
				"profile_delete_down",
				"profile_delete_over",
				string.Empty,
				position,
				string.Empty,
				0,
				true,
				false,
				false,
				string.Empty,
				string.Empty,
				MenuManager.CreateTextLabelForButton(new StringSizePair(string.Empty, 28))
			);
			button.OnButtonClicked += mm.OnButtonClick;
			button.OnButtonClicked += buttonDelegate;
			return buttonObject;
		}


		private void CreateProfileButton(int profile)
		{

			// Profile buttons sit 20 units left of their slot, and delete buttons sit 230 to the
			// right and 6 lower. Slot 0 at 615, 176 gives 595, 176 and 845, 182.
			profileButton[profile] = mm.CreateButton(mm.ButtonPositions[profile] + new Vector2(-20.0f, 0.0f), GetProfileLocale(profile), OnProfileSelect);
			profileOfSelectButton.Add(profileButton[profile].GetComponent<Button>(), profile);
			if (SaveGameGlobals.Instance.Profiles.ContainsKey(profile))
			{
				profileDeleteButton[profile] = CreateDeleteButton(mm.ButtonPositions[profile] + new Vector2(230.0f, 6.0f), OnProfileDelete);
				profileOfDeleteButton.Add(profileDeleteButton[profile].GetComponent<Button>(), profile);
			}
		}

		private void DestroyProfileButton(int profile)
		{
			mm.DestroyButton(profileButton[profile]);
			profileButton[profile] = null;
			// Slots without a delete button hold null, which DestroyButton accepts.
			mm.DestroyButton(profileDeleteButton[profile]);
			profileDeleteButton[profile] = null;
		}
		#endregion /* Helper Methods */

		#region MenuState Callbacks

		public void EnterState(MenuManager mm)
		{
			this.mm = mm;
			mm.SetTitle("TITLE_MENU_PROFILES");

			int index = 0;
			CreateProfileButton(index++);
			CreateProfileButton(index++);
			CreateProfileButton(index++);
			CreateProfileButton(index++);

			if (ConfigSwitcher.IsCheatEnabled)
			{
				unlockAll = mm.CreateButton(mm.ButtonPositions[4] + new Vector2(-20.0f, 0.0f), "UNLOCK_ALL", UnlockAll);
			}

			backButton = mm.CreateBackButton(OnBackClicked);
		}

		public void Update(MenuManager mm)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				mm.ChangeState(new MainMenu());
			}
		}
		public void OnGui(MenuManager eh)
		{
		}
		public void OnHitByRayCast(MenuManager eh)
		{
		}
		public void LeaveState(MenuManager mm)
		{
			int profile = 0;
			DestroyProfileButton(profile++);
			DestroyProfileButton(profile++);
			DestroyProfileButton(profile++);
			DestroyProfileButton(profile++);

			if (ConfigSwitcher.IsCheatEnabled)
			{
				mm.DestroyButton(unlockAll);
				unlockAll = null;
			}

			mm.DestroyButton(backButton);
			backButton = null;
		}

		#endregion /* MenuState Callbacks */
	}

	private class Question : State
	{
		/// <summary>
		/// Base for yes/no screens. Subclasses set title and question and then call
		/// base.EnterState; the question label holds the key with textFromLocal on.
		/// </summary>
		protected GameObject questionObject;
		private GameObject yesButton;
		private GameObject noButton;
		protected MenuManager mm;

		protected string title = string.Empty;
		protected string question = string.Empty;
		protected string param = string.Empty;
		protected Vector3 questionPosition = new Vector3(742.0f, -242.0f, 0.0f);

		#region Button Callbacks

		protected virtual void OnYesClicked(Button button)
		{
		}

		protected virtual void OnNoClicked(Button button)
		{

		}
		#endregion /* Button Callbacks */

		#region Helper Methods
		/// <summary>
		/// Creates a message to ask player yes/no
		/// </summary>
		/// <param name="pos">position to create the question</param>
		/// <param name="locale">question to create</param>
		public virtual GameObject CreateQuestion(Vector3 pos, string locale)
		{
			GameObject questionObject = new GameObject(locale);
			questionObject.transform.position = pos;
			TextLabel textLabel = questionObject.AddComponent<TextLabel>();
			textLabel.text = locale;
			textLabel.characterSize = 28;
			textLabel.textFromLocal = true;
			textLabel.textMeshPrefab = "Prefabs/MultiLineParagraphCenter";
			textLabel.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
			textLabel.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
			textLabel.color = new Color(125.0f / 255.0f, 5.0f / 255.0f, 0.0f, 1.0f);
			textLabel.WrapText = true;
			textLabel.MaxWidth = 308.0f;
			textLabel.Recreate();

			return questionObject;

		}
		#endregion /* Helper Methods */

		#region MenuState Callbacks

		public virtual void EnterState(MenuManager mm)
		{
			this.mm = mm;
			mm.SetTitle(title);
			questionObject = CreateQuestion(questionPosition, question);
			// Yes takes slot 3 and No takes slot 4.
			yesButton = mm.CreateButton(mm.ButtonPositions[3], "YES", OnYesClicked);
			noButton = mm.CreateButton(mm.ButtonPositions[4], "NO", OnNoClicked);
		}

		public virtual void Update(MenuManager mm)
		{
		}
		public void OnGui(MenuManager eh)
		{
		}
		public void OnHitByRayCast(MenuManager eh)
		{
		}
		public void LeaveState(MenuManager mm)
		{
			mm.DestroyButton(yesButton);
			yesButton = null;
			mm.DestroyButton(noButton);
			noButton = null;
			UnityEngine.Object.Destroy(questionObject);

		}
		#endregion /* MenuState Callbacks */
	}

	private class QuitConfirm : Question
	{
		#region Button Callbacks
		protected override void OnYesClicked(Button button)
		{
			// Yes sends the Android activity to the background through JNI with
			// moveTaskToBack(true) rather than finishing it, and the screen stays QuitConfirm.
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call<bool>("moveTaskToBack", true);
		}

		protected override void OnNoClicked(Button button)
		{
			mm.ChangeState(new MainMenu());
		}
		#endregion /* Button Callbacks */

		#region MenuState Callbacks

		public override void EnterState(MenuManager mm)
		{
			title = "QUIT";
			question = "CONFIRM_QUIT";

			base.EnterState(mm);
		}
		#endregion /* MenuState Callbacks */
	}

	public class RateScreen : State
	{
		private MenuManager mm;
		private UnityEngine.GameObject ratebutton;
		private UnityEngine.GameObject backbutton;
		private UnityEngine.GameObject bg;
		private State backstate;
		private TextLabel text;
		private bool setbuttonvisiblefalse = false;

		public RateScreen(State back)
		{
			backstate = back;
		}

		private void OnRateClicked(Button button)
		{
			// Opens the store page for this app's bundle identifier, then stores HasRatedGame as 1
			// and saves, so Start no longer creates the rate button on later visits.
			Application.OpenURL("market://details?id=" + AndroidUtils.BundleIdentifier);
			FlurryLibBinding.LogEvent("RatePrompt_Shown");
			MetricsManagerScript.Trigger(Metrics.Event.RATE_FROM_BUY_SCREEN);
			SaveGameGlobals.Instance.HasRatedGame = 1;
			SaveGameGlobals.Instance.Save();
			// Returns to the back state instance passed in, not to a new one.
			mm.ChangeState(backstate);
			BFGRatingBinding.RateNowButton();
		}

		private void OnBackClicked(Button button)
		{
			mm.ChangeState(backstate);
		}

		public void EnterState(MenuManager mm)
		{
			if (BlooBuzzChannelEnabled)
			{
				BlooBuzzChannelContainer.Enabled = false;
			}

			this.mm = mm;
			mm.SetTitle(string.Empty);
			bg = (GameObject)Instantiate(AssetLoader.Load<GameObject>("Prefabs/Background_Purchase_0"));
			bg.transform.position = new Vector3(512.0f, -512.0f, -800.0f);
			mm.ToggleMenuAssets(false);
			CreateText();
			backbutton = mm.CreateMediumButton(new Vector2(610.0f, 460.0f), "RETURN_TO_MENU", OnBackClicked);
			// The rate button reuses the buy-it-now factory, with the first content as its content
			// argument.
			ratebutton = mm.CreateBuyItNowButton(new Vector2(575.0f, 352.0f), "RATE_NOW", OnRateClicked, EpisodesManager.Instance.ContentList[0]);
		}

		public void Update(MenuManager mm)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				mm.ChangeState(backstate);
			}

			// The BFG buttons are hidden once, on the first Update rather than in EnterState.
			if (!setbuttonvisiblefalse)
			{
				mm.SetBFGButtonsVisible(false);
				setbuttonvisiblefalse = true;
			}

		}
		public void OnGui(MenuManager eh)
		{
		}
		public void OnHitByRayCast(MenuManager eh)
		{
		}
		public void LeaveState(MenuManager mm)
		{
			if (BlooBuzzChannelEnabled)
			{
				BlooBuzzChannelContainer.Enabled = true;
			}

			mm.DestroyButton(ratebutton);
			ratebutton = null;
			mm.DestroyButton(backbutton);
			backbutton = null;
			RemoveText();
			UnityEngine.Object.Destroy(bg);

			mm.SetBFGButtonsVisible(true);
			mm.ToggleMenuAssets(true);
			// After showing them directly, the buttons are shown again a frame later through
			// invalidateBFGButtons.
			mm.StartCoroutine(mm.invalidateBFGButtons());
		}

		private void CreateText()
		{
			GameObject textObject = new GameObject("Text");
			textObject.transform.position = new Vector3(700.0f, -170.0f, 0.0f);
			text = textObject.AddComponent<TextLabel>();
			text.text = LocalizationManager.GetLocalizedText("RATE_SCREEN_TEXT").str;
			text.characterSize = LocalizationManager.GetLocalizedText("RATE_SCREEN_TEXT").fontSize;

			text.textFromLocal = false;
			text.textMeshPrefab = "Prefabs/MultiLineParagraph";
			text.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
			text.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
			text.color = new Color(125.0f / 255.0f, 5.0f / 255.0f, 0.0f, 1.0f);
			text.WrapText = true;
			text.MaxWidth = 250.0f;
			text.Recreate();
		}

		private void RemoveText()
		{
			Destroy(text.gameObject);
		}
	}

	private class Settings : State
	{
		private GameObject languageButton;
		private GameObject musicBox;
		private GameObject soundBox;
		private GameObject musicUp;
		private GameObject musicDown;
		private GameObject soundUp;
		private GameObject soundDown;
		private GameObject musicSubTitle;
		private GameObject soundSubTitle;
		private GUIStyle style;
		private GameObject couponButton;
		private GameObject backButton;
		/// <summary>
		/// True only between opening the coupon prompt and its answer, so a prompt result that
		/// arrives with no pending coupon request is ignored.
		/// </summary>
		private bool waitingForResponse;

		private MenuManager mm;

		#region Button Callbacks

		private void OnLanguageClicked(Button button)
		{
			mm.ChangeState(new Language());
		}

		private void OnBackClicked(Button button)
		{
			mm.ChangeState(new MainMenu());
		}

		private void OnCouponClicked(Button button)
		{
			// Without network reachability, an alert is shown and no prompt opens.
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				Debug.LogError("No Internet connection");
				EtceteraWrapper.showAlertWithTitleMessageAndButton(LocalizationManager.GetLocalizedText("NETWORK_UNAVAILABLE_TITLE").str, LocalizationManager.GetLocalizedText("COUPON_NO_NETWORK").str, LocalizationManager.GetLocalizedText("NETWORK_UNAVAILABLE_BUTTON").str);
			}
			else
			{
				waitingForResponse = true;
				EtceteraWrapper.showField(LocalizationManager.GetLocalizedText("COUPON_QUESTION").str, string.Empty, string.Empty, string.Empty, LocalizationManager.GetLocalizedText("COUPON_REDEEM").str, LocalizationManager.GetLocalizedText("Cancel_button_title").str);
			}
		}

		private void OnMusicUpClicked(Button button)
		{
			FlurryLibBinding.LogEvent("MUSIC_VOLUME_ADJUSTED");
			MetricsManagerScript.Trigger(Metrics.Event.MUSIC_VOLUME_ADJUSTED);
			AudioManager.IncreaseMusicVolume();
			AudioManager.PlaySFX("01_menu_click");
			// Each volume press logs the change, adjusts the level, plays the click directly
			// because these buttons lack OnButtonClick, and writes the new value into its box.
			musicBox.GetComponent<Button>().textLabel.Text = AudioManager.GetMusicVolume().ToString();
		}

		private void OnMusicDownClicked(Button button)
		{
			FlurryLibBinding.LogEvent("MUSIC_VOLUME_ADJUSTED");
			MetricsManagerScript.Trigger(Metrics.Event.MUSIC_VOLUME_ADJUSTED);
			AudioManager.DecreaseMusicVolume();
			AudioManager.PlaySFX("01_menu_click");
			musicBox.GetComponent<Button>().textLabel.Text = AudioManager.GetMusicVolume().ToString();
		}

		private void OnSoundUpClicked(Button button)
		{
			FlurryLibBinding.LogEvent("SOUND_VOLUME_ADJUSTED");
			MetricsManagerScript.Trigger(Metrics.Event.SOUND_VOLUME_ADJUSTED);
			AudioManager.IncreaseSoundVolume();
			AudioManager.PlaySFX("01_menu_click");
			soundBox.GetComponent<Button>().textLabel.Text = AudioManager.GetSoundVolume().ToString();
		}

		private void OnSoundDownClicked(Button button)
		{
			FlurryLibBinding.LogEvent("SOUND_VOLUME_ADJUSTED");
			MetricsManagerScript.Trigger(Metrics.Event.SOUND_VOLUME_ADJUSTED);
			AudioManager.DecreaseSoundVolume();
			AudioManager.PlaySFX("01_menu_click");
			soundBox.GetComponent<Button>().textLabel.Text = AudioManager.GetSoundVolume().ToString();
		}
		#endregion /* Button Callbacks */

		#region  Helper Methods

		/// <summary>
		/// Small plus and minus buttons. Unlike the shared factories, this one does not subscribe
		/// OnButtonClick, so each handler plays the click itself.
		/// </summary>
		private GameObject CreateVolumeButton(Vector2 position, string symbol, Button.ButtonEmptyDelegate buttonDelegate)
		{

			GameObject buttonObject = Instantiate(AssetLoader.Load<GameObject>("GUI/Button")) as GameObject;
			Button button = buttonObject.GetComponent<Button>();
			button.Init(
				"small_button_up",
				"small_button_down",
				"small_button_over",
				"small_button_disable",
				position,
				string.Empty,
				0,
				true,
				false,
				false,
				string.Empty,
				string.Empty,
				MenuManager.CreateTextLabelForButton(new StringSizePair(symbol, 28))
			);
			button.OnButtonClicked += buttonDelegate;
			return buttonObject;
		}

		private GameObject CreateSubtitle(Vector3 pos, string locale)
		{
			GameObject subtitleObject = new GameObject(locale);
			subtitleObject.transform.position = pos;
			TextLabel textLabel = subtitleObject.AddComponent<TextLabel>();
			textLabel.text = locale;
			textLabel.characterSize = 28;
			textLabel.textFromLocal = true;
			textLabel.textMeshPrefab = "Prefabs/ButtonText";
			textLabel.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
			textLabel.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
			textLabel.color = new Color(125.0f / 255.0f, 5.0f / 255.0f, 0.0f, 1.0f);
			textLabel.WrapText = false;
			textLabel.MaxWidth = 0.0f;
			textLabel.Recreate();

			return subtitleObject;
		}

		/// <summary>
		/// A Button used as a value box. All four sprites are the same textbox and hover is turned
		/// off; the label text is filled in after creation.
		/// </summary>
		private GameObject CreateBox(Vector2 pos)
		{
			Button.TextLabel label = new Button.TextLabel();
			label.characterSize = 28;
			label.text = string.Empty;
			label.color = new Color(125.0f / 255.0f, 5.0f / 255.0f, 0.0f);
			label.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
			label.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
			label.position = new Vector2(0.0f, 0.0f);
			label.pressedPositionScale = 0.9f;
			label.pressedScale = 0.9f;
			label.textFromLocal = false;

			GameObject buttonObject = Instantiate(AssetLoader.Load<GameObject>("GUI/Button")) as GameObject;
			Button button = buttonObject.GetComponent<Button>();

			button.Init(
				"textbox",
				"textbox",
				"textbox",
				"textbox",
				pos,
				string.Empty,
				0,
				true,
				false,
				false,
				string.Empty,
				string.Empty,
				label
			);
			button.OverEnabled = false;
			return buttonObject;
		}
		#endregion  /* Helper Methods */

		#region MenuState Callbacks

		public void EnterState(MenuManager mm)
		{
			this.mm = mm;
			mm.SetTitle("TITLE_MENU_SETTINGS");

			// The optional language button uses slot 3. The volume boxes and buttons use fixed
			// positions, with sound at y 208 to 216 and music at y 302 to 310.
			int position = 3;
			if (ConfigSwitcher.Locale.CanChangeLanguage)
			{
				languageButton = mm.CreateButton(mm.ButtonPositions[position++], "LANGUAGES", OnLanguageClicked);
			}

			soundBox = CreateBox(new Vector2(692.0f, 208.0f));
			musicBox = CreateBox(new Vector2(692.0f, 302.0f));

			musicUp = CreateVolumeButton(new Vector2(807.0f, 310.0f), "+", OnMusicUpClicked);
			musicDown = CreateVolumeButton(new Vector2(607.0f, 310.0f), "-", OnMusicDownClicked);
			soundUp = CreateVolumeButton(new Vector2(807.0f, 216.0f), "+", OnSoundUpClicked);
			soundDown = CreateVolumeButton(new Vector2(607.0f, 216.0f), "-", OnSoundDownClicked);

			musicBox.GetComponent<Button>().textLabel.Text = AudioManager.GetMusicVolume().ToString();
			soundBox.GetComponent<Button>().textLabel.Text = AudioManager.GetSoundVolume().ToString();

			musicSubTitle = CreateSubtitle(new Vector3(742.0f, -286.0f, 0.0f), "MUSIC");
			soundSubTitle = CreateSubtitle(new Vector3(742.0f, -192.0f, 0.0f), "SOUNDS");

			couponButton = mm.CreateMediumButton(new Vector2(651.0f, 430.0f), "COUPON", OnCouponClicked);
			backButton = mm.CreateBackButton(OnBackClicked);

			SetupFontStyle();

			// The version string is built once per entry and drawn by OnGui on every GUI event.
			mVersion = LoadVersion();

			// Coupon prompt events are subscribed here and removed in LeaveState, so answers are
			// handled only while Settings is shown.
			EtceteraWrapper.promptFinishedWithTextEvent += OnCouponConfirm;
			EtceteraWrapper.promptCancelledEvent += OnCouponCancel;
		}

		public void Update(MenuManager mm)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				mm.ChangeState(new MainMenu());
			}
		}

		public void OnGui(MenuManager mm)
		{
			GUI.matrix = FullScreenHandler.GuiMatrix;

			// Drawn with IMGUI through the full-screen matrix, at 650, 750 in layout coordinates.
			GUI.Label(new Rect(650f, 750f, 200f, 20f), mVersion, style);
		}

		public void OnHitByRayCast(MenuManager eh)
		{
		}
		public void LeaveState(MenuManager mm)
		{
			mm.DestroyButton(languageButton);
			languageButton = null;
			mm.DestroyButton(backButton);
			backButton = null;
			mm.DestroyButton(couponButton);
			couponButton = null;
			mm.DestroyButton(musicBox);
			musicBox = null;
			mm.DestroyButton(soundBox);
			soundBox = null;
			mm.DestroyButton(musicUp);
			musicUp = null;
			mm.DestroyButton(musicDown);
			musicUp = null;
			mm.DestroyButton(soundUp);
			soundUp = null;
			mm.DestroyButton(soundDown);
			soundDown = null;
			UnityEngine.Object.Destroy(musicSubTitle);
			UnityEngine.Object.Destroy(soundSubTitle);

			// The global save is written on every exit from this screen.
			SaveGameGlobals.Instance.Save();

			EtceteraWrapper.promptFinishedWithTextEvent -= OnCouponConfirm;
			EtceteraWrapper.promptCancelledEvent -= OnCouponCancel;
		}

		private void SetupFontStyle()
		{
			style = new GUIStyle();
			style.fontSize = 14;
			style.name = "CustomField";
			style.normal.textColor = GUIConstant.MY_CITY_ROCK_TEXT;
			style.hover.textColor = GUIConstant.MY_CITY_ROCK_TEXT;
			style.active.textColor = GUIConstant.MY_CITY_ROCK_TEXT;
			style.focused.textColor = GUIConstant.MY_CITY_ROCK_TEXT;
			style.alignment = TextAnchor.UpperCenter;
		}

		/// <summary>
		/// On iPhone, returns the VERSION prefix plus the bundle version. Elsewhere it appends
		/// MAJOR, MINOR and ASSET_SERVER_REVISION from Configs/Version in file order, with a dot
		/// after MAJOR and after MINOR. Values 1, 2 and 345 give the prefix followed by "1.2.345";
		/// without the asset, only the prefix remains. Credits also calls this method.
		/// </summary>
		public static string LoadVersion()
		{

			string version = LocalizationManager.GetLocalizedText("VERSION").str;

			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				version += WSUtils.GetBundleVersion();
			}
			else
			{
				TextAsset versionConfig = AssetLoader.Load<TextAsset>("Configs/Version");

				List<Node> nodes = new List<Node>();
				if (versionConfig != null)
				{
					nodes = ConfigManager.getConfig(versionConfig);
				}

				foreach (Node node in nodes)
				{
					switch (node.name)
					{
						case "MAJOR":
							// The cast to ValueNode yields null for any other node type, and
							// reading value from it would then throw.
							version += (node as ValueNode).value;
							version += ".";
							break;
						case "MINOR":
							version += (node as ValueNode).value;
							version += ".";
							break;
						case "ASSET_SERVER_REVISION":
							version += (node as ValueNode).value;
							break;
					}
				}
			}

			return version;
		}

		private string mVersion = string.Empty;
		#endregion /* MenuState Callbacks */

		/// <summary>
		/// Uppercases the code before redeeming, so "abc12" is sent as "ABC12". Success hides the
		/// activity view, thanks the player and applies the returned config and value. Failure
		/// shows an error alert and logs the error only in debug builds. The pending flag is
		/// cleared whether or not a request was sent.
		/// </summary>
		private void OnCouponConfirm(string coupon)
		{
			if (waitingForResponse)
			{
				EtceteraWrapper.showActivityView(LocalizationManager.GetLocalizedText("COUPON_VALIDATING").str, true);

				MetricsManagerScript.RedeemCoupon(coupon.ToUpper(),
					(string config, int val) =>
                    {
                        EtceteraWrapper.hideActivityView();
                        EtceteraWrapper.showAlertWithTitleMessageAndButton(string.Empty, LocalizationManager.GetLocalizedText("COUPON_THANK").str, LocalizationManager.GetLocalizedText("OK").str);
                        Coupons.ApplyCoupon(config, val);
                    },
					(string error) =>
                    {
                        EtceteraWrapper.hideActivityView();
                        EtceteraWrapper.showAlertWithTitleMessageAndButton(string.Empty, LocalizationManager.GetLocalizedText("COUPON_ERROR").str, LocalizationManager.GetLocalizedText("OK").str);

                        if (Debug.isDebugBuild)
                            Debug.LogWarning(error);
                    }
				);
			}
			waitingForResponse = false;
		}

		/// <summary>
		/// Cancelling only clears the pending flag, so a later answer is ignored.
		/// </summary>
		private void OnCouponCancel()
		{
			waitingForResponse = false;
		}
	}

	/// <summary>
	/// Waits for the intro animation to end before entering the next state.
	/// </summary>
	private class WaitForEndOfAnim : State
	{
		private MenuManager mm;
		private State nextState;

		public WaitForEndOfAnim(State nextState)
		{
			this.nextState = nextState;
		}

		#region MenuState Callbacks

		/// <summary>
		/// Hides the BFG buttons during the intro; LeaveState shows them again before the next
		/// screen enters.
		/// </summary>
		public void EnterState(MenuManager mm)
		{
			this.mm = mm;
			mm.SetBFGButtonsVisible(false);
		}
		public void Update(MenuManager mm)
		{
		}
		public void OnGui(MenuManager eh)
		{
		}
		public void OnHitByRayCast(MenuManager eh)
		{
		}
		public void LeaveState(MenuManager mm)
		{
			mm.SetBFGButtonsVisible(true);
		}
		#endregion /* MenuState Callbacks */

		/// <summary>
		/// Called through the GUI manager's endOfAnimation delegate set in Start. It leaves this
		/// state and enters the screen chosen there.
		/// </summary>
		public void EndOfAnim()
		{
			mm.ChangeState(nextState);
		}
	}

	#endregion /* Nested Classes */
}
