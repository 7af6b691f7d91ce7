using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns every tutorial hint sprite it creates and the tween attached to each; all of them live in
/// mCurrentAnimations until a scenario ends or RemoveTutorialAnimations is called.
/// </summary>
public class TutorialAnimation : MonoBehaviour
{
	private struct SpriteAnimation
	{
		public Sprite sprite;

		public UnityTween tweenAnimator;
	}

	/// <summary>
	/// One entry per sprite, so a single hint type can add several entries; the click and hold hint
	/// adds four and the thief hints add three to five.
	/// </summary>
	private List<SpriteAnimation> mCurrentAnimations = new List<SpriteAnimation>();

	private void Start()
	{
		// Hooks the end of every scenario so leftover hints are cleared and do not carry into the
		// next scenario.
		ScenarioManager.RegisterEndEvent(OnScenarioEvent);
	}

	public void OnScenarioEvent(ScenarioManager.ScenarioEvent message)
	{
		RemoveTutorialAnimations();
	}

	/// <summary>
	/// Hides each sprite before freeing it, then empties the list; calling it on an empty list does
	/// nothing, and a later DisplayTutorialAnimation without allowMultiple is accepted again
	/// afterwards.
	/// </summary>
	public void RemoveTutorialAnimations()
	{
		foreach (SpriteAnimation mCurrentAnimation in mCurrentAnimations)
		{
			mCurrentAnimation.sprite.hidden = true;
			mCurrentAnimation.sprite.FreeSprite();
		}
		mCurrentAnimations.Clear();
	}

	/// <summary>
	/// Pausing works per sprite manager rather than per sprite: it turns off the renderer of each
	/// manager that draws a current hint, so any other sprites drawn by the same manager are hidden
	/// too.
	/// </summary>
	public void DoPause(bool pause)
	{
		// A set is used so that a manager shared by several hint sprites has its renderer toggled
		// only once.
		HashSet<SpriteManager> hashSet = new HashSet<SpriteManager>();
		foreach (SpriteAnimation mCurrentAnimation in mCurrentAnimations)
		{
			hashSet.Add(mCurrentAnimation.sprite.manager);
		}
		foreach (SpriteManager item in hashSet)
		{
			item.renderer.enabled = !pause;
		}
	}

	/// <summary>
	/// Single hint overload; it is refused while any hint is already shown.
	/// </summary>
	public bool DisplayTutorialAnimation(Vector2 position, TutorialAnimationType type)
	{
		return DisplayTutorialAnimation(position, type, false);
	}

	/// <summary>
	/// Returns false, creating nothing, when a hint is already shown and allowMultiple is false;
	/// otherwise returns true, even for a type with no case below, which adds nothing.
	/// </summary>
	public bool DisplayTutorialAnimation(Vector2 position, TutorialAnimationType type, bool allowMultiple)
	{
		if (mCurrentAnimations.Count > 0 && !allowMultiple)
		{
			return false;
		}
		switch (type)
		{
		case TutorialAnimationType.arrow_up_left:
		case TutorialAnimationType.arrow_up_right:
		case TutorialAnimationType.arrow_down:
		case TutorialAnimationType.arrow_down_right:
		case TutorialAnimationType.arrow_on_top_up_left:
		case TutorialAnimationType.arrow_on_top_up_right:
		case TutorialAnimationType.arrow_on_top_down:
		case TutorialAnimationType.arrow_on_top_down_right:
		{
			SpriteAnimation item = default(SpriteAnimation);
			// For these eight arrow types the enum name doubles as the sprite name, so renaming an
			// enum member also requires renaming the sprite asset.
			item.sprite = CreateSprite(type.ToString(), position);
			item.tweenAnimator = CreateTweenAnimator(TutoTweenType.arrow, item.sprite);
			mCurrentAnimations.Add(item);
			break;
		}
		case TutorialAnimationType.arrow_on_top_right:
		{
			SpriteAnimation item6 = default(SpriteAnimation);
			// There is no dedicated right-pointing sprite; the downward arrow is rotated 90
			// degrees about Z instead.
			item6.sprite = CreateSprite("arrow_on_top_down", position);
			item6.sprite.clientTransform.eulerAngles = new Vector3(0f, 0f, 90f);
			item6.tweenAnimator = CreateTweenAnimator(TutoTweenType.arrow, item6.sprite);
			mCurrentAnimations.Add(item6);
			break;
		}
		case TutorialAnimationType.click_interaction:
		{
			SpriteAnimation item2 = default(SpriteAnimation);
			item2.sprite = CreateSprite("tuto_hand_top_gui", position);
			item2.tweenAnimator = CreateTweenAnimator(TutoTweenType.hand_click, item2.sprite);
			mCurrentAnimations.Add(item2);
			break;
		}
		case TutorialAnimationType.click_and_hold:
		{
			// The hand is shifted 70 units right; the countdown digits are then placed at -50, +50
			// from this shifted point, so a hint at (100, 200) puts the hand at (170, 200) and the
			// digits at (120, 250).
			position += new Vector2(70f, 0f);
			SpriteAnimation item3 = default(SpriteAnimation);
			item3.sprite = CreateSprite("tuto_hand_top_gui", position);
			item3.sprite.SetDrawLayer(0);
			item3.tweenAnimator = CreateTweenAnimator(TutoTweenType.hand_click_and_hold, item3.sprite);
			mCurrentAnimations.Add(item3);
			item3 = default(SpriteAnimation);
			item3.sprite = CreateSprite("number_two_top_gui", position + new Vector2(-50f, 50f));
			// Digits start at zero scale so they stay invisible until their scale tweens grow them
			// in turn: two at 1.5 s, one at 2 s and zero at 2.5 s.
			item3.sprite.clientTransform.localScale = new Vector3(0f, 0f, 0f);
			// Draw layers 10, 11 and 12 stack the later digits above the earlier ones where they
			// overlap, since all three share one position.
			item3.sprite.SetDrawLayer(10);
			// Transform is called again after the scale is changed so that the zero scale takes
			// effect before the first frame.
			item3.sprite.Transform();
			item3.tweenAnimator = CreateTweenAnimator(TutoTweenType.number_two, item3.sprite);
			mCurrentAnimations.Add(item3);
			item3 = default(SpriteAnimation);
			item3.sprite = CreateSprite("number_one_top_gui", position + new Vector2(-50f, 50f));
			item3.sprite.clientTransform.localScale = new Vector3(0f, 0f, 0f);
			item3.sprite.SetDrawLayer(11);
			item3.sprite.Transform();
			item3.tweenAnimator = CreateTweenAnimator(TutoTweenType.number_one, item3.sprite);
			mCurrentAnimations.Add(item3);
			item3 = default(SpriteAnimation);
			item3.sprite = CreateSprite("number_zero_top_gui", position + new Vector2(-50f, 50f));
			item3.sprite.clientTransform.localScale = new Vector3(0f, 0f, 0f);
			item3.sprite.SetDrawLayer(12);
			item3.sprite.Transform();
			item3.tweenAnimator = CreateTweenAnimator(TutoTweenType.number_zero, item3.sprite);
			mCurrentAnimations.Add(item3);
			break;
		}
		case TutorialAnimationType.arrow_down_click:
		{
			SpriteAnimation item7 = default(SpriteAnimation);
			item7.sprite = CreateSprite("arrow_on_top_down", position);
			item7.sprite.SetDrawLayer(10);
			item7.tweenAnimator = CreateTweenAnimator(TutoTweenType.arrow_click, item7.sprite);
			mCurrentAnimations.Add(item7);
			break;
		}
		case TutorialAnimationType.camel:
		{
			SpriteAnimation item8 = default(SpriteAnimation);
			item8.sprite = CreateSprite("tuto_icon_camel_top_gui", position);
			item8.sprite.SetDrawLayer(0);
			item8.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, item8.sprite);
			mCurrentAnimations.Add(item8);
			item8 = default(SpriteAnimation);
			item8.sprite = CreateSprite("tuto_icon_arrow", position + new Vector2(30f, 2f));
			item8.sprite.SetDrawLayer(0);
			item8.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, item8.sprite);
			mCurrentAnimations.Add(item8);
			break;
		}
		case TutorialAnimationType.elephant:
		{
			SpriteAnimation item13 = default(SpriteAnimation);
			item13.sprite = CreateSprite("tuto_icon_elephant_top_gui", position);
			item13.sprite.SetDrawLayer(0);
			item13.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, item13.sprite);
			mCurrentAnimations.Add(item13);
			item13 = default(SpriteAnimation);
			item13.sprite = CreateSprite("tuto_icon_arrow", position + new Vector2(30f, 2f));
			item13.sprite.SetDrawLayer(0);
			item13.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, item13.sprite);
			mCurrentAnimations.Add(item13);
			break;
		}
		case TutorialAnimationType.destroy:
		{
			SpriteAnimation item14 = default(SpriteAnimation);
			item14.sprite = CreateSprite("tuto_icon_destroy_top_gui", position);
			item14.sprite.SetDrawLayer(0);
			item14.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, item14.sprite);
			mCurrentAnimations.Add(item14);
			item14 = default(SpriteAnimation);
			item14.sprite = CreateSprite("tuto_icon_arrow", position + new Vector2(30f, 2f));
			item14.sprite.SetDrawLayer(0);
			item14.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, item14.sprite);
			mCurrentAnimations.Add(item14);
			break;
		}
		case TutorialAnimationType.thief:
		{
			SpriteAnimation item9 = default(SpriteAnimation);
			item9.sprite = CreateSprite("tuto_icon_thief_top_gui", position);
			item9.sprite.SetDrawLayer(0);
			item9.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, item9.sprite);
			mCurrentAnimations.Add(item9);
			item9 = default(SpriteAnimation);
			item9.sprite = CreateSprite("tuto_icon_arrow", position + new Vector2(30f, 2f));
			item9.sprite.SetDrawLayer(0);
			item9.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, item9.sprite);
			mCurrentAnimations.Add(item9);
			break;
		}
		case TutorialAnimationType.thief_freeze:
		{
			SpriteAnimation item15 = default(SpriteAnimation);
			// The whole thief group is offset by -45, +60 from the requested point before each
			// sprite adds its own offset.
			position += new Vector2(-45f, 60f);
			item15.sprite = CreateSprite("thief_1_top_gui", position + new Vector2(-65f, 20f));
			item15.sprite.SetDrawLayer(0);
			item15.tweenAnimator = CreateTweenAnimator(TutoTweenType.thief_walking, item15.sprite);
			mCurrentAnimations.Add(item15);
			// The struct is reused without being reset; this works because both fields are
			// overwritten before it is added again, and each Add stores a copy.
			item15.sprite = CreateSprite("thief_2_top_gui", position + new Vector2(-65f, 20f));
			// The second thief frame starts fully transparent; the thief_caught alpha tween fades
			// it in at 1.2 s just as thief_walking fades the first frame out, so the two frames
			// swap.
			item15.sprite.SetColor(new Color(0f, 0f, 0f, 0f));
			item15.sprite.SetDrawLayer(0);
			item15.tweenAnimator = CreateTweenAnimator(TutoTweenType.thief_caught, item15.sprite);
			mCurrentAnimations.Add(item15);
			item15 = default(SpriteAnimation);
			item15.sprite = CreateSprite("tuto_hand_top_gui", position + new Vector2(20f, -60f));
			item15.sprite.clientTransform.localScale = new Vector3(1f, 1f, 1f);
			item15.sprite.SetDrawLayer(10);
			item15.tweenAnimator = CreateTweenAnimator(TutoTweenType.cursor_click, item15.sprite);
			mCurrentAnimations.Add(item15);
			item15 = default(SpriteAnimation);
			item15.sprite = CreateSprite("tuto_click_sign_right_top_gui", position + new Vector2(-40f, 30f));
			item15.sprite.SetDrawLayer(10);
			// Click signs start at zero scale and only pop up to 1.2 around 1.2 s, in time with
			// the cursor press.
			item15.sprite.clientTransform.localScale = new Vector3(0f, 0f, 0f);
			item15.tweenAnimator = CreateTweenAnimator(TutoTweenType.mouse_click_right, item15.sprite);
			mCurrentAnimations.Add(item15);
			item15 = default(SpriteAnimation);
			item15.sprite = CreateSprite("tuto_click_sign_left_top_gui", position + new Vector2(-75f, 40f));
			item15.sprite.SetDrawLayer(10);
			item15.sprite.clientTransform.localScale = new Vector3(0f, 0f, 0f);
			item15.tweenAnimator = CreateTweenAnimator(TutoTweenType.mouse_click_left, item15.sprite);
			mCurrentAnimations.Add(item15);
			break;
		}
		case TutorialAnimationType.thief_shake:
		{
			SpriteAnimation item12 = default(SpriteAnimation);
			position += new Vector2(-45f, 60f);
			item12.sprite = CreateSprite("thief_4_top_gui", position + new Vector2(-65f, 25f));
			item12.sprite.SetDrawLayer(0);
			item12.tweenAnimator = CreateTweenAnimator(TutoTweenType.thief_shake_left, item12.sprite);
			mCurrentAnimations.Add(item12);
			item12.sprite = CreateSprite("thief_3_top_gui", position + new Vector2(-65f, 25f));
			// The two shake frames swap alpha at 0.5 s and 1.1 s, while both also slide right and
			// back, so the thief appears to be shaken.
			item12.sprite.SetColor(new Color(0f, 0f, 0f, 0f));
			item12.sprite.SetDrawLayer(0);
			item12.tweenAnimator = CreateTweenAnimator(TutoTweenType.thief_shake_right, item12.sprite);
			mCurrentAnimations.Add(item12);
			item12.sprite = CreateSprite("tuto_hand_top_gui", position + new Vector2(-22f, 0f));
			item12.sprite.SetDrawLayer(1);
			item12.tweenAnimator = CreateTweenAnimator(TutoTweenType.tweenArrowThief, item12.sprite);
			mCurrentAnimations.Add(item12);
			break;
		}
		case TutorialAnimationType.joy:
		{
			SpriteAnimation item10 = default(SpriteAnimation);
			item10.sprite = CreateSprite("tuto_icon_joy_top_gui", position);
			item10.sprite.SetDrawLayer(0);
			item10.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, item10.sprite);
			mCurrentAnimations.Add(item10);
			item10 = default(SpriteAnimation);
			item10.sprite = CreateSprite("tuto_icon_arrow", position + new Vector2(30f, 2f));
			item10.sprite.SetDrawLayer(0);
			item10.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, item10.sprite);
			mCurrentAnimations.Add(item10);
			break;
		}
		case TutorialAnimationType.gold:
		{
			SpriteAnimation item11 = default(SpriteAnimation);
			item11.sprite = CreateSprite("tuto_icon_gold_top_gui", position);
			item11.sprite.SetDrawLayer(0);
			item11.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, item11.sprite);
			mCurrentAnimations.Add(item11);
			item11 = default(SpriteAnimation);
			item11.sprite = CreateSprite("tuto_icon_arrow", position + new Vector2(30f, 2f));
			item11.sprite.SetDrawLayer(0);
			item11.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, item11.sprite);
			mCurrentAnimations.Add(item11);
			break;
		}
		}
		return true;
	}

	/// <summary>
	/// Every hint sprite is made visible, centred on the given point and placed at Z -700 in front
	/// of the scene, then transformed so it appears correctly on its first frame.
	/// </summary>
	private static Sprite CreateSprite(string spriteName, Vector2 position)
	{
		Sprite result = SpriteSet.InstanciateSprite(spriteName);
		result.hidden = false;
		result.SetCenterPosition(position);
		result.SetZ(-700f);
		result.Transform();
		return result;
	}

	/// <summary>
	/// Adds a UnityTween to the sprite's game object and fills its keyframe arrays; delays are
	/// measured from the start of the loop and loopArray repeats the whole sequence. A type with no
	/// case gets a tween with no keyframes.
	/// </summary>
	private static UnityTween CreateTweenAnimator(TutoTweenType type, Sprite sprite)
	{
		UnityTween unityTween = sprite.GetGameObject().AddComponent<UnityTween>();
		switch (type)
		{
		case TutoTweenType.arrow:
		{
			unityTween.scales = new TweenScaleObject[2];
			TweenScaleObject tweenScaleObject = new TweenScaleObject();
			tweenScaleObject.delay = 0f;
			tweenScaleObject.ease = Ease.EaseOutSine;
			tweenScaleObject.totalTime = 0.3f;
			tweenScaleObject.tweenValue.x = 1f;
			tweenScaleObject.tweenValue.y = 1f;
			tweenScaleObject.tweenValue.z = 0f;
			unityTween.scales[0] = tweenScaleObject;
			tweenScaleObject = new TweenScaleObject();
			tweenScaleObject.delay = 0.3f;
			tweenScaleObject.ease = Ease.EaseOutSine;
			tweenScaleObject.totalTime = 0.3f;
			tweenScaleObject.tweenValue.x = 0.8f;
			tweenScaleObject.tweenValue.y = 0.8f;
			tweenScaleObject.tweenValue.z = 0f;
			unityTween.scales[1] = tweenScaleObject;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		case TutoTweenType.arrow_click:
		{
			unityTween.scales = new TweenScaleObject[2];
			TweenScaleObject tweenScaleObject2 = new TweenScaleObject();
			tweenScaleObject2.delay = 0f;
			tweenScaleObject2.ease = Ease.EaseOutSine;
			tweenScaleObject2.totalTime = 0.3f;
			tweenScaleObject2.tweenValue.x = 1f;
			tweenScaleObject2.tweenValue.y = 1f;
			tweenScaleObject2.tweenValue.z = 0f;
			unityTween.scales[0] = tweenScaleObject2;
			tweenScaleObject2 = new TweenScaleObject();
			tweenScaleObject2.delay = 0.3f;
			tweenScaleObject2.ease = Ease.EaseOutSine;
			tweenScaleObject2.totalTime = 0.3f;
			tweenScaleObject2.tweenValue.x = 1.1f;
			tweenScaleObject2.tweenValue.y = 0.8f;
			tweenScaleObject2.tweenValue.z = 0f;
			unityTween.scales[1] = tweenScaleObject2;
			unityTween.positions = new TweenPositionObject[2];
			TweenPositionObject tweenPositionObject = new TweenPositionObject();
			tweenPositionObject.delay = 0f;
			tweenPositionObject.ease = Ease.EaseOutSine;
			tweenPositionObject.totalTime = 0.3f;
			// Position keyframes store Y negated from the sprite's centre position, in the tween's
			// coordinate space; a sprite centred at (100, 200) bobs between Y -200 and -225.
			tweenPositionObject.tweenValue.x = sprite.GetCenterPosition().x;
			tweenPositionObject.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			tweenPositionObject.tweenValue.z = -700f;
			unityTween.positions[0] = tweenPositionObject;
			tweenPositionObject = new TweenPositionObject();
			tweenPositionObject.delay = 0.3f;
			tweenPositionObject.ease = Ease.EaseOutSine;
			tweenPositionObject.totalTime = 0.3f;
			tweenPositionObject.tweenValue.x = sprite.GetCenterPosition().x;
			tweenPositionObject.tweenValue.y = 0f - sprite.GetCenterPosition().y - 25f;
			tweenPositionObject.tweenValue.z = -700f;
			unityTween.positions[1] = tweenPositionObject;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		case TutoTweenType.hand_click:
		{
			unityTween.positions = new TweenPositionObject[2];
			TweenPositionObject tweenPositionObject2 = new TweenPositionObject();
			tweenPositionObject2.delay = 0f;
			tweenPositionObject2.ease = Ease.Linear;
			tweenPositionObject2.totalTime = 1f;
			tweenPositionObject2.tweenValue.x = sprite.GetCenterPosition().x - 50f;
			tweenPositionObject2.tweenValue.y = 0f - sprite.GetCenterPosition().y - 50f;
			// Position tweens also drive Z, so each hint type keeps its own depth here rather than
			// the -700 set in CreateSprite.
			tweenPositionObject2.tweenValue.z = -670f;
			unityTween.positions[0] = tweenPositionObject2;
			tweenPositionObject2 = new TweenPositionObject();
			// The hand moves in from up-left for 1 s and then snaps back onto the target in 0.1 s,
			// which reads as a tap.
			tweenPositionObject2.delay = 1f;
			tweenPositionObject2.ease = Ease.Linear;
			tweenPositionObject2.totalTime = 0.1f;
			tweenPositionObject2.tweenValue.x = sprite.GetCenterPosition().x;
			tweenPositionObject2.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			tweenPositionObject2.tweenValue.z = -670f;
			unityTween.positions[1] = tweenPositionObject2;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		case TutoTweenType.cursor_click:
		{
			unityTween.positions = new TweenPositionObject[3];
			TweenPositionObject tweenPositionObject3 = new TweenPositionObject();
			tweenPositionObject3.delay = 0f;
			tweenPositionObject3.ease = Ease.Linear;
			tweenPositionObject3.totalTime = 1f;
			tweenPositionObject3.tweenValue.x = sprite.GetCenterPosition().x - 50f;
			tweenPositionObject3.tweenValue.y = 0f - sprite.GetCenterPosition().y - 50f;
			tweenPositionObject3.tweenValue.z = -700f;
			unityTween.positions[0] = tweenPositionObject3;
			tweenPositionObject3 = new TweenPositionObject();
			// A second keyframe at the same offset holds the cursor still from 1 s to 2 s before
			// it jumps back; the press scale dip at 1.2 s and 1.3 s falls inside this hold.
			tweenPositionObject3.delay = 1f;
			tweenPositionObject3.ease = Ease.Linear;
			tweenPositionObject3.totalTime = 1f;
			tweenPositionObject3.tweenValue.x = sprite.GetCenterPosition().x - 50f;
			tweenPositionObject3.tweenValue.y = 0f - sprite.GetCenterPosition().y - 50f;
			tweenPositionObject3.tweenValue.z = -700f;
			unityTween.positions[1] = tweenPositionObject3;
			tweenPositionObject3 = new TweenPositionObject();
			tweenPositionObject3.delay = 2f;
			tweenPositionObject3.ease = Ease.Linear;
			tweenPositionObject3.totalTime = 0.1f;
			tweenPositionObject3.tweenValue.x = sprite.GetCenterPosition().x;
			tweenPositionObject3.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			tweenPositionObject3.tweenValue.z = -700f;
			unityTween.positions[2] = tweenPositionObject3;
			unityTween.scales = new TweenScaleObject[2];
			TweenScaleObject tweenScaleObject3 = new TweenScaleObject();
			tweenScaleObject3.delay = 1.2f;
			tweenScaleObject3.ease = Ease.Linear;
			tweenScaleObject3.totalTime = 0.1f;
			tweenScaleObject3.tweenValue.x = 0.8f;
			tweenScaleObject3.tweenValue.y = 0.8f;
			tweenScaleObject3.tweenValue.z = 0.8f;
			unityTween.scales[0] = tweenScaleObject3;
			tweenScaleObject3 = new TweenScaleObject();
			tweenScaleObject3.delay = 1.3f;
			tweenScaleObject3.ease = Ease.Linear;
			tweenScaleObject3.totalTime = 0.1f;
			tweenScaleObject3.tweenValue.x = 1f;
			tweenScaleObject3.tweenValue.y = 1f;
			tweenScaleObject3.tweenValue.z = 1f;
			unityTween.scales[1] = tweenScaleObject3;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		case TutoTweenType.mouse_click_right:
		case TutoTweenType.mouse_click_left:
		{
			unityTween.scales = new TweenScaleObject[3];
			TweenScaleObject tweenScaleObject4 = new TweenScaleObject();
			// Each sign grows at 1.2 s and shrinks at 1.3 s; the third keyframe at 2 s keeps it at
			// zero so the loop restarts from hidden.
			tweenScaleObject4.delay = 1.2f;
			tweenScaleObject4.ease = Ease.Linear;
			tweenScaleObject4.totalTime = 0.1f;
			tweenScaleObject4.tweenValue.x = 1.2f;
			tweenScaleObject4.tweenValue.y = 1.2f;
			tweenScaleObject4.tweenValue.z = 0f;
			unityTween.scales[0] = tweenScaleObject4;
			tweenScaleObject4 = new TweenScaleObject();
			tweenScaleObject4.delay = 1.3f;
			tweenScaleObject4.ease = Ease.Linear;
			tweenScaleObject4.totalTime = 0.2f;
			tweenScaleObject4.tweenValue.x = 0f;
			tweenScaleObject4.tweenValue.y = 0f;
			tweenScaleObject4.tweenValue.z = 0f;
			unityTween.scales[1] = tweenScaleObject4;
			tweenScaleObject4 = new TweenScaleObject();
			tweenScaleObject4.delay = 2f;
			tweenScaleObject4.ease = Ease.Linear;
			tweenScaleObject4.totalTime = 0.1f;
			tweenScaleObject4.tweenValue.x = 0f;
			tweenScaleObject4.tweenValue.y = 0f;
			tweenScaleObject4.tweenValue.z = 0f;
			unityTween.scales[2] = tweenScaleObject4;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		case TutoTweenType.hand_click_and_hold:
		{
			unityTween.positions = new TweenPositionObject[3];
			TweenPositionObject tweenPositionObject4 = new TweenPositionObject();
			tweenPositionObject4.delay = 0f;
			tweenPositionObject4.ease = Ease.Linear;
			tweenPositionObject4.totalTime = 1f;
			tweenPositionObject4.tweenValue.x = sprite.GetCenterPosition().x - 50f;
			tweenPositionObject4.tweenValue.y = 0f - sprite.GetCenterPosition().y - 50f;
			tweenPositionObject4.tweenValue.z = -620f;
			unityTween.positions[0] = tweenPositionObject4;
			tweenPositionObject4 = new TweenPositionObject();
			// Holding at the same offset for 2 s is the "hold" part, and it spans the 1.5 s to 2.9
			// s countdown of the digit sprites.
			tweenPositionObject4.delay = 1f;
			tweenPositionObject4.ease = Ease.Linear;
			tweenPositionObject4.totalTime = 2f;
			tweenPositionObject4.tweenValue.x = sprite.GetCenterPosition().x - 50f;
			tweenPositionObject4.tweenValue.y = 0f - sprite.GetCenterPosition().y - 50f;
			tweenPositionObject4.tweenValue.z = -620f;
			unityTween.positions[1] = tweenPositionObject4;
			tweenPositionObject4 = new TweenPositionObject();
			tweenPositionObject4.delay = 3f;
			tweenPositionObject4.ease = Ease.Linear;
			tweenPositionObject4.totalTime = 0.1f;
			tweenPositionObject4.tweenValue.x = sprite.GetCenterPosition().x;
			tweenPositionObject4.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			tweenPositionObject4.tweenValue.z = -620f;
			unityTween.positions[2] = tweenPositionObject4;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		case TutoTweenType.number_zero:
		{
			unityTween.scales = new TweenScaleObject[3];
			TweenScaleObject tweenScaleObject5 = new TweenScaleObject();
			// Keyframe delays here are not in ascending order, 2.5 s, 3 s then 2.9 s, so the array
			// order and the timing order differ; this digit shows at 2.5 s and is zero again by
			// about 3 s.
			tweenScaleObject5.delay = 2.5f;
			tweenScaleObject5.ease = Ease.Linear;
			tweenScaleObject5.totalTime = 0.1f;
			tweenScaleObject5.tweenValue.x = 1f;
			tweenScaleObject5.tweenValue.y = 1f;
			tweenScaleObject5.tweenValue.z = 0f;
			unityTween.scales[0] = tweenScaleObject5;
			tweenScaleObject5 = new TweenScaleObject();
			tweenScaleObject5.delay = 3f;
			tweenScaleObject5.ease = Ease.Linear;
			tweenScaleObject5.totalTime = 0.1f;
			tweenScaleObject5.tweenValue.x = 0f;
			tweenScaleObject5.tweenValue.y = 0f;
			tweenScaleObject5.tweenValue.z = 0f;
			unityTween.scales[1] = tweenScaleObject5;
			tweenScaleObject5 = new TweenScaleObject();
			tweenScaleObject5.delay = 2.9f;
			tweenScaleObject5.ease = Ease.Linear;
			tweenScaleObject5.totalTime = 0.2f;
			tweenScaleObject5.tweenValue.x = 0f;
			tweenScaleObject5.tweenValue.y = 0f;
			tweenScaleObject5.tweenValue.z = 0f;
			unityTween.scales[2] = tweenScaleObject5;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		case TutoTweenType.thief_walking:
		{
			unityTween.spriteAlphas = new TweenSpriteAlphaObject[2];
			TweenSpriteAlphaObject tweenSpriteAlphaObject = new TweenSpriteAlphaObject(sprite);
			tweenSpriteAlphaObject.delay = 1.2f;
			tweenSpriteAlphaObject.ease = Ease.Linear;
			tweenSpriteAlphaObject.totalTime = 0.1f;
			tweenSpriteAlphaObject.tweenValue = 0f;
			tweenSpriteAlphaObject.startValue = 1f;
			unityTween.spriteAlphas[0] = tweenSpriteAlphaObject;
			tweenSpriteAlphaObject = new TweenSpriteAlphaObject(sprite);
			tweenSpriteAlphaObject.delay = 2f;
			tweenSpriteAlphaObject.ease = Ease.Linear;
			tweenSpriteAlphaObject.totalTime = 0.1f;
			tweenSpriteAlphaObject.tweenValue = 1f;
			tweenSpriteAlphaObject.startValue = 0f;
			unityTween.spriteAlphas[1] = tweenSpriteAlphaObject;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		case TutoTweenType.thief_caught:
		{
			unityTween.spriteAlphas = new TweenSpriteAlphaObject[2];
			TweenSpriteAlphaObject tweenSpriteAlphaObject2 = new TweenSpriteAlphaObject(sprite);
			tweenSpriteAlphaObject2.delay = 1.2f;
			tweenSpriteAlphaObject2.ease = Ease.Linear;
			tweenSpriteAlphaObject2.totalTime = 0.1f;
			tweenSpriteAlphaObject2.tweenValue = 1f;
			tweenSpriteAlphaObject2.startValue = 0f;
			unityTween.spriteAlphas[0] = tweenSpriteAlphaObject2;
			tweenSpriteAlphaObject2 = new TweenSpriteAlphaObject(sprite);
			tweenSpriteAlphaObject2.delay = 2f;
			tweenSpriteAlphaObject2.ease = Ease.Linear;
			tweenSpriteAlphaObject2.totalTime = 0.1f;
			tweenSpriteAlphaObject2.tweenValue = 0f;
			tweenSpriteAlphaObject2.startValue = 1f;
			unityTween.spriteAlphas[1] = tweenSpriteAlphaObject2;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		case TutoTweenType.thief_shake_left:
		{
			unityTween.spriteAlphas = new TweenSpriteAlphaObject[2];
			TweenSpriteAlphaObject tweenSpriteAlphaObject3 = new TweenSpriteAlphaObject(sprite);
			tweenSpriteAlphaObject3.delay = 0.5f;
			tweenSpriteAlphaObject3.ease = Ease.Linear;
			tweenSpriteAlphaObject3.totalTime = 0.1f;
			tweenSpriteAlphaObject3.tweenValue = 0f;
			tweenSpriteAlphaObject3.startValue = 1f;
			unityTween.spriteAlphas[0] = tweenSpriteAlphaObject3;
			tweenSpriteAlphaObject3 = new TweenSpriteAlphaObject(sprite);
			tweenSpriteAlphaObject3.delay = 1.1f;
			tweenSpriteAlphaObject3.ease = Ease.Linear;
			tweenSpriteAlphaObject3.totalTime = 0.1f;
			tweenSpriteAlphaObject3.tweenValue = 1f;
			tweenSpriteAlphaObject3.startValue = 0f;
			unityTween.spriteAlphas[1] = tweenSpriteAlphaObject3;
			unityTween.positions = new TweenPositionObject[2];
			TweenPositionObject tweenPositionObject5 = new TweenPositionObject();
			tweenPositionObject5.delay = 0f;
			tweenPositionObject5.ease = Ease.Linear;
			tweenPositionObject5.totalTime = 0.5f;
			tweenPositionObject5.tweenValue.x = sprite.GetCenterPosition().x + 50f;
			tweenPositionObject5.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			tweenPositionObject5.tweenValue.z = -670f;
			unityTween.positions[0] = tweenPositionObject5;
			tweenPositionObject5 = new TweenPositionObject();
			tweenPositionObject5.delay = 0.6f;
			tweenPositionObject5.ease = Ease.Linear;
			tweenPositionObject5.totalTime = 0.5f;
			tweenPositionObject5.tweenValue.x = sprite.GetCenterPosition().x;
			tweenPositionObject5.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			tweenPositionObject5.tweenValue.z = -670f;
			unityTween.positions[1] = tweenPositionObject5;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		case TutoTweenType.thief_shake_right:
		{
			unityTween.spriteAlphas = new TweenSpriteAlphaObject[2];
			TweenSpriteAlphaObject tweenSpriteAlphaObject4 = new TweenSpriteAlphaObject(sprite);
			tweenSpriteAlphaObject4.delay = 0.5f;
			tweenSpriteAlphaObject4.ease = Ease.Linear;
			tweenSpriteAlphaObject4.totalTime = 0.1f;
			tweenSpriteAlphaObject4.tweenValue = 1f;
			tweenSpriteAlphaObject4.startValue = 0f;
			unityTween.spriteAlphas[0] = tweenSpriteAlphaObject4;
			tweenSpriteAlphaObject4 = new TweenSpriteAlphaObject(sprite);
			tweenSpriteAlphaObject4.delay = 1.1f;
			tweenSpriteAlphaObject4.ease = Ease.Linear;
			tweenSpriteAlphaObject4.totalTime = 0.1f;
			tweenSpriteAlphaObject4.tweenValue = 0f;
			tweenSpriteAlphaObject4.startValue = 1f;
			unityTween.spriteAlphas[1] = tweenSpriteAlphaObject4;
			unityTween.positions = new TweenPositionObject[2];
			TweenPositionObject tweenPositionObject6 = new TweenPositionObject();
			tweenPositionObject6.delay = 0f;
			tweenPositionObject6.ease = Ease.Linear;
			tweenPositionObject6.totalTime = 0.5f;
			tweenPositionObject6.tweenValue.x = sprite.GetCenterPosition().x + 50f;
			tweenPositionObject6.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			tweenPositionObject6.tweenValue.z = -670f;
			unityTween.positions[0] = tweenPositionObject6;
			tweenPositionObject6 = new TweenPositionObject();
			tweenPositionObject6.delay = 0.6f;
			tweenPositionObject6.ease = Ease.Linear;
			tweenPositionObject6.totalTime = 0.5f;
			tweenPositionObject6.tweenValue.x = sprite.GetCenterPosition().x;
			tweenPositionObject6.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			tweenPositionObject6.tweenValue.z = -670f;
			unityTween.positions[1] = tweenPositionObject6;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		case TutoTweenType.tweenArrowThief:
		{
			unityTween.positions = new TweenPositionObject[3];
			TweenPositionObject tweenPositionObject7 = new TweenPositionObject();
			tweenPositionObject7.delay = 0f;
			tweenPositionObject7.ease = Ease.Linear;
			tweenPositionObject7.totalTime = 0.5f;
			tweenPositionObject7.tweenValue.x = sprite.GetCenterPosition().x + 50f;
			tweenPositionObject7.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			tweenPositionObject7.tweenValue.z = -680f;
			unityTween.positions[0] = tweenPositionObject7;
			// Slot 1 briefly shares the first keyframe object and is then replaced below; only
			// slot 0 keeps it.
			unityTween.positions[1] = tweenPositionObject7;
			tweenPositionObject7 = new TweenPositionObject();
			tweenPositionObject7.delay = 0.6f;
			tweenPositionObject7.ease = Ease.Linear;
			tweenPositionObject7.totalTime = 0.5f;
			tweenPositionObject7.tweenValue.x = sprite.GetCenterPosition().x;
			tweenPositionObject7.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			tweenPositionObject7.tweenValue.z = -680f;
			unityTween.positions[1] = tweenPositionObject7;
			tweenPositionObject7 = new TweenPositionObject();
			tweenPositionObject7.delay = 1.1f;
			tweenPositionObject7.ease = Ease.Linear;
			tweenPositionObject7.totalTime = 0.1f;
			tweenPositionObject7.tweenValue.x = sprite.GetCenterPosition().x;
			tweenPositionObject7.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			tweenPositionObject7.tweenValue.z = -680f;
			unityTween.positions[2] = tweenPositionObject7;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		case TutoTweenType.number_one:
		{
			unityTween.scales = new TweenScaleObject[3];
			TweenScaleObject tweenScaleObject6 = new TweenScaleObject();
			tweenScaleObject6.delay = 2f;
			tweenScaleObject6.ease = Ease.Linear;
			tweenScaleObject6.totalTime = 0.1f;
			tweenScaleObject6.tweenValue.x = 1f;
			tweenScaleObject6.tweenValue.y = 1f;
			tweenScaleObject6.tweenValue.z = 0f;
			unityTween.scales[0] = tweenScaleObject6;
			tweenScaleObject6 = new TweenScaleObject();
			tweenScaleObject6.delay = 2.5f;
			tweenScaleObject6.ease = Ease.Linear;
			tweenScaleObject6.totalTime = 0.1f;
			tweenScaleObject6.tweenValue.x = 0f;
			tweenScaleObject6.tweenValue.y = 0f;
			tweenScaleObject6.tweenValue.z = 0f;
			unityTween.scales[1] = tweenScaleObject6;
			tweenScaleObject6 = new TweenScaleObject();
			tweenScaleObject6.delay = 2.9f;
			tweenScaleObject6.ease = Ease.Linear;
			tweenScaleObject6.totalTime = 0.2f;
			tweenScaleObject6.tweenValue.x = 0f;
			tweenScaleObject6.tweenValue.y = 0f;
			tweenScaleObject6.tweenValue.z = 0f;
			unityTween.scales[2] = tweenScaleObject6;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		case TutoTweenType.number_two:
		{
			unityTween.scales = new TweenScaleObject[3];
			TweenScaleObject tweenScaleObject7 = new TweenScaleObject();
			tweenScaleObject7.delay = 1.5f;
			tweenScaleObject7.ease = Ease.Linear;
			tweenScaleObject7.totalTime = 0.1f;
			tweenScaleObject7.tweenValue.x = 1f;
			tweenScaleObject7.tweenValue.y = 1f;
			tweenScaleObject7.tweenValue.z = 0f;
			unityTween.scales[0] = tweenScaleObject7;
			tweenScaleObject7 = new TweenScaleObject();
			tweenScaleObject7.delay = 2f;
			tweenScaleObject7.ease = Ease.Linear;
			tweenScaleObject7.totalTime = 0.2f;
			tweenScaleObject7.tweenValue.x = 0f;
			tweenScaleObject7.tweenValue.y = 0f;
			tweenScaleObject7.tweenValue.z = 0f;
			unityTween.scales[1] = tweenScaleObject7;
			tweenScaleObject7 = new TweenScaleObject();
			tweenScaleObject7.delay = 2.9f;
			tweenScaleObject7.ease = Ease.Linear;
			tweenScaleObject7.totalTime = 0.2f;
			tweenScaleObject7.tweenValue.x = 0f;
			tweenScaleObject7.tweenValue.y = 0f;
			tweenScaleObject7.tweenValue.z = 0f;
			unityTween.scales[2] = tweenScaleObject7;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		case TutoTweenType.bounce:
		{
			unityTween.positions = new TweenPositionObject[2];
			TweenPositionObject tweenPositionObject8 = new TweenPositionObject();
			tweenPositionObject8.delay = 0f;
			tweenPositionObject8.ease = Ease.EaseInSine;
			tweenPositionObject8.totalTime = 0.25f;
			tweenPositionObject8.tweenValue.x = sprite.GetCenterPosition().x;
			tweenPositionObject8.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			tweenPositionObject8.tweenValue.z = -620f;
			unityTween.positions[0] = tweenPositionObject8;
			tweenPositionObject8 = new TweenPositionObject();
			tweenPositionObject8.delay = 0.25f;
			tweenPositionObject8.ease = Ease.EaseOutSine;
			tweenPositionObject8.totalTime = 0.25f;
			tweenPositionObject8.tweenValue.x = sprite.GetCenterPosition().x;
			// A +10 offset in the negated Y space moves the icon 10 units up or down from its rest
			// point, with eased in and out halves of 0.25 s each.
			tweenPositionObject8.tweenValue.y = 0f - sprite.GetCenterPosition().y + 10f;
			tweenPositionObject8.tweenValue.z = -620f;
			unityTween.positions[1] = tweenPositionObject8;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		}
		return unityTween;
	}

	/// <summary>
	/// Re-applies every hint sprite's transform each frame so that the values changed by the tweens
	/// show up on screen.
	/// </summary>
	private void Update()
	{
		foreach (SpriteAnimation mCurrentAnimation in mCurrentAnimations)
		{
			mCurrentAnimation.sprite.Transform();
		}
	}
}
