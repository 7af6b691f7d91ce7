using UnityEngine;

/// <summary>
/// An animated sprite of the main menu and its animations. An animation whose ForceAnim is set
/// plays on the next Update once the sprite is idle, in array order; all start set, so the intro
/// plays each one once.
/// </summary>
public class MenuGUIAnimatedObject
{
    public MenuGUIAnimatedObject.MenuAnimation[] mAnimationArray;

    private readonly Sprite mSprite;
    private bool mPlaying;

    public MenuGUIAnimatedObject(string spriteName, Vector2 position, params string[] animations)
    {
        mSprite = SpriteSet.InstanciateAnimatedSprite(spriteName);
        mSprite.SetPosition(position);
        mSprite.SetAnimCompleteDelegate(OnAnimComplete);
        mAnimationArray = new MenuAnimation[animations.Length];
        for (int i = 0; i < animations.Length; ++i)
        {
            mAnimationArray[i] = new MenuAnimation(animations[i]);
        }
    }

    /// <summary>
    /// Whether the object is done: idle, with no animation waiting.
    /// </summary>
    public bool IsIdle
    {
        get
        {
            if (mPlaying)
            {
                return false;
            }
            foreach (MenuAnimation animation in mAnimationArray)
            {
                if (animation.ForceAnim)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public Sprite GetSprite()
    {
        return mSprite;
    }

    public void Update()
    {
        if (mPlaying)
        {
            return;
        }
        foreach (MenuAnimation animation in mAnimationArray)
        {
            if (animation.ForceAnim)
            {
                animation.ForceAnim = false;
                mPlaying = true;
                mSprite.PlayAnim(animation.Name, false);
                return;
            }
        }
    }

    private void OnAnimComplete()
    {
        mPlaying = false;
    }

    public class MenuAnimation
    {
        public string Name;
        public bool ForceAnim = true;

        public MenuAnimation(string name)
        {
            Name = name;
        }
    }
}
