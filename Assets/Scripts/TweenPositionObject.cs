using UnityEngine;

/// <summary>
/// Moves the tween's object to tweenValue, a world position.
/// </summary>
[System.Serializable]
public class TweenPositionObject : BaseTweenObject
{
    public Vector3 tweenValue;

    private Vector3 mStart;

    protected override void Begin(GameObject target)
    {
        mStart = target.transform.position;
    }

    protected override void Apply(GameObject target, float ratio)
    {
        target.transform.position = mStart + (tweenValue - mStart) * ratio;
    }
}
