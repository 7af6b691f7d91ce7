// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuInfo
{
    public int menuID;
    public string script;
    public List<MenuItemInfo> menuItems;
}
