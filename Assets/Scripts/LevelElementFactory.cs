/*
 * LevelElementFactory
 * 
 * Create and instantiate a level element from an hashtable
 */

using UnityEngine;
using System.Collections;
using System.Globalization;

/// <summary>
/// Builds level content from parsed element tables, each keyed by a "TYPE" string. Each table
/// becomes live game objects, and in level-editor builds the LevelDesigner also stores a record of
/// it. The static state in waypoint_count and DecorElements carries over between calls until
/// ResetFactory clears it.
/// </summary>
public class LevelElementFactory
{
    /// <summary>
    /// Counts waypoints created since the last reset. It names each waypoint GameObject and decides
    /// whether CreateWaypoint makes a new container (at 0) or looks up the existing one.
    /// </summary>
    public static int waypoint_count = 0;

    /// <summary>
    /// Call before loading a level. It restarts waypoint numbering, so the next waypoint creates a
    /// fresh "Waypoint Container", and it gives DecorElements a new empty list, which is null until
    /// this first runs.
    /// </summary>
    public static void ResetFactory()
    {
        waypoint_count = 0;
		DecorElements = new System.Collections.Generic.List<DecorElement>();
    }

	/// <summary>
	/// Plain record of an in-game decor: its sprite info, integer position and draw layer, kept in
	/// place of an instantiated Sprite.
	/// </summary>
	public struct DecorElement
	{
		public SpriteInfo spriteInfo;
		public int x;
		public int y;
		public int layer;
	}
	
	/// <summary>
	/// Filled by the in-game branch of CreateDecorsElement. The auto-property starts out null, so
	/// ResetFactory has to run before the first in-game decor is added.
	/// </summary>
	public static System.Collections.Generic.List<DecorElement> DecorElements {get; set;}

    /// <summary>
    /// Sends one element table to the editor or in-game builder according to
    /// LevelDesign.IsLevelEditor. Both builders switch on the same TYPE strings.
    /// </summary>
    public static void CreateLevelElement(System.Collections.Hashtable elementData)
    {
        if(ConfigSwitcher.LevelDesign.IsLevelEditor)
        {
            CreateLevelElementLevelEditor(elementData);
        }
        else
        {
            CreateLevelElementInGame(elementData);
        }
    }

    /// <summary>
    /// Each TYPE goes to its own builder and the builders' return values are discarded here. An
    /// unknown type is logged and skipped, not thrown.
    /// </summary>
    public static void CreateLevelElementInGame(System.Collections.Hashtable elementData)
    {
        switch ((string)elementData["TYPE"])
        {
            // All seven starting values are read with Convert.ToInt32, so a missing key, which the
            // Hashtable returns as null, becomes 0 instead of an error.
            case "STARTINGRESOURCES": ResourceManager.Instance().SetInitialResources(System.Convert.ToInt32(elementData["GOLD"]),
                                                                                     System.Convert.ToInt32(elementData["STONES"]),
                                                                                     System.Convert.ToInt32(elementData["JOY"]),
                                                                                     System.Convert.ToInt32(elementData["PRIESTS"]),
                                                                                     System.Convert.ToInt32(elementData["BUILDERS"]),
                                                                                     System.Convert.ToInt32(elementData["LEVELTIMEINSECOND"]),
                                                                                     System.Convert.ToInt32(elementData["TIMERSOUNDTHRESHOLD"]));
				break;			
            case "BACKGROUND": 	CreateBackground(elementData);
				break;
            // With serialization enabled, buildings from the level file are created only when the
            // param object's mContinueGame is false and are skipped when it is set. With
            // serialization disabled they are always created.
            case "BUILDING": if(!ConfigSwitcher.IsSerializationDisabled)
			 					{
									if (!LoadLevelHelper.GetOrCreateParamObject().mContinueGame)
									{
          								CreateBuilding(elementData);
									}
                             	}
								else
								{
									CreateBuilding(elementData);
								}
				 break;			
            case "DECORS":	CreateDecorsElement(elementData);
				break;
            case "DECORS_ANIM": CreateDecorsAnimElement(elementData);
				break;
            case "WAYPOINT":CreateWaypoint(elementData);
				break;
            case "CONNECTION": CreateConnection(elementData);
				break;
            case "OBJECTIVE": CreateObjective(elementData);
				break;
			default:	Debug.Log("Unknown Element : " + elementData["TYPE"]);
				break;
        }
    }

    /// <summary>
    /// Same dispatch as the in-game path, but each created object is also handed to the
    /// LevelDesigner component on the scene object named "LevelDesigner". Buildings are created
    /// here even when mContinueGame is set, since this path has no such check.
    /// </summary>
    public static void CreateLevelElementLevelEditor(System.Collections.Hashtable elementData)
    {
        LevelDesigner levelDesigner = GameObject.Find("LevelDesigner").GetComponent<LevelDesigner>();

        switch ((string)elementData["TYPE"])
        {
            case "STARTINGRESOURCES": ResourceManager.Instance().SetInitialResources(System.Convert.ToInt32(elementData["GOLD"]),
                                                                                     System.Convert.ToInt32(elementData["STONES"]),
                                                                                     System.Convert.ToInt32(elementData["JOY"]),
                                                                                     System.Convert.ToInt32(elementData["PRIESTS"]),
                                                                                     System.Convert.ToInt32(elementData["BUILDERS"]),
                                                                                     System.Convert.ToInt32(elementData["LEVELTIMEINSECOND"]),
                                                                                     System.Convert.ToInt32(elementData["TIMERSOUNDTHRESHOLD"]));
                                        // Starting resources are applied to the ResourceManager
                                        // and also recorded in the designer, so the same seven
                                        // keys are parsed twice.
                                        levelDesigner.StoreStartingResoucesInfo(System.Convert.ToInt32(elementData["GOLD"]),
                                                                                System.Convert.ToInt32(elementData["STONES"]),
                                                                                System.Convert.ToInt32(elementData["JOY"]),
                                                                                System.Convert.ToInt32(elementData["PRIESTS"]),
                                                                                System.Convert.ToInt32(elementData["BUILDERS"]),
                                                                                System.Convert.ToInt32(elementData["LEVELTIMEINSECOND"]),
                                                                                System.Convert.ToInt32(elementData["TIMERSOUNDTHRESHOLD"]));
                                        break;

            case "BACKGROUND": levelDesigner.StoreBackgroundInfo(CreateBackground(elementData));
                break;
            case "BUILDING":   levelDesigner.StoreBuildingInfo(CreateBuilding(elementData));
                break;
            case "DECORS": levelDesigner.StoreDecoInfo(CreateDecorsElement(elementData));
                break;
            case "DECORS_ANIM": levelDesigner.StoreDecoAnimInfo(CreateDecorsAnimElement(elementData));
                break;
            case "WAYPOINT": levelDesigner.StoreWayPoints(CreateWaypoint(elementData));
                break;
            // CreateConnection returns null for a duplicate pair, so only new connections reach
            // the designer.
            case "CONNECTION": RouteEngine.Connection connection = CreateConnection(elementData);
                if (connection != null)
                {
                    levelDesigner.StoreConnections(connection);
                }
                break;
            case "OBJECTIVE": levelDesigner.StoreObjective(CreateObjective(elementData));
                break;
            default: Debug.Log("Unknown Element : " + elementData["TYPE"]);
                break;
        }
    }

    /// <summary>
    /// Gives how many times the texture fits across 1024 pixels, using integer division: a 512-wide
    /// texture gives 2 and a 300-wide one gives 3.
    /// </summary>
    static Vector2 GetTextureScale(Texture tex)
    {
        return new Vector2() { x = 1024 / tex.width, y = 1024 / tex.height };
    }

    /// <summary>
    /// Reuses the scene object named "BackgroundLevel" and swaps the textures and scales on its
    /// material; it never instantiates a background. Asset paths come from the ROAD, MASK and
    /// GROUND entries, and a missing asset is only logged here.
    /// </summary>
    public static GameObject CreateBackground(Hashtable element)
    {
        GameObject gameBackground = GameObject.Find("BackgroundLevel");
        string strRoad = "Backgrounds/Road/" + element["ROAD"];
        string strMask = "Backgrounds/Mask/" + element["MASK"];
        string strGround = "Backgrounds/Ground/" + element["GROUND"];

        Texture roadText = AssetLoader.Load<Texture>(strRoad);
        Texture maskText = AssetLoader.Load<Texture>(strMask);
        Texture groundText = AssetLoader.Load<Texture>(strGround);

        if (gameBackground == null) Debug.Log(" background IsNull");
        if (roadText == null) Debug.Log(" Road IsNull");
        if (maskText == null) Debug.Log(" Mask IsNull");
        if (groundText == null) Debug.Log(" Ground IsNull");

        Vector2 scaleGround = GetTextureScale(groundText);
        // The mask keeps scale (1, 1), while the ground and road scales come from each texture's
        // own size.
        Vector2 scaleMask = new Vector2(1, 1);
        Vector2 scaleRoad = GetTextureScale(roadText);

        gameBackground.renderer.material.SetTexture("_MainTex", groundText);
        gameBackground.renderer.material.SetTexture("_BlendTex", maskText);
        gameBackground.renderer.material.SetTexture("_TileTex", roadText);

        gameBackground.renderer.material.SetTextureScale("_MainTex", scaleGround);
        gameBackground.renderer.material.SetTextureScale("_BlendTex", scaleMask);
        gameBackground.renderer.material.SetTextureScale("_TileTex", scaleRoad);

        // Water is applied only when both the WATER and WATERMASK keys exist and hold non-empty
        // strings. Otherwise the water slots of the material are left as they were.
        if (element.ContainsKey("WATER") && element.ContainsKey("WATERMASK") && ((string)element["WATER"]).Length > 0 && ((string)element["WATERMASK"]).Length > 0)
        {
            string strWater = "Backgrounds/Water/" + element["WATER"];
            string strWaterMask = "Backgrounds/WaterMask/" + element["WATERMASK"];

            Texture waterText = AssetLoader.Load<Texture>(strWater);
            Texture waterMaskText = AssetLoader.Load<Texture>(strWaterMask);

            if (waterText == null) Debug.Log(" Water IsNull");
            if (waterMaskText == null) Debug.Log(" WaterMask IsNull");

            Vector2 scaleWaterMask = new Vector2(1, 1);
            // The water scale comes from the water texture's size, applied to "_WaterTex".
            // The blend mask always stays at scale (1, 1).
            Vector2 scaleWater = GetTextureScale(waterText);

            gameBackground.renderer.material.SetTexture("_WaterBlendTex", waterMaskText);
            gameBackground.renderer.material.SetTexture("_WaterTex", waterText);

            gameBackground.renderer.material.SetTextureScale("_WaterBlendTex", scaleWaterMask);
            gameBackground.renderer.material.SetTextureScale("_WaterTex", scaleWater);
        }

        // The position values are parsed with the invariant culture, so "1.5" reads as one and a
        // half whatever the device locale.
        gameBackground.transform.position = new Vector3((float)System.Convert.ToDouble(element["POSX"], CultureInfo.InvariantCulture),
                                                        (float)System.Convert.ToDouble(element["POSY"], CultureInfo.InvariantCulture),
                                                        (float)System.Convert.ToDouble(element["POSZ"], CultureInfo.InvariantCulture));
        return gameBackground;
    }

    /// <summary>
    /// Instantiates a new copy of the prefab under "Backgrounds/" and places it at pos. Unlike the
    /// table overload, it leaves the existing "BackgroundLevel" object untouched.
    /// </summary>
    public static GameObject CreateBackground(string prefab, Vector3 pos)
    {
        string strBackground = "Backgrounds/" + prefab;
        GameObject assetBackground = AssetLoader.Load<GameObject>(strBackground);

        GameObject gameBackground = GameObject.Instantiate(assetBackground) as GameObject;
        gameBackground.transform.position = pos;

        return gameBackground;
    }

    /// <summary>
    /// Packs the arguments into a table as strings so both overloads share one parsing path. For
    /// example, posX 3 and posY 7 become POSX "3" and POSY "7".
    /// </summary>
    public static Building CreateBuilding( string type,
                                           int posX,
                                           int posY)
    {
        Hashtable table = new Hashtable();

        table["BUILDINGTYPE"] = type;
        table["POSX"] = posX.ToString();
        table["POSY"] = posY.ToString();

        return CreateBuilding( table );

    }

    /// <summary>
    /// Convert.ToInt32 accepts both numbers and numeric strings, so tables from the level file and
    /// from the overload above parse alike.
    /// </summary>
    public static Building CreateBuilding(Hashtable element)
    {                      
        return Building.CreateBuilding((string)element["BUILDINGTYPE"],
                                        System.Convert.ToInt32(element["POSX"]),
                                        System.Convert.ToInt32(element["POSY"]));
    }

    /// <summary>
    /// In the editor each decor becomes a live Sprite and is returned. In game only a DecorElement
    /// record is appended to DecorElements and null is returned, so in-game callers get nothing
    /// back.
    /// </summary>
    public static Sprite CreateDecorsElement(Hashtable element)
    {
        if(ConfigSwitcher.LevelDesign.IsLevelEditor)
        {
            Sprite decor = SpriteSet.InstanciateSprite((string)element["SPRITE"]);

            // Each coordinate is parsed as a double, truncated toward zero, then widened to float,
            // so "12.7" ends up as 12f.
            Vector2 position = new Vector2(System.Convert.ToSingle((int)System.Convert.ToDouble(element["POSX"], CultureInfo.InvariantCulture)),
                                           System.Convert.ToSingle((int)System.Convert.ToDouble(element["POSY"], CultureInfo.InvariantCulture)));
            decor.SetDrawLayer(System.Convert.ToInt32(element["LAYER"]));
            decor.SetPosition(position);
            return decor;
        }

		DecorElement decorElt;
		decorElt.spriteInfo = SpriteSet.GetSpriteInfo((string)element["SPRITE"]);
		// As in the editor path, coordinates are truncated toward zero, so "12.5" becomes 12.
		decorElt.x = (int)System.Convert.ToDouble(element["POSX"], CultureInfo.InvariantCulture);
		decorElt.y = (int)System.Convert.ToDouble(element["POSY"], CultureInfo.InvariantCulture);
		// The string cast before int.Parse means LAYER must be stored as a string on this branch,
		// whereas the editor branch converts it with Convert.ToInt32.
		decorElt.layer = int.Parse((string)element["LAYER"]);

		DecorElements.Add(decorElt);

        return null;
    }

    /// <summary>
    /// Creates a new "DecorAnim" GameObject with a DecorAnim component and passes it every setting
    /// in one DecorAnimInfo. Nothing goes into the factory's static state.
    /// </summary>
    public static DecorAnim CreateDecorsAnimElement(Hashtable element)
    {
        GameObject element_anim = new GameObject("DecorAnim");
        DecorAnim decorAnim = element_anim.AddComponent<DecorAnim>();
        DecorAnimInfo info = new DecorAnimInfo();

        info.spriteName = (string)element["SPRITE"];
        info.animName = (string)element["ANIM"];

        info.actionSoundName = (string)element["ACTIONSOUND"];
        info.loopSoundName = (string)element["LOOPSOUND"];
        info.randomSoundName = (string)element["RANDOMSOUND"];
        // A missing frequency key reads as 0 through Convert.ToInt32.
        info.randomSoundMinFrequency = System.Convert.ToInt32(element["RANDOMSOUNDMINFREQUENCY"]);
        info.randomSoundMaxFrequency = System.Convert.ToInt32(element["RANDOMSOUNDMAXFREQUENCY"]);

        info.position = new Vector2(System.Convert.ToSingle((int)System.Convert.ToDouble(element["POSX"], CultureInfo.InvariantCulture)),
                                    System.Convert.ToSingle((int)System.Convert.ToDouble(element["POSY"], CultureInfo.InvariantCulture)));

        info.destination = new Vector2(System.Convert.ToSingle((int)System.Convert.ToDouble(element["DESTX"], CultureInfo.InvariantCulture)),
                                       System.Convert.ToSingle((int)System.Convert.ToDouble(element["DESTY"], CultureInfo.InvariantCulture)));

        info.loop = System.Convert.ToBoolean(element["LOOP"]);
        info.minFrequency = System.Convert.ToInt32(element["MINFREQUENCY"]);
        info.maxFrequency = System.Convert.ToInt32(element["MAXFREQUENCY"]);
        info.layer = System.Convert.ToInt32(element["LAYER"]);
        // The SPEED entry is stored as speedVariation and parsed with the invariant culture, like
        // the coordinates.
        info.speedVariation = (float)System.Convert.ToDouble(element["SPEED"], CultureInfo.InvariantCulture);

        decorAnim.SetAnimInfo(info);

        return decorAnim;
    }

    /// <summary>
    /// Builds the same DecorAnimInfo from explicit values but leaves the random sound name and its
    /// min and max frequencies unset.
    /// </summary>
    public static DecorAnim CreateDecorsAnimElement(string spritename, string animname, string actionSound, string loopSound,
                                                     int posx, int posy, int layer, int destx, int desty, bool loop, int minfreq, int maxfreq, float speed)
    {
        GameObject element_anim = new GameObject("DecorAnim");
        DecorAnim decorAnim = element_anim.AddComponent<DecorAnim>();
        DecorAnimInfo info = new DecorAnimInfo();

        info.spriteName = spritename;
        info.animName = animname;
        info.actionSoundName = actionSound;
        info.loopSoundName = loopSound;
        info.position = new Vector2(posx, posy);
        info.destination = new Vector2(destx, desty);
        info.loop = loop;
        info.minFrequency = minfreq;
        info.maxFrequency = maxfreq;
        info.layer = layer;
        info.speedVariation = speed;

        decorAnim.SetAnimInfo(info);

        return decorAnim;
    }

    /// <summary>
    /// Instantiates a Sprite whatever the editor flag is, setting the position before the draw
    /// layer.
    /// </summary>
    public static Sprite CreateDecorsElement(string spritename, int posx, int posy, int layer)
    {
        Sprite decor = SpriteSet.InstanciateSprite(spritename);

        Vector2 position = new Vector2(posx, posy);
        decor.SetPosition(position);
        decor.SetDrawLayer(layer);
        return decor;
    }

    /// <summary>
    /// Converts the element's grid cell to its screen centre and places a named GameObject there
    /// under the shared container. It then registers a RouteEngine.Location built from the ID and
    /// that position.
    /// </summary>
    public static RouteEngine.Location CreateWaypoint(Hashtable element)
    {
        GameObject waypointContainer = null;
        // The first waypoint after a reset creates the container. Later ones find it by name, so
        // the container must keep its name and stay alive between calls.
        if (waypoint_count == 0)
        {
            waypointContainer = new GameObject("Waypoint Container");
        }
        else
        {
            waypointContainer = GameObject.Find("Waypoint Container");
        }
        GameObject waypoint = new GameObject("Waypoint_" + waypoint_count);
        waypoint.transform.parent = waypointContainer.transform;

        Vector2 centerPosition = Grid.Instance().GetScreenCenterPosition(System.Convert.ToInt32(element["POSX"]), System.Convert.ToInt32(element["POSY"]));
        waypoint.transform.position = centerPosition;
        RouteEngine.Location location = new RouteEngine.Location((string)element["ID"], centerPosition);
		// Checks that the grid coordinates the Location derives from the screen position match the
		// cell in the table. A mismatch is logged, but the location is still added.
		if(location.GridPosX != System.Convert.ToInt32(element["POSX"]) || location.GridPosY != System.Convert.ToInt32(element["POSY"]))
			Debug.LogError("GridPos mismatch");
        RouteEngine.Add(location);

        // Incremented last, so the next waypoint takes the next name: Waypoint_0, then Waypoint_1.
        waypoint_count++;
        return location;
    }

    /// <summary>
    /// Looks up both ends by the IDs in LOCATION_1 and LOCATION_2 among the locations registered
    /// with RouteEngine, such as those added by CreateWaypoint.
    /// </summary>
    public static RouteEngine.Connection CreateConnection(Hashtable element)
    {
        RouteEngine.Location a = RouteEngine.FindLocation((string)element["LOCATION_1"]);
        RouteEngine.Location b = RouteEngine.FindLocation((string)element["LOCATION_2"]);

        // Avoid the creation of duplicates
        foreach (RouteEngine.Connection connection in RouteEngine.Connections)
        {
            // A pair matches in either order, so A-B and B-A count as the same connection. Each
            // new connection scans every existing one.
            if ((connection.A == a && connection.B == b) ||
                (connection.B == a && connection.A == b))
            {
                Debug.LogWarning("Duplicate connection between " + a.Identifier + ":" + a.GridCoord + " and " + b.Identifier + ":" + b.GridCoord);
                return null;
            }
        }

        // The cost is the straight-line distance truncated to an int: positions (0,0) and (3,4)
        // give magnitude 5, and a distance of 5.9 would also give 5.
        RouteEngine.Connection newConnection = new RouteEngine.Connection(a, b, Mathf.Abs((int)(a.Position - b.Position).magnitude));
        RouteEngine.Add(newConnection);

        return newConnection;
    }

	/// <summary>
	/// Reads every requirement count from its REQUIRED_ key, and a missing key gives 0 through
	/// Convert.ToInt32. The objective is registered with ObjectiveManager before it is returned.
	/// </summary>
	public static Objective CreateObjective(Hashtable element)
	{
		Objective objective = new Objective();
		
		objective.Description = (string)element["DESCRIPTION"];
		
		objective.RequiredGold = System.Convert.ToInt32(element["REQUIRED_GOLD"]);
		objective.RequiredStone = System.Convert.ToInt32(element["REQUIRED_STONE"]);
		objective.RequiredJoy = System.Convert.ToInt32(element["REQUIRED_JOY"]);
		objective.RequiredBuilder = System.Convert.ToInt32(element["REQUIRED_BUILDER"]);
		objective.RequiredPriest = System.Convert.ToInt32(element["REQUIRED_PRIEST"]);
		
		// House requirements come as a three by four set of keys, REQUIRED_HOUSE_LEVEL_i_j, each
		// copied into the property with the matching suffix.
		objective.RequiredHouseLevel1_0 = System.Convert.ToInt32(element["REQUIRED_HOUSE_LEVEL_1_0"]);
		objective.RequiredHouseLevel1_1 = System.Convert.ToInt32(element["REQUIRED_HOUSE_LEVEL_1_1"]);
		objective.RequiredHouseLevel1_2 = System.Convert.ToInt32(element["REQUIRED_HOUSE_LEVEL_1_2"]);
		objective.RequiredHouseLevel1_3 = System.Convert.ToInt32(element["REQUIRED_HOUSE_LEVEL_1_3"]);
		
		objective.RequiredHouseLevel2_0 = System.Convert.ToInt32(element["REQUIRED_HOUSE_LEVEL_2_0"]);
		objective.RequiredHouseLevel2_1 = System.Convert.ToInt32(element["REQUIRED_HOUSE_LEVEL_2_1"]);
		objective.RequiredHouseLevel2_2 = System.Convert.ToInt32(element["REQUIRED_HOUSE_LEVEL_2_2"]);
		objective.RequiredHouseLevel2_3 = System.Convert.ToInt32(element["REQUIRED_HOUSE_LEVEL_2_3"]);
		
		objective.RequiredHouseLevel3_0 = System.Convert.ToInt32(element["REQUIRED_HOUSE_LEVEL_3_0"]);
		objective.RequiredHouseLevel3_1 = System.Convert.ToInt32(element["REQUIRED_HOUSE_LEVEL_3_1"]);
		objective.RequiredHouseLevel3_2 = System.Convert.ToInt32(element["REQUIRED_HOUSE_LEVEL_3_2"]);
		objective.RequiredHouseLevel3_3 = System.Convert.ToInt32(element["REQUIRED_HOUSE_LEVEL_3_3"]);
		
		// The REQUIRED_PYRAMID key feeds RequiredSpecialBuilding; the key and the property are
		// named differently.
		objective.RequiredSpecialBuilding = System.Convert.ToInt32(element["REQUIRED_PYRAMID"]);
        objective.RequiredQuarry = System.Convert.ToInt32(element["REQUIRED_QUARRY"]);
        objective.RequiredMarket = System.Convert.ToInt32(element["REQUIRED_MARKET"]);
        objective.RequiredTemple = System.Convert.ToInt32(element["REQUIRED_TEMPLE"]);
        objective.RequiredPort = System.Convert.ToInt32(element["REQUIRED_PORT"]);
        objective.RequiredFountain = System.Convert.ToInt32(element["REQUIRED_FOUNTAIN"]);
        objective.RequiredIncense_Offering = System.Convert.ToInt32(element["REQUIRED_INCENSE_OFFERING"]);
        objective.RequiredObelisk = System.Convert.ToInt32(element["REQUIRED_OBELISK"]);
        objective.RequiredRa_Eye = System.Convert.ToInt32(element["REQUIRED_RA_EYE"]);
        objective.RequiredStatue = System.Convert.ToInt32(element["REQUIRED_STATUE"]);
        objective.RequiredTree = System.Convert.ToInt32(element["REQUIRED_TREE"]);

        // Registration happens here, so on the editor path the same objective is held by
        // ObjectiveManager and also stored by the LevelDesigner.
        ObjectiveManager.AddObjective(objective);
		
		return objective;
	}
}
