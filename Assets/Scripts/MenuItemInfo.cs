/// <summary>
/// An item of a bottom menu (MENU_ITEM in Configs/Menu): a button, a progress bar, a split
/// progress bar or a text, with its place, the level that unlocks it and a button's action or
/// submenu.
/// </summary>
public class MenuItemInfo
{
    public string type;
    public string itemName;
    public string action;
    public string textID;
    public string font;
    public string tooltipTextID;
    public string tooltipTitleID;
    public int buttonUID;
    public int submenuID;
    public int unlockedLevel;
    public int positionX;
    public int positionY;
    public bool hasResourcePopup;
    public bool hasTextPopup;
}
