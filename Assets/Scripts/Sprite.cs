using UnityEngine;

/// <summary>
/// A sprite of one of the sprite sheets (see SpriteSet). Sheets are art, so a sprite draws as a
/// blank placeholder of its size: a GameObject of its own (clientTransform) centred on the sprite,
/// whose MeshRenderer is on while the sprite shows. Positions are in screen units with y pointing
/// down, the position being the top-left corner; the GameObject sits at the centre in world
/// units, at (x, -y). Its scale multiplies the sprite's size, as the tweens expect.
/// </summary>
public class Sprite
{
    public delegate void AnimCompleteDelegate();

    /// <summary>
    /// A hidden sprite is not drawn. Transform applies it; the sheet does so every frame.
    /// </summary>
    public bool hidden;
    public float width;
    public float height;
    public string Name;

    /// <summary>
    /// The animation PlayAnim started last, still set once it has ended.
    /// </summary>
    public string CurrentAnimPlayed;
    public Transform clientTransform;
    public SpriteManager manager;

    private readonly SpriteInfo mInfo;
    private readonly GameObject mGameObject;
    private readonly Renderer mRenderer;
    private Color mColor = Color.white;
    private AnimCompleteDelegate mAnimComplete;
    private SpriteAnimInfo mAnim;
    private float mAnimTime;
    private bool mAnimLoop;

    public Sprite(SpriteManager manager, string name, SpriteInfo info)
    {
        this.manager = manager;
        Name = name;
        mInfo = info;
        width = info.DefaultAnim.Spriteoids[0].logicalSize.x * info.ManagerInfo.Scale;
        height = info.DefaultAnim.Spriteoids[0].logicalSize.y * info.ManagerInfo.Scale;
        mGameObject = new GameObject(name);
        mRenderer = mGameObject.AddComponent<MeshRenderer>();
        clientTransform = mGameObject.transform;
        Transform();
    }

    public GameObject GetGameObject()
    {
        return mGameObject;
    }

    /// <summary>
    /// Gives the sprite back to its sheet and destroys its GameObject.
    /// </summary>
    public void FreeSprite()
    {
        manager.RemoveSprite(this);
        Object.Destroy(mGameObject);
    }

    public Vector2 GetCenterPosition()
    {
        Vector3 position = clientTransform.position;
        return new Vector2(position.x, -position.y);
    }

    public void SetCenterPosition(Vector2 position)
    {
        clientTransform.position = new Vector3(position.x, -position.y, GetZ());
    }

    public void SetCenterPosition(float x, float y)
    {
        SetCenterPosition(new Vector2(x, y));
    }

    public Vector2 GetPosition()
    {
        return GetCenterPosition() - new Vector2(width / 2, height / 2);
    }

    public void SetPosition(Vector2 position)
    {
        SetCenterPosition(position + new Vector2(width / 2, height / 2));
    }

    public void SetPosition(float x, float y)
    {
        SetPosition(new Vector2(x, y));
    }

    /// <summary>
    /// Makes the sprite a child of parent, its top-left corner at offset (screen units, y pointing
    /// down) from the parent's origin, so that it moves, turns and scales with the parent.
    /// </summary>
    public void AttachTo(Transform parent, Vector2 offset)
    {
        clientTransform.parent = parent;
        clientTransform.localPosition = new Vector3(offset.x + width / 2, -(offset.y + height / 2), 0.0f);
    }

    public float GetZ()
    {
        return clientTransform.position.z;
    }

    public void SetZ(float z)
    {
        Vector3 position = clientTransform.position;
        position.z = z;
        clientTransform.position = position;
    }

    /// <summary>
    /// Draw layers order the sprites of one sheet within its mesh. Placeholders share no mesh, so
    /// there is no order to keep.
    /// </summary>
    public void SetDrawLayer(int layer)
    {
    }

    /// <summary>
    /// See SetDrawLayer: with no shared mesh, z alone places the placeholder.
    /// </summary>
    public void SetDrawLayerAsZOrder(bool value)
    {
    }

    public Color GetColor()
    {
        return mColor;
    }

    /// <summary>
    /// Tints the placeholder, alpha included: its renderer's material takes the colour.
    /// </summary>
    public void SetColor(Color color)
    {
        mColor = color;
        mRenderer.material.color = color;
    }

    /// <summary>
    /// Resizes the sprite, keeping its top-left corner.
    /// </summary>
    public void SetSizeXY(float width, float height)
    {
        Vector2 position = GetPosition();
        this.width = width;
        this.height = height;
        SetPosition(position);
    }

    /// <summary>
    /// Plays an animation from its start; one that does not loop ends after its length and calls
    /// the anim-complete delegate.
    /// </summary>
    public void PlayAnim(string anim, bool loop)
    {
        mAnim = mInfo.GetAnim(anim);
        CurrentAnimPlayed = anim;
        mAnimTime = 0.0f;
        mAnimLoop = loop;
    }

    public void SetAnimCompleteDelegate(Sprite.AnimCompleteDelegate del)
    {
        mAnimComplete = del;
    }

    /// <summary>
    /// Advances the animation playing; the sheet calls it every frame.
    /// </summary>
    public void UpdateAnim(float deltaTime)
    {
        if (mAnim == null)
        {
            return;
        }
        mAnimTime += deltaTime;
        if (mAnimTime < mAnim.Length)
        {
            return;
        }
        if (mAnimLoop)
        {
            mAnimTime -= mAnim.Length;
            return;
        }
        mAnim = null;
        if (mAnimComplete != null)
        {
            mAnimComplete();
        }
    }

    /// <summary>
    /// Applies the sprite's state to its placeholder: drawn unless hidden or its sheet's
    /// renderers are forced off or its renderer is off, on the layer its sheet draws on.
    /// </summary>
    public void Transform()
    {
        mRenderer.enabled = !hidden && !manager.forceDisabledrenderers && manager.renderer.enabled;
        mGameObject.layer = manager.gameObject.layer;
    }
}
