using UnityEngine;

/// <summary>
/// A stopwatch in game time: while started, each Update adds the frame's Time.deltaTime.
/// </summary>
public class Timer
{
    [SimpleAttribute]
    private float mTime;
    [SimpleAttribute]
    private float mElapsed;
    [SimpleAttribute]
    private bool mRunning;

    public void Update()
    {
        mElapsed = mRunning ? Time.deltaTime : 0f;
        mTime += mElapsed;
    }

    public float getTime()
    {
        return mTime;
    }

    /// <summary>
    /// Time added by the last Update.
    /// </summary>
    public float getElapsed()
    {
        return mElapsed;
    }

    public void resetTime()
    {
        mTime = 0f;
    }

    public void startTime()
    {
        mRunning = true;
    }

    public void stopTime()
    {
        mRunning = false;
    }

    public void forceTime(float time)
    {
        mTime = time;
    }
}
