using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A character of the level (a worker, a thief, ...), made by CharacterManager. Dispatched from a
/// building with an action, it walks the RouteEngine path to its destination, waits there while
/// WaitAtDestination says so, goes in for its timed action and walks back; each step is a
/// CharacterState, updated every frame. Subclasses fill in the hooks (their sprites, speed,
/// movement animations and what the action does).
/// </summary>
public class Character : MonoBehaviour
{
    /// <summary>
    /// Screen units a second at a speed variation of 1.
    /// </summary>
    private const float BASE_SPEED = 60f;

    protected Dictionary<string, Sprite> mAnimationArr = new Dictionary<string, Sprite>();
    protected Sprite mSprite;

    /// <summary>
    /// Times the action in its building; the subclasses use it for their own states too.
    /// </summary>
    [SimpleAttribute]
    protected Timer mCharacterTimer = new Timer();

    /// <summary>
    /// The time since the state was last set.
    /// </summary>
    [SimpleAttribute]
    protected Timer mDelayTimer = new Timer();
    [SimpleAttribute]
    protected Building mSource;
    [SimpleAttribute]
    protected Building mDestination;
    [SimpleAttribute]
    protected RouteEngine.Location mDestinationLocation;
    [SimpleAttribute]
    protected List<RouteEngine.Location> mPath;
    [SimpleAttribute]
    protected int mNextControlPoint;

    /// <summary>
    /// From a path point to the sprite's centre: the feet stand on the road.
    /// </summary>
    protected Vector2 mOffset;
    [SimpleAttribute]
    protected float mActionDuration;

    /// <summary>
    /// The character's number among those its building employs.
    /// </summary>
    [SimpleAttribute]
    protected int mCharacterID;

    [SimpleAttribute]
    private Character.ActionType mAction;
    [SimpleAttribute]
    private Character.CharacterState mState = new Character.CharacterStateInactive();

    public Character.ActionType Action
    {
        get { return mAction; }
    }

    public Character.CharacterState State
    {
        get { return mState; }
        set
        {
            mState = value;
            mDelayTimer.resetTime();
            mDelayTimer.startTime();
        }
    }

    [SimpleAttribute]
    public Character.CharacterState PreviousState;
    [SimpleAttribute]
    public Payload Payload;

    public Vector2 Position
    {
        get { return mSprite.GetPosition(); }
        set { mSprite.SetPosition(value); }
    }

    public Vector2 CenterPosition
    {
        get { return mSprite.GetCenterPosition(); }
        set { mSprite.SetCenterPosition(value); }
    }

    /// <summary>
    /// Called once by CharacterManager when it makes the character: its sprites (InitSpecific
    /// gives the one of each animation, Idle's first shown), hidden until it is dispatched.
    /// </summary>
    public void Init(int characterID)
    {
        mCharacterID = characterID;
        InitSpecific();
        mSprite = mAnimationArr["Idle"];
        mSprite.hidden = true;
        mOffset = new Vector2(0f, -mSprite.height / 2f);
        ZManager.AddGameObject(mSprite.GetGameObject(), mSprite);
    }

    /// <summary>
    /// Sends the character from its building to another with an action.
    /// </summary>
    public void Dispatch(Character.ActionType action, Building source, Building destination)
    {
        mAction = action;
        mSource = source;
        mDestination = destination;
        mDestinationLocation = destination.GetLocation();
        mPath = CalculatePathToDestination(source.GetLocation(), mDestinationLocation);
        mNextControlPoint = 0;
        BeginDispatch();
        mAction.BeginDispatch(this);
        if (!CustomDispatchAction(source.GetUniqueID()))
        {
            CenterPosition = mPath[0].Position + mOffset;
            State = new Character.CharacterStateRunning();
            PlayMovementAnimation(true);
        }
    }

    protected virtual void InitSpecific()
    {
    }

    public virtual CharacterType GetCharacterType()
    {
        return CharacterType.CharacterType_Worker;
    }

    protected virtual void BeginDispatch()
    {
    }

    /// <summary>
    /// A subclass that starts the walk its own way does so here and returns true.
    /// </summary>
    protected virtual bool CustomDispatchAction(int sourceBuildingID)
    {
        return false;
    }

    protected virtual void CancelActionSpecific()
    {
    }

    protected virtual void UpdateCharacterSkin()
    {
    }

    /// <summary>
    /// Called every frame before the state's update.
    /// </summary>
    protected virtual void BeginUpdateState()
    {
    }

    protected virtual void UpdateDance()
    {
        PlayAnimRandom("Idle");
    }

    /// <summary>
    /// Called every frame after the state's update, to keep a collider on the sprite.
    /// </summary>
    protected virtual void UpdateCollisionBox()
    {
    }

    /// <summary>
    /// The action in the building is over: the character comes out and walks back to the
    /// sanctuary.
    /// </summary>
    protected virtual void TimedActionFinished()
    {
        mSprite.hidden = false;
        mPath = CalculatePathToDestination(mDestinationLocation, GetSanctuaryLocation());
        State = new Character.CharacterStateRunning_Backhome();
    }

    /// <summary>
    /// The walk back is over.
    /// </summary>
    protected virtual void FreeCharacter()
    {
        Action.FreeCharacter(this);
        mSprite.hidden = true;
        State = new Character.CharacterStateInactive();
    }

    /// <summary>
    /// Called every frame of a walk.
    /// </summary>
    protected virtual void DoNearCharacterAction()
    {
    }

    /// <summary>
    /// True while the character must wait before going into its destination.
    /// </summary>
    protected virtual bool WaitAtDestination(Building destination)
    {
        return false;
    }

    /// <summary>
    /// The character's speed, times the base speed.
    /// </summary>
    protected virtual float GetMovementSpeedVariation()
    {
        return 1f;
    }

    /// <summary>
    /// The movement animations are this prefix and the direction (TopLeft, TopRight, BottomRight,
    /// BottomLeft).
    /// </summary>
    protected virtual string GetMovementPrefix()
    {
        return "Walk";
    }

    /// <summary>
    /// Puts back what a saved character does not keep (its animation, its collider, ...) once its
    /// fields are back.
    /// </summary>
    public virtual void Restore()
    {
        State.Restore(this);
    }

    /// <summary>
    /// Plays an animation on its sprite, which takes the place of the sprite shown so far.
    /// </summary>
    public void PlayAnim(string anim, bool loop)
    {
        Sprite sprite = mAnimationArr[anim];
        if (sprite != mSprite)
        {
            sprite.SetCenterPosition(mSprite.GetCenterPosition());
            sprite.SetZ(mSprite.GetZ());
            mSprite.hidden = true;
            ZManager.RemoveObject(mSprite.GetGameObject());
            ZManager.AddGameObject(sprite.GetGameObject(), sprite);
            mSprite = sprite;
        }
        mSprite.hidden = false;
        mSprite.PlayAnim(anim, loop);
    }

    /// <summary>
    /// Plays an animation once, unless it is the one played already.
    /// </summary>
    public void PlayAnimRandom(string anim)
    {
        if (mSprite.CurrentAnimPlayed != anim)
        {
            PlayAnim(anim, false);
        }
    }

    /// <summary>
    /// The movement animation towards the next point of the path.
    /// </summary>
    public void PlayMovementAnimation(bool loop)
    {
        PlayAnim(GetMovementAnimation(), loop);
    }

    public void StopAnimation()
    {
        mSprite.SetAnimCompleteDelegate(null);
        mSprite.CurrentAnimPlayed = null;
    }

    protected List<RouteEngine.Location> CalculatePathToDestination(RouteEngine.Location from, RouteEngine.Location to)
    {
        return RouteEngine.FindPath(from, to);
    }

    public static RouteEngine.Location GetBuildingLocation(int buildingID)
    {
        Building building = BuildingManager.Instance().GetBuilding(buildingID);
        return building == null ? null : building.GetLocation();
    }

    public static RouteEngine.Location GetSanctuaryLocation()
    {
        return BuildingManager.Instance().GetBuildingsOfType(BuildingTypeID.Sanctuary, false)[0].GetLocation();
    }

    private void Update()
    {
        if (mSprite == null)
        {
            return;
        }
        BeginUpdateState();
        mDelayTimer.Update();
        State.UpdateStateSpecific(this);
        UpdateCollisionBox();
    }

    private string GetMovementAnimation()
    {
        Vector2 direction = mPath[Mathf.Min(mNextControlPoint, mPath.Count - 1)].Position + mOffset - CenterPosition;
        return GetMovementPrefix() + (direction.y < 0f ? "Top" : "Bottom") + (direction.x < 0f ? "Left" : "Right");
    }

    /// <summary>
    /// One frame of a walk: towards the next point of the path at the character's speed; true at
    /// the end of the path.
    /// </summary>
    private bool UpdateMovement()
    {
        if (mSprite.CurrentAnimPlayed != GetMovementAnimation())
        {
            PlayMovementAnimation(true);
        }
        Vector2 target = mPath[mNextControlPoint].Position + mOffset;
        Vector2 toTarget = target - CenterPosition;
        float step = BASE_SPEED * GetMovementSpeedVariation() * Time.deltaTime;
        if (toTarget.magnitude > step)
        {
            CenterPosition += toTarget.normalized * step;
        }
        else
        {
            CenterPosition = target;
            mNextControlPoint++;
            if (mNextControlPoint >= mPath.Count)
            {
                return true;
            }
        }
        DoNearCharacterAction();
        return false;
    }

    /// <summary>
    /// Goes into the destination for the action, unless it must wait.
    /// </summary>
    private void TryStartAction()
    {
        if (WaitAtDestination(mDestination))
        {
            return;
        }
        mSprite.hidden = true;
        mCharacterTimer.resetTime();
        mCharacterTimer.startTime();
        State = new Character.CharacterStateInAction();
        Action.UpdateActionDuration(this);
        Action.UpdateWaitingCharacter(this);
    }

    /// <summary>
    /// What a character does for a building; subclasses say what happens at each step.
    /// </summary>
    public class ActionType
    {
        public virtual int Type
        {
            get { return 0; }
        }

        public virtual void EndOfPathReached(Character sender)
        {
        }

        public virtual void FreeCharacter(Character sender)
        {
        }

        public virtual void BeginDispatch(Character sender)
        {
        }

        /// <summary>
        /// Sets how long the action lasts (mActionDuration), when the character goes in.
        /// </summary>
        public virtual void UpdateActionDuration(Character sender)
        {
        }

        /// <summary>
        /// The character has reached its destination and goes in.
        /// </summary>
        public virtual void UpdateWaitingCharacter(Character sender)
        {
        }
    }

    public class CharacterState
    {
        public virtual void Restore(Character sender)
        {
        }

        public virtual void UpdateStateSpecific(Character sender)
        {
        }
    }

    public class CharacterStateCelebrate : Character.CharacterState
    {
        public override void UpdateStateSpecific(Character sender)
        {
            sender.UpdateDance();
        }
    }

    /// <summary>
    /// Waiting at the destination.
    /// </summary>
    public class CharacterStateIdle : Character.CharacterState
    {
        public override void UpdateStateSpecific(Character sender)
        {
            sender.TryStartAction();
        }
    }

    /// <summary>
    /// In the destination building, for the action's duration.
    /// </summary>
    public class CharacterStateInAction : Character.CharacterState
    {
        public override void Restore(Character sender)
        {
            sender.mSprite.hidden = true;
        }

        public override void UpdateStateSpecific(Character sender)
        {
            sender.mCharacterTimer.Update();
            if (sender.mCharacterTimer.getTime() >= sender.mActionDuration)
            {
                sender.TimedActionFinished();
            }
        }
    }

    /// <summary>
    /// Made, never dispatched.
    /// </summary>
    public class CharacterStateInactive : Character.CharacterState
    {
    }

    /// <summary>
    /// Gone from the level until dispatched again.
    /// </summary>
    public class CharacterStateInvisible : Character.CharacterState
    {
        public override void Restore(Character sender)
        {
            sender.mSprite.hidden = true;
        }
    }

    /// <summary>
    /// Walking to the destination.
    /// </summary>
    public class CharacterStateRunning : Character.CharacterState
    {
        public override void Restore(Character sender)
        {
            sender.PlayMovementAnimation(true);
        }

        public override void UpdateStateSpecific(Character sender)
        {
            if (sender.UpdateMovement())
            {
                // The walk back follows a new path from its start.
                sender.mNextControlPoint = 0;
                sender.Action.EndOfPathReached(sender);
                sender.State = new Character.CharacterStateIdle();
                sender.TryStartAction();
            }
        }
    }

    /// <summary>
    /// Walking back once the action is done.
    /// </summary>
    public class CharacterStateRunning_Backhome : Character.CharacterState
    {
        public override void Restore(Character sender)
        {
            sender.PlayMovementAnimation(true);
        }

        public override void UpdateStateSpecific(Character sender)
        {
            if (sender.UpdateMovement())
            {
                sender.FreeCharacter();
            }
        }
    }
}
