using UnityEngine;

/// <summary>
/// The reveal of a newly won meta-goal piece: the scarab over a glow the size of the piece, with
/// fairy dust, at the piece's centre. MetaGoalGUI's StateProcessUnlock places and starts it, fades
/// the scarab and stops the dust in the last second, and hides the scarab for the final piece.
/// The three parts are objects of the scene, hidden until the animation starts.
/// </summary>
public class MetaGoalAnimation : MonoBehaviour
{
    public GameObject Beetle;
    public GameObject Glow;
    public GameObject FairyDust;

    void Awake()
    {
        Beetle.SetActive(false);
        Glow.SetActive(false);
        FairyDust.SetActive(false);
    }

    public void StartAnimation()
    {
        Beetle.SetActive(true);
        Glow.SetActive(true);
        FairyDust.SetActive(true);
    }

    /// <summary>
    /// In screen units, y pointing down, as the sprites are placed.
    /// </summary>
    public void SetCenterPosition(Vector2 position)
    {
        transform.position = new Vector3(position.x, -position.y, transform.position.z);
    }

    public void SetGlowSize(Vector2 size)
    {
        Glow.transform.localScale = new Vector3(size.x, size.y, 1.0f);
    }

    public void SetBeetleAlpha(float alpha)
    {
        Color color = Beetle.renderer.material.color;
        color.a = alpha;
        Beetle.renderer.material.color = color;
    }

    /// <summary>
    /// Called on every frame of the fade.
    /// </summary>
    public void StopFairyDustEmission()
    {
        FairyDust.SetActive(false);
    }

    public void HideSprite()
    {
        Beetle.SetActive(false);
    }
}
