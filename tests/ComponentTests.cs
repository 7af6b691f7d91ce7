/*
 * Tests the scene and prefab components by placing them with Placed or spawning prefabs, running
 * frames, and then reading either the component's state or the engine host's text dump of the
 * screen. Each test starts its own GameRun. Some tests change shared settings, such as the
 * language, the camera or the asset cache. The asset loader test puts its cache setting back in a
 * finally block, so later tests see it as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The scene and prefab components (issue 15), placed in the Menu as a scene author would. A component whose
/// values are set in the scene is made from a template object, so that its Awake sees them, as in a scene.
/// </summary>
public class ComponentTests
{
    /// <summary>
    /// The template's own T wakes with default values. Instantiate then copies the values set by
    /// the caller, so the clone wakes with them, and the template is destroyed so that only the
    /// clone is left.
    /// </summary>
    private static T Placed<T>(Action<T> set, params Type[] others) where T : Component
    {
        // The extra component types come first, so T is added after the components it works on,
        // such as a Camera or a MeshRenderer.
        GameObject template = new GameObject("Template", others.Concat(new[] { typeof(T) }).ToArray());
        set(template.GetComponent<T>());
        GameObject placed = (GameObject)Object.Instantiate(template);
        Object.Destroy(template);
        return placed.GetComponent<T>();
    }

    [Fact]
    public void MenuCameraFitsTheViewAgainAfterItsTypeChangesAndAttachedObjectsFollowIt()
    {
        GameRun run = GameRun.Start();
        GameObject menuCamera = GameObject.Find("AutoAdjustingCamera_menu");
        AutoAdjustingCamera auto = menuCamera.GetComponent<AutoAdjustingCamera>();
        Assert.Same(auto, AutoAdjustingCamera.LastInstance);
        Assert.Equal(AutoAdjustingCamera.CameraType.iPadCamera, auto.PlatformCamera);
        // The screen line gives the camera's position and its orthographic size: 384 is half of
        // the 768-pixel height.
        Assert.Contains("camera AutoAdjustingCamera_menu (512, -384, -1000) size 384", EngineHost.Screen());

        // A size set by hand survives a frame while the camera type is unchanged; setting
        // PlatformCamera makes the camera fit the view again on the next frame.
        menuCamera.camera.orthographicSize = 100f;
        run.Frames(1);
        Assert.Equal(100f, menuCamera.camera.orthographicSize);
        auto.PlatformCamera = AutoAdjustingCamera.CameraType.iPhoneCamera;
        run.Frames(1);
        Assert.Equal(384f, menuCamera.camera.orthographicSize);

        // AttachTo is set before the clone wakes, and the clone carries its own Camera.
        AttachCamera attached = Placed<AttachCamera>(a => a.AttachTo = menuCamera, typeof(Camera));
        menuCamera.transform.position = new Vector3(600f, -300f, -1000f);
        run.Frames(1);
        Assert.Equal(menuCamera.transform.position, attached.transform.position);

        GameObject contour = new GameObject("PC Contour");
        EngineHost.Spawn("FullScreenHandler");
        run.Frames(1);
        // The comparison with == null uses Unity's overloaded equality, which reports a destroyed
        // object as null. This shows that FullScreenHandler removed the object named "PC Contour".
        Assert.True(contour == null);
        Matrix4x4 gui = FullScreenHandler.GuiMatrix;
        // Diagonal scale 1 and zero translation mean the GUI matrix is the identity on this
        // screen.
        Assert.Equal(new[] { 1f, 1f, 0f, 0f }, new[] { gui.m00, gui.m11, gui.m03, gui.m13 });
    }

    [Fact]
    public void MaterialsFollowThePlatformFolderAndTheLanguageWithEnglishAsFallback()
    {
        GameRun run = GameRun.Start();
        Texture2D english = new Texture2D(8, 8) { name = "sign_en" };
        Texture2D french = new Texture2D(8, 8) { name = "sign_fr" };
        Action<LocaleMaterial> textures = l => { l.EnglishTexture = english; l.FrenchTexture = french; };

        // The language is set before each placement because the component reads it when it wakes.
        SaveGameGlobals.Instance.Language = "French";
        LocaleMaterial sign = Placed(textures, typeof(MeshRenderer));
        run.Frames(1);
        SaveGameGlobals.Instance.Language = "Italian";
        LocaleMaterial italian = Placed(textures, typeof(MeshRenderer));
        run.Frames(1);
        Assert.Same(french, sign.renderer.material.mainTexture);
        // Italian has no texture of its own, so it falls back to English.
        Assert.Same(english, italian.renderer.material.mainTexture);

        // A material copied at run time is replaced by its asset from the platform's Materials folder.
        GameObject wall = new GameObject("Wall", typeof(MeshRenderer));
        wall.renderer.sharedMaterial = new Material { name = "Stone" };
        // Reading renderer.material makes a per-renderer copy named with " (Instance)";
        // PlatformMaterial must swap that copy back to the asset.
        Assert.Equal("Stone (Instance)", wall.renderer.material.name);
        wall.AddComponent<PlatformMaterial>();
        Assert.Same(AssetLoader.Load<Material>("Materials/Stone"), wall.renderer.sharedMaterial);
        // ResourceMaterial names the asset to load directly, instead of taking the name from the
        // renderer's material.
        Assert.Equal("Sand", Placed<PlatformMaterial>(p => p.ResourceMaterial = "Sand", typeof(MeshRenderer)).renderer.sharedMaterial.name);

        // On the 4:3 screen the 3:2 offsets come to nothing, for a transform as for a button.
        PlatformPosition placed = Placed<PlatformPosition>(p => p.iPhoneOffset = new Vector3(32f, -64f, 0f));
        placed.transform.position = new Vector3(10f, 20f, 0f);
        run.Frames(1);
        // The position is set after placement, and a frame later it is unchanged because the
        // iPhone offset adds nothing on 4:3.
        Assert.Equal(new Vector3(10f, 20f, 0f), placed.transform.position);

        // The device has stored no preferences: a missing int is 0, any other type its default.
        SharedPreferences preferences = new SharedPreferences("_GameSettings");
        Assert.Equal(0, preferences.Get<int>("_Purchased"));
        Assert.Null(preferences.Get<string>("_Purchased"));
    }

    [Fact]
    public void ScreenReadsBackARotatorsAngleAndTheTextureOfTheLanguage()
    {
        GameRun run = GameRun.Start();
        SaveGameGlobals.Instance.Language = "French";
        EngineHost.Spawn("Platform/Common/Prefabs/LocaleSign");
        run.Frames(30);
        List<string> screen = EngineHost.Screen();
        Assert.Contains("LocaleSign(Clone) (512, 384)", screen);
        Assert.Contains("rotation LocaleSign(Clone) (0, 0, 90)", screen);
        Assert.Contains("material LocaleSign(Clone) Default-Material (Instance) texture sign_fr", screen);
    }

    [Fact]
    public void AQuadIsLaidOutInViewUnitsFromItsCameraAWallTakesThePlatformsMaterialAndASignNoOffsetOnA4To3Screen()
    {
        // RectangleScript, PlatformMaterial and PlatformPosition, each by its own rule.
        GameRun run = GameRun.Start();
        foreach (string prefab in new[] { "ScreenQuad", "PlatformWall", "OffsetSign" })
        {
            EngineHost.Spawn("Platform/Common/Prefabs/" + prefab);
        }
        run.Frames(1);
        List<string> screen = EngineHost.Screen();
        Assert.Contains("ScreenQuad(Clone) (640, 480)", screen);
        Assert.Contains("material PlatformWall(Clone) Stone", screen);
        Assert.Contains("OffsetSign(Clone) (512, 384)", screen);
    }

    [Fact]
    public void AssetLoaderSearchesThePlatformFoldersInOrderAndCachesOnlyFoundAssets()
    {
        GameRun run = GameRun.Start();
        // The Android folder answers BuildConfig, while RateApp is found only in Common, which
        // shows that both folders are searched.
        Assert.Same(Resources.Load("Platform/Android/BuildConfig/BuildConfig", typeof(TextAsset)), AssetLoader.Load<TextAsset>("BuildConfig/BuildConfig"));
        Assert.Same(Resources.Load("Platform/Common/RateApp", typeof(GameObject)), AssetLoader.Load<GameObject>("RateApp"));

        bool wasEnabled = AssetLoader.CacheEnabled;
        try
        {
            AssetLoader.ClearCache();
            AssetLoader.CacheEnabled = true;
            // A missing asset is not cached: both loads search again and each logs its own
            // warning, hence the count of 2.
            Assert.Null(AssetLoader.Load<GameObject>("NoSuchPrefab"));
            Assert.Null(AssetLoader.Load<GameObject>("NoSuchPrefab"));
            Assert.Equal(2, run.Lines.Count(l => l == "[Warning] Failed to load NoSuchPrefab"));
            GameObject rate = AssetLoader.Load<GameObject>("RateApp");
            Assert.Equal(new[] { "RateApp" }, AssetLoader.CachedList);
            // The cache answers by path: the same path asked as another type gives nothing.
            Assert.Null(AssetLoader.Load<TextAsset>("RateApp"));
            Resources.UnloadUnusedAssets();
            // After Resources.UnloadUnusedAssets the cache still returns the same object it
            // stored.
            Assert.Same(rate, AssetLoader.Load<GameObject>("RateApp"));
            AssetLoader.ClearCache();
            Assert.Empty(AssetLoader.CachedList);
        }
        finally
        {
            // The cache is cleared even when an assertion above fails.
            AssetLoader.ClearCache();
            AssetLoader.CacheEnabled = wasEnabled;
        }
    }

    [Fact]
    public void SmallHelpersRotateMapQuadsKeepObjectsLoadWrappersAndLevels()
    {
        GameRun run = GameRun.Start();
        GameObject menuCamera = GameObject.Find("AutoAdjustingCamera_menu");

        ObjectRotator rotator = Placed<ObjectRotator>(r => r.zAxis = 90f);
        run.Frames(30);
        // The angle is compared to 2 decimal places.
        Assert.Equal(90f, rotator.transform.eulerAngles.z, 2);

        RectangleScript quad = Placed<RectangleScript>(r =>
        {
            r.camera = menuCamera.camera;
            r.transform.position = new Vector3(0.5f, -0.5f, -3f);
            r.transform.localScale = new Vector3(0.25f, 2f, 1f);
        });
        RectangleScript hidden = Placed<RectangleScript>(r => { r.camera = menuCamera.camera; r.hideBelowRatio = 1.5f; });
        run.Frames(1);
        // One view unit spans half the screen from the camera's centre: 512 across and 384 up.
        // Scale: 0.25 × 512 = 128 and 2 × 384 = 768. Position: x is 512 + 0.5 × 512 = 768, and y
        // is -384 − 0.5 × 384 = -576, while z keeps -3.
        Assert.Equal(new Vector3(128f, 768f, 0.5f), quad.transform.localScale);
        Assert.Equal(new Vector3(768f, -576f, -3f), quad.transform.position);
        Assert.Equal(4, quad.GetComponent<MeshFilter>().mesh.vertices.Length);
        // The 4:3 screen's ratio, about 1.33, is below hideBelowRatio 1.5, so that quad destroys
        // itself.
        Assert.True(hidden == null);

        GameObject hack = EngineHost.Spawn("AnimationEnablerHack");
        EngineHost.Spawn("FreemiumSpecificInstanciation");
        GameObject kept = EngineHost.Spawn("DontDestroyOnLoadBehavior");
        WorldMapParamObject param = WorldMapParamObject.GetOrCreate();
        param.productIdentifier = "episode2";
        run.Frames(1);
        // The hack object removes itself within one frame, and the freemium spawner creates the
        // wrapper object found on the next line.
        Assert.True(hack == null);
        Assert.NotNull(GameObject.Find("ChartBoostWrapperFull(Clone)"));

        AppStoreLinker linker = EngineHost.Spawn("AppStoreLinker").GetComponent<AppStoreLinker>();
        linker.LinkToAppStore();
        run.Frames(2);
        Assert.True(run.Printed("COULD NOT FIND LINK TO APPSTORE"));
        // The OpenURL line has nothing after its prefix, and the linker destroys itself
        // afterwards.
        Assert.Contains("[OpenURL] ", run.Lines);
        Assert.True(linker == null);

        EngineHost.Spawn("MyGUI");
        // The "Level 2" button loads EpisodeInit. The object spawned with
        // DontDestroyOnLoadBehavior and the world map parameters both survive the scene change,
        // still holding the product identifier set before it.
        Assert.True(EngineHost.Press("Level 2"));
        run.Frames(2);
        Assert.True(run.Printed("[Scene] EpisodeInit loaded"));
        Assert.True(kept != null);
        Assert.Same(param, WorldMapParamObject.GetOrCreate());
        Assert.Equal("episode2", WorldMapParamObject.GetOrCreate().productIdentifier);
    }
}
