/*
 * Draws a segmented progress bar. Init builds a full and an empty sprite for each segment, and
 * SetDelegate supplies the fill count that Update reads every frame to show one sprite of each
 * pair; FreeSprite releases them all.
 */
using UnityEngine;

/// <summary>
/// A bar of count segments side by side (the GUI/SplitProgressBar prefab): as many as its
/// delegate gives show full, the others empty, each Update.
/// </summary>
public class SplitProgressBar : MonoBehaviour
{
    public enum Direction
    {
        Fill
    }

    public enum Orientation
    {
        Horizontal
    }

    public delegate int ProgressDelegate();

    private Sprite[] mFull;
    private Sprite[] mEmpty;
    private ProgressDelegate mDelegate;

    public void Init(string full, string empty, Vector2 position, SplitProgressBar.Orientation orientation, SplitProgressBar.Direction direction, int count)
    {
        // Screen positions point y down, so y is negated for the world; z is kept.
        transform.position = new Vector3(position.x, -position.y, transform.position.z);
        mFull = new Sprite[count];
        mEmpty = new Sprite[count];
        for (int i = 0; i < count; ++i)
        {
            mFull[i] = SpriteSet.InstanciateSprite(full);
            // Each segment sits one full-sprite width further along: with width 10, segment 3
            // starts at x 30. Its empty sprite shares that spot.
            mFull[i].AttachTo(transform, new Vector2(i * mFull[i].width, 0.0f));
            mEmpty[i] = SpriteSet.InstanciateSprite(empty);
            mEmpty[i].AttachTo(transform, new Vector2(i * mFull[i].width, 0.0f));
        }
    }

    public void SetDelegate(SplitProgressBar.ProgressDelegate del)
    {
        mDelegate = del;
    }

    public void FreeSprite()
    {
        // Init gave both arrays count entries, so one index reaches each pair.
        for (int i = 0; i < mFull.Length; ++i)
        {
            mFull[i].FreeSprite();
            mEmpty[i].FreeSprite();
        }
    }

    public void Update()
    {
        // With 2 filled of 5, segments 0 and 1 show full and 2 to 4 empty; zero or less shows all
        // empty.
        int filled = mDelegate();
        for (int i = 0; i < mFull.Length; ++i)
        {
            mFull[i].hidden = i >= filled;
            mEmpty[i].hidden = i < filled;
        }
    }
}
