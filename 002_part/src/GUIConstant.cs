// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GUIConstant
{
    public static Color BLACK;
    public static Color GOLDER;
    public static Color MY_CITY_ROCK_TEXT;
    public static Color RED_CONTINUE;
    public static Color RED_GOLD_TIME;
    public static Color RED_WORLDMAP;
}
