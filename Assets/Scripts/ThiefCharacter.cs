/*
 * Drives a thief character through its life: dispatch from its home building, stepping out beside
 * it, walking to a target, stealing, fleeing home, and vanishing in a tornado effect. The base
 * Character calls the overrides, and each frame's behaviour is given by the State object, which is
 * swapped between step-out, running, idle, caught and disappear states. While the thief walks, a
 * raycast hit can catch it: the player drags it with the mouse, and each large enough swing
 * returns a fifth of the gold it carries. The character timer is shared by idle breaks and the
 * caught timeout, so each path resets it before use.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

public class ThiefCharacter : Character
{
	/// <summary>
	/// About 1/60 of a second, the same value reused as LOWPASS_FILTER_FACTOR below.
	/// </summary>
	private const float ACCELEROMETER_UPDATE_INTERVAL = 0.0166666675f;
	private const float LOWPASS_KERNEL_WIDTH_IN_SECONDS = 1f;
	private const float LOWPASS_FILTER_FACTOR = ACCELEROMETER_UPDATE_INTERVAL;
	private const float TIME_BEFORE_FADEOUT_ANIMATION = 1f;
	/// <summary>
	/// Passed as the radius to CharacterManager.IsPositionNearAnyCharacter when deciding whether to
	/// take an idle break.
	/// </summary>
	private const int THIEF_IDLE_RADIUS = 10000;
	/// <summary>
	/// Seconds an idle break lasts before CharacterStateThiefIdle restores the saved state.
	/// </summary>
	private const int THIEF_IDLE_MINIMUM_TIME = 2;
	/// <summary>
	/// Seconds the character timer must reach before another idle break may start.
	/// </summary>
	private const int THIEF_IDLE_MINIMUM_INTERVAL = 5;
	/// <summary>
	/// Screen position the thief returns to when the player releases the drag.
	/// </summary>
	[Vector2Attribute]
	private Vector2 mOriginPosition = Vector2.zero;
	/// <summary>
	/// Position where the last counted shake happened; each new swing is measured from here.
	/// </summary>
	[Vector2Attribute]
	private Vector2 mReferencedPosition = Vector2.zero;
	/// <summary>
	/// (1025, 1025) is the "no previous swing" marker that IsShakingOppositDirection checks; it is
	/// reset on every catch.
	/// </summary>
	[Vector2Attribute]
	private Vector2 mPreviousReferencedPosition = new Vector2(1025f, 1025f);

	private BoxCollider mBoxCollider;

	[SimpleAttribute]
	private bool mDragged;

	/// <summary>
	/// Starts true because the sprite begins registered; RemoveFromZManager clears it and
	/// AddToZManager only re-adds when it is false.
	/// </summary>
	[SimpleAttribute]
	private bool mIsAddedToZManager = true;

	[SimpleAttribute]
	private bool mIPhoneShaked;

	[SimpleAttribute]
	private bool mIPhoneMovingForward = true;

	/// <summary>
	/// Counted shakes for the current catch; five ends the catch, and BeginDispatch resets it to
	/// zero.
	/// </summary>
	[SimpleAttribute]
	private int mShakeCount;

	/// <summary>
	/// Starts as None so the first real skin drawn always differs and triggers a sprite rebuild.
	/// </summary>
	private ThiefBuildingInfo.ThiefSkin mCharacterSkin = ThiefBuildingInfo.ThiefSkin.None;

	private Sprite mTornadoSprite;

	[SimpleAttribute]
	private bool mThiefFadeoutAnimationTriggered;

	/// <summary>
	/// Gold handed back by shakes during this run; ThiefDisapearCompleted shows it as a "+"
	/// feedback and then zeroes it.
	/// </summary>
	[SimpleAttribute]
	public int mAmountBack;

	protected override void InitSpecific()
	{
		// One hidden animated sprite backs every animation key, so switching animations only
		// changes which clip this sprite plays.
		Sprite sprite = SpriteSet.InstanciateAnimatedSprite("Thief");
		sprite.hidden = true;
		this.mAnimationArr["Idle"] = sprite;
		this.mAnimationArr["StepOutLeft"] = sprite;
		this.mAnimationArr["StepOutRight"] = sprite;
		this.mAnimationArr["Shake"] = sprite;
		this.mAnimationArr["Caught"] = sprite;
		this.mAnimationArr["NoLuck"] = sprite;
		this.mAnimationArr["WalkTopLeft"] = sprite;
		this.mAnimationArr["WalkTopRight"] = sprite;
		this.mAnimationArr["WalkBottomRight"] = sprite;
		this.mAnimationArr["WalkBottomLeft"] = sprite;
	}

	public override CharacterType GetCharacterType()
	{
		return CharacterType.CharacterType_Thief;
	}

	protected override void BeginDispatch()
	{
		this.mThiefFadeoutAnimationTriggered = false;
		// The thief listens for scenario lock changes and vanishes when one reports None.
		ScenarioManager.RegisterLock(new ScenarioManager.ScenarioUnlockDelegate(this.OnScenarioLock));
	}

	public void OnScenarioLock(ScenarioManager.ScenarioUnlocked unlock)
	{
		if (unlock is ScenarioManager.ScenarioUnlocked.None)
		{
			this.ThiefDisapear();
		}
	}

	protected override bool CustomDispatchAction(int sourceBuildingID)
	{
		// Only the steal action gets the custom step-out; returning false leaves dispatch to the
		// base class.
		if (!(base.Action is ThiefCharacter.CharacterAction_Thief_Steal))
		{
			return false;
		}
		RouteEngine.Location sourceLocation = Character.GetBuildingLocation(sourceBuildingID);
		// Moves to the next control point, which is then compared with the source building's grid
		// column to choose the side the thief steps out on.
		this.mNextControlPoint++;
		this.UpdateCharacterSkin();
		this.AddBoxCollider();
		Vector3 position = this.mSource.GetPosition();
		// A lower grid X than the source means the thief leaves to the left. Superstore and Dear
		// Santas buildings in their 01–20 ranges need their own pixel offsets; any other building
		// uses ±16, -32.
		if (this.mPath[this.mNextControlPoint].GridPosX < sourceLocation.GridPosX)
		{
			BuildingTypeID buildingTypeID = this.mSource.GetBuildingInfo().buildingTypeID;
			if (buildingTypeID >= BuildingTypeID.SUPERSTORE01 && buildingTypeID <= BuildingTypeID.SUPERSTORE20)
			{
				this.Position = new Vector2(position.x - 47f, position.y - 4f);
			}
			else if (buildingTypeID >= BuildingTypeID.DEARSANTAS01 && buildingTypeID <= BuildingTypeID.DEARSANTAS20)
			{
				this.Position = new Vector2(position.x - 58f, position.y - 4f);
			}
			else
			{
				this.Position = new Vector2(position.x + 16f, position.y - 32f);
			}
			this.PlayAnim("StepOutLeft", false);
		}
		else
		{
			BuildingTypeID buildingTypeID = this.mSource.GetBuildingInfo().buildingTypeID;
			if (buildingTypeID >= BuildingTypeID.SUPERSTORE01 && buildingTypeID <= BuildingTypeID.SUPERSTORE20)
			{
				this.Position = new Vector2(position.x + 49f, position.y);
			}
			else if (buildingTypeID >= BuildingTypeID.DEARSANTAS01 && buildingTypeID <= BuildingTypeID.DEARSANTAS20)
			{
				this.Position = new Vector2(position.x + 39f, position.y);
			}
			else
			{
				this.Position = new Vector2(position.x - 16f, position.y - 32f);
			}
			this.PlayAnim("StepOutRight", false);
		}
		// StepOutComplete switches to running once the step-out clip ends.
		this.mSprite.SetAnimCompleteDelegate(new Sprite.AnimCompleteDelegate(this.StepOutComplete));
		// Starts the timer at the idle interval, the same threshold DoNearCharacterAction tests,
		// so an idle break is not held back by a fresh count.
		this.mCharacterTimer.forceTime(THIEF_IDLE_MINIMUM_INTERVAL);
		this.mCharacterTimer.startTime();
		this.State = new ThiefCharacter.CharacterStateStepOut();
		return true;
	}

	private void AddBoxCollider()
	{
		this.mBoxCollider = base.gameObject.AddComponent<BoxCollider>();
		// The collider is 1.5 times the sprite size, which gives the player a larger target to
		// tap. The object is moved to the origin so the collider centre can be given directly as
		// the sprite centre. Y is negated because screen-space Y grows downward here, as
		// GetMouseToScreenPosition also shows.
		this.mBoxCollider.size = new Vector3(this.mSprite.width * 1.5f, this.mSprite.height * 1.5f, 1f);
		base.gameObject.transform.position = Vector3.zero;
		this.mBoxCollider.center = new Vector3(this.CenterPosition.x, -this.CenterPosition.y, 1f);
	}

	protected override void CancelActionSpecific()
	{
	}

	protected override void UpdateCharacterSkin()
	{
		// Draws a random skin from the source building each dispatch and only rebuilds the sprites
		// when it differs from the current one. An unlisted skin returns early and keeps the
		// existing sprites.
		ThiefBuildingInfo.ThiefSkin randomSkin = (this.mSource.GetBuildingInfo() as ThiefBuildingInfo).GetRandomSkin();
		if (randomSkin != this.mCharacterSkin)
		{
			this.mCharacterSkin = randomSkin;
			Sprite sprite = null;
			switch (this.mCharacterSkin)
			{
			case ThiefBuildingInfo.ThiefSkin.Normal:
				sprite = SpriteSet.InstanciateAnimatedSprite("Thief");
				break;
			case ThiefBuildingInfo.ThiefSkin.Tree:
				sprite = SpriteSet.InstanciateAnimatedSprite("ThiefTree");
				// Only the tree skin has an intro clip; DoNearCharacterAction plays it before
				// Idle.
				this.mAnimationArr["IdleIntro"] = sprite;
				break;
			case ThiefBuildingInfo.ThiefSkin.Camel:
				sprite = SpriteSet.InstanciateAnimatedSprite("ThiefCamel");
				break;
			case ThiefBuildingInfo.ThiefSkin.Croco:
				sprite = SpriteSet.InstanciateAnimatedSprite("ThiefCroco");
				break;
			default:
				return;
			}
			sprite.hidden = true;
			this.mAnimationArr["Idle"] = sprite;
			this.mAnimationArr["StepOutLeft"] = sprite;
			this.mAnimationArr["StepOutRight"] = sprite;
			this.mAnimationArr["Shake"] = sprite;
			this.mAnimationArr["Caught"] = sprite;
			this.mAnimationArr["NoLuck"] = sprite;
			this.mAnimationArr["WalkTopLeft"] = sprite;
			this.mAnimationArr["WalkTopRight"] = sprite;
			this.mAnimationArr["WalkBottomRight"] = sprite;
			this.mAnimationArr["WalkBottomLeft"] = sprite;
		}
	}

	protected override void BeginUpdateState()
	{
		this.InputUpdate();
	}

	protected override void UpdateDance()
	{
		this.ThiefDisapear();
	}

	protected override void UpdateCollisionBox()
	{
		if (this.mSprite != null && this.mBoxCollider != null)
		{
			// Keeps the collider on the sprite and uses the sprite's current Z as depth, so
			// raycast ordering follows the drawing order.
			this.mBoxCollider.center = new Vector3(this.CenterPosition.x, -this.CenterPosition.y, this.mSprite.GetZ());
		}
	}

	protected override void TimedActionFinished()
	{
		if (base.Action is ThiefCharacter.CharacterAction_Thief_Steal)
		{
			// Drops the carried income payload and replaces it with the expense that is actually
			// charged.
			this.Payload.Destroy();
			this.mSprite.hidden = false;
			int maxGoldStolen = (this.mSource.GetBuildingInfo() as ThiefBuildingInfo).MaximumGoldStolen;
			// Escape route from the robbed building to a random building of the source's type. The
			// first point is replaced with where the thief stands now, so it runs from its current
			// spot.
			this.mPath = base.CalculatePathToDestination(this.mDestinationLocation, BuildingManager.Instance().GetRandomBuildingOfType(this.mSource.GetBuildingInfo().buildingType, true).GetLocation());
			this.mPath[0] = new RouteEngine.Location("CurrentPos", this.CenterPosition - this.mOffset);
			// A nonzero MaximumGoldStolen caps the theft, and zero means no cap. Example: a cap of
			// 500 with 1200 available takes 500, with 300 available it takes 300. Temples lose
			// their own gold total, and other buildings lose the player's gold.
			if (this.mDestination.GetBuildingInfo().buildingTypeID == BuildingTypeID.Temple)
			{
				if (maxGoldStolen != 0 && this.mDestination.GetTempleGoldTotal() > maxGoldStolen)
				{
					this.Payload = new TempleExpensePayload(this.mDestination, maxGoldStolen, 0);
				}
				else
				{
					this.Payload = new TempleExpensePayload(this.mDestination, this.mDestination.GetTempleGoldTotal(), 0);
				}
			}
			else if (maxGoldStolen != 0 && ResourceManager.Instance().GetGold() > maxGoldStolen)
			{
				this.Payload = new ExpensePayload(maxGoldStolen, 0);
			}
			else
			{
				this.Payload = new ExpensePayload(ResourceManager.Instance().GetGold(), 0);
			}
			// If the expense could not be charged, the thief plays NoLuck and vanishes
			// empty-handed. CharacterStateThiefDisapear then starts the fade after its delay.
			if (!this.Payload.IsCharged)
			{
				this.State = new ThiefCharacter.CharacterStateThiefDisapear();
				this.PlayAnim("NoLuck", false);
			}
			else
			{
				ExpensePayload expensePayload = this.Payload as ExpensePayload;
				AudioManager.PlaySFX("84_money_theft");
				ResourceAddedFeedback.CreateFeedback(this.mDestination.GetCenterPosition(), "gold_remove", "-" + expensePayload.Gold);
				if (this.mDestination.GetBuildingInfo().buildingTypeID == BuildingTypeID.Temple)
				{
					this.mDestination.UpdateTempleContentText();
				}
				this.State = new Character.CharacterStateRunning_Backhome();
			}
		}
		else
		{
			// Any other action simply runs back to the sanctuary.
			this.mPath = base.CalculatePathToDestination(this.mDestinationLocation, Character.GetSanctuaryLocation());
			this.mPath[0] = new RouteEngine.Location("CurrentPos", this.CenterPosition - this.mOffset);
			this.State = new Character.CharacterStateRunning_Backhome();
		}
	}

	protected override void FreeCharacter()
	{
		// The collider is added at dispatch and must be removed whenever the character is freed.
		UnityEngine.Object.Destroy(this.mBoxCollider);
		this.Action.FreeCharacter(this);
	}

	protected override void DoNearCharacterAction()
	{
		this.mCharacterTimer.Update();
		// An idle break needs all three conditions: at least five seconds since the last break or
		// dispatch, another character nearby, and the thief not already idle. The interrupted
		// state is saved so CharacterStateThiefIdle can resume it.
		if (this.mCharacterTimer.getTime() >= THIEF_IDLE_MINIMUM_INTERVAL && CharacterManager.Instance().IsPositionNearAnyCharacter(this.CenterPosition, THIEF_IDLE_RADIUS) && !(base.State is Character.CharacterStateIdle))
		{
			this.mCharacterTimer.resetTime();
			this.mCharacterTimer.startTime();
			this.PreviousState = base.State;
			this.State = new ThiefCharacter.CharacterStateThiefIdle();
			this.PlayWhistlingSound();
			if (this.mCharacterSkin == ThiefBuildingInfo.ThiefSkin.Tree)
			{
				base.PlayAnimRandom("IdleIntro");
				this.mSprite.SetAnimCompleteDelegate(new Sprite.AnimCompleteDelegate(this.TreeIdleIntroFinished));
			}
			else
			{
				base.PlayAnimRandom("Idle");
			}
		}
	}

	private void PlayWhistlingSound()
	{
		if (this.mCharacterSkin == ThiefBuildingInfo.ThiefSkin.Camel)
		{
			// Random.Range with integer bounds excludes the maximum, so camels pick one of four
			// whistles and the other skins pick one of three.
			switch (UnityEngine.Random.Range(0, 4))
			{
			case 0:
				AudioManager.PlaySFX("83_thief_camel_whistle_V1");
				break;
			case 1:
				AudioManager.PlaySFX("83_thief_camel_whistle_V2");
				break;
			case 2:
				AudioManager.PlaySFX("83_thief_camel_whistle_V3");
				break;
			case 3:
				AudioManager.PlaySFX("83_thief_camel_whistle_V4");
				break;
			}
		}
		else if (this.mCharacterSkin == ThiefBuildingInfo.ThiefSkin.Tree)
		{
			switch (UnityEngine.Random.Range(0, 3))
			{
			case 0:
				AudioManager.PlaySFX("82_thief_tree_whistle_V1");
				break;
			case 1:
				AudioManager.PlaySFX("82_thief_tree_whistle_V2");
				break;
			case 2:
				AudioManager.PlaySFX("82_thief_tree_whistle_V3");
				break;
			}
		}
		else
		{
			switch (UnityEngine.Random.Range(0, 3))
			{
			case 0:
				AudioManager.PlaySFX("51_thief_whistling");
				break;
			case 1:
				AudioManager.PlaySFX("89_thief_whistle_V2");
				break;
			case 2:
				AudioManager.PlaySFX("90_thief_whistle_V3");
				break;
			}
		}
	}

	public void TreeIdleIntroFinished()
	{
		// The completion callback can also fire for other clips, so it acts only once the intro
		// itself has ended and then unhooks itself.
		if (this.mSprite.CurrentAnimPlayed == "IdleIntro")
		{
			base.PlayAnimRandom("Idle");
			this.mSprite.SetAnimCompleteDelegate(null);
		}
	}

	protected override bool WaitAtDestination(Building destination)
	{
		// Returning true keeps the thief waiting, idling, until the target building reaches its
		// waiting state.
		if (!(destination.GetCurrentState() is Building.StateWaiting))
		{
			base.PlayAnimRandom("Idle");
			return true;
		}
		return false;
	}

	protected override float GetMovementSpeedVariation()
	{
		return (this.mSource.GetBuildingInfo() as ThiefBuildingInfo).Speed;
	}

	protected override string GetMovementPrefix()
	{
		return "Walk";
	}

	[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	private void InputUpdate()
	{
	}

	private void OnHitByRayCast()
	{
		// Hits are ignored while the thief is invisible or busy at a building. The timer restart
		// and scream only happen on the first catch, so later hits while caught do not extend the
		// timeout.
		if (!(base.State is Character.CharacterStateInvisible) && !(base.State is Character.CharacterStateInAction))
		{
			if (!(base.State is ThiefCharacter.CharacterStateGetCaught))
			{
				this.mCharacterTimer.resetTime();
				this.mCharacterTimer.startTime();
				AudioManager.PlaySFX("50_man_scream_2");
			}
			base.State = new ThiefCharacter.CharacterStateGetCaught();
			this.PlayAnim("Caught", true);
			// While dragged, the sprite leaves the ZManager and sits at the fixed depth -620.
			// AddToZManager restores it.
			this.RemoveFromZManager();
			// Remembers the catch spot for release, makes it the first shake reference, and clears
			// the previous swing.
			this.mOriginPosition = this.CenterPosition;
			this.mReferencedPosition = this.mOriginPosition;
			this.mPreviousReferencedPosition = new Vector2(1025f, 1025f);
			this.CenterPosition = ThiefCharacter.GetMouseToScreenPosition();
			this.mDragged = true;
		}
	}

	private void RemoveFromZManager()
	{
		ZManager.RemoveObject(this.mSprite.GetGameObject());
		this.mSprite.SetZ(-620f);
		this.mIsAddedToZManager = false;
	}

	private void AddToZManager()
	{
		if (!this.mIsAddedToZManager)
		{
			this.mIsAddedToZManager = true;
			ZManager.AddGameObject(this.mSprite.GetGameObject(), this.mSprite);
		}
	}

	private void StepOutComplete()
	{
		this.mSprite.SetAnimCompleteDelegate(null);
		if (base.State is ThiefCharacter.CharacterStateStepOut)
		{
			this.State = new Character.CharacterStateRunning();
		}
	}

	private void ThiefDisapear()
	{
		// A celebrating thief keeps its state, but the tornado is still started.
		if (!(base.State is Character.CharacterStateCelebrate))
		{
			this.State = new ThiefCharacter.CharacterStateThiefDisapear();
		}
		// The flag makes the tornado and fade happen once per dispatch; BeginDispatch clears it.
		if (!this.mThiefFadeoutAnimationTriggered)
		{
			this.mThiefFadeoutAnimationTriggered = true;
			this.mTornadoSprite = SpriteSet.InstanciateAnimatedSprite("thief_disapear");
			this.mTornadoSprite.SetPosition(this.Position);
			// The tornado is placed 10 units below the thief's Z, using the same Z scale as the
			// sprite.
			this.mTornadoSprite.SetZ(this.mSprite.GetZ() - 10f);
			this.mTornadoSprite.hidden = false;
			this.mTornadoSprite.PlayAnim("tornado", false);
			this.mTornadoSprite.SetAnimCompleteDelegate(new Sprite.AnimCompleteDelegate(this.ThiefDisapearCompleted));
			// The 0.4-second linear fade to alpha 0 is added only if no tween is already attached.
			// ThiefDisapearCompleted removes it.
			if (this.mSprite.GetGameObject().GetComponent<UnityTween>() == null)
			{
				UnityTween unityTween = this.mSprite.GetGameObject().AddComponent<UnityTween>();
				unityTween.spriteAlphas = new TweenSpriteAlphaObject[1];
				TweenSpriteAlphaObject alphaTween = new TweenSpriteAlphaObject(this.mSprite);
				alphaTween.delay = 0f;
				alphaTween.ease = Ease.Linear;
				alphaTween.totalTime = 0.4f;
				alphaTween.tweenValue = 0f;
				unityTween.spriteAlphas[0] = alphaTween;
				unityTween.loopArray = false;
			}
		}
	}

	private void ThiefDisapearCompleted()
	{
		UnityEngine.Object.Destroy(this.mBoxCollider);
		if (this.mTornadoSprite != null)
		{
			this.mTornadoSprite.hidden = true;
			this.mTornadoSprite.FreeSprite();
			this.mTornadoSprite = null;
		}
		// A payload that was never delivered is applied now; for a successful theft, the player's
		// gold is taken only at this point.
		if (!this.Payload.IsDelivered)
		{
			this.Payload.Apply();
		}
		UnityEngine.Object.Destroy(this.mSprite.GetGameObject().GetComponent<UnityTween>());
		// Undoes the fade's alpha so the sprite is fully visible on its next dispatch.
		this.mSprite.SetColor(Color.white);
		this.StopAnimation();
		this.mSprite.hidden = true;
		if (this.mAmountBack > 0)
		{
			ResourceAddedFeedback.CreateFeedback(this.CenterPosition, "gold_add", "+" + this.mAmountBack);
		}
		this.mAmountBack = 0;
		this.State = new Character.CharacterStateInvisible();
	}

	private static Vector2 GetMouseToScreenPosition()
	{
		Camera camera = Camera.allCameras[0];
		// Converts the mouse to world space with the first camera and flips Y into the game's
		// downward-growing screen coordinates.
		Vector2 worldPoint = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camera.nearClipPlane));
		return new Vector2(worldPoint.x, -worldPoint.y);
	}

	private bool IsShakingOppositDirection()
	{
		// With no previous swing recorded, any swing counts.
		if (this.mPreviousReferencedPosition == new Vector2(1025f, 1025f))
		{
			return true;
		}
		// Compares the last swing (from the previous reference to the current one) with the new
		// offset from the current reference. It returns true when they are under 60° apart.
		// Example: previous reference (0,0), reference (100,0), thief at (40,0) gives (-100,0) and
		// (-60,0), an angle of 0°, which is true; that is a move back toward the previous spot.
		Vector2 previousSwing = this.mPreviousReferencedPosition - this.mReferencedPosition;
		Vector2 currentSwing = this.CenterPosition - this.mReferencedPosition;
		float cosAngle = Vector2.Dot(previousSwing.normalized, currentSwing.normalized);
		float angle = Mathf.Acos(cosAngle);
		return Mathf.Rad2Deg * angle < 60f;
	}

	public override void Restore()
	{
		// The collider and animation callbacks are rebuilt on restore to match the restored state.
		if (!(this.State is Character.CharacterStateInactive))
		{
			this.AddBoxCollider();
		}
		if (this.State is ThiefCharacter.CharacterStateStepOut)
		{
			this.mSprite.SetAnimCompleteDelegate(new Sprite.AnimCompleteDelegate(this.StepOutComplete));
		}
		if (this.State is ThiefCharacter.CharacterStateThiefDisapear)
		{
			this.mSprite.SetAnimCompleteDelegate(new Sprite.AnimCompleteDelegate(this.ThiefDisapearCompleted));
		}
		this.State.Restore(this);
	}

	public abstract class ThiefActionType : Character.ActionType
	{
	}

	public class CharacterAction_Thief_Steal : ThiefCharacter.ThiefActionType
	{
		public override int Type
		{
			get
			{
				return 2011;
			}
		}

		public override void EndOfPathReached(Character sender)
		{
			FlurryLibBinding.LogEvent("SUCCESSFUL_THEFT");
			MetricsManagerScript.Trigger(Metrics.Event.metrics_since_theif_steals_final);
			AudioManager.PlaySFX("85_thief_happy");
		}

		public override void FreeCharacter(Character sender)
		{
			ThiefCharacter thiefCharacter = sender as ThiefCharacter;
			thiefCharacter.ThiefDisapear();
		}

		public override void BeginDispatch(Character sender)
		{
			ThiefCharacter thiefCharacter = sender as ThiefCharacter;
			// The thief sets out carrying an income payload worth the building's GoldPossesed.
			// This is the "before theft" gold a player can shake loose.
			thiefCharacter.Payload = new IncomePayload((thiefCharacter.mSource.GetBuildingInfo() as ThiefBuildingInfo).GoldPossesed, 0);
			thiefCharacter.mShakeCount = 0;
			thiefCharacter.mAmountBack = 0;
		}

		public override void UpdateActionDuration(Character sender)
		{
			ThiefCharacter thiefCharacter = sender as ThiefCharacter;
			thiefCharacter.mActionDuration = (thiefCharacter.mSource.GetBuildingInfo() as ThiefBuildingInfo).TimeToStealInSeconds;
		}

		public override void UpdateWaitingCharacter(Character sender)
		{
			ThiefCharacter thiefCharacter = sender as ThiefCharacter;
			// Only the character with ID 0 starts the theft. Sanctuaries and temples can be
			// robbed, and any other destination makes the thief give up with NoLuck.
			if (thiefCharacter.mCharacterID == 0)
			{
				if (thiefCharacter.mDestination.GetBuildingInfo().buildingTypeID == BuildingTypeID.Sanctuary || thiefCharacter.mDestination.GetBuildingInfo().buildingTypeID == BuildingTypeID.Temple)
				{
					thiefCharacter.mDestination.StartStealing();
				}
				else
				{
					thiefCharacter.State = new ThiefCharacter.CharacterStateThiefDisapear();
					thiefCharacter.PlayAnim("NoLuck", false);
				}
			}
			// The thief is hidden while inside the building; TimedActionFinished shows it again.
			thiefCharacter.mSprite.hidden = true;
		}
	}

	public class CharacterStateSteal : Character.CharacterState
	{
	}

	public class CharacterStateGetCaught : Character.CharacterState
	{
		private static void ClampThiefPosOutofGUI(ThiefCharacter sender)
		{
			float x = sender.Position.x;
			float y = sender.Position.y;
			float minX = 0f;
			float minY = 100f;
			// Keeps the dragged thief at X ≥ 0 and Y ≥ 100. The upper bounds come from a 1024 by
			// 658 area minus the sprite size, passed through the Extensions offset helpers.
			float maxX = Extensions.Offset3_2X(1024f - sender.mSprite.width, -64f);
			float maxY = Extensions.Offset3_2Y(658f - sender.mSprite.height, -128f);
			x = Mathf.Clamp(x, minX, maxX);
			y = Mathf.Clamp(y, minY, maxY);
			sender.Position = new Vector2(x, y);
		}

		public override void Restore(Character sender)
		{
		}

		public override void UpdateStateSpecific(Character sender)
		{
			ThiefCharacter thiefCharacter = sender as ThiefCharacter;
			thiefCharacter.mCharacterTimer.Update();
			// The catch ends after five counted shakes or once the building's
			// TimeToGetBackMoneyInSeconds elapses. The payload is then dropped, so undelivered
			// stolen gold is not applied. The drag handling below still runs for this frame.
			if (thiefCharacter.mShakeCount >= 5 || thiefCharacter.mCharacterTimer.getTime() >= (thiefCharacter.mSource.GetBuildingInfo() as ThiefBuildingInfo).TimeToGetBackMoneyInSeconds)
			{
				thiefCharacter.Payload.Destroy();
				thiefCharacter.ThiefDisapear();
				thiefCharacter.AddToZManager();
				AchievementManager.Instance().EventOnThiefBeaten();
			}
			if (thiefCharacter.mDragged)
			{
				IncomePayload incomePayload = sender.Payload as IncomePayload;
				ExpensePayload expensePayload = sender.Payload as ExpensePayload;
				// An IncomePayload means the thief was caught before stealing, and an
				// ExpensePayload means it was caught after.
				int carriedGold = (incomePayload == null) ? expensePayload.Gold : incomePayload.Gold;
				// While the button is held the thief follows the mouse, clamped away from the GUI.
				// Releasing puts it back at the catch spot and logs before or after.
				if (!Input.GetMouseButtonUp(0))
				{
					thiefCharacter.CenterPosition = ThiefCharacter.GetMouseToScreenPosition();
					ThiefCharacter.CharacterStateGetCaught.ClampThiefPosOutofGUI(thiefCharacter);
					thiefCharacter.mSprite.SetZ(-620f);
				}
				else
				{
					thiefCharacter.mDragged = false;
					thiefCharacter.CenterPosition = thiefCharacter.mOriginPosition;
					thiefCharacter.PlayAnim("Caught", true);
					thiefCharacter.AddToZManager();
					if (incomePayload != null)
					{
						FlurryLibBinding.LogEvent("THIEF_CAUGHT_BEFORE");
						MetricsManagerScript.Trigger(Metrics.Event.metrics_thief_caught_before);
					}
					else
					{
						FlurryLibBinding.LogEvent("THIEF_CAUGHT_AFTER");
						MetricsManagerScript.Trigger(Metrics.Event.metrics_thief_caught_after);
					}
				}
				if (thiefCharacter.mShakeCount < 5)
				{
					// A swing counts when it is at least 200 units from the reference, or at least
					// 35 units and in the opposite direction. A move of 10 units or more only
					// plays the shake animation.
					float sqrDistance = (thiefCharacter.mReferencedPosition - thiefCharacter.CenterPosition).sqrMagnitude;
					if (sqrDistance >= 40000f || (sqrDistance >= 1225f && thiefCharacter.IsShakingOppositDirection()))
					{
						if (thiefCharacter.mShakeCount == 0)
						{
							AudioManager.PlaySFX("49_man_scream_1");
						}
						thiefCharacter.mSprite.SetDrawLayerAsZOrder(false);
						thiefCharacter.mPreviousReferencedPosition = thiefCharacter.mReferencedPosition;
						thiefCharacter.mReferencedPosition = thiefCharacter.CenterPosition;
						AudioManager.PlaySFX("81_gold_coins_thief");
						ResourceAddedFeedback.CreateFeedback(thiefCharacter.CenterPosition, "gold_resource_icon", string.Empty);
						// Each counted shake returns a fifth of the carried gold using integer
						// division. Example: 103 carried returns 20 per shake, so 100 over five
						// shakes.
						IncomePayload returnedPayload = new IncomePayload(carriedGold / 5, 0);
						thiefCharacter.mAmountBack += returnedPayload.Gold;
						if (incomePayload != null)
						{
							AchievementManager.Instance().EventOnThiefMoneyTaken(carriedGold / 5);
						}
						returnedPayload.Apply();
						thiefCharacter.mShakeCount++;
					}
					else if (sqrDistance >= 100f)
					{
						thiefCharacter.mSprite.PlayAnim("Shake", true);
					}
				}
				else if (thiefCharacter.mIPhoneShaked && !thiefCharacter.mIPhoneMovingForward)
				{
					AudioManager.PlaySFX("06_money_gained");
					ResourceAddedFeedback.CreateFeedback(thiefCharacter.CenterPosition, "gold_resource_icon", string.Empty);
					IncomePayload returnedPayload = new IncomePayload(carriedGold / 5, 0);
					returnedPayload.Apply();
				}
			}
		}
	}

	public class CharacterStateStepOut : Character.CharacterState
	{
	}

	public class CharacterStateThiefIdle : Character.CharacterState
	{
		public override void UpdateStateSpecific(Character sender)
		{
			ThiefCharacter thiefCharacter = sender as ThiefCharacter;
			thiefCharacter.mCharacterTimer.Update();
			// After two seconds the saved state and movement animation resume. The timer restarts,
			// so the next break needs another five seconds.
			if (thiefCharacter.mCharacterTimer.getTime() >= THIEF_IDLE_MINIMUM_TIME)
			{
				thiefCharacter.State = thiefCharacter.PreviousState;
				thiefCharacter.PlayMovementAnimation(true);
				thiefCharacter.mCharacterTimer.resetTime();
				thiefCharacter.mCharacterTimer.startTime();
			}
		}

		public override void Restore(Character sender)
		{
		}
	}

	public class CharacterStateThiefDisapear : Character.CharacterState
	{
		public override void UpdateStateSpecific(Character sender)
		{
			ThiefCharacter thiefCharacter = sender as ThiefCharacter;
			thiefCharacter.mSprite.Transform();
			// Covers paths that set this state without calling ThiefDisapear, such as NoLuck.
			// After more than one second on the delay timer, the tornado fade is started.
			if (!thiefCharacter.mThiefFadeoutAnimationTriggered && thiefCharacter.mDelayTimer.getTime() > TIME_BEFORE_FADEOUT_ANIMATION)
			{
				thiefCharacter.ThiefDisapear();
			}
		}
	}
}
