using UnityEngine;

/// <summary>
/// Scales the tween's object to tweenValue, a local scale.
/// </summary>
public class TweenScaleObject : BaseTweenObject
{
    public Vector3 tweenValue;

    private Vector3 mStart;

    protected override void Begin(GameObject target)
    {
        mStart = target.transform.localScale;
    }

    protected override void Apply(GameObject target, float ratio)
    {
        target.transform.localScale = mStart + (tweenValue - mStart) * ratio;
    }
}
