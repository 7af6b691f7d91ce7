using UnityEngine;

/// <summary>
/// A text placed by its object's position: Recreate builds (once) a child from the text-mesh
/// prefab and puts the text in it, looked up in the locale when textFromLocal, in the given size,
/// font, material and colour, and wrapped at MaxWidth when WrapText.
/// </summary>
public class TextLabel : MonoBehaviour
{
    public string text;
    public bool textFromLocal;
    public string textMeshPrefab;
    public float characterSize;
    public Color color;
    public Font font;
    public Material material;
    public bool WrapText;
    public float MaxWidth;
    public TextMesh textMesh;

    /// <summary>
    /// The text shown (after the locale and the wrapping). Setting it shows the new text at once.
    /// </summary>
    public string Text
    {
        get
        {
            return textMesh.text;
        }
        set
        {
            text = value;
            Recreate();
        }
    }

    /// <summary>
    /// Whether the next text set is a locale key. Setting it leaves the text shown as it is.
    /// </summary>
    public bool TextFromLocal
    {
        get
        {
            return textFromLocal;
        }
        set
        {
            textFromLocal = value;
        }
    }

    public void Recreate()
    {
        if (textMesh == null)
        {
            GameObject textObject = (GameObject)Instantiate(AssetLoader.Load<GameObject>(textMeshPrefab));
            textObject.name = gameObject.name;
            textObject.transform.parent = transform;
            textObject.transform.localPosition = Vector3.zero;
            textMesh = textObject.GetComponent<TextMesh>();
        }
        textMesh.text = textFromLocal ? LocalizationManager.GetLocalizedText(text).str : text;
        textMesh.characterSize = characterSize;
        textMesh.font = font;
        textMesh.renderer.material = material;
        textMesh.renderer.material.color = color;
        if (WrapText)
        {
            StringUtils.WrapText(textMesh, MaxWidth);
        }
    }
}
