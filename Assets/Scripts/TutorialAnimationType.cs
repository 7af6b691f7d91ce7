/// <summary>
/// The hint a scenario event shows on its target (TutorialAnimation.DisplayTutorialAnimation). The
/// scenario data names them as written here. BottomMenuGUI gives every type from
/// arrow_on_bottom_up through arrow_on_left_right the lower button offset, so those stay last.
/// </summary>
public enum TutorialAnimationType
{
    arrow_down,
    arrow_down_click,
    arrow_down_right,
    arrow_on_top_down,
    arrow_on_top_down_right,
    arrow_on_top_right,
    arrow_on_top_up_left,
    arrow_on_top_up_right,
    arrow_up_left,
    arrow_up_right,
    camel,
    click_and_hold,
    click_interaction,
    destroy,
    elephant,
    gold,
    joy,
    thief,
    thief_freeze,
    thief_shake,
    arrow_on_bottom_up,
    arrow_on_left_right
}
