using UnityEngine;

/// <summary>
/// The script of the building menus' buttons (the menus' SCRIPT in Configs/Menu): a click opens
/// the button's submenu, or runs its action ("cancel", "close", else an action of the selected
/// building). A button whose action cannot start now shows disabled. While a scenario controls the
/// menu, a button it has not unlocked does nothing; a press on a button is no click on the
/// scenario's dialog (see ContinueScript).
/// </summary>
public class BuildingMenuButton : MonoBehaviour
{
    private MenuItemInfo GetItem(BottomMenuGUI menu)
    {
        int uid = GetComponent<Button>().UID;
        MenuInfo info = menu.GetMenuInfo(menu.GetCurrentMenu());
        return info == null ? null : info.menuItems.Find(item => item.buttonUID == uid);
    }

    private static Building GetBuilding(BottomMenuGUI menu)
    {
        return BuildingManager.Instance().GetBuilding(menu.GetCurrentBuildingID());
    }

    private void OnHitByRayCast()
    {
        ContinueScript.ClickingOnMenu = true;
        ContinueScript.ActionTrigerred = ContinueScript.ContinueOnNextFrame;
    }

    private void OnButtonClicked()
    {
        BottomMenuGUI menu = (BottomMenuGUI)FindObjectOfType(typeof(BottomMenuGUI));
        MenuItemInfo item = GetItem(menu);
        if (PauseManager.Instance().IsPauseActivated() || item == null || (menu.IsMenuControlled() && menu.IsMenuItemLocked(item.buttonUID)))
        {
            return;
        }
        if (item.submenuID != 0)
        {
            menu.SetCurrentMenu(item.submenuID);
        }
        else if (item.action == "cancel")
        {
            menu.CancelAction();
        }
        else if (item.action == "close")
        {
            menu.CloseMenu();
        }
        else if (GetBuilding(menu).DoAction(item.action))
        {
            menu.UpdateMenu();
        }
    }

    private void Update()
    {
        BottomMenuGUI menu = (BottomMenuGUI)FindObjectOfType(typeof(BottomMenuGUI));
        MenuItemInfo item = GetItem(menu);
        Building building = GetBuilding(menu);
        // On leaving the level the buildings are gone a frame before the menu.
        if (item != null && building != null && item.submenuID == 0 && item.action != "cancel" && item.action != "close")
        {
            GetComponent<Button>().SetEnabled(building.CanDoAction(item.action));
        }
    }
}
