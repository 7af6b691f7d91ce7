using UnityEngine;

/// <summary>
/// An animated decor: its sprite plays the animation, looping, or once every minFrequency to
/// maxFrequency seconds with its action sound, and moves from its position to its destination
/// while it plays. A loop sound plays all along. The decors are the level's animals: a click on one
/// counts for the animal achievements under its sprite's name (fish, fish_flip, hippo, fennec,
/// cobra, ...).
/// </summary>
public class DecorAnim : MonoBehaviour
{
    private DecorAnimInfo mInfo;
    private Sprite mSprite;
    private float mNextPlay;
    private float mPlayTime;

    public void SetAnimInfo(DecorAnimInfo info)
    {
        mInfo = info;
        mSprite = SpriteSet.InstanciateAnimatedSprite(info.spriteName);
        mSprite.SetDrawLayer(info.layer);
        mSprite.SetPosition(info.position);
        CustomButton.AddTo(mSprite).OnClick += () => AchievementManager.Instance().EventOnAnimalClicked(info.spriteName);
        if (!string.IsNullOrEmpty(info.loopSoundName))
        {
            AudioManager.PlayLoopingSFX(info.loopSoundName);
        }
        if (info.loop)
        {
            Play();
        }
        else
        {
            mNextPlay = Time.time + Random.Range(info.minFrequency, info.maxFrequency);
        }
    }

    private void Play()
    {
        mSprite.PlayAnim(mInfo.animName, mInfo.loop);
        mPlayTime = Time.time;
        if (!string.IsNullOrEmpty(mInfo.actionSoundName))
        {
            AudioManager.PlaySFX(mInfo.actionSoundName);
        }
    }

    private void Update()
    {
        if (mInfo == null)
        {
            return;
        }
        if (!mInfo.loop && Time.time >= mNextPlay)
        {
            Play();
            mNextPlay = Time.time + Random.Range(mInfo.minFrequency, mInfo.maxFrequency);
        }
        if (mInfo.destination != mInfo.position && mSprite.CurrentAnimPlayed != null)
        {
            // speedVariation is the screen units travelled a second.
            float travel = (Time.time - mPlayTime) * mInfo.speedVariation;
            Vector2 way = mInfo.destination - mInfo.position;
            mSprite.SetPosition(mInfo.position + way * Mathf.Clamp01(travel / way.magnitude));
        }
    }
}
