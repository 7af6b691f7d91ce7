using UnityEngine;

/// <summary>
/// A level's button on the world map, "LevelButton" and its number, one of the RadioButtons under
/// RadioButtonsAndFriends, showing the level's number. Selecting it makes the level the one the
/// play button loads (the last level played) and tells the map, which shows the level's times.
/// </summary>
public class LevelRadioButton : MonoBehaviour
{
    public delegate void LevelClickedDelegate(int level);

    private int mLevelId;
    private LevelClickedDelegate mOnClicked;

    /// <summary>
    /// The position is the button's top-left corner on the map, in screen units with y down.
    /// </summary>
    public static GameObject CreateLoadLevelButton(int levelId, Vector2 position, Transform root, LevelRadioButton.LevelClickedDelegate onClicked)
    {
        GameObject buttonObject = new GameObject("LevelButton" + levelId);
        buttonObject.transform.parent = root;
        LevelRadioButton levelButton = buttonObject.AddComponent<LevelRadioButton>();
        levelButton.mLevelId = levelId;
        levelButton.mOnClicked = onClicked;
        buttonObject.AddComponent<RadioButton>().Init("worldmap_level", "worldmap_level_selected", position, false);

        GameObject number = (GameObject)Instantiate(AssetLoader.Load<GameObject>("Prefabs/ButtonText"));
        number.name = "LevelNumber";
        number.transform.parent = buttonObject.transform;
        number.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
        number.GetComponent<TextMesh>().text = levelId.ToString();
        return buttonObject;
    }

    /// <summary>
    /// Selects the button as a click would, even while it is disabled.
    /// </summary>
    public void SetSelected()
    {
        GetComponent<RadioButton>().Select();
    }

    public void SetEnabled(bool enabled)
    {
        GetComponent<RadioButton>().SetGreyed(!enabled);
    }

    private void OnButtonClicked()
    {
        SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.LastLevelPlayed = mLevelId;
        mOnClicked(mLevelId);
    }
}
