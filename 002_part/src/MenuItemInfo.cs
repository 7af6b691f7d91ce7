// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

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
