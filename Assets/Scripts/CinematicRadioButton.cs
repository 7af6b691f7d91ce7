using System.Collections;
using UnityEngine;

/// <summary>
/// A cinematic's button on the world map, "CinematicRadioButton" and its number: a RadioButton
/// whose sprites are named here and placed by the map. A click tells the map, which shows the
/// cinematic panel, and plays the cinematic a moment later.
/// </summary>
public class CinematicRadioButton : MonoBehaviour
{
    public delegate void CinematicClickedDelegate(int cinematic);

    private int mCinematicId;
    private CinematicClickedDelegate mOnClicked;

    public static GameObject CreateLoadLevelButton(int cinematicId, CinematicRadioButton.CinematicClickedDelegate onClicked)
    {
        GameObject buttonObject = new GameObject("CinematicRadioButton" + cinematicId);
        CinematicRadioButton cinematicButton = buttonObject.AddComponent<CinematicRadioButton>();
        cinematicButton.mCinematicId = cinematicId;
        cinematicButton.mOnClicked = onClicked;
        RadioButton radioButton = buttonObject.AddComponent<RadioButton>();
        radioButton.NormalSpriteName = "worldmap_cinematic";
        radioButton.DownSpriteName = "worldmap_cinematic_selected";
        return buttonObject;
    }

    public void SetEnabled(bool enabled)
    {
        GetComponent<RadioButton>().SetGreyed(!enabled);
    }

    private void OnButtonClicked()
    {
        mOnClicked(mCinematicId);
        StartCoroutine(PlayCinematic());
    }

    private IEnumerator PlayCinematic()
    {
        // A short wait lets this frame's input finish before the scene changes, as the map's back does.
        yield return new WaitForSeconds(0.05f);
        LoadLevelHelper.PlayCinematic(mCinematicId);
    }
}
