// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum BuildingTypeID
{
    BuildSite, Embelish_Site, Fountain, HousingLevel1, HousingLevel4, Incense_Offering, Market, Obelisk, Quarry, Ra_Eye, Sanctuary, Statue, Temple, Tree, Wall_Level3, SUPERSTORE01, SUPERSTORE20, DEARSANTAS01, DEARSANTAS20
}
