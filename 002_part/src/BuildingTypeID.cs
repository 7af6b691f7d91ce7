/// <summary>
/// The building types of the buildings config (BUILDINGTYPEID). A building's menu is the menu of
/// the same number (BottomMenuGUI.MenuUniqueID), and houses are the types up to 1012: three house
/// kinds of four levels each, 1001 to 1004 being the first kind.
/// </summary>
public enum BuildingTypeID
{
    HousingLevel1 = 1001,
    HousingLevel4 = 1004,
    Sanctuary = 1013,
    BuildSite = 1014,
    Quarry = 1015,
    Market = 1016,
    Temple = 1020,
    Embelish_Site = 1021,
    Fountain = 1022,
    Statue = 1023,
    Obelisk = 1024,
    Tree = 1025,
    Incense_Offering = 1026,
    Ra_Eye = 1027,
    Wall_Level3 = 1029,
    SUPERSTORE01 = 5001,
    SUPERSTORE20 = 5020,
    DEARSANTAS01 = 6001,
    DEARSANTAS20 = 6020
}
