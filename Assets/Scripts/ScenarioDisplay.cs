/*
 * Shows scenario dialog pages as a wrapped text mesh framed by top, middle and bottom sprites,
 * with continue and skip buttons. SetText lays out a page, builds or reuses the frame sprites and
 * replaces both buttons. On the first page it fades the frame in, and on a speaker change it fades
 * a new top sprite in. Update keeps the sprites transformed and, once the tween completes, marks
 * the dialog visible, swaps in the new top sprite and shows the requested buttons. CloseDialog
 * frees everything and hides the text, and Start registers for scenario events so tutorial
 * animations can point at the dialog.
 */
using UnityEngine;

public class ScenarioDisplay : MonoBehaviour
{
	private UnityTween	mTween = null;
	private bool		mVisible = false;
	private Sprite mTempTopSprite = null;
	private Sprite mTopSprite = null;
	private Sprite mMiddleSprite = null;
	private Sprite mBottomSprite = null;
	public Color FontColor = new Color();
	private bool mCanClickToContinue = false;
	private GameObject mContinueButton = null;
	private GameObject mSkipButton = null;
	private bool mDisplayClickToContinue = false;
	private bool dontDisplaySkip = false;
	/// <summary>
	/// Indexed by the DialogCharacter cast to int to pick each speaker's top sprite; a name
	/// mismatch with the current top sprite marks a speaker change in SetText.
	/// </summary>
	private string[] mTopSpriteNames = {string.Empty,
		"dialog_top1",
		"dialog_top2"
	};
		
	public bool CanClickToContinue()
	{
		return mCanClickToContinue;
	}
	
	public bool IsVisible()
	{
		return mVisible;
	}

	public Vector2 ArrowStart
	{
		get
		{
			return mBottomSprite.GetCenterPosition();
		}
	}
	
	/// <summary>
	/// True before any page has set a tween, otherwise only once the current tween has finished.
	/// </summary>
	public bool CanInteract()
	{
		if (mTween != null)
		{
			return mTween.IsTweenCompleted();
		}
		return true;
	}
	
	/// <summary>
	/// Frees the frame sprites and any fading replacement top sprite, hides the text by zeroing its
	/// material alpha and destroys both buttons, so the next SetText starts again with a full
	/// fade-in.
	/// </summary>
	public void CloseDialog()
	{
		if (mTopSprite != null)
		{
			mTopSprite.FreeSprite();
			mMiddleSprite.FreeSprite();
			mBottomSprite.FreeSprite();
			mTopSprite = null;
			mMiddleSprite = null;
			mBottomSprite = null;
		}
		if (mTempTopSprite != null)
		{
			mTempTopSprite.FreeSprite();
			mTempTopSprite = null;
		}
		TextMesh txtMesh = transform.gameObject.GetComponent<TextMesh>();
		Color fontColor = txtMesh.renderer.material.color;
		fontColor.a = 0;
		txtMesh.renderer.material.color = fontColor;
		if (mContinueButton != null)
		{
			mContinueButton.GetComponent<Button>().FreeButton();
			mSkipButton.GetComponent<Button>().FreeButton();
			Destroy(mContinueButton);
			Destroy(mSkipButton);
		}
		mVisible = false;
	}
	
	/// <summary>
	/// If textID has no localized text, only the ActionTrigerred reset and the stored
	/// dontDisplaySkip take effect; the dialog itself is left as it was.
	/// </summary>
	public void SetText(DialogCharacter chr, string textID, bool displayClickToContinue, bool dontDisplaySkip)
	{
		ContinueScript.ActionTrigerred = false;
		float xOffset = 230f;
		float yOffset = -280f;
		// Matches the 500-unit WorldMap shift used by ContinueScript.
		if(LoadLevelHelper.LoadedLevelName.StartsWith("WorldMap"))
		{
			xOffset = 230f + 500f;
		}
		this.dontDisplaySkip = dontDisplaySkip;
		bool replaceTextOnly = false;
		bool fadeOutMultipleElements = true;
		StringSizePair newText = LocalizationManager.GetLocalizedText(textID);
		mDisplayClickToContinue = displayClickToContinue;
		if (newText != null)
		{
			AudioManager.PlaySFX("17_dialog_change_page");
			// Only the first page, with no frame yet, fades all three pieces in; later pages keep
			// the frame visible.
			if (mTopSprite != null)
			{
				fadeOutMultipleElements = false;
			}
			// A new speaker needs a different top sprite: the old one stays while a new one fades
			// in over it, and Update swaps it in.
			if (mTopSprite != null && mTopSprite.Name != mTopSpriteNames[(int) chr])
			{
				replaceTextOnly = true;
			}
			transform.gameObject.transform.localScale = new Vector3(1f, 1f, 1f) * newText.FontScale();
			TextMesh txtMesh = transform.gameObject.GetComponent<TextMesh>();
			txtMesh.text = newText.str;
			if (mTopSprite == null)
			mTopSprite = SpriteSet.InstanciateSprite(mTopSpriteNames[(int) chr]);
			if (mMiddleSprite == null)
			mMiddleSprite = SpriteSet.InstanciateSprite("dialog_middle");
			if (mBottomSprite == null)
			mBottomSprite = SpriteSet.InstanciateSprite("dialog_bottom");
			
			// Wrapping must happen before the bounds are read below, so the measured height
			// includes the added lines.
			InsertCarriageReturn(mMiddleSprite.width - 50);
			
			int pixelRate = PlatformConfig.IsHiDef ? 1 : 2;
			MeshRenderer mshRnd = transform.gameObject.GetComponent<MeshRenderer>();
			// Half the text height rounded up to a multiple of pixelRate, e.g. extents 33.3 with
			// pixelRate 2 gives ceil(16.65)*2 = 34.
			int topPixel = Mathf.CeilToInt(mshRnd.bounds.extents.y  / pixelRate) * pixelRate;
			// Make the height even
			int textHeight = Mathf.CeilToInt((mshRnd.bounds.size.y - 10) / (pixelRate * 2)) * pixelRate * 2;

			transform.position = new Vector2(xOffset, yOffset - topPixel);
			
			// Centres the middle sprite horizontally on xOffset; e.g. width 400 gives l = 30.
			float l = xOffset - mMiddleSprite.width * 0.5f;
			// Sprite coordinates use negated y: with topPixel 34 the text is at y -314, and size.y
			// 66.6 gives textHeight ceil(56.6/4)*4 = 60, so t = 314 - 30 = 284 is the middle
			// sprite's top.
			float t = (topPixel - yOffset) - textHeight * 0.5f;
			
				// The top sprite sits just above the middle one and the bottom sprite just below
				// it, with the middle stretched to textHeight.
				mTopSprite.SetPosition(l, t - mTopSprite.height);
				mMiddleSprite.SetSizeXY(mMiddleSprite.width, textHeight);
				mMiddleSprite.SetPosition(l, t);
				
				mBottomSprite.SetPosition(l, t + textHeight);

				mTopSprite.SetDrawLayer(-1);
				mMiddleSprite.SetDrawLayer(-1);
				mBottomSprite.SetDrawLayer(-1);
				
				mTopSprite.SetZ(-620);
				mMiddleSprite.SetZ(-620);
				mBottomSprite.SetZ(-620);
				if (fadeOutMultipleElements)
				{
					// Fully transparent so the tween below can fade the pieces from alpha 0 to 1.
					mTopSprite.SetColor(new Color(0,0,0,0));
					mMiddleSprite.SetColor(new Color(0,0,0,0));
					mBottomSprite.SetColor(new Color(0,0,0,0));
				}
				mTopSprite.Transform();
				mMiddleSprite.Transform();
				mBottomSprite.Transform();
			
			// If a later page has the same speaker, no tween is started and the existing one keeps
			// its state.
			mTween = transform.gameObject.GetComponent<UnityTween>();
			
			TweenSpriteAlphaObject sprTween = null;
			if (replaceTextOnly)
			{
				// Recreate a sprite to tween it !
				mTempTopSprite = SpriteSet.InstanciateSprite(mTopSpriteNames[(int) chr]);
				// The replacement draws on layer 0 over the old top sprite (layer -1) while it
				// fades in over 0.75 s, parented to the text object.
				mTempTopSprite.SetDrawLayer(0);
				mTempTopSprite.clientTransform.parent = transform.gameObject.transform;
				mTempTopSprite.SetPosition(mTopSprite.GetPosition());
				mTempTopSprite.SetZ(-620);
				mTempTopSprite.SetColor(new Color(0,0,0,0));
				mTempTopSprite.hidden = false;
				mTempTopSprite.Transform();
				
				mTween.spriteAlphas = new TweenSpriteAlphaObject[1];
				
				sprTween = new TweenSpriteAlphaObject(mTempTopSprite);
				sprTween.ease = Ease.Linear;
				sprTween.startValue = 0;
				sprTween.tweenValue = 1;
				sprTween.totalTime = 0.75f;
				mTween.spriteAlphas[0] = sprTween;
				
				mTween.Start();
			}
			else if (fadeOutMultipleElements)
			{
				// First page: all three frame pieces fade in together over 0.75 s.
				mTween.spriteAlphas = new TweenSpriteAlphaObject[3];
				sprTween = new TweenSpriteAlphaObject(mTopSprite);
				sprTween.ease = Ease.Linear;
				sprTween.startValue = 0;
				sprTween.tweenValue = 1;
				sprTween.totalTime = 0.75f;
				mTween.spriteAlphas[0] = sprTween;
				
				sprTween = new TweenSpriteAlphaObject(mMiddleSprite);
				sprTween.ease = Ease.Linear;
				sprTween.startValue = 0;
				sprTween.tweenValue = 1;
				sprTween.totalTime = 0.75f;
				mTween.spriteAlphas[1] = sprTween;
				
				sprTween = new TweenSpriteAlphaObject(mBottomSprite);
				sprTween.ease = Ease.Linear;
				sprTween.startValue = 0;
				sprTween.tweenValue = 1;
				sprTween.totalTime = 0.75f;
				mTween.spriteAlphas[2] = sprTween;
				
				mTween.Start();
			}
			// Buttons from the previous page are freed and destroyed before new ones are made, so
			// each page has one pair.
			if (mContinueButton != null)
			{
				mContinueButton.GetComponent<Button>().FreeButton();
				mSkipButton.GetComponent<Button>().FreeButton();
				Destroy(mContinueButton);
				Destroy(mSkipButton);
			}
			// Instanciate click to continue button here with bottom sprites pos
			mContinueButton = Instantiate(AssetLoader.Load<GameObject>("GUI/Button")) as GameObject;
			mContinueButton.name = "ScenarioDisplay_continue";
			// The continue button gets its own ContinueScript, which turns its clicks into
			// scenario triggers.
			mContinueButton.AddComponent<ContinueScript>();
			Button btn = mContinueButton.GetComponent<Button>();
			
			// Offset from the bottom sprite's position; the skip button below is placed from the
			// top sprite in the same way.
			Vector2 pos = mBottomSprite.GetPosition() + new Vector2(23,10);
			string txt = "CLICK_TO_CONTINUE";
			// Always yields the locale id CLICK_TO_CONTINUE_IOS.
			txt += "_IOS";
			btn.Init("click_continue_normal", "click_continue_down", "click_continue_over", "click_continue_normal", pos, string.Empty, 0, true, false, false, string.Empty, string.Empty,
			         CreateTextLabelForButton(txt)
			         );

			// A new page takes no click before Update sees its tween complete (the next frame at
			// the earliest); while a fade runs, the continue button stays hidden until then.
			mCanClickToContinue = false;
			if (fadeOutMultipleElements || !displayClickToContinue || replaceTextOnly)
			{
				btn.SetVisible(false);
			}
			
			// Add skip button here with topsprite Pos
			mSkipButton = Instantiate(AssetLoader.Load<GameObject>("GUI/Button")) as GameObject;
			mSkipButton.name = "ScenarioDisplay_skip";
			mSkipButton.AddComponent<SkipScript>();
			btn = mSkipButton.GetComponent<Button>();
			
			pos = mTopSprite.GetPosition() + new Vector2(56,84);
			btn.Init("click_skip_normal", "click_skip_down", "click_skip_over", "click_skip_normal", pos, string.Empty, 0, true, false, false, string.Empty, string.Empty,
			         CreateTextLabelForButton("SKIP")
			         );
			// Hidden during fades or when the caller asks for no skip; Update shows it after the
			// tween unless dontDisplaySkip is set.
			if (fadeOutMultipleElements || dontDisplaySkip || replaceTextOnly)
			{
				btn.SetVisible(false);
			}
		}
	}
	
	/// <summary>
	/// Builds a black label from the localized string and its font size; textFromLocal is false
	/// because the text is already localized here.
	/// </summary>
	private static Button.TextLabel CreateTextLabelForButton(string localeID)
	{
		StringSizePair text = LocalizationManager.GetLocalizedText(localeID);
		Button.TextLabel textLabel = new Button.TextLabel();
		textLabel.characterSize = text.fontSize;
		textLabel.color = new Color(0f, 0f, 0f);
		textLabel.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
		textLabel.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
		textLabel.position = new Vector2(0f, 0f);
		textLabel.pressedPositionScale = 0.9f;
		textLabel.pressedScale = 0.9f;
		textLabel.textFromLocal = false;
		textLabel.text = text.str;
		return textLabel;
	}
	
	private void InsertCarriageReturn(float maxWidth)
	{
		TextMesh txtMesh = transform.gameObject.GetComponent<TextMesh>();
		
		StringUtils.WrapText(txtMesh, maxWidth);
	}
	
	/// <summary>
	/// Puts the text at z -630, apart from the -620 of the frame sprites, and starts it fully
	/// transparent, as CloseDialog leaves it.
	/// </summary>
	private void Start()
	{
		TextMesh txtMesh = transform.gameObject.GetComponent<TextMesh>();
		Vector3 pos = transform.gameObject.transform.position;
		pos.z = -630;
		transform.gameObject.transform.position = pos;
		
		FontColor.a = 0;
		txtMesh.renderer.material.color = FontColor;
		
		ScenarioManager.RegisterBeginEvent(OnScenarioEvent);
	}

	/// <summary>
	/// Reacts only to Misc targets named dialog and points the tutorial animation at an offset of
	/// (300, 30) from the top sprite's centre, so a page must be on screen.
	/// </summary>
	public void OnScenarioEvent(ScenarioManager.ScenarioEvent scenarioEvent)
	{
		ScenarioManager.ScenarioAnimationTarget.Misc animationTarget = scenarioEvent.Target as ScenarioManager.ScenarioAnimationTarget.Misc;
		
		if (animationTarget == null)
		{
			return;
		}
		
		if (animationTarget.Target == "dialog")
		{
			TutorialAnimation tutolAnimation = GameObject.Find("TutorialAnimation").GetComponent<TutorialAnimation>();
			
			tutolAnimation.DisplayTutorialAnimation(mTopSprite.GetCenterPosition() + new Vector2(300,30), scenarioEvent.AnimType);
		}
	}
	
	private void Update()
	{
		if (mTopSprite != null)
		{
			mTopSprite.Transform();
			mMiddleSprite.Transform();
			mBottomSprite.Transform();
			
			// Runs on every frame after the tween completes; the top-sprite swap happens only once
			// because mTempTopSprite is then cleared.
			if (mTween.IsTweenCompleted())
			{
				if (!mVisible)
				{
					mVisible = true;
				}
				if (mTempTopSprite != null)
				{
					// The speaker change is finished: the faded-in replacement becomes the top
					// sprite and moves to the frame's layer -1 and z -620.
					mTopSprite.FreeSprite();
					mTopSprite = mTempTopSprite;
					mTopSprite.SetDrawLayer(-1);
					mTopSprite.SetZ(-620);
					mTempTopSprite = null;
				}
				if (mDisplayClickToContinue)
				{
					mCanClickToContinue = true;
					mContinueButton.GetComponent<Button>().SetVisible(true);
				}
				if (!dontDisplaySkip)
				{
					mSkipButton.GetComponent<Button>().SetVisible(true);
				}
			}
		}
		// The replacement is not one of the three frame pieces above, so it is transformed
		// separately while it exists.
		if (mTempTopSprite != null)
			mTempTopSprite.Transform();
	}
}
