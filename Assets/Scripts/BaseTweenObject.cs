using UnityEngine;

/// <summary>
/// One step of a UnityTween: from the value its target has when the step begins, to tweenValue,
/// starting delay seconds after the tween's Start and lasting totalTime, along ease. The steps of
/// one array run independently, each at its own delay.
/// </summary>
public abstract class BaseTweenObject
{
    public delegate void TweenUpdateDelegate();
    public delegate void TweenCompleteDelegate();

    public float delay;
    public Ease ease;
    public float totalTime;

    /// <summary>
    /// Called on every frame the step changes its target, after the change.
    /// </summary>
    public TweenUpdateDelegate tweenUpdateDelegate;

    /// <summary>
    /// Called once, when the step reaches tweenValue.
    /// </summary>
    public TweenCompleteDelegate tweenCompleteDelegate;

    private bool mStarted;

    public bool IsCompleted { get; private set; }

    /// <summary>
    /// Makes the step wait for its delay again.
    /// </summary>
    public void Reset()
    {
        mStarted = false;
        IsCompleted = false;
    }

    /// <summary>
    /// Moves the target to where the step is at this time since the tween's start.
    /// </summary>
    public void Update(GameObject target, float time)
    {
        if (IsCompleted || time < delay)
        {
            return;
        }
        if (!mStarted)
        {
            mStarted = true;
            Begin(target);
        }
        float elapsed = time - delay;
        IsCompleted = elapsed >= totalTime;
        Apply(target, IsCompleted ? 1.0f : Equations.ChangeFloat(elapsed, 0.0f, 1.0f, totalTime, ease));
        if (tweenUpdateDelegate != null)
        {
            tweenUpdateDelegate();
        }
        if (IsCompleted && tweenCompleteDelegate != null)
        {
            tweenCompleteDelegate();
        }
    }

    /// <summary>
    /// Takes the target's current value as the start.
    /// </summary>
    protected abstract void Begin(GameObject target);

    /// <summary>
    /// Sets the target's value at this share of the way from the start to tweenValue (the eased
    /// share may overshoot).
    /// </summary>
    protected abstract void Apply(GameObject target, float ratio);
}
