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
            Obj("EpisodeInit", typeof(EpisodeInitState));
        }),
        Scene("WorldMap_0", () => { }),
        Scene("WorldMap_1", () => { }),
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
            Obj("ScenarioDisplay", typeof(TextMesh), typeof(MeshRenderer), typeof(ScenarioDisplay));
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
}
