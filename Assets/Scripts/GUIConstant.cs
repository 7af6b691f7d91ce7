/*
 * Every colour is opaque and read-only; channels written as 0–255 values are divided by 255 into
 * Unity's 0–1 range, so 74/255 gives about 0.29.
 */
using UnityEngine;

/// <summary>
/// Text colours shared by the screens.
/// </summary>
public static class GUIConstant
{
    public static readonly Color BLACK = new Color(0.0f, 0.0f, 0.0f, 1.0f);
    public static readonly Color GOLDER = new Color(1.0f, 0.8f, 0.25f, 1.0f);
    public static readonly Color MY_CITY_ROCK_TEXT = new Color(74.0f / 255.0f, 37.0f / 255.0f, 12.0f / 255.0f, 1.0f);
    public static readonly Color RED_CONTINUE = new Color(125.0f / 255.0f, 5.0f / 255.0f, 0.0f, 1.0f);
    public static readonly Color RED_GOLD_TIME = new Color(145.0f / 255.0f, 16.0f / 255.0f, 16.0f / 255.0f, 1.0f);
    public static readonly Color RED_WORLDMAP = new Color(117.0f / 255.0f, 0.0f, 0.0f, 1.0f);
}
