using UnityEngine;

/// <summary>
/// The popup of a bottom-menu button that costs resources: a panel, hidden until shown.
/// </summary>
public class ResourcePopup : MonoBehaviour
{
    private Sprite mPanel;

    public void Init()
    {
        mPanel = SpriteSet.InstanciateSprite("resource_popup");
        ShowPopup(false);
    }

    public void ShowPopup(bool show)
    {
        mPanel.hidden = !show;
    }
}
