using UnityEngine;

/// <summary>
/// The tooltip popup of a bottom-menu button (HASTEXTPOPUP): a panel with the tooltip's title and
/// text (its TOOLTIP_TITLE_ID and TOOLTIP_TEXT_ID in the locale), shown above the button while it
/// is pressed.
/// </summary>
public class TextPopup : MonoBehaviour
{
    private Sprite mPanel;
    private TextMesh mTitle;
    private TextMesh mText;

    public void Init()
    {
        mPanel = SpriteSet.InstanciateSprite("text_popup");
        mTitle = AssetLoader.Instantiate<GameObject>("GUI/TextLithosBlack").GetComponent<TextMesh>();
        mText = AssetLoader.Instantiate<GameObject>("GUI/TextLithosBlack").GetComponent<TextMesh>();
        ShowPopup(false);
    }

    /// <summary>
    /// Shows the texts of these locale IDs in the panel, its bottom edge centred on bottom (screen
    /// units, y pointing down).
    /// </summary>
    public void ShowText(Vector2 bottom, string titleID, string textID)
    {
        mPanel.SetPosition(bottom - new Vector2(mPanel.width / 2, mPanel.height));
        mPanel.SetZ(-660.0f);
        SetText(mTitle, titleID, mPanel.GetPosition() + new Vector2(16, 12));
        SetText(mText, textID, mPanel.GetPosition() + new Vector2(16, 52));
        ShowPopup(true);
    }

    private static void SetText(TextMesh mesh, string id, Vector2 position)
    {
        StringSizePair text = LocalizationManager.GetLocalizedText(id);
        mesh.text = text.str.Replace("@@", "\n");
        mesh.transform.localScale = Vector3.one * text.FontScale();
        mesh.transform.position = new Vector3(position.x, -position.y, -665.0f);
    }

    public void ShowPopup(bool show)
    {
        mPanel.hidden = !show;
        mTitle.renderer.enabled = show;
        mText.renderer.enabled = show;
    }
}
