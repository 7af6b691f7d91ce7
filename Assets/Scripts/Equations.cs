using System;

/// <summary>
/// Easing equations: the value at time t of a change from b by c lasting d.
/// </summary>
public static class Equations
{
    /// <summary>
    /// Gives b at t = 0 and b + c at t = d. Past d, Linear keeps going (ModalScreen relies on the
    /// value passing 1); the curves are not clamped either.
    /// </summary>
    public static float ChangeFloat(float t, float b, float c, float d, Ease ease)
    {
        switch (ease)
        {
            case Ease.EaseInSine:
                return -c * (float)Math.Cos(t / d * (Math.PI / 2)) + c + b;
            case Ease.EaseOutSine:
                return c * (float)Math.Sin(t / d * (Math.PI / 2)) + b;
            case Ease.EaseInOutSine:
                return -c / 2 * ((float)Math.Cos(Math.PI * t / d) - 1) + b;
            case Ease.EaseInExpo:
                return t == 0 ? b : c * (float)Math.Pow(2, 10 * (t / d - 1)) + b;
            case Ease.EaseInBounce:
                return c - ChangeFloat(d - t, 0, c, d, Ease.EaseOutBounce) + b;
            case Ease.EaseOutBounce:
                return c * OutBounce(t / d) + b;
            default:
                return c * t / d + b;
        }
    }

    /// <summary>
    /// Four falling arcs of a ball, each lower than the one before, ending at rest on 1.
    /// </summary>
    private static float OutBounce(float t)
    {
        if (t < 1 / 2.75f)
        {
            return 7.5625f * t * t;
        }
        if (t < 2 / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
