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
        Scene("MetaGoal_0", MetaGoal),
        Scene("MetaGoal_1", MetaGoal),
        Scene("LoadingScreen", () =>
        {
            // The loading screen: its art or colour screen (LoadingScreen shows one), the minimum wait, the progress overlay.
            Obj("Camera", new Vector3(512f, -384f, -1000f), typeof(Camera), typeof(AutoAdjustingCamera)).camera.orthographic = true;
            LoadingScreen screen = Obj("LoadingScreen", typeof(LoadingScreen)).GetComponent<LoadingScreen>();
            screen.DefaultTextures = Obj("LoadingDefaultTextures", new Vector3(512f, -384f, 0f), typeof(MeshRenderer));
            screen.ColorScreen = Obj("LoadingColorScreen", new Vector3(512f, -384f, 0f), typeof(MeshRenderer));
            screen.DefaultTextures.transform.localScale = screen.ColorScreen.transform.localScale = new Vector3(1024f, 768f, 1f);
            GameObject timer = Obj("LoadingTimer", typeof(LoadingScreenWaitableObject), typeof(LoadingTimer));
            screen.WaitableObjects = new[] { timer.GetComponent<LoadingScreenWaitableObject>() };
            Obj("ProgressTracker", new Vector3(0.02f, 0.05f, 0f), typeof(GUIText), typeof(ProgressTracker));
        }),
        Scene("LevelLoader", () =>
        {
            Obj("AutoAdjustingCamera", new Vector3(512f, -384f, -1000f), typeof(Camera), typeof(AutoAdjustingCamera)).camera.orthographic = true;
            Obj("BackgroundLevel", new Vector3(512f, -384f, 100f), typeof(MeshRenderer)).transform.localScale = new Vector3(1024f, 768f, 1f);
            Obj("BackgroundBaker", typeof(BackgroundBaker)).GetComponent<BackgroundBaker>().BackgroundGameObject = GameObject.Find("BackgroundLevel");
            Obj("BottomMenuGUI", typeof(BottomMenuGUI));
            Obj("ResourceGUI", typeof(ResourceGUI));
            EngineHost.Spawn("Platform/Common/Prefabs/ScenarioDisplay");
            Obj("TutorialAnimation", typeof(TutorialAnimation));
            Obj("BGMPlayer", typeof(BGMPlayer));
            // Last: once its BuildingsInfoLoader has read the buildings, it loads the level into the objects above.
            Obj("LevelLoader", typeof(LevelLoader), typeof(BuildingsInfoLoader));
        }),
        Scene("Cinematique", () =>
        {
            // The cinematic camera the prefab attaches to, the skip control and the player with its caption line.
            Obj("Camera_globale", new Vector3(512f, -384f, -1000f), typeof(Camera), typeof(AutoAdjustingCamera)).camera.orthographic = true;
            Obj("CinematicSkip", new Vector3(944f, -728f, -10f), typeof(MeshRenderer), typeof(BoxCollider), typeof(CinematicSkip)).GetComponent<BoxCollider>().size = new Vector3(160f, 80f, 1f);
            GameObject subtitle = Obj("Subtitle", new Vector3(0.5f, 0.1f, 0f), typeof(GUIText));
            Obj("CinematicLoader", typeof(CinematicLoader)).GetComponent<CinematicLoader>().Subtitle = subtitle.GetComponent<GUIText>();
        }),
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
        Scene("UrbanAirshipTest", () => { Obj("UrbanAirshipSettings", typeof(UrbanAirshipIOSTestLogic)); }),
    };

    /// <summary>The meta-goal scenes: the city (or palace) background, MetaGoalGUI and the unlock animation's parts.</summary>
    static void MetaGoal()
    {
        Obj("Camera", new Vector3(512f, -384f, -1000f), typeof(Camera), typeof(AutoAdjustingCamera)).camera.orthographic = true;
        Obj("BackgroundWorldMap", new Vector3(512f, -384f, 0f), typeof(MeshRenderer)).transform.localScale = new Vector3(1024f, 768f, 1f);
        Obj("MetaGoalGUI", typeof(MetaGoalGUI));
        GameObject unlock = Obj("MetaGoalUnlockAnimation", typeof(MetaGoalAnimation));
        MetaGoalAnimation animation = unlock.GetComponent<MetaGoalAnimation>();
        animation.Beetle = Child(unlock, "Beetle", typeof(MeshRenderer));
        animation.Glow = Child(unlock, "Glow", typeof(MeshRenderer));
        animation.FairyDust = Child(unlock, "FairyDust", typeof(MeshRenderer));
        animation.Beetle.transform.localScale = animation.FairyDust.transform.localScale = new Vector3(96f, 96f, 1f);
        unlock.transform.position = new Vector3(0f, 0f, -660f);
    }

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
        PanelButton(buttons, "MyCityiPad", "worldmap_mycity" + index, new Vector2(20f, 690f), null).AddComponent<WorldMapMyCityButton>();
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
