// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Character : MonoBehaviour
{
    protected Dictionary<string, Sprite> mAnimationArr;
    protected Sprite mSprite;
    protected Timer mCharacterTimer;
    protected Timer mDelayTimer;
    protected Building mSource;
    protected Building mDestination;
    protected RouteEngine.Location mDestinationLocation;
    protected List<RouteEngine.Location> mPath;
    protected int mNextControlPoint;
    protected Vector2 mOffset;
    protected float mActionDuration;
    protected int mCharacterID;
    public Character.ActionType Action { get { throw new System.NotImplementedException(); } }
    public Character.CharacterState State { get; set; }
    public Character.CharacterState PreviousState { get; set; }
    public Payload Payload { get; set; }
    public Vector2 Position { get; set; }
    public Vector2 CenterPosition { get; set; }
    protected virtual void InitSpecific() { throw new System.NotImplementedException(); }
    public virtual CharacterType GetCharacterType() { throw new System.NotImplementedException(); }
    protected virtual void BeginDispatch() { throw new System.NotImplementedException(); }
    protected virtual bool CustomDispatchAction(int sourceBuildingID) { throw new System.NotImplementedException(); }
    protected virtual void CancelActionSpecific() { throw new System.NotImplementedException(); }
    protected virtual void UpdateCharacterSkin() { throw new System.NotImplementedException(); }
    protected virtual void BeginUpdateState() { throw new System.NotImplementedException(); }
    protected virtual void UpdateDance() { throw new System.NotImplementedException(); }
    protected virtual void UpdateCollisionBox() { throw new System.NotImplementedException(); }
    protected virtual void TimedActionFinished() { throw new System.NotImplementedException(); }
    protected virtual void FreeCharacter() { throw new System.NotImplementedException(); }
    protected virtual void DoNearCharacterAction() { throw new System.NotImplementedException(); }
    protected virtual bool WaitAtDestination(Building destination) { throw new System.NotImplementedException(); }
    protected virtual float GetMovementSpeedVariation() { throw new System.NotImplementedException(); }
    protected virtual string GetMovementPrefix() { throw new System.NotImplementedException(); }
    public virtual void Restore() { throw new System.NotImplementedException(); }
    public void PlayAnim(string anim, bool loop) { throw new System.NotImplementedException(); }
    public void PlayAnimRandom(string anim) { throw new System.NotImplementedException(); }
    public void PlayMovementAnimation(bool loop) { throw new System.NotImplementedException(); }
    public void StopAnimation() { throw new System.NotImplementedException(); }
    protected List<RouteEngine.Location> CalculatePathToDestination(RouteEngine.Location from, RouteEngine.Location to) { throw new System.NotImplementedException(); }
    public static RouteEngine.Location GetBuildingLocation(int buildingID) { throw new System.NotImplementedException(); }
    public static RouteEngine.Location GetSanctuaryLocation() { throw new System.NotImplementedException(); }
    public class ActionType
    {
        public virtual int Type { get { throw new System.NotImplementedException(); } }
        public virtual void EndOfPathReached(Character sender) { throw new System.NotImplementedException(); }
        public virtual void FreeCharacter(Character sender) { throw new System.NotImplementedException(); }
        public virtual void BeginDispatch(Character sender) { throw new System.NotImplementedException(); }
        public virtual void UpdateActionDuration(Character sender) { throw new System.NotImplementedException(); }
        public virtual void UpdateWaitingCharacter(Character sender) { throw new System.NotImplementedException(); }
    }
    public class CharacterState
    {
        public virtual void Restore(Character sender) { throw new System.NotImplementedException(); }
        public virtual void UpdateStateSpecific(Character sender) { throw new System.NotImplementedException(); }
    }
    public class CharacterStateCelebrate : Character.CharacterState
    {
    }
    public class CharacterStateIdle : Character.CharacterState
    {
    }
    public class CharacterStateInAction : Character.CharacterState
    {
    }
    public class CharacterStateInactive : Character.CharacterState
    {
    }
    public class CharacterStateInvisible : Character.CharacterState
    {
    }
    public class CharacterStateRunning : Character.CharacterState
    {
    }
    public class CharacterStateRunning_Backhome : Character.CharacterState
    {
    }
}
