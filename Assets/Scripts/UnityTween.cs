using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays tween steps on the object it is on (positions, scales, alphas) and on sprites
/// (spriteAlphas), timed from Start. With loopArray, everything starts over once every step has
/// completed.
/// </summary>
public class UnityTween : MonoBehaviour
{
    public TweenPositionObject[] positions = new TweenPositionObject[0];
    public TweenScaleObject[] scales = new TweenScaleObject[0];
    public TweenSpriteAlphaObject[] spriteAlphas = new TweenSpriteAlphaObject[0];
    public TweenAlphaObject[] alphas = new TweenAlphaObject[0];
    public bool loopArray;

    private float mStartTime;

    /// <summary>
    /// Starts every step over from time 0. The engine calls it before the first Update; callers
    /// call it again after changing the steps or to replay them.
    /// </summary>
    public void Start()
    {
        mStartTime = Time.time;
        foreach (BaseTweenObject tween in Tweens())
        {
            tween.Reset();
        }
    }

    public bool IsTweenCompleted()
    {
        foreach (BaseTweenObject tween in Tweens())
        {
            if (!tween.IsCompleted)
            {
                return false;
            }
        }
        return true;
    }

    private void Update()
    {
        float time = Time.time - mStartTime;
        foreach (BaseTweenObject tween in Tweens())
        {
            tween.Update(gameObject, time);
        }
        if (loopArray && IsTweenCompleted())
        {
            Start();
        }
    }

    /// <summary>
    /// Every step, array by array. A step's delegate may replace an array meanwhile: the array
    /// being walked is kept to its end.
    /// </summary>
    private IEnumerable<BaseTweenObject> Tweens()
    {
        foreach (BaseTweenObject tween in positions)
        {
            yield return tween;
        }
        foreach (BaseTweenObject tween in scales)
        {
            yield return tween;
        }
        foreach (BaseTweenObject tween in spriteAlphas)
        {
            yield return tween;
        }
        foreach (BaseTweenObject tween in alphas)
        {
            yield return tween;
        }
    }
}
