using UnityEngine;

/// <summary>
/// The popup of a bottom-menu button that costs resources (HASRESOURCEPOPUP): a panel with the
/// gold, stones, workers and priests its action takes, shown above the button while it is pressed.
/// </summary>
public class ResourcePopup : MonoBehaviour
{
    private static readonly string[] IconNames = { "gold_resource_icon", "stone_resource_icon", "worker_resource_icon", "priest_resource_icon" };

    private Sprite mPanel;
    private readonly Sprite[] mIcons = new Sprite[4];
    private readonly TextMesh[] mAmounts = new TextMesh[4];

    public void Init()
    {
        mPanel = SpriteSet.InstanciateSprite("resource_popup");
        for (int i = 0; i < IconNames.Length; ++i)
        {
            mIcons[i] = SpriteSet.InstanciateSprite(IconNames[i]);
            mAmounts[i] = AssetLoader.Instantiate<GameObject>("GUI/TextLithosBlack").GetComponent<TextMesh>();
            mAmounts[i].transform.localScale = new Vector3(0.28f, 0.28f, 1.0f);
        }
        ShowPopup(false);
    }

    /// <summary>
    /// Shows the costs in the panel, its bottom edge centred on bottom (screen units, y pointing
    /// down); returns its top edge's centre.
    /// </summary>
    public Vector2 ShowCost(Vector2 bottom, int gold, int stone, int workers, int priests)
    {
        int[] amounts = { gold, stone, workers, priests };
        mPanel.SetPosition(bottom - new Vector2(mPanel.width / 2, mPanel.height));
        mPanel.SetZ(-660.0f);
        for (int i = 0; i < amounts.Length; ++i)
        {
            Vector2 slot = mPanel.GetPosition() + new Vector2(16 + 60 * i, 12);
            mIcons[i].SetPosition(slot);
            mIcons[i].SetZ(-665.0f);
            mAmounts[i].text = amounts[i].ToString();
            mAmounts[i].transform.position = new Vector3(slot.x, -(slot.y + 48), -665.0f);
        }
        ShowPopup(true);
        return bottom - new Vector2(0.0f, mPanel.height);
    }

    public void ShowPopup(bool show)
    {
        mPanel.hidden = !show;
        for (int i = 0; i < mIcons.Length; ++i)
        {
            mIcons[i].hidden = !show;
            mAmounts[i].renderer.enabled = show;
        }
    }
}
