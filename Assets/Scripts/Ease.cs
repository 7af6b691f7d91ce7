/// <summary>
/// The easing curves of Equations.ChangeFloat and of the tweens.
/// </summary>
public enum Ease
{
    Linear,
    EaseInSine,
    EaseOutSine,
    EaseInOutSine,
    EaseInExpo,
    EaseInBounce,
    EaseOutBounce
}
