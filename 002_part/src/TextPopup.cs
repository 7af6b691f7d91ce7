using UnityEngine;

/// <summary>
/// The tooltip popup of a bottom-menu button: a panel, hidden until shown.
/// </summary>
public class TextPopup : MonoBehaviour
{
    private Sprite mPanel;

    public void Init()
    {
        mPanel = SpriteSet.InstanciateSprite("text_popup");
        ShowPopup(false);
    }

    public void ShowPopup(bool show)
    {
        mPanel.hidden = !show;
    }
}
