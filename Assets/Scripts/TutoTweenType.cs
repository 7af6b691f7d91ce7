/// <summary>
/// The keyframes TutorialAnimation gives a hint sprite's tween.
/// </summary>
public enum TutoTweenType
{
    arrow,
    arrow_click,
    bounce,
    cursor_click,
    hand_click,
    hand_click_and_hold,
    mouse_click_left,
    mouse_click_right,
    number_one,
    number_two,
    number_zero,
    thief_caught,
    thief_shake_left,
    thief_shake_right,
    thief_walking,
    tweenArrowThief
}
