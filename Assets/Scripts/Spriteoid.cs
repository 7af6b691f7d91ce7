using UnityEngine;

/// <summary>
/// One frame of a sprite on its sheet: where it lies on the sheet texture (pixelUV, spriteSize,
/// in pixels; corner and size, in UV, are worked out by whoever builds a mesh from it) and how it
/// is laid out on screen (logicalSize, logicalToSize, offset, flip). Sheets are art, so a frame
/// here is the whole sprite at its logical size, at the sheet's origin.
/// </summary>
public class Spriteoid
{
    public Vector2 logicalSize;
    public Vector2 logicalToSize;
    public Vector2 offset;
    public Vector2 corner;
    public Vector2 size;
    public Vector2 pixelUV;
    public Vector2 spriteSize;
    public bool flip;

    public Spriteoid(float width, float height)
    {
        logicalSize = new Vector2(width, height);
        spriteSize = logicalSize;
        logicalToSize = new Vector2(1.0f, 1.0f);
    }
}
