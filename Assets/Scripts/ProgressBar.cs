using UnityEngine;

/// <summary>
/// A bar (the GUI/ProgressBar prefab): a background, the bar and an ornament on top, whose fill
/// follows its delegate each Update. The object sits at the bar's top-left corner with the
/// sprites as its children, so turning it turns the whole bar about that corner.
/// </summary>
public class ProgressBar : MonoBehaviour
{
    public enum BarColor
    {
        none,
        red,
        gray
    }

    /// <summary>
    /// Fill: the bar grows with the progress. Empty: it shrinks as the progress grows.
    /// </summary>
    public enum Direction
    {
        Fill,
        Empty
    }

    public enum Orientation
    {
        Horizontal
    }

    public delegate float ProgressDelegate();

    /// <summary>
    /// The top-left corner, in screen units with y pointing down.
    /// </summary>
    public Vector2 ScreenPosition;

    private Sprite mBackground;
    private Sprite mBar;
    private Sprite mOrnament;
    private Vector3 mBarPosition;
    private Direction mDirection;
    private ProgressDelegate mDelegate;

    /// <summary>
    /// The bar lies barOffset from the corner, its left end fixed as it fills.
    /// </summary>
    public void Init(string background, string bar, string ornament, Vector2 position, Vector2 barOffset, ProgressBar.Orientation orientation, ProgressBar.Direction direction)
    {
        ScreenPosition = position;
        mDirection = direction;
        transform.position = new Vector3(position.x, -position.y, transform.position.z);
        mBackground = SpriteSet.InstanciateSprite(background);
        mBackground.AttachTo(transform, Vector2.zero);
        mBar = SpriteSet.InstanciateSprite(bar);
        mBar.AttachTo(transform, barOffset);
        mBar.SetZ(mBar.GetZ() - 1.0f);
        mBarPosition = mBar.clientTransform.localPosition;
        mOrnament = SpriteSet.InstanciateSprite(ornament);
        mOrnament.AttachTo(transform, Vector2.zero);
        mOrnament.SetZ(mOrnament.GetZ() - 2.0f);
    }

    public void SetDelegate(ProgressBar.ProgressDelegate del)
    {
        mDelegate = del;
    }

    public void ChangeColor(ProgressBar.BarColor color)
    {
        if (color == BarColor.red)
        {
            mBar.SetColor(Color.red);
        }
        else if (color == BarColor.gray)
        {
            mBar.SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
        }
        else
        {
            mBar.SetColor(Color.white);
        }
    }

    /// <summary>
    /// Applies the sprites' state after the bar's object has been moved or turned.
    /// </summary>
    public void ApplyTransforms()
    {
        mBackground.Transform();
        mBar.Transform();
        mOrnament.Transform();
    }

    public void FreeSprite()
    {
        mBackground.FreeSprite();
        mBar.FreeSprite();
        mOrnament.FreeSprite();
    }

    public void Update()
    {
        float progress = Mathf.Clamp01(mDelegate());
        float shown = mDirection == Direction.Fill ? progress : 1.0f - progress;
        mBar.clientTransform.localScale = new Vector3(shown, 1.0f, 1.0f);
        mBar.clientTransform.localPosition = mBarPosition - new Vector3(mBar.width * (1.0f - shown) / 2, 0.0f, 0.0f);
    }
}
