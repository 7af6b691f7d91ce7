using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scene table: for each scene the scripts load, in build order, the root objects that the scripts find
/// there, with their components and the values a scene author would set. Awake runs once a scene is built.
/// </summary>
public static class Scenes
{
    static readonly KeyValuePair<string, Action>[] Table =
    {
        Scene("Splash", () =>
        {
            Obj("Splash", typeof(AppInit), typeof(LoadLevelAtEndOfFrame)).GetComponent<LoadLevelAtEndOfFrame>().levelToLoad = "Menu";
        }),
        Scene("Menu", () =>
        {
            Obj("AutoAdjustingCamera_menu", new Vector3(512f, -384f, -1000f), typeof(Camera), typeof(AutoAdjustingCamera)).camera.orthographic = true;
            Obj("MenuManager", typeof(MenuManager));
            Obj("3DObjectContainer");
            Obj("BackgroundScene3D", new Vector3(512f, -384f, 0f), typeof(MeshRenderer)).transform.localScale = new Vector3(1024f, 768f, 1f);
            GameObject spriteSets = Child(Obj("Configs"), "SpriteSets");
            Child(spriteSets, "MainMenu", typeof(SpriteManager));
            Child(spriteSets, "MainMenuAnim", typeof(SpriteManager));
            // Menu music (settings and audio): the scene's track player, whose Start plays the track of ParamsObject.mLevelToLoad.
            Obj("BGMPlayer", typeof(BGMPlayer));
        }),
        Scene("EpisodeInit", () =>
        {
            Obj("Camera", new Vector3(512f, -384f, -1000f), typeof(Camera)).camera.orthographic = true;
            Obj("EpisodeInit", typeof(EpisodeInitState));
        }),
        Scene("WorldMap_0", () => WorldMap(0)),
        Scene("WorldMap_1", () => WorldMap(1)),
        Scene("MetaGoal_0", () => { }),
        Scene("MetaGoal_1", () => { }),
        Scene("LoadingScreen", () => { }),
        Scene("LevelLoader", () => { }),
        Scene("Cinematique", () => { }),
        // The SDK test scenes, started with `scene NAME`.
        Scene("PushSystemTest", () =>
        {
            GameObject push = Obj("PushSystem", typeof(PushSystemScript));
            Obj("PushSystemTest", typeof(PushSystemTestLogic)).GetComponent<PushSystemTestLogic>().pushSystemObject = push;
        }),
        Scene("TapjoyTest", () => { Obj("TapjoyTest", typeof(TapjoyWrapperTestLogic)); }),
        Scene("MetricsTest", () => { Obj("MetricsTest", typeof(MetricsTestLogic)); }),
        Scene("GameCenterTest", () =>
        {
            GameObject status = Obj("Status", new Vector3(0.5f, 0.9f, 0f), typeof(GUIText));
            Obj("GameCenterTest", typeof(GCTestObject)).GetComponent<GCTestObject>().statusText = status.GetComponent<GUIText>();
        }),
        Scene("WWWTest", () => { Obj("WWWTest", typeof(TestWWW)); }),
    };

    public static readonly List<string> Names = Table.Select(s => s.Key).ToList();

    /// <summary>Hands the table to the engine: the player and the tests call this before the first scene.</summary>
    public static void Install()
    {
        EngineHost.SceneBuilder = Build;
        EngineHost.SceneNames = Names;
    }

    public static bool Build(string name)
    {
        Action build = Table.FirstOrDefault(s => s.Key == name).Value;
        build?.Invoke();
        return build != null;
    }

    static KeyValuePair<string, Action> Scene(string name, Action build)
    {
        return new KeyValuePair<string, Action>(name, build);
    }

    static GameObject Obj(string name, params Type[] components)
    {
        return new GameObject(name, components);
    }

    static GameObject Obj(string name, Vector3 position, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.position = position;
        return go;
    }

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// A world map: the map's camera, which scrolls, and the fixed camera of the WorldmapMenu layer (the bottom
    /// panel); the map's picture; WorldMapGui with RadioButtonsAndFriends, holding the panel's buttons (the play
    /// control, my city, go to level), where WorldMapGUI adds the level and cinematic buttons; the scenario's dialog
    /// and arrow; the leaderboards' update (all chapters and the add-on's).
    /// </summary>
    static void WorldMap(int index)
    {
        int panel = 1 << LayerMask.NameToLayer("WorldmapMenu");
        Camera map = Obj("AutoAdjustingCamera_menu", new Vector3(513.5f, -384f, -1000f), typeof(Camera), typeof(AutoAdjustingCamera)).camera;
        map.orthographic = true;
        map.cullingMask = ~panel;
        Camera fixedCamera = Obj("AutoAdjustingCamera", new Vector3(512f, -384f, -1000f), typeof(Camera), typeof(AutoAdjustingCamera)).camera;
        fixedCamera.orthographic = true;
        fixedCamera.cullingMask = panel;
        Obj("Background_Worldmap_1", new Vector3(513f, -512f, -100f), typeof(MeshRenderer)).transform.localScale = new Vector3(1024f, 1024f, 1f);
        GameObject buttons = Child(Obj("WorldMapGui", typeof(WorldMapGUI)), "RadioButtonsAndFriends");
        PanelButton(buttons, "PlayiPad", "worldmap_play" + index, new Vector2(850f, 690f), "PLAY").AddComponent<WorldMapPlayButton>();
        PanelButton(buttons, "MyCityiPad", "worldmap_mycity" + index, new Vector2(20f, 690f), null);
        PanelButton(buttons, "GoToLevelButtoniPad", "worldmap_goto" + index, new Vector2(190f, 690f), null);
        EngineHost.Spawn("Platform/Common/Prefabs/ScenarioDisplay");
        Obj("TutorialAnimation", typeof(TutorialAnimation));
        Obj("LeaderboardUpdater", typeof(LeaderboardUpdater));
    }

    /// <summary>A button of the world map's panel as the scene author sets it up: sprites, place, label, layer.</summary>
    static GameObject PanelButton(GameObject parent, string name, string sprite, Vector2 position, string label)
    {
        GameObject go = Child(parent, name, typeof(Button));
        Button.TextLabel text = label == null ? null : new Button.TextLabel { text = label, textFromLocal = true, characterSize = 28f, color = Color.white, pressedPositionScale = 1f, pressedScale = 1f };
        go.GetComponent<Button>().Init(sprite, sprite + "_down", "", "", position, "", 0, false, false, false, "", "", text);
        foreach (Transform t in go.GetComponentsInChildren<Transform>())
        {
            t.gameObject.layer = LayerMask.NameToLayer("WorldmapMenu");
        }
        return go;
    }
}
