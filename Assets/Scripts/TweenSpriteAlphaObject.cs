using UnityEngine;

/// <summary>
/// Fades a sprite, which need not be the tween's object, to the alpha tweenValue: from
/// startValue when one is given, else from the sprite's alpha when the step begins.
/// </summary>
public class TweenSpriteAlphaObject : BaseTweenObject
{
    public float tweenValue;
    public float? startValue;

    private readonly Sprite mSprite;
    private float mStart;

    public TweenSpriteAlphaObject(Sprite sprite)
    {
        mSprite = sprite;
    }

    protected override void Begin(GameObject target)
    {
        mStart = startValue ?? mSprite.GetColor().a;
    }

    protected override void Apply(GameObject target, float ratio)
    {
        Color color = mSprite.GetColor();
        color.a = mStart + (tweenValue - mStart) * ratio;
        mSprite.SetColor(color);
    }
}
