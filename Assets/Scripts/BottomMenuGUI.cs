/*
 * Drives the bottom bar of the game screen. It reads menu definitions from the "Configs/Menu" text
 * asset into a table keyed by menu ID. When a building is selected, it builds that menu's buttons,
 * progress bars and text labels. Every frame it checks the building's state again and switches
 * between the building's own menu, the shared progress-bar menu and the inaccessible-text menu.
 * Scenario callbacks lock or unlock menu UIDs and draw tutorial arrows over the buttons that are
 * currently built. Start must run before any SetCurrentMenu call, because the text meshes, the
 * popups and the menu table are all created there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BottomMenuGUI : MonoBehaviour, IDisposable
{
    /// <summary>
    /// Menu IDs compared against Building.GetMenuID() and against the menu IDs passed to
    /// SetCurrentMenu. The generic entries are shared menus that any building can be switched to,
    /// whatever its own menu is.
    /// </summary>
    public enum MenuUniqueID
    {
        MenuHouse1 = 1001,
        MenuHouse2 = 1005,
        MenuHouse3 = 1009,

        MenuSanctuary = 1013,

        MenuBuildSite = 1014,

        MenuQuarry = 1015,
        MenuQuarryOption_100 = 2015,

        MenuMarket = 1016,

        MenuPyramid1 = 1017,

        MenuTemple = 1020,

        MenuEmbellishSite = 1021,
        MenuFountain = 1022,
        MenuStatue = 1023,
        MenuObelisk = 1024,
        MenuTree = 1025,
        MenuIncenseOffering = 1026,
        MenuRaeEye = 1027,

        MenuNomad = 3001,
        MenuRockObstacle = 1030,
        MenuTreasure = 2001,


        // Générique
        SubmenuHouse = 2101,
        SubmenuSpecial = 2102,
        ProgressBar = 2103,
        InnaccessibleText = 2106,
        HireWorkerMenu = 2011,
    };

    private bool mScenario_IsTutoTooltip = false; //pour que le tooltip puisse prendre le dessus sur le menu
    /// <summary>
    /// Set to true by a None unlock and back to false by an Everything unlock; IsMenuControlled
    /// only reports it and never changes it.
    /// </summary>
    private bool mScenario_IsMenuControlled = false;
    /// <summary>
    /// Used as a set: each key is an unlocked UID stored with itself as its value. Any UID missing
    /// from it counts as locked.
    /// </summary>
    private Hashtable mScenario_UnlockedMenu = new Hashtable();

    public readonly string DEV_LOADING_PATH = "http://dev.studio.example/pyramid/";
    private WWW www;
    private Sprite mBgSpriteLeftPart = null;
    private Sprite mBgSpriteRightPart = null;
    private Sprite mBgSpriteSeparator = null;

    private Sprite mBgSpriteBorderLeft = null;
    private Sprite mBgSpriteBorderRight = null;

    /// <summary>
    /// Maps a menu ID (int) to its MenuInfo. ParseConfig fills it with Add, so a second MENU
    /// section with the same MENUID throws.
    /// </summary>
    private Hashtable MenuInfoTable = new Hashtable();

    /// <summary>
    /// Null means nothing is selected. Most of the menu logic reads the building's state and menu
    /// ID from here.
    /// </summary>
    private Building mCurrentBuilding;
    /// <summary>
    /// Menu ID that is currently shown; 0 means none. It can hold a generic menu such as
    /// ProgressBar rather than the building's own menu.
    /// </summary>
    private int mCurrentMenu;
    /// <summary>
    /// Holds the Button, ProgressBar, SplitProgressBar and TextMesh objects of the shown menu. This
    /// class owns them and only FreeMenuElements destroys them.
    /// </summary>
    private IList<UnityEngine.Object> mMenuElements = new List<UnityEngine.Object>();

    /// <summary>
    /// Icon of the selected building. It is freed before a new one is made, so only one exists at a
    /// time.
    /// </summary>
    private Sprite mCurrentSelectionIcon = null;
    private TextMesh mSelectionName = null;
    private TextMesh mSelectionDescription = null;
    private TextMesh mLevelID = null;

    public ResourcePopup mResourcePopup = null;
    public TextPopup mTextPopup = null;

    private AutoAdjustingCamera.CameraType mCurrentCameraType;

    void OnLevelWasLoaded(int level)
    {
        // Drops the definitions parsed for the previous level. The table is filled again only when
        // LoadMenuFromConfig runs, which in this class happens from Start.
        MenuInfoTable = new Hashtable();
    }

    public void PositionGUI()
    {
        // Uses the platform camera type of the last AutoAdjustingCamera instance.
        PositionGUI(AutoAdjustingCamera.LastInstance.PlatformCamera);
    }

    public void PositionGUI(AutoAdjustingCamera.CameraType type)
    {
        // Positions use a 1024x768 layout with y counted downward, so bottom-anchored sprites sit
        // at 768 minus their height; a 100-pixel-tall part lands at y 668. Left-anchored parts
        // pass (32,-64) to Offset3_2, right-anchored ones (-32,-64).
        mBgSpriteLeftPart.SetPosition(new Vector2(0.0f, 768.0f - mBgSpriteLeftPart.height).Offset3_2( new Vector2(32, -64)) );

        mBgSpriteRightPart.SetPosition(new Vector2(1024.0f - mBgSpriteRightPart.width, 768.0f - mBgSpriteRightPart.height).Offset3_2(new Vector2(-32, -64)));

        mBgSpriteSeparator.SetPosition(new Vector2(289.0f, 768.0f - mBgSpriteSeparator.height).Offset3_2(new Vector2(32, -64)));


        mBgSpriteBorderLeft.SetPosition(new Vector2(-10.0f, 768.0f - mBgSpriteBorderLeft.height).Offset3_2(new Vector2(32, -64)));

        mBgSpriteBorderRight.SetPosition(new Vector2(1024.0f, 768.0f - mBgSpriteBorderRight.height).Offset3_2(new Vector2(-32, -64)));


        // The text meshes take negative y and a z of -630, while the background sprites are given
        // -620 at the end of this method.
        mSelectionDescription.transform.position = (new Vector3(120.0f, -704.0f, 0.0f) + new Vector3(0.0f, 0.0f, -630.0f)).Offset3_2(new Vector3( 32,64,0));
        mSelectionName.transform.position = (new Vector3(25.0f, -674.0f, 0.0f) + new Vector3(0.0f, 0.0f, -630.0f)).Offset3_2(new Vector3(32, 64, 0));

        mLevelID.transform.position = (new Vector3(155.0f, -702.0f, 0.0f) + new Vector3(0.0f, 0.0f, -630.0f)).Offset3_2(new Vector3(32, 64, 0));

        // The depth is set after positioning, so the backgrounds end at z -620 whatever
        // SetPosition left there.
        mBgSpriteLeftPart.SetZ(-620.0f);
        mBgSpriteRightPart.SetZ(-620.0f);
        mBgSpriteSeparator.SetZ(-620.0f);
    }

    private void Start()
    {
        // The sprites have to exist before PositionGUI runs, since it reads their width and
        // height.
        mBgSpriteLeftPart = SpriteSet.InstanciateSprite("bottom_bg_left_part");
        mBgSpriteRightPart = SpriteSet.InstanciateSprite("bottom_bg_right_part");
        mBgSpriteSeparator = SpriteSet.InstanciateSprite("bottom_bg_separator");

        mBgSpriteBorderLeft = SpriteSet.InstanciateSprite("scroll_border_left");
        mBgSpriteBorderRight = SpriteSet.InstanciateSprite("scroll_border_right");


        // Stacking order: the separator (2) is drawn over the left part (1), which is drawn over
        // the right part and both borders (0).
        mBgSpriteLeftPart.SetDrawLayer(1);
        mBgSpriteRightPart.SetDrawLayer(0);
        mBgSpriteSeparator.SetDrawLayer(2);
        mBgSpriteBorderLeft.SetDrawLayer(0);
        mBgSpriteBorderRight.SetDrawLayer(0);

        #region Textes de la selection
        GameObject descriptionTextObj = LocalizationManager.CreateTextMeshFromLocale("HOUSE_TAX", "TextLithosBlack");
        mSelectionDescription = descriptionTextObj.GetComponent<TextMesh>();
        mSelectionDescription.lineSpacing = 0.8f;

        // During Start no building has been selected yet in this class, so this normally takes the
        // else branch. Type IDs at or below 1012 get "%%" replaced with the collected gold.
        if (mCurrentBuilding != null && (int)mCurrentBuilding.GetBuildingInfo().buildingTypeID <= 1012)
        {
            mSelectionDescription.text = mSelectionDescription.text.Replace("%%", mCurrentBuilding.GetBuildingInfo().CollectedGold.ToString());
        }
        else
        {
            mSelectionDescription.text = String.Empty;
        }


        GameObject nameTextObj = LocalizationManager.CreateTextMeshFromLocale("ITEM_NAME", "TextLithosBlack");
        mSelectionName = nameTextObj.GetComponent<TextMesh>();
        mSelectionName.text = String.Empty;



        GameObject levelText = LocalizationManager.CreateTextMeshFromLocale("LEVEL_ID", "TextLithosBlackCentered");
        mLevelID = levelText.GetComponent<TextMesh>();

        // Level numbers above ConfigSwitcher.MaxLevel are shown minus MaxLevel. If MaxLevel were
        // 20, level 23 would display as 3, and level 20 would display as 20.
        mLevelID.text = mLevelID.text.Replace("%%", LoadLevelHelper.GetOrCreateParamObject().mLevelToLoad > ConfigSwitcher.MaxLevel ? (LoadLevelHelper.GetOrCreateParamObject().mLevelToLoad-ConfigSwitcher.MaxLevel).ToString() : LoadLevelHelper.GetOrCreateParamObject().mLevelToLoad.ToString());
        #endregion

        // Runs after the text meshes are created, because PositionGUI also moves them.
        PositionGUI();

        // The menu table has to be filled before any menu can be built from it.
        LoadMenuFromConfig();
        CreateTextLabelForButton();
        
        // The popups are created only here, which is why HidePopup checks them for null.
        GameObject popupResource = (GameObject)Instantiate(AssetLoader.Load<GameObject>("GUI/ResourcePopup"));
        mResourcePopup = popupResource.GetComponent<ResourcePopup>();
        mResourcePopup.Init();

        GameObject popupText = (GameObject)Instantiate(AssetLoader.Load<GameObject>("GUI/TextPopup"));
        mTextPopup = popupText.GetComponent<TextPopup>();
        mTextPopup.Init();

        // From here on, scenario locks and begin events reach OnScenarioLock and OnScenarioEvent.
        ScenarioManager.RegisterLock(OnScenarioLock);
        ScenarioManager.RegisterBeginEvent(OnScenarioEvent);
    }

    /// <summary>
    /// Draws a tutorial arrow over the built button that matches the event target, or at a fixed
    /// spot for a Misc target. Only buttons of the menu currently shown are searched, so a target
    /// on another menu gets no arrow from the loop.
    /// </summary>
    public void OnScenarioEvent(ScenarioManager.ScenarioEvent scenarioEvent)
    {

        ScenarioManager.ScenarioAnimationTarget.Misc animMisc = scenarioEvent.Target as ScenarioManager.ScenarioAnimationTarget.Misc;
        ScenarioManager.ScenarioAnimationTarget.Button animButtonID = scenarioEvent.Target as ScenarioManager.ScenarioAnimationTarget.Button;
        ScenarioManager.ScenarioAnimationTarget.ButtonRange animButtonRange = scenarioEvent.Target as ScenarioManager.ScenarioAnimationTarget.ButtonRange;
        // Targets of any other type are ignored.
        if (animButtonID == null && animButtonRange == null && animMisc == null) return;

        //on recherche le boutton concerné par l'event
        TutorialAnimation tutoAnim = GameObject.Find("TutorialAnimation").GetComponent<TutorialAnimation>();
        
        // Arrow types from arrow_on_bottom_up to arrow_on_left_right, by enum order, are drawn 14
        // units further down, at -94 instead of -80.
        Vector2 buttonOffsetPos = new Vector2(0, -80);
        if(scenarioEvent.AnimType >= TutorialAnimationType.arrow_on_bottom_up && scenarioEvent.AnimType <= TutorialAnimationType.arrow_on_left_right)
            buttonOffsetPos = new Vector2(0, -94);
 
        foreach (UnityEngine.Object item in mMenuElements){
			Button aButton = item as Button;
			if(aButton == null) continue; //c'est pas un bouton
			
			// A Button target with a negative SubMenu matches by button UID, and one with SubMenu
			// 0 or more matches by the button's submenu ID. A ButtonRange matches UIDs from Min to
			// Max, both ends included.
			if( (animButtonID != null && ( (animButtonID.SubMenu < 0 && aButton.UID == animButtonID.ID) || (animButtonID.SubMenu >= 0 &&  aButton.mSubMenuID == animButtonID.SubMenu)) )
					|| (animButtonRange != null && animButtonRange.Min <= aButton.UID && animButtonRange.Max >= aButton.UID)
			  ){
				//on a trouvé le bouton concerné, on affiche la flèche dessus
				tutoAnim.DisplayTutorialAnimation(aButton.GetCenterPosition() + buttonOffsetPos, scenarioEvent.AnimType, animButtonRange != null);
				// A range puts an arrow on every match, while a single-button target stops at the
				// first match.
				if(animButtonRange != null)continue;
				
				break;
			}
        }

        if (animMisc != null)
        {
            switch (animMisc.Target)
            {
                // "hammer" is the only Misc target handled; any other value draws nothing.
                case "hammer":
                    tutoAnim.DisplayTutorialAnimation(new Vector2( 680,600).Offset3_2(new Vector2(0, -64)), TutorialAnimationType.arrow_on_top_down);
                    break;
            }
        }
    }

    public bool IsMenuControlled()
    {
        return mScenario_IsMenuControlled;
    }
    /// <summary>
    /// Does not read mScenario_IsMenuControlled. After an Everything unlock the set is empty, so
    /// every UID reports as locked here.
    /// </summary>
    public bool IsMenuItemLocked(int UID)
    {
        return !mScenario_UnlockedMenu.Contains(UID);
    }
    /// <summary>
    /// Everything and None both empty the unlocked set and differ only in the controlled flag. Menu
    /// and MenuRange add UIDs to the set and leave the flag alone.
    /// </summary>
    public void OnScenarioLock(ScenarioManager.ScenarioUnlocked unlock)
    {


        if (unlock is ScenarioManager.ScenarioUnlocked.Everything)
        {
            mScenario_IsMenuControlled = false;
            mScenario_UnlockedMenu.Clear();
        }

        if (unlock is ScenarioManager.ScenarioUnlocked.None)
        {
            mScenario_IsMenuControlled = true;
            mScenario_UnlockedMenu.Clear();
        }
			
		ScenarioManager.ScenarioUnlocked.Menu menu = unlock as ScenarioManager.ScenarioUnlocked.Menu;
		if (menu != null)
		{
			// Writing through the indexer makes a repeated unlock of the same UID overwrite its
			// entry instead of throwing.
			mScenario_UnlockedMenu[menu.UID] = menu.UID;
		}
		

        ScenarioManager.ScenarioUnlocked.MenuRange menuRange = unlock as ScenarioManager.ScenarioUnlocked.MenuRange;
        if(menuRange != null){
			// Both ends are included, so Min 5 and Max 7 unlock 5, 6 and 7. If Min is greater than
			// Max, nothing is unlocked.
			for(int uid = menuRange.Min; uid <= menuRange.Max; ++uid){
				mScenario_UnlockedMenu[uid] = uid;
			}
		}

      
    }

    public bool IsTutoTooltip()
    {
        return mScenario_IsTutoTooltip;
    }

    /// <summary>
    /// Same test as IsMenuItemLocked: locked unless the ID was unlocked by a Menu or MenuRange
    /// event.
    /// </summary>
    public bool IsItemLocked(int menuID)
    {
        
        if (mScenario_UnlockedMenu.Contains(menuID))
            return false;

        return true;
    }


    /// <summary>
    /// Appends to mMenuElements without clearing it, so callers run FreeMenuElements first. An
    /// unknown menu ID builds nothing.
    /// </summary>
    private void CreateMenuElements()
    {
        MenuInfo current_menu = GetMenuInfo(mCurrentMenu);

        if (current_menu != null)
        {
            foreach (MenuItemInfo item in current_menu.menuItems)
            {
                // The item type string chooses the factory. An unknown type is logged and skipped,
                // so the remaining items are still built.
                if (item.type == "button")
                    mMenuElements.Add(CreateButton(item, current_menu.script));
                else if (item.type == "progress_bar")
                    mMenuElements.Add(CreateProgressBar(item, current_menu.script));
                else if (item.type == "split_progress_bar")
                    mMenuElements.Add(CreateSplitProgressBar(item, current_menu.script));
                else if (item.type == "text")
                    mMenuElements.Add(CreateText(item, current_menu.script));
                else Debug.LogError("BottomMenuGUI.cs -> UNKNOWN MENU TYPE");
            }
        }
    }

    /// <summary>
    /// Each sprite-backed element frees its sprite before its GameObject is destroyed. TextMesh
    /// items only have their GameObject destroyed.
    /// </summary>
    public void FreeMenuElements()
    {
        foreach (UnityEngine.Object item in mMenuElements)
        {
            if (item is Button)
            {
                ((Button)item).FreeButton();
                Destroy(((Button)item).gameObject);
            }
            else if (item is ProgressBar)
            {
                ((ProgressBar)item).FreeSprite();
                Destroy(((ProgressBar)item).gameObject);
            }
            else if (item is SplitProgressBar)
            {
                ((SplitProgressBar)item).FreeSprite();
                Destroy(((SplitProgressBar)item).gameObject);
            }

            else if (item is TextMesh)
            {
                Destroy(((TextMesh)item).gameObject);
            }
        }

        // Unity's Destroy removes the objects at the end of the frame, but the list is emptied at
        // once so no stale element is searched or freed twice.
        mMenuElements.Clear();
    }
    private Button CreateButton(MenuItemInfo menuItem, string script)
    {
        GameObject buttonObject = (GameObject)Instantiate(AssetLoader.Load<GameObject>("GUI/Button"));
        Button button = buttonObject.GetComponent<Button>();



        // The x expression works out to positionX itself; buttons use the (-32,-64) offset.
        Vector2 pos = new Vector2(1024 - (1024 - menuItem.positionX), menuItem.positionY).Offset3_2(new Vector2(-32, -64));

        // An item whose unlockedLevel is above the current level becomes a key-hole button. It
        // uses the same sprite for all four states, has no action and no script component, and its
        // collider is not resized.
        if (menuItem.unlockedLevel > LevelLoader.Instance.GetCurrentLevel())
        {
            button.Init("key_hole_button", "key_hole_button", "key_hole_button", "key_hole_button", 
                pos, String.Empty, 0, false, false, false, String.Empty, String.Empty,CreateTextLabelForButton() );
        }
        else
        {
            // Attaches the menu's script by type name, so every unlocked button in the same menu
            // gets the same behaviour component.
            buttonObject.AddComponent(script);
            bool autoPlay = true;

            // Exchange buttons use the larger mouse-over sprite; every other button uses
            // "button_mouse_over". The down and disabled sprites are the item name plus "_down"
            // and "_disable".
            if (menuItem.itemName == "custom_exchange_button" || menuItem.itemName == "exchange_button")
            {
                button.Init(menuItem.itemName, menuItem.itemName + "_down", "big_button_mouse_over", menuItem.itemName + "_disable", pos, menuItem.action, menuItem.submenuID, autoPlay, menuItem.hasResourcePopup, menuItem.hasTextPopup, menuItem.tooltipTextID, menuItem.tooltipTitleID, CreateTextLabelForButton());
            }
            else
            {
                button.Init(menuItem.itemName, menuItem.itemName + "_down", "button_mouse_over", menuItem.itemName + "_disable", pos, menuItem.action, menuItem.submenuID, autoPlay, menuItem.hasResourcePopup, menuItem.hasTextPopup, menuItem.tooltipTextID, menuItem.tooltipTitleID, CreateTextLabelForButton());
            }
            Button.ColliderResize resize = new Button.ColliderResize();
            resize.bottom = 30;
            // The collider resize is applied to unlocked buttons only.
            button.SetColliderResize(resize);
        }
        // The UID is set in both branches, so tutorial arrows can find key-hole buttons too.
        button.UID = menuItem.buttonUID;

        return button;
    }

    /// <summary>
    /// Returns a new label on every call, so no two buttons share one. The text is red, size 28,
    /// and shrinks to 0.9 when pressed.
    /// </summary>
    private static Button.TextLabel CreateTextLabelForButton()
    {
        Button.TextLabel textLabel = new Button.TextLabel();

        textLabel.characterSize = 28;
        textLabel.color = new Color(0.5686275f, 0.0627451f, 0.0627451f);
        textLabel.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
        textLabel.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
        textLabel.position = new Vector2(0, 22);
        textLabel.pressedPositionScale = 0.9f;
        textLabel.pressedScale = 0.9f;
        textLabel.textFromLocal = false;

        return textLabel;

    }

    /// <summary>
    /// Needs mCurrentBuilding to be set, since every branch binds a building method as the bar's
    /// value source.
    /// </summary>
    private ProgressBar CreateProgressBar(MenuItemInfo menuItem, string script)
    {
        GameObject progressBarObject = (GameObject)Instantiate(AssetLoader.Load<GameObject>("GUI/ProgressBar"));


        ProgressBar progressBar = progressBarObject.GetComponent<ProgressBar>();

		Vector2 posOffset;
        string name = menuItem.itemName;

        // "rent_progress" picks its source by building kind: trade progress for a market,
        // trade-port progress for a port, plain progress for special buildings and rent progress
        // otherwise. It is also the only bar placed with the (32,-64) offset.
        if (menuItem.itemName == "rent_progress")
        {
            if (mCurrentBuilding.GetBuildingInfo().buildingTypeID == BuildingTypeID.Market)
            {
                progressBar.SetDelegate(mCurrentBuilding.GetTradeProgress);
            }
            else if (mCurrentBuilding.GetBuildingInfo().IsPort)
            {
                progressBar.SetDelegate(mCurrentBuilding.GetTradePortProgress);
            }
            else if (mCurrentBuilding.GetBuildingInfo().IsSpecial)
            {
                progressBar.SetDelegate(mCurrentBuilding.GetProgress);
            }
            else
            {
                progressBar.SetDelegate(mCurrentBuilding.GetRentProgress);
            }
            posOffset = new Vector2(menuItem.positionX, menuItem.positionY).Offset3_2(new Vector2(32,-64));
        }

        else if (menuItem.itemName == "temple_progress")
        {
            progressBar.SetDelegate(mCurrentBuilding.GetTempleProgress);
            // Temple bars reuse the action sprites, so "temple_progress" loads
            // "action_progress_background", "action_progress_bar" and "action_progress_ornement".
            name = "action_progress";
            posOffset = new Vector2(1024 - (1024 - menuItem.positionX), menuItem.positionY).Offset3_2(new Vector2(-32, -64));
        }

        else
        {
            progressBar.SetDelegate(mCurrentBuilding.GetProgress);
            posOffset = new Vector2(1024 - (1024 - menuItem.positionX), menuItem.positionY).Offset3_2(new Vector2(-32,-64));
        }

        progressBar.Init(name + "_background", name + "_bar", name + "_ornement",
            posOffset,
            new Vector2(5, 3), ProgressBar.Orientation.Horizontal, ProgressBar.Direction.Fill);
        // Updated once right away so the bar shows the current value as soon as it is created.
        progressBar.Update();


        return progressBar;
    }

    private SplitProgressBar CreateSplitProgressBar(MenuItemInfo menuItem, string script)
    {
        GameObject splitProgressObject = (GameObject)Instantiate(AssetLoader.Load<GameObject>("GUI/SplitProgressBar"));
        SplitProgressBar splitProgress = splitProgressObject.GetComponent<SplitProgressBar>();
        Vector2 pos = new Vector2(1024 - (1024 - menuItem.positionX), menuItem.positionY).Offset3_2(new Vector2(-32, -64));
        // The bar is split into WorkersCost segments and filled from the building's eater count.
        splitProgress.SetDelegate(mCurrentBuilding.GetEaterCharacterCount);
        splitProgress.Init(menuItem.itemName, menuItem.itemName + "_empty", pos,
            SplitProgressBar.Orientation.Horizontal,
            SplitProgressBar.Direction.Fill,
            mCurrentBuilding.GetBuildingInfo().WorkersCost);
        splitProgress.Update();

        return splitProgress;
    }

    private TextMesh CreateText(MenuItemInfo menuItem, string script)
    {

        GameObject textObject = LocalizationManager.CreateTextMeshFromLocale(menuItem.textID, menuItem.font);
        TextMesh text = textObject.GetComponent<TextMesh>();
        // The config y is negated before Offset3_2 with (0,64); a positionY of 700 starts at
        // (x,-700).
        Vector2 posOffset = new Vector2(1024 - (1024 - menuItem.positionX), -menuItem.positionY).Offset3_2(Vector2.up * 64);
        text.transform.position = posOffset;

        return text;
    }

    private IEnumerator getConfig()
    {
        yield return www;
        string configstring = www.text;

        List<Node> config_array = new List<Node>();
        config_array = ConfigManager.getConfig(configstring);
        ParseConfig(config_array);

    }

    /// <summary>
    /// Reads a flat stream of nodes. A Begin node resets that section's scratch table. Value nodes
    /// are written into the table of the last section begun. The end of a MENU_ITEM adds an item to
    /// the pending list, and the end of a MENU turns every pending item into that menu's items,
    /// then clears the list.
    /// </summary>
    private void ParseConfig(List<Node> config_array)
    {
        Hashtable Menu_hashTable = new Hashtable();
        Hashtable MenuItem_hashTable = new Hashtable();
        List<MenuItemInfo> currentinfo = new List<MenuItemInfo>();

        String current_block = String.Empty;

        foreach (Node node in config_array)
        {

            if (node is BeginSectionNode)
            {
                // Begin nodes with other names still become current_block, so the value nodes that
                // follow go to neither table.
                if (node.name == "MENU")
                    Menu_hashTable = new Hashtable();
                else if (node.name == "MENU_ITEM")
                    MenuItem_hashTable = new Hashtable();

                current_block = node.name;
            }
            else if (node is EndSectionNode)
            {

                if (node.name == "MENU")
                {
                    MenuInfo menu = new MenuInfo();
                    // A missing MENUID key converts from null to 0, and a missing SCRIPT stays
                    // null.
                    menu.menuID = Convert.ToInt32(Menu_hashTable["MENUID"]);
                    menu.script = (String)Menu_hashTable["SCRIPT"];

                    menu.menuItems = new List<MenuItemInfo>();

                    // Each pending item is copied into a fresh MenuItemInfo before the pending
                    // list is cleared for the next menu.
                    foreach (MenuItemInfo item in currentinfo)
                    {
                        MenuItemInfo itemInfo = new MenuItemInfo();

                        itemInfo.itemName = item.itemName;
                        itemInfo.textID = item.textID;
                        itemInfo.buttonUID = item.buttonUID;
                        itemInfo.type = item.type;
                        itemInfo.unlockedLevel = item.unlockedLevel;
                        itemInfo.submenuID = item.submenuID;
                        itemInfo.action = item.action;

                        itemInfo.positionX = item.positionX;
                        itemInfo.positionY = item.positionY;

                        itemInfo.hasResourcePopup = item.hasResourcePopup;
                        itemInfo.hasTextPopup = item.hasTextPopup;
                        itemInfo.tooltipTitleID = item.tooltipTitleID;
                        itemInfo.tooltipTextID = item.tooltipTextID;

                        itemInfo.font = item.font;

                        menu.menuItems.Add(itemInfo);

                    }

                    MenuInfoTable.Add(Convert.ToInt32(Menu_hashTable["MENUID"]), menu);

                    currentinfo.Clear();
                }

                else if (node.name == "MENU_ITEM")
                {
                    MenuItemInfo menuItem = new MenuItemInfo();

                    // Missing integer keys become 0 and missing boolean keys become false through
                    // Convert. Missing string keys stay null, and a null type makes
                    // CreateMenuElements log an unknown type.
                    menuItem.buttonUID = Convert.ToInt32(MenuItem_hashTable["BUTTONUID"]);
                    menuItem.itemName = (String)MenuItem_hashTable["ITEMNAME"];
                    menuItem.textID = (String)MenuItem_hashTable["TEXTID"];
                    menuItem.type = (String)MenuItem_hashTable["TYPE"];
                    menuItem.submenuID = Convert.ToInt32(MenuItem_hashTable["SUBMENUID"]);
                    menuItem.unlockedLevel = Convert.ToInt32(MenuItem_hashTable["UNLOCKEDLEVEL"]);
                    menuItem.action = (String)MenuItem_hashTable["ACTION"];
                    menuItem.positionX = Convert.ToInt32(MenuItem_hashTable["POSITIONX"]);
                    menuItem.positionY = Convert.ToInt32(MenuItem_hashTable["POSITIONY"]);

                    menuItem.hasResourcePopup = Convert.ToBoolean(MenuItem_hashTable["HASRESOURCEPOPUP"]);
                    menuItem.hasTextPopup = Convert.ToBoolean(MenuItem_hashTable["HASTEXTPOPUP"]);
                    menuItem.tooltipTitleID = (String)MenuItem_hashTable["TOOLTIP_TITLE_ID"];
                    menuItem.tooltipTextID = (String)MenuItem_hashTable["TOOLTIP_TEXT_ID"];

                    menuItem.font = (String)MenuItem_hashTable["FONT"];


                    currentinfo.Add(menuItem);
                }
            }
            else if (current_block == "MENU")
            {
                // Every node inside a section that is not a Begin or End node is cast to
                // ValueNode.
                Menu_hashTable[node.name] = ((ValueNode)node).value;
            }
            else if (current_block == "MENU_ITEM")
            {
                MenuItem_hashTable[node.name] = ((ValueNode)node).value;
            }
        }
    }


    /// <summary>
    /// If the asset is missing, an empty node list is parsed and the menu table stays empty, so no
    /// menu can be built.
    /// </summary>
    private void LoadMenuFromConfig()
    {
        TextAsset srcConfig = AssetLoader.Load<TextAsset>("Configs/Menu");
        
        List<Node> config_data = new List<Node>();

        if(srcConfig!=null)
        {
            config_data = ConfigManager.getConfig(srcConfig);
        }
        ParseConfig(config_data);
    }


    /// <summary>
    /// The Hashtable indexer returns null for a missing key, so an unknown ID gives null rather
    /// than throwing.
    /// </summary>
    public MenuInfo GetMenuInfo(int menuID)
    {
        try
        {
            return (MenuInfo)MenuInfoTable[menuID];
        }
        catch
        {
            Debug.Log("Unknown Menu");
            return null;
        }
    }



    /// <summary>
    /// Runs every frame so the menu follows the building's state changes without the building
    /// reporting them.
    /// </summary>
    private void Update()
    {
        UpdateInteractionSection();
    }
    /// <summary>
    /// Returns 0, with a log line, when nothing is selected.
    /// </summary>
    public int GetCurrentBuildingID()
    {
        if (mCurrentBuilding == null)
        {
            Debug.Log("Crash ??vit?? GetCurrentBuildingID");
            return 0;
        }


        return mCurrentBuilding.GetUniqueID();
    }

    /// <summary>
    /// SetCurrentMenu hides the level label, so it is shown again here after the selection is
    /// cleared.
    /// </summary>
    public void CloseMenu()
    {
        SetCurrentMenu((Building)null);

        mLevelID.renderer.enabled = true;
    }

    /// <summary>
    /// Selecting a building (or null to clear). The previous selection is kept in previousBuilding
    /// before being overwritten. When the same build site stays selected while a house or special
    /// submenu is open, that submenu is kept. Otherwise the menu resets to the building's own menu.
    /// </summary>
    public void SetCurrentMenu(Building building)
    {
        // Popups stay open when the same menu is shown again, and close when the selection is
        // cleared or the menu changes.
        if (building == null || mCurrentMenu != building.GetMenuID())
        {
            HidePopup();
        }

        // Hidden for any selection, including null; CloseMenu is the caller that shows it again.
        mLevelID.renderer.enabled = false;

        Building previousBuilding = mCurrentBuilding;
        mCurrentBuilding = building;

        // Elements are freed before UpdateInfoSection builds them again, so the previous
        // building's buttons never stay on screen.
        FreeMenuElements();

        if (mCurrentBuilding)
        {
            if (mCurrentBuilding.GetMenuID() == (int)MenuUniqueID.MenuBuildSite)
            {

                // The empty branch leaves mCurrentMenu unchanged, which keeps the open house or
                // special submenu.
                if ((mCurrentMenu == (int)MenuUniqueID.SubmenuHouse || mCurrentMenu == (int)MenuUniqueID.SubmenuSpecial) && previousBuilding == mCurrentBuilding)
                {

                }
                else
                {
                    mCurrentMenu = mCurrentBuilding.GetMenuID();
                }

            }
            else
            {
                mCurrentMenu = mCurrentBuilding.GetMenuID();
            }
        }

        // UpdateInfoSection builds the chosen menu, then UpdateInteractionSection may at once
        // replace it with the progress-bar or inaccessible menu.
        UpdateInfoSection();
        UpdateInteractionSection();

    }

    /// <summary>
    /// Shows a menu by ID without changing the selected building. UpdateInteractionSection calls it
    /// too, and that loop ends because every switch there checks that mCurrentMenu differs from the
    /// target first.
    /// </summary>
    public void SetCurrentMenu(int menuID)
    {
        if (mCurrentMenu != menuID)
        {
            HidePopup();
        }
        mCurrentMenu = menuID;
        FreeMenuElements();
        CreateMenuElements();
        UpdateInteractionSection();



    }

    /// <summary>
    /// Refreshes both sections for the current selection, for example after the building's info has
    /// changed.
    /// </summary>
    public void UpdateMenu()
    {
        UpdateInfoSection();
        UpdateInteractionSection();
    }


    private void UpdateInfoSection()
    {
        

        if (mCurrentSelectionIcon != null)
        {
            mCurrentSelectionIcon.FreeSprite();
            mCurrentSelectionIcon = null;
        }

        // Setting the menu to 0 means CreateMenuElements below finds no menu and builds nothing.
        if (mCurrentBuilding == null)
        {
            mSelectionDescription.text = string.Empty;
            mSelectionName.text = string.Empty;
            mCurrentSelectionIcon = null;
            mCurrentMenu = 0;
        }
        else
        {
            mCurrentSelectionIcon = SpriteSet.InstanciateSprite(mCurrentBuilding.GetIconName());
            mCurrentSelectionIcon.SetDrawLayer(2);
            mCurrentSelectionIcon.hidden = false;

            mSelectionDescription.text = mCurrentBuilding.InfoText;

            MeshRenderer descriptionRenderer = mSelectionDescription.gameObject.GetComponent<MeshRenderer>();

            // A half-height above 15 means the description spans more than one line, so it moves
            // up to y -686 from -704 to stay inside the bar.
            if (descriptionRenderer.bounds.extents.y > 15.0f)
            {
                mSelectionDescription.transform.position = (new Vector3(120.0f, -686.0f, 0.0f) + new Vector3(0.0f, 0.0f, -630.0f)).Offset3_2(new Vector3(32, 64, 0));
            }
            else
            {
                mSelectionDescription.transform.position = (new Vector3(120.0f, -704.0f, 0.0f) + new Vector3(0.0f, 0.0f, -630.0f)).Offset3_2(new Vector3(32, 64, 0));
            }

            mSelectionName.text = mCurrentBuilding.DisplayName;

            mCurrentSelectionIcon.SetPosition(new Vector2(20.0f, 692.0f).Offset3_2(new Vector2(32, -64)));
            mCurrentSelectionIcon.SetZ(-620);
        }

        // Rebuilding here means a refresh always shows the elements of mCurrentMenu for the
        // current building state.
        FreeMenuElements();
        CreateMenuElements();

    }

    /// <summary>
    /// Picks the menu from the selected building's state. Called from Update every frame and after
    /// each selection change.
    /// </summary>
    private void UpdateInteractionSection()
    {
        if (mCurrentBuilding != null)
        {
            // An inaccessible building always shows the inaccessible-text menu, whatever its
            // state.
            if (!mCurrentBuilding.IsAccessible())
            {
                if (mCurrentMenu != (int)MenuUniqueID.InnaccessibleText)
                {
                    SetCurrentMenu((int)MenuUniqueID.InnaccessibleText);
                }
            }
            else
            {
                // The description text and its position are set again every frame, because
                // InfoText can change while the building is selected.
                mSelectionDescription.text = mCurrentBuilding.InfoText;
                MeshRenderer descriptionRenderer = mSelectionDescription.gameObject.GetComponent<MeshRenderer>();

                if (descriptionRenderer.bounds.extents.y > 15.0f)
                {
                    mSelectionDescription.transform.position = (new Vector3(120.0f, -686.0f, 0.0f) + new Vector3(0.0f, 0.0f, -630.0f)).Offset3_2(new Vector3(32, 64, 0));
                }
                else
                {
                    mSelectionDescription.transform.position = (new Vector3(120.0f, -704.0f, 0.0f) + new Vector3(0.0f, 0.0f, -630.0f)).Offset3_2(new Vector3(32, 64, 0));
                }

				BuildingInfo buildingInfo;
				// A pending building info takes precedence, so a site is sorted by the building it
				// is turning into rather than by what it is now.
				if(mCurrentBuilding.GetPendingBuildingInfo() != null)buildingInfo = mCurrentBuilding.GetPendingBuildingInfo();
				else buildingInfo = mCurrentBuilding.GetBuildingInfo();
				
				if ( buildingInfo.buildingTypeID == BuildingTypeID.BuildSite || 
					buildingInfo.buildingTypeID == BuildingTypeID.Embelish_Site || 
					buildingInfo.buildingTypeID == BuildingTypeID.Sanctuary || 
					buildingInfo.buildingTypeID == BuildingTypeID.Temple ) 
				{
                    switch (mCurrentBuilding.GetCurrentState().Type)
                    {
                        // The existing comment covers Waiting; only the progress bar and the
                        // inaccessible text are replaced.
                        case Building.BuildingState.Waiting:
                            {
                                // In Waiting, a build site leaves the progress bar or the
                                // inaccessible text for its own menu, but an open submenu stays.
                                if (mCurrentMenu == (int)MenuUniqueID.ProgressBar || mCurrentMenu == (int)MenuUniqueID.InnaccessibleText)
                                {
                                    SetCurrentMenu(mCurrentBuilding.GetMenuID());
                                }

                                break;
                            }

                        case Building.BuildingState.InConstruction:
                        case Building.BuildingState.Demolishing:
                        case Building.BuildingState.PayingNomad:
                        case Building.BuildingState.RemoveCrocodile:
                        case Building.BuildingState.DemolishingRock:
                        case Building.BuildingState.InTraining:
                        case Building.BuildingState.WaitingForWorker:
                        case Building.BuildingState.WaitingForPriest:
                        // Every busy state of these site types shows the progress bar,
                        // unconditionally.
                        case Building.BuildingState.Collecting:
                            {
                                if (mCurrentMenu != (int)MenuUniqueID.ProgressBar)
                                {
                                    SetCurrentMenu((int)MenuUniqueID.ProgressBar);
                                }

                                break;
                            }

                        // This state keeps no elements at all: they are freed on every frame it
                        // lasts.
                        case Building.BuildingState.SpruceUpTransition:
                            {
                                FreeMenuElements();
                                break;
                            }
                    }

                }
                else
                {
                    switch (mCurrentBuilding.GetCurrentState().Type)
                    {

                        case Building.BuildingState.InConstruction:
                        case Building.BuildingState.Upgrading:
                        case Building.BuildingState.WaitingForWorker:
                        case Building.BuildingState.Collecting:
                        case Building.BuildingState.ExtractingRessource_Level1:
                        case Building.BuildingState.ExtractingRessource_Level2:
                        case Building.BuildingState.ExtractingRessource_Level3:

                        case Building.BuildingState.StatePortWaitingForPriest:
                        case Building.BuildingState.StatePortWaitingAndTrading:
                        case Building.BuildingState.StatePortActivating:
                        // For other buildings, a busy state shows the progress bar only while
                        // GetEaterCharacterCount() is 0. With one or more eaters the current menu
                        // stays.
                        case Building.BuildingState.StatePortWaitingForTradingPriest:
                            {
                                if (mCurrentMenu != (int)MenuUniqueID.ProgressBar 
                                    && mCurrentBuilding.GetEaterCharacterCount()==0)
                                {
                                    SetCurrentMenu((int)MenuUniqueID.ProgressBar);
                                }

                                break;
                            }

                        case Building.BuildingState.Waiting:

                        case Building.BuildingState.StatePortWaitingForTrade:
                        // Idle and trade-ready states return to the building's own menu.
                        case Building.BuildingState.StatePortTradeAvailable:
                            {
                                if (mCurrentMenu != mCurrentBuilding.GetMenuID())
                                {
                                    SetCurrentMenu(mCurrentBuilding.GetMenuID());
                                }

                                break;
                            }
                        case Building.BuildingState.WaitingForPriest:
                            {
                                // Housing levels 1 to 4, by enum order, keep their own menu while
                                // waiting for a priest. Other buildings treat it like a busy
                                // state.
                                if (mCurrentBuilding.GetBuildingInfo().buildingTypeID >= BuildingTypeID.HousingLevel1
                                 && mCurrentBuilding.GetBuildingInfo().buildingTypeID <= BuildingTypeID.HousingLevel4)
                                { 
                                    if (mCurrentMenu != mCurrentBuilding.GetMenuID())
                                    {
                                        SetCurrentMenu(mCurrentBuilding.GetMenuID());
                                    }
                                }
                                else
                                {
                                    if (mCurrentMenu != (int)MenuUniqueID.ProgressBar 
                                        && mCurrentBuilding.GetEaterCharacterCount()==0)
                                    {
                                        SetCurrentMenu((int)MenuUniqueID.ProgressBar);
                                    }
                                }
                                break;
                            }

                    }

                }
            }
        }
        else if (mCurrentMenu != 0)
        {
            SetCurrentMenu(mCurrentBuilding);
        }
    }


    public void CancelAction()
    {
        // Requires a selected building. The menu ID shown afterwards is taken from the numeric
        // value of the building's type ID.
        mCurrentBuilding.CancelAction();

        SetCurrentMenu((int)mCurrentBuilding.GetBuildingInfo().buildingTypeID);
    }



    /// <summary>
    /// The popups exist only after Start, so a menu change before then skips them.
    /// </summary>
    private void HidePopup()
    {
        if (mTextPopup != null) mTextPopup.ShowPopup(false);
        if (mResourcePopup != null) mResourcePopup.ShowPopup(false);
    }


    public int GetCurrentMenu()
    {
        return mCurrentMenu;
    }

	/// <summary>
	/// Dispose(false) releases nothing, so the WWW object is released only by an explicit Dispose
	/// call.
	/// </summary>
	~BottomMenuGUI()
	{
		Dispose(false);
	}
	
	public void Dispose()
	{
		Dispose(true);
		// The finalizer is skipped once an explicit Dispose has run.
		GC.SuppressFinalize(this); 
	}	
	
	private void Dispose(bool disposing)
	{
		// The field is set to null after disposal, so a second Dispose call does nothing.
		if (disposing && www != null) 
		{
			www.Dispose();
			www = null;
		}
	}
}
