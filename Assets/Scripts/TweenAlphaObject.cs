using UnityEngine;

/// <summary>
/// Fades the material of the tween's object (a text mesh, for instance) to the alpha tweenValue.
/// </summary>
[System.Serializable]
public class TweenAlphaObject : BaseTweenObject
{
    public float tweenValue;

    private float mStart;

    protected override void Begin(GameObject target)
    {
        mStart = target.renderer.material.color.a;
    }

    protected override void Apply(GameObject target, float ratio)
    {
        Color color = target.renderer.material.color;
        color.a = mStart + (tweenValue - mStart) * ratio;
        target.renderer.material.color = color;
    }
}
