using UnityEngine;

/// <summary>
/// The resources of the level being played: gold, stones, joy, the priests and builders hired and
/// how many of them are busy, and the level timer. The level's STARTINGRESOURCES element sets them;
/// LevelLoader makes a new one for each level and advances the timer.
/// </summary>
public class ResourceManager
{
    private static ResourceManager mInstance;

    [SimpleAttribute]
    private int mGold;
    [SimpleAttribute]
    private int mStone;
    [SimpleAttribute]
    private int mJoy;
    [SimpleAttribute]
    private int mPriests;
    [SimpleAttribute]
    private int mBuilders;
    [SimpleAttribute]
    private int mBusyPriests;
    [SimpleAttribute]
    private int mBusyBuilders;
    [SimpleAttribute]
    private float mLevelTime;
    [SimpleAttribute]
    private float mTimerSoundThreshold;
    [SimpleAttribute]
    private float mElapsedTime;

    public static ResourceManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new ResourceManager();
        }
        return mInstance;
    }

    public static void OnLevelWasLoaded(int level)
    {
        mInstance = null;
    }

    public void SetInitialResources(int gold, int stones, int joy, int priests, int builders, int levelTimeInSecond, int timerSoundThreshold)
    {
        mGold = gold;
        mStone = stones;
        mJoy = joy;
        mPriests = priests;
        mBuilders = builders;
        mLevelTime = levelTimeInSecond;
        mTimerSoundThreshold = timerSoundThreshold;
    }

    public int GetGold() { return mGold; }
    public int GetStone() { return mStone; }
    public int GetJoy() { return mJoy; }
    public int GetPriests() { return mPriests; }
    public int GetBuilders() { return mBuilders; }
    public int GetAvailablePriests() { return mPriests - mBusyPriests; }
    public int GetAvailableBuilders() { return mBuilders - mBusyBuilders; }

    /// <summary>
    /// Takes gold, stones and free builders and priests for an action, and marks those builders and
    /// priests busy until ReleaseWorkers. Takes nothing and answers false when any one is short.
    /// </summary>
    public bool Spend(int gold, int stone, int builders, int priests)
    {
        if (gold > mGold || stone > mStone || builders > GetAvailableBuilders() || priests > GetAvailablePriests())
        {
            return false;
        }
        mGold -= gold;
        mStone -= stone;
        mBusyBuilders += builders;
        mBusyPriests += priests;
        return true;
    }

    /// <summary>
    /// Gives back the gold and stones of a cancelled action: nothing is won, so no achievement
    /// counts them.
    /// </summary>
    public void GiveBack(int gold, int stone)
    {
        mGold += gold;
        mStone += stone;
    }

    public void ReleaseWorkers(int builders, int priests)
    {
        mBusyBuilders -= builders;
        mBusyPriests -= priests;
    }

    public void AddResources(int gold, int stone, int joy, int builders, int priests)
    {
        mGold += gold;
        mStone += stone;
        mJoy += joy;
        mBuilders += builders;
        mPriests += priests;
        if (gold > 0)
        {
            AchievementManager.Instance().EventOnGoldIncrease(gold, mGold);
        }
        if (stone > 0)
        {
            AchievementManager.Instance().EventOnStonesIncrease(stone);
        }
        if (joy > 0)
        {
            AchievementManager.Instance().EventOnJoyUpdate(joy);
        }
        if (builders > 0 || priests > 0)
        {
            AchievementManager.Instance().EventOnWorkerOrPriestIncrease();
        }
    }

    /// <summary>
    /// The part of the level time used, from 0 to 1 (and on past it once the time is over).
    /// </summary>
    public float GetProgress()
    {
        return mElapsedTime / mLevelTime;
    }

    public int GetElapsedSeconds()
    {
        return (int)mElapsedTime;
    }

    public int GetLevelTime()
    {
        return (int)mLevelTime;
    }

    /// <summary>
    /// True once no more than the threshold's seconds are left.
    /// </summary>
    public bool IsSoundThresholdReached()
    {
        return mLevelTime - mElapsedTime <= mTimerSoundThreshold;
    }

    /// <summary>
    /// The timer stops while the game is paused and once the level is won.
    /// </summary>
    public bool IsTimeRunning()
    {
        return !PauseManager.Instance().IsPauseActivated() && !ObjectiveManager.LevelCompleted;
    }

    public void UpdateTime(float deltaTime)
    {
        if (IsTimeRunning())
        {
            mElapsedTime += deltaTime;
        }
    }
}
