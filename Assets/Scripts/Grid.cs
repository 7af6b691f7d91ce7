using UnityEngine;

/// <summary>
/// The level's grid: cells of CellSize screen units from the top-left corner of the screen, in
/// which the level data places buildings and waypoints.
/// </summary>
public class Grid
{
    public const float CellSize = 32.0f;

    private static Grid mInstance;

    public static Grid Instance()
    {
        if (mInstance == null)
        {
            mInstance = new Grid();
        }
        return mInstance;
    }

    /// <summary>
    /// The centre of a cell in screen units (y pointing down): cell (2, 3) is at (80, 112).
    /// </summary>
    public Vector2 GetScreenCenterPosition(int x, int y)
    {
        return new Vector2((x + 0.5f) * CellSize, (y + 0.5f) * CellSize);
    }
}
