using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A worker or a priest of the sanctuary, made by CharacterManager as the actions need them.
/// Dispatched to a building with CharacterAction_Work, he walks the roads to it, goes in and stays
/// there while the building's action runs; called back (Recall) when it is over or cancelled, he
/// walks back to the sanctuary and is free again. A worker rides the workers' current spruce-up
/// (on foot, camel, elephant).
/// </summary>
public class WorkerCharacter : Character
{
    [SimpleAttribute]
    public bool IsPriest;

    /// <summary>
    /// The sprite sheet's name of the look he has now.
    /// </summary>
    private string mSkin;

    protected override void InitSpecific()
    {
        UpdateCharacterSkin();
    }

    protected override void BeginDispatch()
    {
        UpdateCharacterSkin();
    }

    /// <summary>
    /// A priest's own sprite, else the worker's for the current mount; one sprite plays every
    /// animation.
    /// </summary>
    protected override void UpdateCharacterSkin()
    {
        CharacterType mount = CharacterManager.Instance().GetCurrentSpruceType();
        string skin = IsPriest ? "Priest" : mount == CharacterType.CharacterType_Camel ? "WorkerCamel" : mount == CharacterType.CharacterType_Elephant ? "WorkerElephant" : "Worker";
        if (skin == mSkin)
        {
            return;
        }
        mSkin = skin;
        Sprite sprite = SpriteSet.InstanciateAnimatedSprite(skin);
        sprite.hidden = true;
        foreach (string anim in new[] { "Idle", "WalkTopLeft", "WalkTopRight", "WalkBottomRight", "WalkBottomLeft" })
        {
            mAnimationArr[anim] = sprite;
        }
        mOffset = new Vector2(0f, -sprite.height / 2f);
    }

    /// <summary>
    /// Called back from the building: out of it at once, or back the way he came.
    /// </summary>
    public void Recall(Building building)
    {
        if (mDestination != building)
        {
            return;
        }
        if (State is Character.CharacterStateInAction)
        {
            mActionDuration = 0f;
        }
        else if (State is Character.CharacterStateRunning)
        {
            List<RouteEngine.Location> back = mPath.GetRange(0, mNextControlPoint);
            back.Reverse();
            back.Insert(0, new RouteEngine.Location("CurrentPos", CenterPosition - mOffset));
            mPath = back;
            mNextControlPoint = 0;
            State = new Character.CharacterStateRunning_Backhome();
        }
    }

    /// <summary>
    /// Working at a building: he comes in for as long as its action runs.
    /// </summary>
    public class CharacterAction_Work : Character.ActionType
    {
        public override void UpdateActionDuration(Character sender)
        {
            ((WorkerCharacter)sender).mActionDuration = float.MaxValue;
        }

        public override void UpdateWaitingCharacter(Character sender)
        {
            ((WorkerCharacter)sender).mDestination.OnCharacterArrived();
        }

        public override void FreeCharacter(Character sender)
        {
            WorkerCharacter worker = (WorkerCharacter)sender;
            ResourceManager.Instance().ReleaseWorkers(worker.IsPriest ? 0 : 1, worker.IsPriest ? 1 : 0);
        }
    }
}
