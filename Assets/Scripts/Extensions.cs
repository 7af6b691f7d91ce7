/*
 * Provides a dictionary merge and helpers that add an offset, scaled by the platform's ratio
 * factors, to vectors and numbers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class Extensions
{
    /// <summary>
    /// Existing keys win: source {a:1} merged with {a:2, b:3} becomes {a:1, b:3}; a null collection
    /// changes nothing.
    /// </summary>
    public static void AddRange<TKey, TValue>(
        this IDictionary<TKey, TValue> source,
        IDictionary<TKey, TValue> collection)
    {
        if (collection == null)
            return;

        foreach (var kvp in collection)
            if (!source.ContainsKey(kvp.Key))
                source.Add(kvp);
    }
    #region IPHONE3/2 OFFSETS

    public static Vector3 Offset3_2( this Vector3 val, Vector3 offset3_2 )
    {
        return val + Vector3.Scale(offset3_2, PlatformConfig.RatioScaleOffset);
    }

    public static Vector2 Offset3_2(this Vector2 val, Vector2 offset3_2)
    {
        // The cast to Vector2 drops the z scale factor.
        return val + Vector2.Scale(offset3_2, (Vector2)PlatformConfig.RatioScaleOffset);
    }

    public static float Offset3_2X( this float val, float offset3_2 )
    {
        return val + offset3_2 * PlatformConfig.RatioScaleOffsetW;
    }

    public static float Offset3_2Y( this float val, float offset3_2 )
    {
        return val + offset3_2 * PlatformConfig.RatioScaleOffsetH;
    }

    public static int Offset3_2X(this int val, int offset3_2)
    {
        // Int versions truncate the scaled offset toward zero: offset 5 with factor 1.5 adds 7,
        // and offset -5 adds -7.
        return val + (int) (offset3_2 * PlatformConfig.RatioScaleOffsetW);
    }

    public static int Offset3_2Y(this int val, int offset3_2)
    {
        return val + (int) (offset3_2 * PlatformConfig.RatioScaleOffsetH);
    }

    #endregion
}
