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
        Scene("MetaGoal_0", () => { }),
        Scene("MetaGoal_1", () => { }),
        Scene("LoadingScreen", () => { }),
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
}
