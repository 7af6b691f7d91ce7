/*
 * Builds and runs the world-map menu. Awake places level and cinematic buttons for the selected
 * save slot using fixed coordinate tables, creates the background sprites, info panels and text
 * labels, and fills a gold-time array from a text config. Start registers the scenario callbacks,
 * selects and centres the camera on the current level, and marks the map as loaded. FixedUpdate
 * then advances the scenario, scrolls the menu camera sideways from touches (or from the mouse in
 * the editor) and pulses the edge arrows. Level and cinematic clicks switch which info panel and
 * labels are shown. Only save slot 0 has a scrollable map, arrows and extra background prefabs.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class WorldMapGUI : MonoBehaviour
{
    public const int SECOND_MAP_UNLOCK_LEVEL = 16;
    public const int TIME_BEFORE_TRAVEL = 1;
    /// <summary>
    /// UpdateMobileScrollingMap multiplies the touch scroll speed by this factor after scaling it
    /// to a 1024-wide reference.
    /// </summary>
    private const float IOSScrollFactor = 0.75f;
    /// <summary>
    /// getConfig waits on this request and then parses its text into config nodes.
    /// </summary>
    private WWW www;
    /// <summary>
    /// GetLevelData sets this to the slot-adjusted level. getConfig writes its extracted gold time
    /// at this index, so GetLevelData must run before that coroutine finishes.
    /// </summary>
    private int mCurrentLevel;
    private Sprite mNoRecordPanel;
    private Sprite mRecordPanel;
    private Sprite mCinematicPanel;
    private Sprite LeftArrow;
    private Sprite RightArrow;
    private TextMesh mLevelText;
    private TextMesh mGoldTimeLabelText;
    private TextMesh mBestTimeLabelText;
    private TextMesh mCinematicText;
    private TextMesh mGoldTimeText;
    private TextMesh mBestTimeText; // record du joueur 
    /// <summary>
    /// The mobile and PC scroll paths share this speed. Its sign picks which arrow UpdateArrows
    /// pulses. It is reset to 0 whenever the camera hits a clamp.
    /// </summary>
    private float mCurrentScrollingSpeed;
    /// <summary>
    /// This is the right-hand clamp for the menu camera's x. The left clamp is 513.5 in Start and
    /// the mobile path, and 512.5 in the PC path.
    /// </summary>
    private const float maxPosX = 2560.5f;

    /// <summary>
    /// The outer index is the save slot (SaveGameIndex), and inner entry i is the button position
    /// of level i+1. Slot 0 has 40 entries and slot 1 has 20. Awake lines up levels beyond a list's
    /// length along y = 0.
    /// </summary>
    private System.Collections.Generic.List<System.Collections.Generic.List<Vector2>> LevelPositionList = new System.Collections.Generic.List<System.Collections.Generic.List<Vector2>>()
        {
            new System.Collections.Generic.List<Vector2>()
            {
                new Vector2(214,  91), // 1
                new Vector2(378,  63), // 2
                new Vector2(515, 125), // 3

                new Vector2(365, 230), // 4
                new Vector2(183, 244), // 5
                new Vector2( 95, 365), // 6
                new Vector2(248, 460), // 7
                new Vector2(500, 427), // 8
                new Vector2(627, 332), // 9
                new Vector2(732, 131), // 10
                new Vector2(839,  66), // 11
                new Vector2(1047,  80), // 12
                new Vector2(1389, 130), // 13
                new Vector2(1428, 268), // 14
                new Vector2(1213, 253), // 15
                new Vector2(1047, 206), // 16
                new Vector2(849, 250), // 17

                new Vector2(779, 436), // 18
                new Vector2(927, 484), // 19
                new Vector2(1165, 425),// 20
                new Vector2(1424, 442),// 21
                new Vector2(1557, 365),// 22
                new Vector2(1766,  147),// 23
                new Vector2(1966,  114),// 24
                new Vector2(2163,  60),// 25
                new Vector2(2343, 113),// 26
                new Vector2(2182, 256),// 27
                new Vector2(1956, 240),// 28
                new Vector2(1819, 361),// 29
                new Vector2(1900, 472),// 30
                new Vector2(2035, 380),// 31
                new Vector2(2175, 435),// 32
                new Vector2(2632, 465),// 33
                new Vector2(2820, 430),// 34
                new Vector2(2850, 310),// 35
                new Vector2(2668, 250),// 36
                new Vector2(2497, 314),// 37
                new Vector2(2505, 144),// 38
                new Vector2(2663, 61), // 39
                new Vector2(2843, 111) // 40
            },

            new System.Collections.Generic.List<Vector2>()
            {
                new Vector2(81, 69),
                new Vector2(243, 121),
                new Vector2(435, 122),
                new Vector2(630, 59),
                new Vector2(819, 77),
                new Vector2(892, 204),
                new Vector2(732, 298),
                new Vector2(559, 301),
                new Vector2(325, 295),
                new Vector2(111, 219),
                new Vector2(23,  334),
                new Vector2(152, 423),
                new Vector2(382, 476),
                new Vector2(650, 494),
                new Vector2(885, 458),
                new Vector2(23, 564),
                new Vector2(70, 564),
                new Vector2(120, 564),
                new Vector2(170, 564),
                new Vector2(220, 564),
            }
        };

    /// <summary>
    /// Indexed the same way as LevelPositionList: entry i is the position of cinematic i+1. Slot 0
    /// has 5 entries and slot 1's list is empty.
    /// </summary>
    private List<List<Vector2>> CinematicPositionList = new List<List<Vector2>>()
        {
            new System.Collections.Generic.List<Vector2>()
            {
                new Vector2(90, 170),
                new Vector2(1225, 86),
                new Vector2(1612, 187),
                new Vector2(2396, 465),
                new Vector2(2942, 217)
            },

            new System.Collections.Generic.List<Vector2>()
        };

    /// <summary>
    /// Awake picks these two lists from the tables above for the current save slot.
    /// </summary>
    private List<Vector2> levelPositions;
    private List<Vector2> cinematicsPositions;

    /// <summary>
    /// Awake sets this to false and Start sets it to true as its last setup step, so other code can
    /// tell when the map has finished initialising.
    /// </summary>
    public static bool IsLoaded { get; private set;}

    /// <summary>
    /// UpdatePCScrollingMap sets this when the camera moves a non-zero whole step in a fixed frame.
    /// While it is true, UpdateArrows keeps pulsing an arrow.
    /// </summary>
    private bool scrolling;
    /// <summary>
    /// These scale-pulse tweens are created in InitArrow, for slot 0 only. They are separate from
    /// the looping alpha tweens on the same arrow objects.
    /// </summary>
    private UnityTween leftScaleTweenComponent;
    private UnityTween rightScaleTweenComponent;
    /// <summary>
    /// UpdatePCScrollingMap uses these tuning values. Speeds are in world units per second and are
    /// multiplied by fixedDeltaTime when the camera moves.
    /// </summary>
    private readonly float mScrollingMaxSpeed = 1000.0f;
    private readonly float mScrollingAccel = 250.0f;
    private readonly float mScrollingDecel = 2000.0f;
    /// <summary>
    /// A mouse whose normalised y is at or below this ratio disables edge scrolling. At 0 that
    /// means only the very bottom row.
    /// </summary>
    private readonly float mBottomZoneRatio = 0.0f;
    /// <summary>
    /// The left and right 30% of the view width act as scroll zones.
    /// </summary>
    private readonly float mScrollingZoneRatio = 0.3f;
    /// <summary>
    /// Acceleration is multiplied by 1.8 when the mouse asks for the opposite of the current
    /// direction, so reversing is quicker than starting.
    /// </summary>
    private readonly float mScrollingReverseAccelRatio = 1.8f;
    /// <summary>
    /// This is the lowest border slowdown factor, so the camera still creeps toward the clamp
    /// instead of stopping short.
    /// </summary>
    private readonly float mScrollingSpeedMinRatio = 0.01f;
    /// <summary>
    /// Width in world units of the band near each map edge where scrolling slows down.
    /// </summary>
    private readonly float mScrollingMapBorderZone = 350.0f;
    public readonly string DEV_LOADING_PATH = "http://dev.gamestudio.example/pyramid/Levels/";
    /// <summary>
    /// When scenarioLevel is 101, Start selects the button of levelToSelect instead of the default
    /// selection.
    /// </summary>
    public int scenarioLevel = -1;
    public int levelToSelect = -1;
    /// <summary>
    /// These two scales are the rest and peak sizes of an arrow pulse.
    /// </summary>
    private Vector3 startScale = new Vector3(0.75f, 0.75f, 0.75f);
    private Vector3 endScale = new Vector3(1f, 1f, 1f);
    /// <summary>
    /// Maps a touch's fingerId to the drag distance it has covered so far. Only touches that began
    /// in the scroll area are kept, and they are removed when they end or are cancelled.
    /// </summary>
    private Dictionary<int, float> scrollFingerID = new Dictionary<int, float>();

    /// <summary>
    /// Gold times in seconds, indexed by absolute level; slot 1 levels are shifted by
    /// ConfigSwitcher.MaxLevel. OnLevelClicked clamps its index to 59.
    /// </summary>
    private int[] mGoldTime = new int[60];

    /// <summary>
    /// Plays one grow-then-shrink pulse: 0.2 s up to endScale, then after a 0.2 s delay 0.2 s back
    /// to startScale. A non-empty scales array means a pulse is already running, so UpdateArrows
    /// can call this every fixed frame without restarting it. The completion delegate calls
    /// StopScale, which empties the array and allows the next pulse.
    /// </summary>
    void StartScale(Sprite sprite, UnityTween scaleTween, BaseTweenObject.TweenCompleteDelegate endDelegate)
    {
        var tw = scaleTween;
        if (tw.scales.Length > 0)
            return;

        // The scale is reset before the tween, so every pulse starts from 0.75 even if the
        // previous one was cut short.
        sprite.GetGameObject().transform.localScale = startScale;
        sprite.Transform();

        var timeBetweenAnimation = 0.2f;
        tw.scales = new TweenScaleObject[2];
        tw.scales[0] = new TweenScaleObject { delay = 0, ease = Ease.EaseOutSine, totalTime = timeBetweenAnimation, tweenValue = endScale, tweenUpdateDelegate = sprite.Transform };
        tw.scales[1] = new TweenScaleObject { delay = timeBetweenAnimation, ease = Ease.EaseOutSine, totalTime = timeBetweenAnimation, tweenValue = startScale, tweenUpdateDelegate = sprite.Transform, tweenCompleteDelegate = endDelegate};
        tw.Start();
    }

    /// <summary>
    /// Completion callback of the left pulse. It clears the tween so StartScale can fire again.
    /// </summary>
    private void LeftArrowEnded()
    {
        StopScale(LeftArrow, leftScaleTweenComponent);
    }

    private void RightArrowEnded()
    {
        StopScale(RightArrow, rightScaleTweenComponent);
    }

    /// <summary>
    /// Puts the arrow back to rest scale and restarts the tween with an empty scale list. The empty
    /// array is the signal StartScale checks before starting a new pulse.
    /// </summary>
    void StopScale(Sprite sprite, UnityTween scaleTween)
    {
        var tw = scaleTween;
        if (tw.scales.Length == 0) // object already destroyed
            return;

        sprite.GetGameObject().transform.localScale = startScale;
        sprite.Transform();

        tw.scales = new TweenScaleObject[0];
        tw.Start();
    }

    /// <summary>
    /// Adds a second tween component that loops the arrow's alpha between 0.6 and 0.4, 0.5 s each
    /// way. It is kept apart from the scale tween so fading and pulsing do not overwrite each
    /// other's arrays.
    /// </summary>
    void InitArrowTween(Sprite sprite)
    {
        var tw = sprite.GetGameObject().AddComponent<UnityTween>();
        tw.loopArray = true;
        var timeBetweenAnimation = 0.5f;
        tw.spriteAlphas = new TweenSpriteAlphaObject[2];
        var sprAlpha = new TweenSpriteAlphaObject(sprite);
        sprAlpha.delay = 0f;
        sprAlpha.ease = Ease.EaseOutSine;
        sprAlpha.totalTime = timeBetweenAnimation;
        sprAlpha.tweenValue = 0.6f; //desired value
        tw.spriteAlphas[0] = sprAlpha;
        sprAlpha = new TweenSpriteAlphaObject(sprite);
        sprAlpha.delay = timeBetweenAnimation;
        sprAlpha.ease = Ease.EaseInSine;
        sprAlpha.totalTime = timeBetweenAnimation;
        sprAlpha.tweenValue = 0.4f; //desired value
        tw.spriteAlphas[1] = sprAlpha;
    }

    /// <summary>
    /// Creates the left and right arrows only for slot 0, the one scrollable map. Each is placed at
    /// y = 300 near its screen edge (through Offset3_2), set to rest scale, and given an alpha
    /// tween and an empty looping scale tween.
    /// </summary>
    void InitArrow()
    {
        if (EpisodesManager.Instance.SelectedContent.SaveGameIndex == 0)
        {
            //left arrow
            LeftArrow = SpriteSet.InstanciateSprite("worldmap_arrow_left");
            LeftArrow.SetPosition(new Vector2(0f, 300f).Offset3_2(32f * Vector2.right));
            LeftArrow.SetZ(-620f);
            LeftArrow.SetDrawLayer(0);
            //right arrow
            RightArrow = SpriteSet.InstanciateSprite("worldmap_arrow_right");
            // The right arrow is placed by its own width from the 1024 edge, so it sits inside the
            // view, then shifted 64 units further left.
            RightArrow.SetPosition(new Vector2(1024f - RightArrow.width, 300f).Offset3_2(-64f * Vector2.right));
            RightArrow.SetZ(-620f);
            RightArrow.SetDrawLayer(0);

            LeftArrow.GetGameObject().transform.localScale = startScale;
            RightArrow.GetGameObject().transform.localScale = startScale;

            LeftArrow.Transform();
            RightArrow.Transform();

            InitArrowTween(LeftArrow);
            InitArrowTween(RightArrow);
            leftScaleTweenComponent = LeftArrow.GetGameObject().AddComponent<UnityTween>();
            leftScaleTweenComponent.loopArray = true;
            rightScaleTweenComponent = RightArrow.GetGameObject().AddComponent<UnityTween>();
            rightScaleTweenComponent.loopArray = true;
        }
    }

    /// <summary>
    /// Runs each fixed frame for slot 0. While scrolling, it pulses the arrow on the side the speed
    /// points to. Each arrow is hidden near its camera limit or while a scenario is active. The
    /// left limit is 532.5 (513.5 + 19) and the right is 2540.5, which is 20 short of maxPosX.
    /// </summary>
    void UpdateArrows()
    {
        if (EpisodesManager.Instance.SelectedContent.SaveGameIndex == 0)
        {
            if (scrolling)
            {
                if (mCurrentScrollingSpeed < 0)
                    StartScale(LeftArrow, leftScaleTweenComponent, LeftArrowEnded);

                else
                    StartScale(RightArrow, rightScaleTweenComponent, RightArrowEnded);
            }


            var cameraObj = GameObject.Find("AutoAdjustingCamera_menu");
            var camera = cameraObj.camera;
            LeftArrow.hidden = camera.transform.position.x <= 513.5f + 19f || ScenarioManager.ScenarioActivated;
            RightArrow.hidden = camera.transform.position.x >= 2540.5f || ScenarioManager.ScenarioActivated;
        }
    }

    /// <summary>
    /// Layout order matters here. The position lists are chosen before buttons are created,
    /// InitText needs the offsets computed below it, the gold-time config is read after the panels
    /// exist, and InitArrow runs last.
    /// </summary>
    private void Awake()
    {
        ScenarioManager.ResetScenario();
        WorldMapGUI.IsLoaded = false;
        levelPositions = LevelPositionList[EpisodesManager.Instance.SelectedContent.SaveGameIndex];
        cinematicsPositions = CinematicPositionList[EpisodesManager.Instance.SelectedContent.SaveGameIndex];

        Transform root = GameObject.Find("RadioButtonsAndFriends").transform;

        // Freemium profiles get buttons only up to LastFreemiumLevel, even if progress goes
        // further.
        int highestLevel = ProgressManager.HighestLevelPlayable;
        if(SaveGameGlobals.Instance.isFreemium == 1)
            highestLevel = Mathf.Min (ProgressManager.HighestLevelPlayable, ConfigSwitcher.WIP.LastFreemiumLevel);

        for (int levelId = 1; levelId <= highestLevel; ++levelId)
        {
            Vector2 pos;
            // A level beyond the table falls into a row at y = 0, spaced 75 apart. For example,
            // slot 0 level 42 gives correctedLevelId 2 and position (150, 0).
            if (levelId <= levelPositions.Count)
                pos = levelPositions[levelId - 1];
            else
            {
                int correctedLevelId = levelId - levelPositions.Count;
                pos = new Vector2(correctedLevelId * 75, 0);
            }

            LevelRadioButton.CreateLoadLevelButton(levelId, pos, root, OnLevelClicked);
        }

        if (!ConfigSwitcher.IsCinematicDisabled)
        {
            if (ProgressManager.CurrentProgress.episode.MaxCinematics > 0)
            {
                for (int cinematicId = 1;
                     cinematicId <= ProgressManager.CurrentProgress.HighestCinematicPlayable;
                     ++cinematicId)
                {
                    // Each cinematic button is parented under the same root as the level buttons
                    // and re-initialised with its sprites and the table position for cinematicId -
                    // 1.
                    GameObject cinematicButton = CinematicRadioButton.CreateLoadLevelButton(cinematicId, OnCinematicClicked);
                    cinematicButton.transform.parent = root;
                    RadioButton radioButton = cinematicButton.GetComponent<RadioButton>();
                    radioButton.Init(radioButton.NormalSpriteName, radioButton.DownSpriteName,
                                     cinematicsPositions[cinematicId - 1], radioButton.mHasResourcePopup);
                }
            }
        }

        // These layout offsets come from the Offset3_2 helpers. They are added to or subtracted
        // from the panel, background and text positions below.
        float posYOffset = Extensions.Offset3_2Y(0f, -64f);
        float posXOffset = Extensions.Offset3_2X(0f, 32f);

        // Every sprite name carries the save-slot index as a suffix, so each slot uses its own art
        // set.
        var item = SpriteSet.InstanciateSprite("worldmap_gui_background" + EpisodesManager.Instance.SelectedContent.SaveGameIndex);
        item.SetPosition(new Vector2(0 + posXOffset, 675 + posYOffset));
        item.SetZ(-620f);
        item.SetDrawLayer(0);
        item = SpriteSet.InstanciateSprite("worldmap_gui_background_2" + EpisodesManager.Instance.SelectedContent.SaveGameIndex);
        item.SetPosition(new Vector2(768 - posXOffset, 675 + posYOffset));
        item.SetZ(-620f);
        item.SetDrawLayer(0);
        item = SpriteSet.InstanciateSprite("worldmap_gui_left" + EpisodesManager.Instance.SelectedContent.SaveGameIndex);
        item.SetPosition(new Vector2(0 - 14, 675 + posYOffset));
        item.SetZ(-620f);
        item.SetDrawLayer(0);
        item = SpriteSet.InstanciateSprite("worldmap_gui_right" + EpisodesManager.Instance.SelectedContent.SaveGameIndex);
        item.SetPosition(new Vector2(1024, 675 + posYOffset));
        item.SetZ(-620f);
        item.SetDrawLayer(0);

        // The three info panels share one position. OnLevelClicked and OnCinematicClicked toggle
        // which one is visible.
        mNoRecordPanel = SpriteSet.InstanciateSprite("worldmap_panel_norecord" + EpisodesManager.Instance.SelectedContent.SaveGameIndex);
        mNoRecordPanel.SetPosition(489.0f - posXOffset, 677 + posYOffset);
        mNoRecordPanel.SetDrawLayer(10);
        mNoRecordPanel.SetZ(-620f);
        mRecordPanel = SpriteSet.InstanciateSprite("worldmap_panel_record" + EpisodesManager.Instance.SelectedContent.SaveGameIndex);
        mRecordPanel.SetPosition(489.0f - posXOffset, 677 + posYOffset);
        mRecordPanel.SetDrawLayer(10);
        mRecordPanel.SetZ(-620f);
        mCinematicPanel = SpriteSet.InstanciateSprite("worldmap_panel_cinematic" + EpisodesManager.Instance.SelectedContent.SaveGameIndex);
        mCinematicPanel.SetPosition(489.0f - posXOffset, 677 + posYOffset);
        mCinematicPanel.SetDrawLayer(10);
        mCinematicPanel.SetZ(-620f);

        InitText(posXOffset, posYOffset);

        List<int> wmGoldList = new List<int>();
        // The config holds one integer per non-empty line. Line n is the gold time for absolute
        // level n, and int.Parse throws on any non-numeric line.
        TextAsset configsPerWorldmap = AssetLoader.Load<TextAsset>("Configs/WorldMapConfigs");
        string[] lines = configsPerWorldmap.text.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string line in lines)
        {
            wmGoldList.Add(int.Parse(line));
        }

        // This loop uses the uncapped highest level, so gold times are loaded even past the
        // freemium cap.
        for (int levelid = 1; levelid <= ProgressManager.HighestLevelPlayable; ++levelid)
        {
            GetLevelData(levelid, wmGoldList);
        }


        if (EpisodesManager.Instance.SelectedContent.SaveGameIndex == 0)
        {
            // For slot 0, two more background prefabs are placed 1024 units apart at x 1537 and
            // 2561, extending the map to the right for scrolling.
            var background = (Instantiate(AssetLoader.Load<GameObject>("Prefabs/Background_Worldmap_2")) as GameObject);
            background.transform.position = new Vector3(1537f, -512, -100f);

            background = (Instantiate(AssetLoader.Load<GameObject>("Prefabs/Background_Worldmap_3")) as GameObject);
            background.transform.position = new Vector3(2561f, -512, -100f);
        }

        InitArrow();

    }

    /// <summary>
    /// Walks the nodes in order and collects every ValueNode into the table by name. At the first
    /// end-section named STARTINGRESOURCES (end-sections named LEVEL are skipped), it returns the
    /// collected LEVELTIMEINSECOND value. It returns 0 if that section never closes. A missing key
    /// becomes 0 through Convert.ToInt32(null), which FormatTime then shows as "--'--".
    /// </summary>
    int ExtractGoldTime(List<Node> config_array)
    {
        Hashtable hashTable = new Hashtable();

        foreach(Node currentNode in config_array)
        {
            if (currentNode is EndSectionNode && currentNode.name != "LEVEL")
            {
                if (currentNode.name == "STARTINGRESOURCES")
                {


                    return Convert.ToInt32(hashTable["LEVELTIMEINSECOND"]);
                }
            }
            else if (currentNode is ValueNode)
            {
                ValueNode v = currentNode as ValueNode;
                hashTable[currentNode.name] = v.value;
            }
            
        }

        return 0;
    }

    /// <summary>
    /// Coroutine that waits for www to complete, parses its text with ConfigManager, and stores the
    /// extracted gold time at mCurrentLevel.
    /// </summary>
    public IEnumerator getConfig()
    {
        yield return www;

        // extract the gold time from www

        string configstring = www.text;

        List<Node> config_array = ConfigManager.getConfig(configstring);

        mGoldTime[mCurrentLevel] = ExtractGoldTime(config_array);
    }

    /// <summary>
    /// For slot 1, the level is shifted by ConfigSwitcher.MaxLevel, so the config file lists slot 0
    /// levels first and slot 1 levels after them. For example, slot 0 level 5 sets mGoldTime[5] =
    /// wmGoldList[4]. Levels past the end of the file leave their entry at 0.
    /// </summary>
    void GetLevelData(int level, IList<int> wmGoldList)
    {
        if (EpisodesManager.Instance.SelectedContent.SaveGameIndex == 1)
        {
            level += ConfigSwitcher.MaxLevel;
        }
        mCurrentLevel = level;

        if (level - 1 < wmGoldList.Count)
            mGoldTime[level] = wmGoldList[level - 1];
    }


    /// <summary>
    /// Creates six TextMesh labels from the ButtonText prefab on the WorldmapMenu layer: level id,
    /// gold-time caption, best-time caption, two time values and the cinematic caption. The offsets
    /// are subtracted from fixed positions, and y is negative in world space.
    /// </summary>
    private void InitText(float xOffset, float offset)
    {
        GameObject labelObject = (Instantiate(AssetLoader.Load<GameObject>("Prefabs/ButtonText")) as GameObject);
        labelObject.layer = LayerMask.NameToLayer("WorldmapMenu");

        var labelLocalized = LocalizationManager.GetLocalizedText("WORLD_MAP_LEVEL_ID");

        mLevelText = labelObject.GetComponent<TextMesh>();
        mLevelText.renderer.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
        mLevelText.renderer.material.color = GUIConstant.BLACK;
        mLevelText.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
        mLevelText.transform.position = new Vector3(536f - xOffset, -702 - offset, -630f);
        mLevelText.transform.localScale = Vector3.one * labelLocalized.FontScale();
        mLevelText.text = labelLocalized.str;

        labelObject = (Instantiate(AssetLoader.Load<GameObject>("Prefabs/ButtonText")) as GameObject);
        labelObject.layer = LayerMask.NameToLayer("WorldmapMenu");

        labelLocalized = LocalizationManager.GetLocalizedText("WORLD_MAP_GOLD_TIME");

        mGoldTimeLabelText = labelObject.GetComponent<TextMesh>();
        mGoldTimeLabelText.renderer.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
        mGoldTimeLabelText.renderer.material.color = GUIConstant.RED_GOLD_TIME;
        mGoldTimeLabelText.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
        mGoldTimeLabelText.transform.position = new Vector3(655f - xOffset, -709 - offset, -630f);
        mGoldTimeLabelText.transform.localScale = Vector3.one * labelLocalized.FontScale();
        mGoldTimeLabelText.text = labelLocalized.str;

        labelObject = (Instantiate(AssetLoader.Load<GameObject>("Prefabs/ButtonText")) as GameObject);
        labelObject.layer = LayerMask.NameToLayer("WorldmapMenu");

        labelLocalized = LocalizationManager.GetLocalizedText("WORLD_MAP_BEST_TIME");

        mBestTimeLabelText = labelObject.GetComponent<TextMesh>();
        mBestTimeLabelText.renderer.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
        mBestTimeLabelText.renderer.material.color = GUIConstant.RED_WORLDMAP;
        mBestTimeLabelText.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
        mBestTimeLabelText.transform.position = new Vector3(649f - xOffset, -740 - offset, -630f);
        mBestTimeLabelText.transform.localScale = Vector3.one * labelLocalized.FontScale();
        mBestTimeLabelText.text = labelLocalized.str;

        labelObject = (Instantiate(AssetLoader.Load<GameObject>("Prefabs/ButtonText")) as GameObject);
        labelObject.layer = LayerMask.NameToLayer("WorldmapMenu");

        mGoldTimeText = labelObject.GetComponent<TextMesh>();
        mGoldTimeText.renderer.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
        mGoldTimeText.renderer.material.color = GUIConstant.BLACK;
        mGoldTimeText.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
        mGoldTimeText.transform.position = new Vector3(768f - xOffset, -709 - offset, -630f);
        // The scale here reuses labelLocalized, which still holds the best-time caption. The value
        // texts therefore match that caption's font scale.
        mGoldTimeText.transform.localScale = Vector3.one * labelLocalized.FontScale();
        // These placeholder times are replaced by FormatTime in OnLevelClicked.
        mGoldTimeText.text = "03'00";

        labelObject = (Instantiate(AssetLoader.Load<GameObject>("Prefabs/ButtonText")) as GameObject);
        labelObject.layer = LayerMask.NameToLayer("WorldmapMenu");

        mBestTimeText = labelObject.GetComponent<TextMesh>();
        mBestTimeText.renderer.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
        mBestTimeText.renderer.material.color = GUIConstant.BLACK;
        mBestTimeText.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
        mBestTimeText.transform.position = new Vector3(768f - xOffset, -740 - offset, -630f);
        mBestTimeText.transform.localScale = Vector3.one * labelLocalized.FontScale();
        mBestTimeText.text = "04'27";

        labelObject = (Instantiate(AssetLoader.Load<GameObject>("Prefabs/ButtonText")) as GameObject);
        labelObject.layer = LayerMask.NameToLayer("WorldmapMenu");

        labelLocalized = LocalizationManager.GetLocalizedText("WORLD_MAP_CINEMATIQUE");

        mCinematicText = labelObject.GetComponent<TextMesh>();
        mCinematicText.renderer.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
        mCinematicText.renderer.material.color = GUIConstant.RED_WORLDMAP;
        mCinematicText.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
        mCinematicText.transform.position = new Vector3(681f - xOffset, -709 - offset, -630f);
        mCinematicText.transform.localScale = Vector3.one * labelLocalized.FontScale();
        mCinematicText.text = labelLocalized.str;
        // The cinematic caption starts hidden and is only shown by OnCinematicClicked.
        mCinematicText.renderer.enabled = false;
 }

    /// <summary>
    /// Save data and the level text use the per-slot level number. The level is then shifted for
    /// slot 1 so it indexes mGoldTime. The record panel shows when the gold flag is 1, and the
    /// no-record panel shows otherwise.
    /// </summary>
    public void OnLevelClicked(int level)
    {
        bool validated = SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.Gold[level] == 1;
        int playerTime = SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.levelTime[level];

        mLevelText.text = level.ToString();

        if (EpisodesManager.Instance.SelectedContent.SaveGameIndex == 1)
        {
            level += ConfigSwitcher.MaxLevel;
        }
        mNoRecordPanel.hidden = validated;
        mRecordPanel.hidden = !validated;

        mGoldTimeLabelText.renderer.enabled = true;
        mBestTimeLabelText.renderer.enabled = true;
        mGoldTimeText.renderer.enabled = true;
        // Min keeps the index within the 60-entry array, so any level of 59 or more reads entry
        // 59.
        mGoldTimeText.text = FormatTime(mGoldTime[Mathf.Min(level, mGoldTime.Length - 1)]);
        mBestTimeText.renderer.enabled = true;

        // A non-gold time that equals the gold time is shown one second slower. For example, gold
        // 180 and player 180 without the flag displays 03'01, so a matching best time only appears
        // when the level is validated.
        if (playerTime == mGoldTime[Mathf.Min(level, mGoldTime.Length - 1)] && !validated)
        {
            Debug.Log("Incrementing time " + mGoldTime[Mathf.Min(level, mGoldTime.Length - 1)]);
            playerTime++;
        }

        mBestTimeText.text = FormatTime(playerTime);
        mCinematicPanel.hidden = true;
        mCinematicText.renderer.enabled = false;
    }

    /// <summary>
    /// Shows the cinematic panel and caption and hides both record panels and all four time texts.
    /// The level text shows the cinematic number.
    /// </summary>
    public void OnCinematicClicked(int level)
    {
        mNoRecordPanel.hidden = true;
        mRecordPanel.hidden = true;

        mLevelText.text = level.ToString();

        mGoldTimeLabelText.renderer.enabled = false;
        mBestTimeLabelText.renderer.enabled = false;
        mGoldTimeText.renderer.enabled = false;
        mBestTimeText.renderer.enabled = false;

        mCinematicPanel.hidden = false;
        mCinematicText.renderer.enabled = true;
    }

    /// <summary>
    /// 0 means no recorded time and gives "--'--". Otherwise the value is minutes and seconds with
    /// two digits each. For example, 267 gives 267/60 = 4 and 267 - 240 = 27, so the result is
    /// "04'27". Minutes of 100 or more print with more digits.
    /// </summary>
    private string FormatTime(int time)
    {
        if (time == 0)
            return "--'--";

        return string.Format("{0:00}'{1:00}", (time/60), (time - (time/60*60)));
    }

    /// <summary>
    /// Places the tutorial animation for a begin event whose target is a level, a misc element or a
    /// HUD element, and ignores any other target. The "gold" level target selects the first level
    /// won with gold, stops at that match, and points at it. Any other level target is used
    /// directly as the button number.
    /// </summary>
    public void OnScenarioEvent(ScenarioManager.ScenarioEvent scenarioEvent)
    {
        var l = scenarioEvent.Target as ScenarioManager.ScenarioAnimationTarget.Level;
        var m = scenarioEvent.Target as ScenarioManager.ScenarioAnimationTarget.Misc;
        var h = scenarioEvent.Target as ScenarioManager.ScenarioAnimationTarget.HUD;

        if (l == null && m == null && h == null)
            return;
        TutorialAnimation tutorial = GameObject.Find("TutorialAnimation").GetComponent<TutorialAnimation>();

        if (l != null)
        {
            Vector2 offset = new Vector2(0, 0);
            var levelId = "";
            if (l.Target == "gold")
            {
                for (int level = 1; level <= ProgressManager.HighestLevelPlayable; ++level)
                {
                    if (ProgressManager.Progress.IsLevelWonWithGold(level))
                    {
                        levelId = level.ToString();
                        var levelButton = GameObject.Find("LevelButton" + levelId);
                        levelButton.GetComponent<LevelRadioButton>().SetSelected();
                        break;
                    }
                }
            }
            else
                levelId = l.Target;

            // The top-right arrow variant needs its own shift so it points at the button from the
            // other side.
            if (scenarioEvent.AnimType == TutorialAnimationType.arrow_on_top_right)
                offset = new Vector2(-50, 90);

            var posLevel = GameObject.Find("LevelButton" + levelId).transform.position;

            // The button's world y is negated, and the arrow is placed 80 below and 4 left of the
            // button position, plus the variant offset.
            tutorial.DisplayTutorialAnimation(new Vector2(posLevel.x - 4, -posLevel.y - 80) + offset,
                                              scenarioEvent.AnimType);
        }
        else if (m != null)
        {
            var pos = GameObject.Find("PlayiPad").transform.position;
            tutorial.DisplayTutorialAnimation(new Vector2(pos.x, -pos.y - 60), scenarioEvent.AnimType);
        }
        else if (h != null)
        {
            if (h.Target == "record")
            {
                // The record tutorial points 102 units left of the best-time caption, at the
                // caption's height.
                var posRecord = mBestTimeLabelText.transform.position;
                tutorial.DisplayTutorialAnimation(new Vector2(posRecord.x - 102, -posRecord.y),
                                                  scenarioEvent.AnimType);
            }
            else if (h.Target == "my_city")
            {
                var posMyCity = GameObject.Find("MyCityiPad").transform.position;
                tutorial.DisplayTutorialAnimation(new Vector2(posMyCity.x, -posMyCity.y - 60),
                                                  scenarioEvent.AnimType);
            }
        }
    }

    /// <summary>
    /// Empty handler. Start registers it as the scenario end-event callback.
    /// </summary>
    public void OnScenarioEndEvent(ScenarioManager.ScenarioEvent scenarioEvent)
    {
    }

    /// <summary>
    /// Only the "selectlastunlock" command is handled. It selects the button of the uncapped
    /// highest playable level.
    /// </summary>
    public void OnScenarioCommand(ScenarioManager.ScenarioCommand command)
    {
        var simple = command as ScenarioManager.ScenarioCommand.Simple;
        if (simple != null)
        {
            if (simple.Action == "selectlastunlock")
            {
                var levelButton = (GameObject.Find("LevelButton" + ProgressManager.HighestLevelPlayable));
                levelButton.GetComponent<LevelRadioButton>().SetSelected();
            }
        }
    }

    /// <summary>
    /// Each unlock type is handled by its own check. None disables every level and cinematic button
    /// plus Play, MyCity and GoToLevelButton. Everything re-enables them all. Level enables one
    /// button, and Other with "play" enables only Play. Both the radio button's look (SetEnabled)
    /// and its input flag (ButtonIsEnabled) are set.
    /// </summary>
    public void OnScenarioLock(ScenarioManager.ScenarioUnlocked unlock)
    {
        if (unlock is ScenarioManager.ScenarioUnlocked.None)
        {
            for (int level = 1; level <= ProgressManager.HighestLevelPlayable; ++level)
            {
                GameObject.Find("LevelButton" + level).GetComponent<LevelRadioButton>().SetEnabled(false);
                GameObject.Find("LevelButton" + level).GetComponent<RadioButton>().ButtonIsEnabled = false;
            }

            for (int cinematicId = 1;
                 cinematicId <= ProgressManager.CurrentProgress.HighestCinematicPlayable;
                 ++cinematicId)
            {
                GameObject.Find("CinematicRadioButton" + cinematicId).GetComponent<CinematicRadioButton>().
                    SetEnabled(false);
                GameObject.Find("CinematicRadioButton" + cinematicId).GetComponent<RadioButton>().ButtonIsEnabled =
                    false;
            }

            SetButtonEnable("Play", false);
            SetButtonEnable("MyCity", false);
            SetButtonEnable("GoToLevelButton", false);
        }

        if (unlock is ScenarioManager.ScenarioUnlocked.Everything)
        {
            for (int level = 1; level <= ProgressManager.HighestLevelPlayable; ++level)
            {
                GameObject.Find("LevelButton" + level).GetComponent<LevelRadioButton>().SetEnabled(true);
                GameObject.Find("LevelButton" + level).GetComponent<RadioButton>().ButtonIsEnabled = true;
            }

            for (int cinematicId = 1;
                 cinematicId <= ProgressManager.CurrentProgress.HighestCinematicPlayable;
                 ++cinematicId)
            {
                GameObject.Find("CinematicRadioButton" + cinematicId).GetComponent<CinematicRadioButton>().
                    SetEnabled(true);
                GameObject.Find("CinematicRadioButton" + cinematicId).GetComponent<RadioButton>().ButtonIsEnabled = true;
            }

            SetButtonEnable("Play", true);
            SetButtonEnable("MyCity", true);
            SetButtonEnable("GoToLevelButton", true);
        }

        var levelUnlock = unlock as ScenarioManager.ScenarioUnlocked.Level;
        if (levelUnlock != null)
        {
            var button = GameObject.Find("LevelButton" + levelUnlock.LevelId);
            button.GetComponent<LevelRadioButton>().SetEnabled(true);
            button.GetComponent<RadioButton>().ButtonIsEnabled = true;
        }

        var other = unlock as ScenarioManager.ScenarioUnlocked.Other;
        if (other != null)
        {
            if (other.Param == "play")
                SetButtonEnable("Play", true);
        }
    }

    /// <summary>
    /// Registers the scenario callbacks first, so later selections and scenario updates reach this
    /// map. It then clamps the camera, records a newly unlocked level as the last one played
    /// (capped for freemium), selects the current level or shows cinematic 1, applies layers, and
    /// finally destroys any loading borders still present.
    /// </summary>
    void Start()
    {
        ScenarioManager.RegisterLock(OnScenarioLock);
        ScenarioManager.RegisterCommand(OnScenarioCommand);
        ScenarioManager.RegisterBeginEvent(OnScenarioEvent);
        ScenarioManager.RegisterEndEvent(OnScenarioEndEvent);
        UpdateAndroidCampos();

        GameObject currentLevelButton;
        if(WorldMapPageHandler.Instance().IsNewLevelJustUnlocked())
        {
            int levelToHighLight = ProgressManager.HighestLevelPlayable;
            if(SaveGameGlobals.Instance.isFreemium == 1)
                levelToHighLight = Mathf.Min (ProgressManager.HighestLevelPlayable, ConfigSwitcher.WIP.LastFreemiumLevel);
            SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.LastLevelPlayed = levelToHighLight;
            SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.Save();
        }
 

       // The freemium cap is applied again here so the selected button is one that Awake actually
       // created.
       if(SaveGameGlobals.Instance.isFreemium == 1 && ProgressManager.HighestLevelPlayable >= ConfigSwitcher.WIP.LastFreemiumLevel)
            currentLevelButton = GameObject.Find("LevelButton" + ConfigSwitcher.WIP.LastFreemiumLevel);
        else
            currentLevelButton = GameObject.Find("LevelButton" + ProgressManager.HighestLevelPlayable);

        // During a scenario while level 1 is the last level played, the cinematic panel is shown
        // instead of selecting a level.
        if(!ScenarioManager.ScenarioActivated || (ScenarioManager.ScenarioActivated && ProgressManager.LastLevelPlayed != 1))
        {
            currentLevelButton.GetComponent<LevelRadioButton>().SetSelected();
            if(EpisodesManager.Instance.SelectedContent.SaveGameIndex == 0)
            {
                var mainCameraObj = GameObject.Find("AutoAdjustingCamera_menu");
                Vector3 levelpos = currentLevelButton.transform.position;
                // The camera is centred on the selected button but kept within the scroll range.
                // For example, a button at x 214 puts the camera at 513.5, and one at 2843 puts it
                // at 2560.5.
                float newpos = Mathf.Clamp(levelpos.x, 513.5f, maxPosX);
                mainCameraObj.transform.position = new Vector3(newpos, mainCameraObj.transform.position.y, mainCameraObj.transform.position.z);
            }
        }
        else
            OnCinematicClicked(1);
       
        // The scenarioLevel override runs after the default selection, so it replaces that choice.
        if(scenarioLevel == 101)
        {
            currentLevelButton = GameObject.Find("LevelButton" + levelToSelect);
            currentLevelButton.GetComponent<LevelRadioButton>().SetSelected();
        }

        UpdateLayerInfo();

        RatingPromptLauncher.ShowRatingPrompt();
        WorldMapGUI.IsLoaded = true;


        GameObject BorderLeft = GameObject.Find("Loading-BorderLeft");
        GameObject BorderRight = GameObject.Find("Loading-BorderRight");
        GameObject BorderTop = GameObject.Find("Loading-BorderTop");
        GameObject BorderBottom = GameObject.Find("Loading-BorderBottom");

        if(BorderLeft != null)
            Destroy(BorderLeft);
        if(BorderRight != null)
            Destroy(BorderRight);
        if(BorderTop != null)
            Destroy(BorderTop);
        if (BorderBottom != null)
            Destroy(BorderBottom);

    }

    /// <summary>
    /// Clamps the menu camera's x into [513.5, maxPosX] before anything is selected.
    /// </summary>
    static void UpdateAndroidCampos()
    {
        var mainCameraObj = GameObject.Find("AutoAdjustingCamera_menu");
        float newpos = Mathf.Clamp(mainCameraObj.transform.position.x, 513.5f, maxPosX);
        mainCameraObj.transform.position = new Vector3(newpos, mainCameraObj.transform.position.y, mainCameraObj.transform.position.z);
    }

    /// <summary>
    /// Moves the slot's sprite-sheet objects to the WorldmapMenu layer, plus an extra button sheet
    /// for slot 0. It also moves the Play, GoTo and MyCity buttons under RadioButtonsAndFriends and
    /// their direct children. Deeper descendants keep their layer.
    /// </summary>
    static void UpdateLayerInfo()
    {
        GameObject gui = GameObject.Find("Configs/SpriteSets/sprite_sheet_button_worldmap_" + EpisodesManager.Instance.SelectedContent.SaveGameIndex);
        gui.layer = LayerMask.NameToLayer("WorldmapMenu");

        if(EpisodesManager.Instance.SelectedContent.SaveGameIndex == 0)
        {
            gui = GameObject.Find("Configs/SpriteSets/sprite_sheet_button_worldmap2");
            gui.layer = LayerMask.NameToLayer("WorldmapMenu");
        }

        gui = GameObject.Find("Configs/SpriteSets/sprite_sheet_gui_worldmap_" + EpisodesManager.Instance.SelectedContent.SaveGameIndex);
        gui.layer = LayerMask.NameToLayer("WorldmapMenu");

        gui = GameObject.Find("RadioButtonsAndFriends");
        foreach (Transform child in gui.transform)
        {

            if (child.gameObject.name.StartsWith("GoToLevelButtoni") || child.gameObject.name.StartsWith("Playi") || child.gameObject.name.StartsWith("MyCityi"))
            {
                child.gameObject.layer = LayerMask.NameToLayer("WorldmapMenu");
                foreach (Transform childsChild in child.gameObject.transform)
                {
                    childsChild.gameObject.layer = LayerMask.NameToLayer("WorldmapMenu");

                }
            }
        }
    }

	private readonly float mScrollingSpeedFactor = 6.0f;
	private Vector2 iOSStartTouchDown = new Vector2();
    
    /// <summary>
    /// Touch drag scrolling, for slot 0 only. The editor uses mouse scrolling instead. A touch is
    /// tracked only if it begins above limitY, and it adds to the speed only after its total drag
    /// passes the threshold. The summed x delta is scaled, smoothed and applied as a camera move
    /// opposite to the finger, then clamped.
    /// </summary>
    void UpdateMobileScrollingMap()
    {
        if(EpisodesManager.Instance.SelectedContent.SaveGameIndex != 0)
            return;

        if (Application.isEditor)
        {
            UpdatePCScrollingMap();
            return;
        }

        var mainCameraObj = GameObject.Find("AutoAdjustingCamera_menu");
        if (mainCameraObj == null)
            return;

        int limitY = (int)(Extensions.Offset3_2Y(630, -64) * PlatformConfig.RatioScaleH);
        // Converts the touch's bottom-up screen y into a top-down value, so limitY marks the band
        // above the bottom panel.
        int height = (int)(Extensions.Offset3_2Y(768, -128) * PlatformConfig.RatioScaleH);
        float scrollDistance = 3 * PlatformConfig.RatioScaleW;
        // The threshold is scrollDistance squared, compared against a plain summed distance. When
        // RatioScaleW is 1 it is 9 pixels, which filters out taps on the buttons.
        float sqrDist = scrollDistance * scrollDistance;
        float speed = 0;
        foreach(Touch touch in Input.touches)
        {
            // A finished or cancelled touch is dropped, so a later touch that reuses its fingerId
            // is checked again.
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled )
            {
                scrollFingerID.Remove(touch.fingerId);
                continue;
            }
            else if (!scrollFingerID.ContainsKey (touch.fingerId))
            {
                var touchPos = touch.position;
                int posY = (int)touchPos.y;
                posY = height - posY;

                if (posY < limitY)
                {
                    scrollFingerID [touch.fingerId] = 0.0f;
                }
                else
                {
                    //dunno what it is... but gotta remove it if it's in :)
                    scrollFingerID.Remove (touch.fingerId);
                }
            }

            if (scrollFingerID.ContainsKey (touch.fingerId))
            {
                scrollFingerID [touch.fingerId] += touch.deltaPosition.magnitude;
                if (scrollFingerID [touch.fingerId] > sqrDist)
                {
                    speed += touch.deltaPosition.x;
                }
            }
        }

        // Normalises the delta to a 1024-wide view. For example, a ViewW of 2048 halves it.
        speed *= 1024f/PlatformConfig.ViewW;
        speed *= IOSScrollFactor;

        // The speed is rotated by the camera's local rotation, so a rotated camera still scrolls
        // along its own horizontal axis.
        var vect = mainCameraObj.transform.localRotation * new Vector3(speed, 0, 0);

        speed = vect.x * 2f;
        if (speed == 0)
        {
            // With no dragging, the speed decays by 10% per fixed frame, which gives inertia after
            // release.
            mCurrentScrollingSpeed *= 0.9f;
        }
        else
        {
            // While dragging, the new speed is the average of the old speed and the input. For
            // example, 10 and 20 give 15.
            mCurrentScrollingSpeed = (mCurrentScrollingSpeed + speed) * 0.5f;
        }

        Camera camera = mainCameraObj.camera;
        // The move is the negative speed, so dragging right moves the camera left and the map
        // follows the finger.
        camera.transform.Translate(-mCurrentScrollingSpeed, 0, 0, Space.World);

        if (camera.transform.position.x < 513.5)
        {
            Vector3 pos = camera.transform.position;
            pos.x = 513.5f;
            mCurrentScrollingSpeed = 0;
            camera.transform.position = pos;
        }
        else if (camera.transform.position.x > maxPosX)
        {
            Vector3 pos = camera.transform.position;
            pos.x = maxPosX;
            mCurrentScrollingSpeed = 0;
            camera.transform.position = pos;
        }
    }

    /// <summary>
    /// Edge-of-screen mouse scrolling, also used in the editor. It accelerates toward a speed cap
    /// that grows as the mouse nears the left or right edge, slows down near the map ends, and
    /// moves the camera in whole units.
    /// </summary>
    void UpdatePCScrollingMap()
    {
        if(EpisodesManager.Instance.SelectedContent.SaveGameIndex != 0)
            return;

        var cameraObj = GameObject.Find("AutoAdjustingCamera");
        var mainCameraObj = GameObject.Find("AutoAdjustingCamera_menu");
        if (cameraObj == null || mainCameraObj == null)
            return;

        bool mouseInputZoneValid = true;
        Vector3 mouseScreenPos = Input.mousePosition; 
        AutoAdjustingCamera cameraComponent = cameraObj.GetComponent<AutoAdjustingCamera>();
        // The mouse is converted through the gameplay camera. x is clamped to 0..1024 and
        // normalised. y is divided by -728, clamped and flipped, so 1 is the top of the view.
        Vector3 mouseWorldPos = cameraComponent.camera.ScreenToWorldPoint(mouseScreenPos);
        mouseWorldPos.x = Mathf.Clamp(mouseWorldPos.x, 0, 1024);
        Vector2 mousePos = new Vector2(mouseWorldPos.x / 1024f, 1 - Mathf.Clamp01((mouseWorldPos.y / -728f)));

        if (!cameraComponent.camera.pixelRect.Contains(mouseScreenPos) || mousePos.y <= mBottomZoneRatio)
        {
            mouseInputZoneValid = false;
        }

        var targetSpeed = 0f;
        float applyAccel = 0f;
        if (mouseInputZoneValid == true && ( mousePos.x <= mScrollingZoneRatio || mousePos.x >= (1 - mScrollingZoneRatio) ) )
        {
            float zoneRatio = 0;
            if (mousePos.x < mScrollingZoneRatio)
            {
                // zoneRatio is 1 at the screen edge and 0 at the 30% line. For example, mousePos.x
                // 0.15 gives 0.5.
                zoneRatio = Mathf.Clamp01(1 - mousePos.x / mScrollingZoneRatio);
                applyAccel = -mScrollingAccel;
                if (mCurrentScrollingSpeed > 0)
                {
                    applyAccel *= mScrollingReverseAccelRatio;
                }
            }
            else
            {
                zoneRatio = Mathf.Clamp01(1 - (1 - mousePos.x) / mScrollingZoneRatio);
                applyAccel = mScrollingAccel;
                if (mCurrentScrollingSpeed < 0)
                {
                    applyAccel *= mScrollingReverseAccelRatio;
                }
            }

            // zoneRatio goes through Equations.ChangeFloat with EaseInExpo to scale the speed cap,
            // so the cap rises steeply only near the edge.
            float speedRatio = Equations.ChangeFloat(zoneRatio, 0f, 1f, 1f, Ease.EaseInExpo);
            targetSpeed = Mathf.Clamp(mCurrentScrollingSpeed + applyAccel, -mScrollingMaxSpeed * speedRatio, mScrollingMaxSpeed * speedRatio);
        }
        else
        {
            // With the mouse outside the zones, the speed is pulled toward 0 by mScrollingDecel
            // without crossing it.
            if (mCurrentScrollingSpeed > 0)
            {

                targetSpeed = Mathf.Clamp(mCurrentScrollingSpeed - mScrollingDecel, 0, mScrollingMaxSpeed);
            }
            else
            {
                targetSpeed = Mathf.Clamp(mCurrentScrollingSpeed + mScrollingDecel, -mScrollingMaxSpeed, 0);
            }

        }

        // Each fixed frame the speed closes part of the gap to the target. For example, with a
        // fixedDeltaTime of 0.02, the factor is 0.1.
        mCurrentScrollingSpeed = Mathf.Lerp(mCurrentScrollingSpeed, targetSpeed, Mathf.Clamp01(Time.fixedDeltaTime * 5f));

        Camera camera = mainCameraObj.camera;
        float borderSpeedFactor = 1f;
        if (mCurrentScrollingSpeed > 0)
        {
            if (camera.transform.position.x > maxPosX - mScrollingMapBorderZone)
            {
                // Inside the border band the speed falls off linearly. For example, a camera at x
                // 2400 moving right gets (2560.5 - 2400) / 350 ≈ 0.46, and the factor never goes
                // below 0.01.
                borderSpeedFactor = Mathf.Max((maxPosX - camera.transform.position.x)/mScrollingMapBorderZone, mScrollingSpeedMinRatio);
            }
        }
        else if (mCurrentScrollingSpeed < 0)
        {
            if (camera.transform.position.x < 512.5f + mScrollingMapBorderZone)
            {
                borderSpeedFactor = Mathf.Max((camera.transform.position.x - 512.5f) / mScrollingMapBorderZone, mScrollingSpeedMinRatio);
            }
        }

        var newSpeed = mCurrentScrollingSpeed * borderSpeedFactor;

        // When the speed is about zero, the method returns before moving, and scrolling keeps its
        // previous value.
        if (Mathf.Approximately(mCurrentScrollingSpeed, 0.0f))
        {
            return;
        }

        // all cam move are done in integer because of the pixel center problem
        camera.transform.Translate((int)(newSpeed * Time.fixedDeltaTime), 0, 0, Space.World);
        // scrolling is true only when this frame's whole-unit step is non-zero. Small fractional
        // speeds therefore do not trigger the arrow pulse.
        scrolling = !((int)(newSpeed * Time.fixedDeltaTime) == 0);
        if (camera.transform.position.x < 512.5)
        {
            Vector3 pos = camera.transform.position;
            pos.x = 512.5f;
            mCurrentScrollingSpeed = 0;
            camera.transform.position = pos;
        }
        else if (camera.transform.position.x > maxPosX)
        {
            Vector3 pos = camera.transform.position;
            pos.x = maxPosX;
            mCurrentScrollingSpeed = 0;
            camera.transform.position = pos;
        }
    }


    /// <summary>
    /// Everything is paused while a ModalScreen object exists. The scenario is advanced before
    /// scrolling is checked, so a scenario that starts this frame blocks scrolling right away.
    /// </summary>
    void FixedUpdate()
    {
        if (GameObject.Find("ModalScreen") != null)
            return;

        ScenarioManager.Update();

        if (!ScenarioManager.ScenarioActivated)
        {
            UpdateMobileScrollingMap();
        }

        UpdateArrows();
    }

    /// <summary>
    /// Enables or disables, and shows or hides, both the PlayiPad and GoToLevelButtoniPad buttons
    /// together.
    /// </summary>
    private static void SetButtonVisible(bool val)
    {
        GameObject playButton = GameObject.Find ("PlayiPad");
        GameObject gotoButton = GameObject.Find ("GoToLevelButtoniPad");

        playButton.GetComponent<Button>().SetEnabled(val);
        playButton.GetComponent<Button>().SetVisible(val);
        gotoButton.GetComponent<Button>().SetEnabled(val);
        gotoButton.GetComponent<Button>().SetVisible(val);
    }

    /// <summary>
    /// Appends "iPad" to the id before the lookup. For example, "Play" finds "PlayiPad".
    /// </summary>
    private static void SetButtonEnable(string id, bool val)
    {
        GameObject button = GameObject.Find (id + "iPad");
        button.GetComponent<Button>().SetEnabled(val);
    }

    /// <summary>
    /// Escape skips an active scenario. Otherwise, when no modal is open, it starts returning to
    /// the menu.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ScenarioManager.ScenarioActivated)
            {
                ScenarioManager.SkipScenario();
            }
            else if (GameObject.Find("ModalScreen") == null)
            {
                StartCoroutine(LoadMenu());
            }
        }
    }

    /// <summary>
    /// After a 0.05 s wait, it loads the Menu scene. That scene opens on "Main" when the new
    /// workflow is disabled or the profile is freemium, and on "Episodes" otherwise.
    /// </summary>
    private IEnumerator LoadMenu()
    {
        yield return new WaitForSeconds(0.05f);
        ParamsObject loadParams = LoadLevelHelper.GetOrCreateParamObject();
        loadParams.mMenuToLoad = "Main";
        if (ConfigSwitcher.WIP.IsNewWorkFlowDisabled || SaveGameGlobals.Instance.isFreemium == 1)
        {
            LoadLevelHelper.LoadLevel("Menu");
        }
        else
        {
            loadParams.mMenuToLoad = "Episodes";
            LoadLevelHelper.LoadLevel("Menu");
        }
    }
}
