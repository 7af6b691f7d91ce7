using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A push button (the GUI/Button prefab). Init builds its sprites, centred on the button's object,
/// its label and a box collider of its sprite's size. A click that reaches it (OnHitByRayCast,
/// from RayCasterManager) while it is enabled and visible shows the down sprite until the mouse
/// button is released; the release raises OnButtonClicked and sends OnButtonClicked to the
/// scripts on its object. While a bottom-menu button is pressed, the menu's popups show above it
/// the cost of its action and its tooltip, as its menu item asks.
/// </summary>
public class Button : MonoBehaviour
{
    public delegate void ButtonEmptyDelegate(Button sender);

    /// <summary>
    /// The text-mesh prefab of a label description that names none.
    /// </summary>
    private const string DefaultTextMeshPrefab = "Prefabs/ButtonText";

    public event Button.ButtonEmptyDelegate OnButtonClicked;
    public global::TextLabel textLabel;
    public int UID;
    public int mSubMenuID;

    /// <summary>
    /// Whether the over sprite may show. The button does not track hovering, so it never does.
    /// </summary>
    public bool OverEnabled = true;

    private readonly List<Sprite> mSprites = new List<Sprite>();
    private Sprite mUpSprite;
    private Sprite mDownSprite;
    private Sprite mDisabledSprite;
    private Button.TextLabel mLabel;
    private Button.ColliderResize mResize = new Button.ColliderResize();
    private bool mEnabled = true;
    private bool mVisible = true;
    private bool mPressed;
    private string mAction;
    private bool mHasResourcePopup;
    private bool mHasTextPopup;
    private string mTooltipTextID;
    private string mTooltipTitleID;

    /// <summary>
    /// The top-left corner of the button, in screen units with y pointing down.
    /// </summary>
    public Vector2 ScreenPosition
    {
        get
        {
            return GetCenterPosition() - new Vector2(mUpSprite.width / 2, mUpSprite.height / 2);
        }
        set
        {
            transform.position = new Vector3(value.x + mUpSprite.width / 2, -(value.y + mUpSprite.height / 2), transform.position.z);
        }
    }

    /// <summary>
    /// A sprite name may be empty (no sprite for that state: the up sprite shows) or repeated.
    /// The action and the auto play are the concern of the scripts added to the button's object;
    /// the popups show the action's cost and the tooltip.
    /// </summary>
    public void Init(string upSprite, string downSprite, string overSprite, string disabledSprite, Vector2 position, string action, int submenuID, bool autoPlay, bool hasResourcePopup, bool hasTextPopup, string tooltipTextID, string tooltipTitleID, Button.TextLabel label)
    {
        mSubMenuID = submenuID;
        mAction = action;
        mHasResourcePopup = hasResourcePopup;
        mHasTextPopup = hasTextPopup;
        mTooltipTextID = tooltipTextID;
        mTooltipTitleID = tooltipTitleID;
        mUpSprite = CreateSprite(upSprite);
        mDownSprite = CreateSprite(downSprite) ?? mUpSprite;
        mDisabledSprite = CreateSprite(disabledSprite) ?? mUpSprite;
        ScreenPosition = position;
        gameObject.AddComponent<BoxCollider>();
        SetColliderResize(mResize);

        mLabel = label;
        if (label != null)
        {
            GameObject labelObject = new GameObject("Label");
            labelObject.transform.parent = transform;
            textLabel = labelObject.AddComponent<global::TextLabel>();
            textLabel.text = label.text;
            textLabel.textFromLocal = label.textFromLocal;
            textLabel.textMeshPrefab = label.textMeshPrefab ?? DefaultTextMeshPrefab;
            textLabel.characterSize = label.characterSize;
            textLabel.color = label.color;
            textLabel.font = label.font;
            textLabel.material = label.material;
            textLabel.Recreate();
        }
        Refresh();
        gameObject.SendMessage("OnButtonInit", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Gives the button's sprites back to their sheets; the caller destroys the object.
    /// </summary>
    public void FreeButton()
    {
        foreach (Sprite sprite in mSprites)
        {
            sprite.FreeSprite();
        }
        mSprites.Clear();
    }

    /// <summary>
    /// A disabled button shows its disabled sprite and ignores clicks.
    /// </summary>
    public void SetEnabled(bool enabled)
    {
        mEnabled = enabled;
        Refresh();
    }

    /// <summary>
    /// An invisible button shows neither sprite nor label and ignores clicks.
    /// </summary>
    public void SetVisible(bool visible)
    {
        mVisible = visible;
        Refresh();
    }

    /// <summary>
    /// Trims the collider, from the sprite's size, by these amounts on each side.
    /// </summary>
    public void SetColliderResize(Button.ColliderResize resize)
    {
        mResize = resize;
        BoxCollider box = GetComponent<BoxCollider>();
        box.center = new Vector3((resize.left - resize.right) / 2, (resize.bottom - resize.top) / 2, 0.0f);
        box.size = new Vector3(mUpSprite.width - resize.left - resize.right, mUpSprite.height - resize.top - resize.bottom, 1.0f);
    }

    public Vector2 GetCenterPosition()
    {
        return new Vector2(transform.position.x, -transform.position.y);
    }

    private Sprite CreateSprite(string name)
    {
        if (name == string.Empty)
        {
            return null;
        }
        foreach (Sprite made in mSprites)
        {
            if (made.Name == name)
            {
                return made;
            }
        }
        Sprite sprite = SpriteSet.InstanciateSprite(name);
        sprite.AttachTo(transform, new Vector2(-sprite.width / 2, -sprite.height / 2));
        mSprites.Add(sprite);
        return sprite;
    }

    /// <summary>
    /// Shows the sprite of the button's state and places its label, pressed or not.
    /// </summary>
    private void Refresh()
    {
        Sprite shown = !mEnabled ? mDisabledSprite : (mPressed ? mDownSprite : mUpSprite);
        foreach (Sprite sprite in mSprites)
        {
            sprite.hidden = true;
        }
        shown.hidden = !mVisible;
        foreach (Sprite sprite in mSprites)
        {
            sprite.Transform();
        }
        if (textLabel != null)
        {
            float positionScale = mPressed ? mLabel.pressedPositionScale : 1.0f;
            float scale = mPressed ? mLabel.pressedScale : 1.0f;
            textLabel.transform.localPosition = new Vector3(mLabel.position.x * positionScale, -mLabel.position.y * positionScale, -1.0f);
            textLabel.transform.localScale = new Vector3(scale, scale, 1.0f);
            textLabel.textMesh.gameObject.active = mVisible;
        }
    }

    private void OnHitByRayCast()
    {
        if (!mEnabled || !mVisible)
        {
            return;
        }
        mPressed = true;
        Refresh();
        ShowPopups(true);
    }

    /// <summary>
    /// Shows the bottom menu's popups above the button, or hides them: the resource popup with
    /// what the action costs the selected building, the text popup (above it) with the tooltip.
    /// </summary>
    private void ShowPopups(bool show)
    {
        if (!mHasResourcePopup && !mHasTextPopup)
        {
            return;
        }
        BottomMenuGUI menu = (BottomMenuGUI)FindObjectOfType(typeof(BottomMenuGUI));
        if (!show)
        {
            menu.mResourcePopup.ShowPopup(false);
            menu.mTextPopup.ShowPopup(false);
            return;
        }
        Vector2 top = GetCenterPosition() - new Vector2(0.0f, mUpSprite.height / 2);
        if (mHasResourcePopup)
        {
            Building building = BuildingManager.Instance().GetBuilding(menu.GetCurrentBuildingID());
            int gold, stone, builders, priests;
            building.GetActionCost(mAction, out gold, out stone, out builders, out priests);
            top = menu.mResourcePopup.ShowCost(top, gold, stone, builders, priests);
        }
        if (mHasTextPopup)
        {
            menu.mTextPopup.ShowText(top, mTooltipTitleID, mTooltipTextID);
        }
    }

    private void Update()
    {
        if (mPressed && Input.GetMouseButtonUp(0))
        {
            mPressed = false;
            Refresh();
            ShowPopups(false);
            if (OnButtonClicked != null)
            {
                OnButtonClicked(this);
            }
            gameObject.SendMessage("OnButtonClicked", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Trims the collider on each side (see SetColliderResize).
    /// </summary>
    public class ColliderResize
    {
        public float top;
        public float bottom;
        public float left;
        public float right;
    }

    /// <summary>
    /// The description of a button's label: its text and look, its offset from the button's
    /// centre (screen units, y pointing down) and, while pressed, the scales of that offset and
    /// of the label.
    /// </summary>
    public class TextLabel
    {
        public string text;
        public bool textFromLocal;
        public string textMeshPrefab;
        public float characterSize;
        public Color color;
        public Font font;
        public Material material;
        public Vector2 position;
        public float pressedPositionScale;
        public float pressedScale;
    }
}
