// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum TutorialAnimationType
{
    arrow_down, arrow_down_click, arrow_down_right, arrow_on_top_down, arrow_on_top_down_right, arrow_on_top_right, arrow_on_top_up_left, arrow_on_top_up_right, arrow_up_left, arrow_up_right, camel, click_and_hold, click_interaction, destroy, elephant, gold, joy, thief, thief_freeze, thief_shake, arrow_on_bottom_up, arrow_on_left_right
}
