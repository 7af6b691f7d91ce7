/*
 * Shows tutorial hints at a given screen position. Each request creates one or more sprites from
 * SpriteSet and attaches to each a looping UnityTween, whose scale, position or alpha keyframes
 * depend on the hint type. Every sprite created is recorded in mCurrentAnimations, the state that
 * all other methods share. Update pushes each sprite's transform every frame, DoPause switches the
 * renderers of their sprite managers, and RemoveTutorialAnimations hides and frees them all. Start
 * ties that removal to the scenario end event, so hints are cleared when a scenario ends without a
 * separate call.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialAnimation : MonoBehaviour
{
	/// <summary>
	/// Pairs a hint sprite with the UnityTween component that CreateTweenAnimator added to that
	/// sprite's game object. Because this is a struct, List.Add stores a copy, so a local variable
	/// can be refilled for the next sprite without changing entries already added.
	/// </summary>
	private struct SpriteAnimation
	{
		public Sprite sprite;

		public UnityTween tweenAnimator;
	}

	/// <summary>
	/// Holds every hint sprite now shown, in creation order, and a multi-sprite hint adds several
	/// entries. While the list holds anything, DisplayTutorialAnimation refuses new hints unless
	/// allowMultiple is true. Only RemoveTutorialAnimations empties it.
	/// </summary>
	private List<SpriteAnimation> mCurrentAnimations = new List<SpriteAnimation>();

	private void Start()
	{
		// Subscribes to the scenario end event, so any hints still on screen are removed when
		// ScenarioManager raises it.
		ScenarioManager.RegisterEndEvent(OnScenarioEvent);
	}

	/// <summary>
	/// The message content is ignored, so any end event clears every hint.
	/// </summary>
	public void OnScenarioEvent(ScenarioManager.ScenarioEvent message)
	{
		RemoveTutorialAnimations();
	}

	/// <summary>
	/// Hides and frees each sprite, then clears the list. Clearing it means no entry refers to a
	/// freed sprite, and the next DisplayTutorialAnimation call is no longer blocked. On an empty
	/// list it does nothing.
	/// </summary>
	public void RemoveTutorialAnimations()
	{
		foreach (SpriteAnimation hint in mCurrentAnimations)
		{
			hint.sprite.hidden = true;
			hint.sprite.FreeSprite();
		}
		mCurrentAnimations.Clear();
	}

	/// <summary>
	/// Pausing disables the renderer of each sprite manager that draws a current hint, and
	/// unpausing enables it again. The HashSet takes each manager once even when several hint
	/// sprites share it, so each renderer is switched a single time. The whole renderer of a
	/// manager is toggled, not single sprites. With no hints, nothing changes.
	/// </summary>
	public void DoPause(bool pause)
	{
		HashSet<SpriteManager> managers = new HashSet<SpriteManager>();
		foreach (SpriteAnimation hint in mCurrentAnimations)
		{
			managers.Add(hint.sprite.manager);
		}
		foreach (SpriteManager manager in managers)
		{
			manager.renderer.enabled = !pause;
		}
	}

	/// <summary>
	/// Single-hint overload: it passes allowMultiple as false, so it fails while another hint is
	/// still shown.
	/// </summary>
	public bool DisplayTutorialAnimation(Vector2 position, TutorialAnimationType type)
	{
		return DisplayTutorialAnimation(position, type, false);
	}

	/// <summary>
	/// Returns false and creates nothing when hints are already shown and allowMultiple is false.
	/// Otherwise it returns true, also for a type with no case below, which adds no sprite. The
	/// position is the sprite center passed to CreateSprite, and several cases shift it or add
	/// offsets first.
	/// </summary>
	public bool DisplayTutorialAnimation(Vector2 position, TutorialAnimationType type, bool allowMultiple)
	{
		if (mCurrentAnimations.Count > 0 && !allowMultiple)
		{
			return false;
		}
		switch (type)
		{
		// These eight members look up a sprite whose name is the member's own name from ToString,
		// each with the arrow pulse tween.
		case TutorialAnimationType.arrow_up_left:
		case TutorialAnimationType.arrow_up_right:
		case TutorialAnimationType.arrow_down:
		case TutorialAnimationType.arrow_down_right:
		case TutorialAnimationType.arrow_on_top_up_left:
		case TutorialAnimationType.arrow_on_top_up_right:
		case TutorialAnimationType.arrow_on_top_down:
		case TutorialAnimationType.arrow_on_top_down_right:
		{
			SpriteAnimation hint = default(SpriteAnimation);
			hint.sprite = CreateSprite(type.ToString(), position);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.arrow, hint.sprite);
			mCurrentAnimations.Add(hint);
			break;
		}
		// Has no sprite of its own: it reuses the arrow_on_top_down asset rotated 90 degrees about
		// Z, with the same pulse.
		case TutorialAnimationType.arrow_on_top_right:
		{
			SpriteAnimation hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("arrow_on_top_down", position);
			hint.sprite.clientTransform.eulerAngles = new Vector3(0f, 0f, 90f);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.arrow, hint.sprite);
			mCurrentAnimations.Add(hint);
			break;
		}
		// A single hand sprite that moves to an offset point and back, driven by the hand_click
		// tween.
		case TutorialAnimationType.click_interaction:
		{
			SpriteAnimation hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_hand_top_gui", position);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.hand_click, hint.sprite);
			mCurrentAnimations.Add(hint);
			break;
		}
		// Shows a hand plus a 2, 1, 0 countdown. The point first moves 70 along x, and the digits
		// sit at a further (-50, 50). For a position of (100, 200) the hand is centered at (170,
		// 200) and every digit at (120, 250). The digits start at scale zero and appear only when
		// their tweens scale them up. They use draw layers 10, 11 and 12, while the hand stays on
		// layer 0.
		case TutorialAnimationType.click_and_hold:
		{
			position += new Vector2(70f, 0f);
			SpriteAnimation hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_hand_top_gui", position);
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.hand_click_and_hold, hint.sprite);
			mCurrentAnimations.Add(hint);
			hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("number_two_top_gui", position + new Vector2(-50f, 50f));
			hint.sprite.clientTransform.localScale = new Vector3(0f, 0f, 0f);
			hint.sprite.SetDrawLayer(10);
			// Transform is called after the scale change so that it takes effect, as CreateSprite
			// does for its own settings.
			hint.sprite.Transform();
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.number_two, hint.sprite);
			mCurrentAnimations.Add(hint);
			hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("number_one_top_gui", position + new Vector2(-50f, 50f));
			hint.sprite.clientTransform.localScale = new Vector3(0f, 0f, 0f);
			hint.sprite.SetDrawLayer(11);
			hint.sprite.Transform();
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.number_one, hint.sprite);
			mCurrentAnimations.Add(hint);
			hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("number_zero_top_gui", position + new Vector2(-50f, 50f));
			hint.sprite.clientTransform.localScale = new Vector3(0f, 0f, 0f);
			hint.sprite.SetDrawLayer(12);
			hint.sprite.Transform();
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.number_zero, hint.sprite);
			mCurrentAnimations.Add(hint);
			break;
		}
		// Uses the same asset as arrow_on_top_down, but on draw layer 10 and driven by the
		// arrow_click tween, which adds a squash and a 25-unit move to the pulse.
		case TutorialAnimationType.arrow_down_click:
		{
			SpriteAnimation hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("arrow_on_top_down", position);
			hint.sprite.SetDrawLayer(10);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.arrow_click, hint.sprite);
			mCurrentAnimations.Add(hint);
			break;
		}
		// Icon-plus-arrow layout, shared by camel, elephant, destroy, thief, joy and gold. The
		// icon sits at the position and tuto_icon_arrow at 30 along x and 2 along y from it. Both
		// use layer 0 and the same bounce tween, so they bob together.
		case TutorialAnimationType.camel:
		{
			SpriteAnimation hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_icon_camel_top_gui", position);
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, hint.sprite);
			mCurrentAnimations.Add(hint);
			hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_icon_arrow", position + new Vector2(30f, 2f));
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, hint.sprite);
			mCurrentAnimations.Add(hint);
			break;
		}
		// Same icon-plus-arrow layout as camel, with the elephant icon.
		case TutorialAnimationType.elephant:
		{
			SpriteAnimation hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_icon_elephant_top_gui", position);
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, hint.sprite);
			mCurrentAnimations.Add(hint);
			hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_icon_arrow", position + new Vector2(30f, 2f));
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, hint.sprite);
			mCurrentAnimations.Add(hint);
			break;
		}
		// Same icon-plus-arrow layout as camel, with the destroy icon.
		case TutorialAnimationType.destroy:
		{
			SpriteAnimation hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_icon_destroy_top_gui", position);
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, hint.sprite);
			mCurrentAnimations.Add(hint);
			hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_icon_arrow", position + new Vector2(30f, 2f));
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, hint.sprite);
			mCurrentAnimations.Add(hint);
			break;
		}
		// Same icon-plus-arrow layout as camel, with the thief icon.
		case TutorialAnimationType.thief:
		{
			SpriteAnimation hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_icon_thief_top_gui", position);
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, hint.sprite);
			mCurrentAnimations.Add(hint);
			hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_icon_arrow", position + new Vector2(30f, 2f));
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, hint.sprite);
			mCurrentAnimations.Add(hint);
			break;
		}
		// Freeze demo with five sprites. The point is shifted by (-45, 60) first, and all offsets
		// below are relative to the shifted point. For (100, 200) it becomes (55, 260): the two
		// thief frames sit at (-10, 280), the hand at (75, 200), and the click signs at (15, 290)
		// and (-20, 300).
		case TutorialAnimationType.thief_freeze:
		{
			SpriteAnimation hint = default(SpriteAnimation);
			position += new Vector2(-45f, 60f);
			hint.sprite = CreateSprite("thief_1_top_gui", position + new Vector2(-65f, 20f));
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.thief_walking, hint.sprite);
			mCurrentAnimations.Add(hint);
			// The struct is reused here without a reset. The previous entry is unaffected because
			// Add stored a copy. The two thief frames share one place, and their alpha tweens swap
			// which one is visible.
			hint.sprite = CreateSprite("thief_2_top_gui", position + new Vector2(-65f, 20f));
			// Starts with a zero-alpha color, so only thief_1 shows until 1.2 s. At that time
			// thief_caught fades this frame in and thief_walking fades thief_1 out, and both swap
			// back at 2 s.
			hint.sprite.SetColor(new Color(0f, 0f, 0f, 0f));
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.thief_caught, hint.sprite);
			mCurrentAnimations.Add(hint);
			hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_hand_top_gui", position + new Vector2(20f, -60f));
			// The hand keeps scale 1, while the two click signs start at scale zero. The
			// cursor_click and mouse_click tweens then time the hand press and the sign pop to 1.2
			// s, the same moment as the thief swap.
			hint.sprite.clientTransform.localScale = new Vector3(1f, 1f, 1f);
			hint.sprite.SetDrawLayer(10);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.cursor_click, hint.sprite);
			mCurrentAnimations.Add(hint);
			hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_click_sign_right_top_gui", position + new Vector2(-40f, 30f));
			hint.sprite.SetDrawLayer(10);
			hint.sprite.clientTransform.localScale = new Vector3(0f, 0f, 0f);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.mouse_click_right, hint.sprite);
			mCurrentAnimations.Add(hint);
			hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_click_sign_left_top_gui", position + new Vector2(-75f, 40f));
			hint.sprite.SetDrawLayer(10);
			hint.sprite.clientTransform.localScale = new Vector3(0f, 0f, 0f);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.mouse_click_left, hint.sprite);
			mCurrentAnimations.Add(hint);
			break;
		}
		// Shake demo with the same (-45, 60) shift. Two thief frames sit at a further (-65, 25),
		// swap visibility at 0.5 s and swap back at 1.1 s, while both slide 50 along x and return.
		// A hand at (-22, 0) on layer 1 follows the same slide.
		case TutorialAnimationType.thief_shake:
		{
			SpriteAnimation hint = default(SpriteAnimation);
			position += new Vector2(-45f, 60f);
			hint.sprite = CreateSprite("thief_4_top_gui", position + new Vector2(-65f, 25f));
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.thief_shake_left, hint.sprite);
			mCurrentAnimations.Add(hint);
			hint.sprite = CreateSprite("thief_3_top_gui", position + new Vector2(-65f, 25f));
			// Starts with zero alpha. thief_shake_right fades it in while thief_shake_left fades
			// thief_4 out.
			hint.sprite.SetColor(new Color(0f, 0f, 0f, 0f));
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.thief_shake_right, hint.sprite);
			mCurrentAnimations.Add(hint);
			hint.sprite = CreateSprite("tuto_hand_top_gui", position + new Vector2(-22f, 0f));
			hint.sprite.SetDrawLayer(1);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.tweenArrowThief, hint.sprite);
			mCurrentAnimations.Add(hint);
			break;
		}
		// Same icon-plus-arrow layout as camel, with the joy icon.
		case TutorialAnimationType.joy:
		{
			SpriteAnimation hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_icon_joy_top_gui", position);
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, hint.sprite);
			mCurrentAnimations.Add(hint);
			hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_icon_arrow", position + new Vector2(30f, 2f));
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, hint.sprite);
			mCurrentAnimations.Add(hint);
			break;
		}
		// Same icon-plus-arrow layout as camel, with the gold icon.
		case TutorialAnimationType.gold:
		{
			SpriteAnimation hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_icon_gold_top_gui", position);
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, hint.sprite);
			mCurrentAnimations.Add(hint);
			hint = default(SpriteAnimation);
			hint.sprite = CreateSprite("tuto_icon_arrow", position + new Vector2(30f, 2f));
			hint.sprite.SetDrawLayer(0);
			hint.tweenAnimator = CreateTweenAnimator(TutoTweenType.bounce, hint.sprite);
			mCurrentAnimations.Add(hint);
			break;
		}
		}
		return true;
	}

	/// <summary>
	/// Instantiates the named sprite from SpriteSet, makes it visible, centers it on the position
	/// at Z -700, and calls Transform so these settings take effect before the sprite is returned.
	/// Position tweens then carry their own Z values, such as -620, -670 or -680.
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
	/// Adds a new UnityTween component to the sprite's game object and fills its keyframe arrays
	/// for the given type. Each keyframe sets a delay, a duration in totalTime, an easing and a
	/// target in tweenValue. loopArray makes the sequence repeat, and Start is called directly once
	/// the arrays are filled. A type with no case returns the component with no keyframes set.
	/// </summary>
	private static UnityTween CreateTweenAnimator(TutoTweenType type, Sprite sprite)
	{
		UnityTween unityTween = sprite.GetGameObject().AddComponent<UnityTween>();
		switch (type)
		{
		// Pulse: scales to 1 over 0.3 s, then from 0.3 s shrinks to 0.8 over 0.3 s, and repeats.
		// Scale keyframes here set z to 0.
		case TutoTweenType.arrow:
		{
			unityTween.scales = new TweenScaleObject[2];
			TweenScaleObject scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 0f;
			scaleKeyframe.ease = Ease.EaseOutSine;
			scaleKeyframe.totalTime = 0.3f;
			scaleKeyframe.tweenValue.x = 1f;
			scaleKeyframe.tweenValue.y = 1f;
			scaleKeyframe.tweenValue.z = 0f;
			unityTween.scales[0] = scaleKeyframe;
			scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 0.3f;
			scaleKeyframe.ease = Ease.EaseOutSine;
			scaleKeyframe.totalTime = 0.3f;
			scaleKeyframe.tweenValue.x = 0.8f;
			scaleKeyframe.tweenValue.y = 0.8f;
			scaleKeyframe.tweenValue.z = 0f;
			unityTween.scales[1] = scaleKeyframe;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		// Pulses with a squash to (1.1, 0.8) and also moves 25 units. Position keyframes negate
		// the center y, so tween positions use a y axis flipped relative to SetCenterPosition. For
		// a center of (100, 200) the targets are (100, -200, -700), then (100, -225, -700).
		case TutoTweenType.arrow_click:
		{
			unityTween.scales = new TweenScaleObject[2];
			TweenScaleObject scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 0f;
			scaleKeyframe.ease = Ease.EaseOutSine;
			scaleKeyframe.totalTime = 0.3f;
			scaleKeyframe.tweenValue.x = 1f;
			scaleKeyframe.tweenValue.y = 1f;
			scaleKeyframe.tweenValue.z = 0f;
			unityTween.scales[0] = scaleKeyframe;
			scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 0.3f;
			scaleKeyframe.ease = Ease.EaseOutSine;
			scaleKeyframe.totalTime = 0.3f;
			scaleKeyframe.tweenValue.x = 1.1f;
			scaleKeyframe.tweenValue.y = 0.8f;
			scaleKeyframe.tweenValue.z = 0f;
			unityTween.scales[1] = scaleKeyframe;
			unityTween.positions = new TweenPositionObject[2];
			TweenPositionObject positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 0f;
			positionKeyframe.ease = Ease.EaseOutSine;
			positionKeyframe.totalTime = 0.3f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			positionKeyframe.tweenValue.z = -700f;
			unityTween.positions[0] = positionKeyframe;
			positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 0.3f;
			positionKeyframe.ease = Ease.EaseOutSine;
			positionKeyframe.totalTime = 0.3f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y - 25f;
			positionKeyframe.tweenValue.z = -700f;
			unityTween.positions[1] = positionKeyframe;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		// Moves over 1 s to the center offset by -50 on both tween axes, then at 1 s returns to
		// the center in 0.1 s. For a center of (300, 100) the targets are (250, -150, -670), then
		// (300, -100, -670).
		case TutoTweenType.hand_click:
		{
			unityTween.positions = new TweenPositionObject[2];
			TweenPositionObject positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 0f;
			positionKeyframe.ease = Ease.Linear;
			positionKeyframe.totalTime = 1f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x - 50f;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y - 50f;
			positionKeyframe.tweenValue.z = -670f;
			unityTween.positions[0] = positionKeyframe;
			positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 1f;
			positionKeyframe.ease = Ease.Linear;
			positionKeyframe.totalTime = 0.1f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			positionKeyframe.tweenValue.z = -670f;
			unityTween.positions[1] = positionKeyframe;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		// Works like hand_click, with a second keyframe that holds the offset point from 1 s to 2
		// s before the return at 2 s. The scale dips to 0.8 at 1.2 s and returns to 1 at 1.3 s,
		// the same times at which the thief_freeze click signs pop.
		case TutoTweenType.cursor_click:
		{
			unityTween.positions = new TweenPositionObject[3];
			TweenPositionObject positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 0f;
			positionKeyframe.ease = Ease.Linear;
			positionKeyframe.totalTime = 1f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x - 50f;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y - 50f;
			positionKeyframe.tweenValue.z = -700f;
			unityTween.positions[0] = positionKeyframe;
			positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 1f;
			positionKeyframe.ease = Ease.Linear;
			positionKeyframe.totalTime = 1f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x - 50f;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y - 50f;
			positionKeyframe.tweenValue.z = -700f;
			unityTween.positions[1] = positionKeyframe;
			positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 2f;
			positionKeyframe.ease = Ease.Linear;
			positionKeyframe.totalTime = 0.1f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			positionKeyframe.tweenValue.z = -700f;
			unityTween.positions[2] = positionKeyframe;
			unityTween.scales = new TweenScaleObject[2];
			TweenScaleObject scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 1.2f;
			scaleKeyframe.ease = Ease.Linear;
			scaleKeyframe.totalTime = 0.1f;
			scaleKeyframe.tweenValue.x = 0.8f;
			scaleKeyframe.tweenValue.y = 0.8f;
			scaleKeyframe.tweenValue.z = 0.8f;
			unityTween.scales[0] = scaleKeyframe;
			scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 1.3f;
			scaleKeyframe.ease = Ease.Linear;
			scaleKeyframe.totalTime = 0.1f;
			scaleKeyframe.tweenValue.x = 1f;
			scaleKeyframe.tweenValue.y = 1f;
			scaleKeyframe.tweenValue.z = 1f;
			unityTween.scales[1] = scaleKeyframe;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		// Shared by both click signs. The sign grows to 1.2 at 1.2 s, shrinks to 0 from 1.3 s over
		// 0.2 s, and the keyframe at 2 s keeps it at 0. Since the sprites start at scale 0, each
		// sign is visible only briefly in each cycle.
		case TutoTweenType.mouse_click_right:
		case TutoTweenType.mouse_click_left:
		{
			unityTween.scales = new TweenScaleObject[3];
			TweenScaleObject scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 1.2f;
			scaleKeyframe.ease = Ease.Linear;
			scaleKeyframe.totalTime = 0.1f;
			scaleKeyframe.tweenValue.x = 1.2f;
			scaleKeyframe.tweenValue.y = 1.2f;
			scaleKeyframe.tweenValue.z = 0f;
			unityTween.scales[0] = scaleKeyframe;
			scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 1.3f;
			scaleKeyframe.ease = Ease.Linear;
			scaleKeyframe.totalTime = 0.2f;
			scaleKeyframe.tweenValue.x = 0f;
			scaleKeyframe.tweenValue.y = 0f;
			scaleKeyframe.tweenValue.z = 0f;
			unityTween.scales[1] = scaleKeyframe;
			scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 2f;
			scaleKeyframe.ease = Ease.Linear;
			scaleKeyframe.totalTime = 0.1f;
			scaleKeyframe.tweenValue.x = 0f;
			scaleKeyframe.tweenValue.y = 0f;
			scaleKeyframe.tweenValue.z = 0f;
			unityTween.scales[2] = scaleKeyframe;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		// Works like hand_click, but holds the offset point for 2 s, from 1 s to 3 s, before the
		// return. The countdown digits fill that span: two at 1.5 s, one at 2 s and zero at 2.5 s.
		case TutoTweenType.hand_click_and_hold:
		{
			unityTween.positions = new TweenPositionObject[3];
			TweenPositionObject positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 0f;
			positionKeyframe.ease = Ease.Linear;
			positionKeyframe.totalTime = 1f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x - 50f;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y - 50f;
			positionKeyframe.tweenValue.z = -620f;
			unityTween.positions[0] = positionKeyframe;
			positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 1f;
			positionKeyframe.ease = Ease.Linear;
			positionKeyframe.totalTime = 2f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x - 50f;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y - 50f;
			positionKeyframe.tweenValue.z = -620f;
			unityTween.positions[1] = positionKeyframe;
			positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 3f;
			positionKeyframe.ease = Ease.Linear;
			positionKeyframe.totalTime = 0.1f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			positionKeyframe.tweenValue.z = -620f;
			unityTween.positions[2] = positionKeyframe;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		// Last countdown digit: reaches full scale at 2.5 s and drops back to 0 at 3 s, when the
		// hand returns.
		case TutoTweenType.number_zero:
		{
			unityTween.scales = new TweenScaleObject[3];
			TweenScaleObject scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 2.5f;
			scaleKeyframe.ease = Ease.Linear;
			scaleKeyframe.totalTime = 0.1f;
			scaleKeyframe.tweenValue.x = 1f;
			scaleKeyframe.tweenValue.y = 1f;
			scaleKeyframe.tweenValue.z = 0f;
			unityTween.scales[0] = scaleKeyframe;
			scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 3f;
			scaleKeyframe.ease = Ease.Linear;
			scaleKeyframe.totalTime = 0.1f;
			scaleKeyframe.tweenValue.x = 0f;
			scaleKeyframe.tweenValue.y = 0f;
			scaleKeyframe.tweenValue.z = 0f;
			unityTween.scales[1] = scaleKeyframe;
			scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 2.9f;
			scaleKeyframe.ease = Ease.Linear;
			scaleKeyframe.totalTime = 0.2f;
			scaleKeyframe.tweenValue.x = 0f;
			scaleKeyframe.tweenValue.y = 0f;
			scaleKeyframe.tweenValue.z = 0f;
			unityTween.scales[2] = scaleKeyframe;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		// Alpha goes from 1 to 0 at 1.2 s and back to 1 at 2 s. thief_caught runs the mirror image
		// on the overlapping frame, so the two frames swap.
		case TutoTweenType.thief_walking:
		{
			unityTween.spriteAlphas = new TweenSpriteAlphaObject[2];
			TweenSpriteAlphaObject alphaKeyframe = new TweenSpriteAlphaObject(sprite);
			alphaKeyframe.delay = 1.2f;
			alphaKeyframe.ease = Ease.Linear;
			alphaKeyframe.totalTime = 0.1f;
			alphaKeyframe.tweenValue = 0f;
			alphaKeyframe.startValue = 1f;
			unityTween.spriteAlphas[0] = alphaKeyframe;
			alphaKeyframe = new TweenSpriteAlphaObject(sprite);
			alphaKeyframe.delay = 2f;
			alphaKeyframe.ease = Ease.Linear;
			alphaKeyframe.totalTime = 0.1f;
			alphaKeyframe.tweenValue = 1f;
			alphaKeyframe.startValue = 0f;
			unityTween.spriteAlphas[1] = alphaKeyframe;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		// Mirror of thief_walking: this frame appears at 1.2 s and disappears at 2 s.
		case TutoTweenType.thief_caught:
		{
			unityTween.spriteAlphas = new TweenSpriteAlphaObject[2];
			TweenSpriteAlphaObject alphaKeyframe = new TweenSpriteAlphaObject(sprite);
			alphaKeyframe.delay = 1.2f;
			alphaKeyframe.ease = Ease.Linear;
			alphaKeyframe.totalTime = 0.1f;
			alphaKeyframe.tweenValue = 1f;
			alphaKeyframe.startValue = 0f;
			unityTween.spriteAlphas[0] = alphaKeyframe;
			alphaKeyframe = new TweenSpriteAlphaObject(sprite);
			alphaKeyframe.delay = 2f;
			alphaKeyframe.ease = Ease.Linear;
			alphaKeyframe.totalTime = 0.1f;
			alphaKeyframe.tweenValue = 0f;
			alphaKeyframe.startValue = 1f;
			unityTween.spriteAlphas[1] = alphaKeyframe;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		// Alpha fades out at 0.5 s and back in at 1.1 s. Meanwhile the position slides 50 along x
		// over 0.5 s and returns from 0.6 s. thief_shake_right has the same motion with inverted
		// alpha, so the two frames move as one.
		case TutoTweenType.thief_shake_left:
		{
			unityTween.spriteAlphas = new TweenSpriteAlphaObject[2];
			TweenSpriteAlphaObject alphaKeyframe = new TweenSpriteAlphaObject(sprite);
			alphaKeyframe.delay = 0.5f;
			alphaKeyframe.ease = Ease.Linear;
			alphaKeyframe.totalTime = 0.1f;
			alphaKeyframe.tweenValue = 0f;
			alphaKeyframe.startValue = 1f;
			unityTween.spriteAlphas[0] = alphaKeyframe;
			alphaKeyframe = new TweenSpriteAlphaObject(sprite);
			alphaKeyframe.delay = 1.1f;
			alphaKeyframe.ease = Ease.Linear;
			alphaKeyframe.totalTime = 0.1f;
			alphaKeyframe.tweenValue = 1f;
			alphaKeyframe.startValue = 0f;
			unityTween.spriteAlphas[1] = alphaKeyframe;
			unityTween.positions = new TweenPositionObject[2];
			TweenPositionObject positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 0f;
			positionKeyframe.ease = Ease.Linear;
			positionKeyframe.totalTime = 0.5f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x + 50f;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			positionKeyframe.tweenValue.z = -670f;
			unityTween.positions[0] = positionKeyframe;
			positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 0.6f;
			positionKeyframe.ease = Ease.Linear;
			positionKeyframe.totalTime = 0.5f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			positionKeyframe.tweenValue.z = -670f;
			unityTween.positions[1] = positionKeyframe;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		// Mirror of thief_shake_left in alpha only; the position keyframes are identical.
		case TutoTweenType.thief_shake_right:
		{
			unityTween.spriteAlphas = new TweenSpriteAlphaObject[2];
			TweenSpriteAlphaObject alphaKeyframe = new TweenSpriteAlphaObject(sprite);
			alphaKeyframe.delay = 0.5f;
			alphaKeyframe.ease = Ease.Linear;
			alphaKeyframe.totalTime = 0.1f;
			alphaKeyframe.tweenValue = 1f;
			alphaKeyframe.startValue = 0f;
			unityTween.spriteAlphas[0] = alphaKeyframe;
			alphaKeyframe = new TweenSpriteAlphaObject(sprite);
			alphaKeyframe.delay = 1.1f;
			alphaKeyframe.ease = Ease.Linear;
			alphaKeyframe.totalTime = 0.1f;
			alphaKeyframe.tweenValue = 0f;
			alphaKeyframe.startValue = 1f;
			unityTween.spriteAlphas[1] = alphaKeyframe;
			unityTween.positions = new TweenPositionObject[2];
			TweenPositionObject positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 0f;
			positionKeyframe.ease = Ease.Linear;
			positionKeyframe.totalTime = 0.5f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x + 50f;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			positionKeyframe.tweenValue.z = -670f;
			unityTween.positions[0] = positionKeyframe;
			positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 0.6f;
			positionKeyframe.ease = Ease.Linear;
			positionKeyframe.totalTime = 0.5f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			positionKeyframe.tweenValue.z = -670f;
			unityTween.positions[1] = positionKeyframe;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		// Hand motion for thief_shake: the same 50-unit slide and return as the thief frames, at Z
		// -680. A final 0.1 s keyframe at 1.1 s holds the center.
		case TutoTweenType.tweenArrowThief:
		{
			unityTween.positions = new TweenPositionObject[3];
			TweenPositionObject positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 0f;
			positionKeyframe.ease = Ease.Linear;
			positionKeyframe.totalTime = 0.5f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x + 50f;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			positionKeyframe.tweenValue.z = -680f;
			unityTween.positions[0] = positionKeyframe;
			unityTween.positions[1] = positionKeyframe;
			positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 0.6f;
			positionKeyframe.ease = Ease.Linear;
			positionKeyframe.totalTime = 0.5f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			positionKeyframe.tweenValue.z = -680f;
			unityTween.positions[1] = positionKeyframe;
			positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 1.1f;
			positionKeyframe.ease = Ease.Linear;
			positionKeyframe.totalTime = 0.1f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			positionKeyframe.tweenValue.z = -680f;
			unityTween.positions[2] = positionKeyframe;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		// Middle digit: reaches full scale at 2 s and is hidden again at 2.5 s, just as
		// number_zero appears.
		case TutoTweenType.number_one:
		{
			unityTween.scales = new TweenScaleObject[3];
			TweenScaleObject scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 2f;
			scaleKeyframe.ease = Ease.Linear;
			scaleKeyframe.totalTime = 0.1f;
			scaleKeyframe.tweenValue.x = 1f;
			scaleKeyframe.tweenValue.y = 1f;
			scaleKeyframe.tweenValue.z = 0f;
			unityTween.scales[0] = scaleKeyframe;
			scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 2.5f;
			scaleKeyframe.ease = Ease.Linear;
			scaleKeyframe.totalTime = 0.1f;
			scaleKeyframe.tweenValue.x = 0f;
			scaleKeyframe.tweenValue.y = 0f;
			scaleKeyframe.tweenValue.z = 0f;
			unityTween.scales[1] = scaleKeyframe;
			scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 2.9f;
			scaleKeyframe.ease = Ease.Linear;
			scaleKeyframe.totalTime = 0.2f;
			scaleKeyframe.tweenValue.x = 0f;
			scaleKeyframe.tweenValue.y = 0f;
			scaleKeyframe.tweenValue.z = 0f;
			unityTween.scales[2] = scaleKeyframe;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		// First digit: shown at 1.5 s, then shrinks to 0 from 2 s over 0.2 s as number_one
		// appears.
		case TutoTweenType.number_two:
		{
			unityTween.scales = new TweenScaleObject[3];
			TweenScaleObject scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 1.5f;
			scaleKeyframe.ease = Ease.Linear;
			scaleKeyframe.totalTime = 0.1f;
			scaleKeyframe.tweenValue.x = 1f;
			scaleKeyframe.tweenValue.y = 1f;
			scaleKeyframe.tweenValue.z = 0f;
			unityTween.scales[0] = scaleKeyframe;
			scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 2f;
			scaleKeyframe.ease = Ease.Linear;
			scaleKeyframe.totalTime = 0.2f;
			scaleKeyframe.tweenValue.x = 0f;
			scaleKeyframe.tweenValue.y = 0f;
			scaleKeyframe.tweenValue.z = 0f;
			unityTween.scales[1] = scaleKeyframe;
			scaleKeyframe = new TweenScaleObject();
			scaleKeyframe.delay = 2.9f;
			scaleKeyframe.ease = Ease.Linear;
			scaleKeyframe.totalTime = 0.2f;
			scaleKeyframe.tweenValue.x = 0f;
			scaleKeyframe.tweenValue.y = 0f;
			scaleKeyframe.tweenValue.z = 0f;
			unityTween.scales[2] = scaleKeyframe;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		// Eases in to the center over 0.25 s, then eases out to a point 10 along the tween y axis,
		// which gives a small repeated bob. For a center of (40, 80) the targets are (40, -80,
		// -620), then (40, -70, -620).
		case TutoTweenType.bounce:
		{
			unityTween.positions = new TweenPositionObject[2];
			TweenPositionObject positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 0f;
			positionKeyframe.ease = Ease.EaseInSine;
			positionKeyframe.totalTime = 0.25f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y;
			positionKeyframe.tweenValue.z = -620f;
			unityTween.positions[0] = positionKeyframe;
			positionKeyframe = new TweenPositionObject();
			positionKeyframe.delay = 0.25f;
			positionKeyframe.ease = Ease.EaseOutSine;
			positionKeyframe.totalTime = 0.25f;
			positionKeyframe.tweenValue.x = sprite.GetCenterPosition().x;
			positionKeyframe.tweenValue.y = 0f - sprite.GetCenterPosition().y + 10f;
			positionKeyframe.tweenValue.z = -620f;
			unityTween.positions[1] = positionKeyframe;
			unityTween.loopArray = true;
			unityTween.Start();
			break;
		}
		}
		return unityTween;
	}

	/// <summary>
	/// Calls Transform on every hint sprite each frame. This is the same call used above after each
	/// manual transform change, so the animated transforms are applied every frame, not only at
	/// creation.
	/// </summary>
	private void Update()
	{
		foreach (SpriteAnimation hint in mCurrentAnimations)
		{
			hint.sprite.Transform();
		}
	}
}
