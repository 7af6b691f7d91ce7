using System.Collections.Generic;

/// <summary>
/// A menu of the bottom menu (MENU in Configs/Menu): its ID, the script its buttons get and its
/// items.
/// </summary>
public class MenuInfo
{
    public int menuID;
    public string script;
    public List<MenuItemInfo> menuItems;
}
