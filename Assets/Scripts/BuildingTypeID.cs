/// <summary>
/// The building types of the buildings config (BUILDINGTYPEID). A building's menu is the menu of
/// the same number (BottomMenuGUI.MenuUniqueID), and houses are the types up to 1012: three house
/// kinds of four levels each, 1001 to 1004 being the first kind. The embellishments are the types
/// from Fountain to Wall_Level3 (an embellishment site builds them); rocks, crocodiles, nomads and
/// bridge sites are obstacles on the roads; a treasure, hidden or not, is opened for what it holds;
/// the pyramid is the special building (an objective's REQUIRED_PYRAMID).
/// </summary>
public enum BuildingTypeID
{
    HousingLevel1 = 1001,
    HousingLevel4 = 1004,
    Sanctuary = 1013,
    BuildSite = 1014,
    Quarry = 1015,
    Market = 1016,
    Pyramid = 1017,
    Temple = 1020,
    Embelish_Site = 1021,
    Fountain = 1022,
    Statue = 1023,
    Obelisk = 1024,
    Tree = 1025,
    Incense_Offering = 1026,
    Ra_Eye = 1027,
    Wall_Level3 = 1029,
    Rock = 1030,
    Crocodile = 1031,
    BridgeSite = 1032,
    Bridge = 1033,
    Treasure = 2001,
    HiddenTreasure = 2002,
    Nomad = 3001,
    SUPERSTORE01 = 5001,
    SUPERSTORE20 = 5020,
    DEARSANTAS01 = 6001,
    DEARSANTAS20 = 6020
}
