using UnityEngine;

/// <summary>
/// A button of a group, the RadioButtons under one parent. Init (again, to move it) places its
/// normal and down sprites and its collider. A click that reaches it while ButtonIsEnabled
/// selects it, showing its down sprite, returns the others of its group to their normal sprite,
/// and sends OnButtonClicked to the scripts on its object.
/// </summary>
public class RadioButton : MonoBehaviour
{
    public bool ButtonIsEnabled = true;
    public string NormalSpriteName;
    public string DownSpriteName;
    public bool mHasResourcePopup;

    private Sprite mNormalSprite;
    private Sprite mDownSprite;

    public void Init(string normalSprite, string downSprite, Vector2 position, bool hasResourcePopup)
    {
        NormalSpriteName = normalSprite;
        DownSpriteName = downSprite;
        mHasResourcePopup = hasResourcePopup;
        if (mNormalSprite == null)
        {
            mNormalSprite = CreateSprite(normalSprite);
            mDownSprite = CreateSprite(downSprite);
            gameObject.AddComponent<BoxCollider>().size = new Vector3(mNormalSprite.width, mNormalSprite.height, 1.0f);
            SetSelected(false);
        }
        transform.position = new Vector3(position.x + mNormalSprite.width / 2, -(position.y + mNormalSprite.height / 2), transform.position.z);
    }

    private Sprite CreateSprite(string name)
    {
        Sprite sprite = SpriteSet.InstanciateSprite(name);
        sprite.AttachTo(transform, new Vector2(-sprite.width / 2, -sprite.height / 2));
        return sprite;
    }

    private void SetSelected(bool selected)
    {
        mNormalSprite.hidden = selected;
        mDownSprite.hidden = !selected;
    }

    /// <summary>
    /// Greys the button's sprites while it is disabled.
    /// </summary>
    public void SetGreyed(bool greyed)
    {
        Color color = greyed ? new Color(0.5f, 0.5f, 0.5f, 1.0f) : Color.white;
        mNormalSprite.SetColor(color);
        mDownSprite.SetColor(color);
    }

    private void OnHitByRayCast()
    {
        if (ButtonIsEnabled)
        {
            Select();
        }
    }

    public void Select()
    {
        if (transform.parent != null)
        {
            foreach (Transform other in transform.parent)
            {
                RadioButton radioButton = other.GetComponent<RadioButton>();
                if (radioButton != null && radioButton.mNormalSprite != null)
                {
                    radioButton.SetSelected(false);
                }
            }
        }
        SetSelected(true);
        gameObject.SendMessage("OnButtonClicked", SendMessageOptions.DontRequireReceiver);
    }
}
