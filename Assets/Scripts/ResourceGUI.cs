/*
 * Builds and drives the in-level top HUD: resource icons with counters, a rotated level-timer bar
 * with a beetle sprite, a menu button, and an objectives panel with one checkbox, checkmark, glow
 * and text row per objective. Init must run first; it creates every sprite and text mesh, calls
 * PositionGUI to place them, lays out the objective rows from the already placed objective
 * background, and subscribes to scenario begin events. Update does nothing until Init has run,
 * then polls ResourceManager, ObjectiveManager and CharacterManager each frame to refresh
 * counters, checkmarks, timer colour, timer sound and the worker icon. The two beetle exit
 * animations share one flag, so only the first one called plays.
 */
using System;
using System.Collections;
using UnityEngine;

public class ResourceGUI : MonoBehaviour
{

    public ResourceGUI()
    {
    }

    /// <summary>
    /// Must be called once before Update does anything; it sets mInitialized and then creates all
    /// HUD objects. A second call would build a second set of objects and Add the same objectives
    /// to the Hashtables again, which throws on duplicate keys.
    /// </summary>
    public void Init()
    {
        mInitialized = true;

        // A QuitToMenu component is added to the menu button prefab instance before its Button
        // component is read and initialised.
        GameObject menuButtonObject = Instantiate(AssetLoader.Load<GameObject>("GUI/Button")) as GameObject;
        menuButtonObject.AddComponent<QuitToMenu>();
        mMenuButton = menuButtonObject.GetComponent<Button>();

        Vector2 menuButtonPos = new Vector2(2, 55).Offset3_2(new Vector2(32, 64));

        Button.TextLabel label = new Button.TextLabel();
        label.characterSize = 26;
        label.color = GUIConstant.RED_CONTINUE;
        label.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
        label.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
        label.textFromLocal = true;
        label.text = "MENU";
        mMenuButton.Init("menu_button", "menu_button_down", string.Empty, string.Empty, menuButtonPos, "quit_to_menu", 0,
            true, false, false, string.Empty, string.Empty, label);
        // The button's collider is adjusted by 20 units at the top and bottom and 10 at the left
        // and right.
        Button.ColliderResize resize = new Button.ColliderResize();
        resize.top = 20;
        resize.bottom = 20;
        resize.left = 10;
        resize.right = 10;
        mMenuButton.SetColliderResize(resize);

        mGoldSprite = SpriteSet.InstanciateSprite("gold_resource_icon");
        mStoneSprite = SpriteSet.InstanciateSprite("stone_resource_icon");
        mWorkerSprite = SpriteSet.InstanciateSprite("worker_resource_icon");
        mPriestSprite = SpriteSet.InstanciateSprite("priest_resource_icon");
        mJoySprite = SpriteSet.InstanciateSprite("joy_level_icon");

        mLeftBackgroundSprite = SpriteSet.InstanciateSprite("top_background_left");
        mMiddleBackgroundSprite = SpriteSet.InstanciateSprite("top_background_middle");
        mObjectiveBackgroundSprite = SpriteSet.InstanciateSprite("top_background_list");
        mTimerBackgroundSprite = SpriteSet.InstanciateSprite("top_background_timer");
        mBorderBackgroundSprite = SpriteSet.InstanciateSprite("top_background_border");
        mBorderObjectiveScrollSprite = SpriteSet.InstanciateSprite("scroll_border_top_right");

        // The timer bar reads its fill from ResourceManager.GetProgress, the same value Update
        // compares against 1.0 to detect that time is over.
        mLevelTimeProgressBarObject =
            Instantiate(AssetLoader.Load<GameObject>("GUI/ProgressBar")) as GameObject;
        mLevelTimeProgressBar = mLevelTimeProgressBarObject.GetComponent<ProgressBar>();
        mBeetleTimerSprite = SpriteSet.InstanciateSprite("Beetle_Timer");

        Vector2 levelTimeBarPos = new Vector2(6, 338).Offset3_2(new Vector2(32, 64));

        mLevelTimeProgressBar.Init("timer_background", "timer_progress_bar", "timer_ornement", levelTimeBarPos,
            new Vector2(4.5f, 4), ProgressBar.Orientation.Horizontal, ProgressBar.Direction.Empty);
        mLevelTimeProgressBar.SetDelegate(ResourceManager.Instance().GetProgress);

        // The bar is built with a horizontal orientation and then rotated 90 degrees about z;
        // ApplyTransforms is called after the rotation is set.
        mLevelTimeProgressBarObject.transform.eulerAngles = new Vector3(0, 0, 90);
        mLevelTimeProgressBar.ApplyTransforms();

        // Draw layers give the HUD its stacking order: backgrounds on 0, the objectives panel on
        // 1, resource icons and checkboxes on 2, checkmarks on 3, objective glows on 6 and the
        // beetle on 7.
        mLeftBackgroundSprite.SetDrawLayer(0);
        mMiddleBackgroundSprite.SetDrawLayer(0);
        mObjectiveBackgroundSprite.SetDrawLayer(1);
        mTimerBackgroundSprite.SetDrawLayer(0);
        mBorderBackgroundSprite.SetDrawLayer(0);
        mBorderObjectiveScrollSprite.SetDrawLayer(0);
        mGoldSprite.SetDrawLayer(2);
        mStoneSprite.SetDrawLayer(2);
        mWorkerSprite.SetDrawLayer(2);
        mPriestSprite.SetDrawLayer(2);
        mJoySprite.SetDrawLayer(2);
        mBeetleTimerSprite.SetDrawLayer(7);

        // Each counter is a separate instance of the same text prefab, scaled to 0.28 in x and y;
        // UpdateResourceCount rewrites its text every frame.
        GameObject goldTextObject =
            Instantiate(AssetLoader.Load<GameObject>("GUI/TextLithosBlack")) as GameObject;
        mGoldText = goldTextObject.GetComponent<TextMesh>();
        mGoldText.transform.localScale = new Vector3(0.28f, 0.28f, 1);

        GameObject stoneTextObject =
            Instantiate(AssetLoader.Load<GameObject>("GUI/TextLithosBlack")) as GameObject;
        mStoneText = stoneTextObject.GetComponent<TextMesh>();
        mStoneText.transform.localScale = new Vector3(0.28f, 0.28f, 1);

        GameObject priestTextObject =
            Instantiate(AssetLoader.Load<GameObject>("GUI/TextLithosBlack")) as GameObject;
        mPriestText = priestTextObject.GetComponent<TextMesh>();
        mPriestText.transform.localScale = new Vector3(0.28f, 0.28f, 1);

        GameObject workerTextObject =
            Instantiate(AssetLoader.Load<GameObject>("GUI/TextLithosBlack")) as GameObject;
        mWorkerText = workerTextObject.GetComponent<TextMesh>();
        mWorkerText.transform.localScale = new Vector3(0.28f, 0.28f, 1);

        GameObject joyTextObject =
            Instantiate(AssetLoader.Load<GameObject>("GUI/TextLithosBlack")) as GameObject;
        mJoyText = joyTextObject.GetComponent<TextMesh>();
        mJoyText.transform.localScale = new Vector3(0.28f, 0.28f, 1);

        // The label object is created on every platform, but its TextMesh is kept only off
        // iPhone/iPod, so mObjectivesLabel stays null there and PositionGUI skips it.
        GameObject objectiveLabel = LocalizationManager.CreateTextMeshFromLocale("OBJECTIVES", "TextLithosBlack");

        if (!PlatformConfig.IsiPhoneiPod)
        {
            mObjectivesLabel = objectiveLabel.GetComponent<TextMesh>();
            mObjectivesLabel.renderer.material.color = GUIConstant.GOLDER;
        }

        // Placement has to happen before the objective loop, because every objective row is
        // positioned from mObjectiveBackgroundSprite.GetPosition().
        PositionGUI();

        // Row index; each objective places its row 22 units further down the panel.
        var i = 0;

        foreach (Objective objective in ObjectiveManager.GetObjectives())
        {
            // The first required value both picks the locale key and fills the "%%" placeholder:
            // with a value of 3 the key gets "_PLU" appended and "%%" becomes "3"; with 1, 0 or
            // less the plain Description key is used.
            var count = objective.GetFirstRequiredValue();
            var description = objective.Description;
            if (count > 1)
            {
                description = objective.Description + "_PLU";
            }

            GameObject objectiveTextObject = LocalizationManager.CreateTextMeshFromLocale(description, "TextLithosBlack");
            TextMesh mesh = objectiveTextObject.GetComponent<TextMesh>();
            mesh.text = mesh.text.Replace("%%", count.ToString());
            
            // The text's world y is the negated sprite y of the panel, minus 27 and 22 per row,
            // while the checkbox and checkmark add 32 or 29 and 22 per row in sprite coordinates.
            // For row i = 2, the text drops 44 world units and the checkbox y grows by 44, so each
            // row stays aligned.
            mesh.transform.position = new Vector3(mObjectiveBackgroundSprite.GetPosition().x + 56, -mObjectiveBackgroundSprite.GetPosition().y - 27 + (i * -22), -620);

            // The objective keeps a reference to its own text mesh.
            objective.textMesh = mesh;

            var checkbox = SpriteSet.InstanciateSprite("objective_checkbox");
            checkbox.SetDrawLayer(2);

            var checkmark = SpriteSet.InstanciateSprite("objective_completed");
            checkmark.SetDrawLayer(3);
            // Checkmarks start hidden; Update reveals one when its objective reports completion.
            checkmark.hidden = true;

            // All three Hashtables are keyed by the same Objective instances that Update later
            // reads back from ObjectiveManager.GetObjectives().
            mCheckmarks.Add(objective, checkmark);

            checkbox.SetPosition(new Vector2(mObjectiveBackgroundSprite.GetPosition().x + 31, mObjectiveBackgroundSprite.GetPosition().y + 32 + (i * 22)));
            checkmark.SetPosition(new Vector2(mObjectiveBackgroundSprite.GetPosition().x + 32, mObjectiveBackgroundSprite.GetPosition().y + 29 + (i * 22)));

            checkbox.SetZ(-620);
            checkmark.SetZ(-620);

            mObjectivesText.Add(objective, mesh);
            // The glow sprite comes pre-built with a disabled alpha tween, which
            // PlayObjectiveCompleteFeedback starts later.
            mObjectivesGlowSprite.Add(objective, InitObjectiveFeedback());

            ++i;
        }
        // Below level 13 the joy icon and its counter are hidden, although UpdateResourceCount
        // still writes the counter's text.
        if (LevelLoader.Instance.GetCurrentLevel() < 13)
        {
            mJoySprite.hidden = true;
            mJoyText.renderer.enabled = false;
        }

        // The registration lets scenario events point tutorial arrows at HUD elements through
        // OnScenarioEvent.
        ScenarioManager.RegisterBeginEvent(OnScenarioEvent);
    }

    /// <summary>
    /// Returns the centre of the icon sprite that PositionGUI placed.
    /// </summary>
    public Vector2 GetGoldPosition()
    {
        return mGoldSprite.GetCenterPosition();
    }

    public Vector2 GetStonePosition()
    {
        return mStoneSprite.GetCenterPosition();
    }

    public Vector2 GetJoyPosition()
    {
        return mJoySprite.GetCenterPosition();
    }

    /// <summary>
    /// Returns the centre of whichever icon is currently shown, since CheckSpruceUpAndUpdateIcon
    /// can replace mWorkerSprite.
    /// </summary>
    public Vector2 GetWorkerPosition()
    {
        return mWorkerSprite.GetCenterPosition();
    }

    /// <summary>
    /// Builds one hidden, fully transparent glow sprite with a two-step alpha tween. The first step
    /// fades in to alpha 1 over 2 seconds with an out-bounce; the second has a 4-second delay and
    /// fades back to 0 over 2 seconds. loopArray is false so the pair does not repeat, and the
    /// tween is left disabled so nothing plays until completion feedback enables it.
    /// </summary>
    private static Sprite InitObjectiveFeedback()
    {
        var image = SpriteSet.InstanciateSprite("objective_glow");
        image.hidden = true;
        image.SetZ(-620);
        image.SetDrawLayer(6);
        image.SetColor(new Color(0, 0, 0, 0));

        var tween = image.GetGameObject().AddComponent<UnityTween>();
        tween.spriteAlphas = new TweenSpriteAlphaObject[2];

        var tweenObject = new TweenSpriteAlphaObject(image);
        tweenObject.delay = 0f;
        tweenObject.ease = Ease.EaseOutBounce;
        tweenObject.totalTime = 2f;
        tweenObject.tweenValue = 1;

        tween.spriteAlphas[0] = tweenObject;

        var tweenObject2 = new TweenSpriteAlphaObject(image);
        tweenObject2.delay = 4f;
        tweenObject2.ease = Ease.EaseInBounce;
        tweenObject2.totalTime = 2f;
        tweenObject2.tweenValue = 0;

        tween.spriteAlphas[1] = tweenObject2;
        tween.loopArray = false;

        tween.enabled = false;

        return image;
    }

    /// <summary>
    /// Stops the looping timer sound when the HUD is disabled; mTimerSound is set only once the
    /// threshold has been reached.
    /// </summary>
    private void OnDisable()
    {
        if (mTimerSound != null)
        {
            AudioManager.StopLoopingSFX(mTimerSound);
        }
    }

    /// <summary>
    /// Reacts only to events whose target is a HUD target; any other target, and any HUD name not
    /// listed below, is ignored. Each case finds the TutorialAnimation object by name and shows an
    /// arrow offset from the element it names.
    /// </summary>
    public void OnScenarioEvent(ScenarioManager.ScenarioEvent scenarioEvent)
    {
        var hud = scenarioEvent.Target as ScenarioManager.ScenarioAnimationTarget.HUD;
        if (hud == null)
        {
            return;
        }

        switch (hud.Target)
        {
            case "gold":
                {
                    var tutorialAnimation = GameObject.Find("TutorialAnimation").GetComponent<TutorialAnimation>();
                    // The offsets, passed through Offset3_2, are added to the counter text's world
                    // position. Gold uses x 65, stone, worker and priest use 50, and joy uses -60
                    // with the up_right arrow.
                    tutorialAnimation.DisplayTutorialAnimation(mGoldText.transform.position + new Vector3(65, 85, 0).Offset3_2(new Vector3(0, 128, 0)),
                                                          TutorialAnimationType.arrow_on_top_up_left);
                    break;
                }
            case "stone":
                {
                    var tutorialAnimation = GameObject.Find("TutorialAnimation").GetComponent<TutorialAnimation>();
                    tutorialAnimation.DisplayTutorialAnimation(mStoneText.transform.position + new Vector3(50, 85, 0).Offset3_2(new Vector3(0, 128, 0)),
                                                          TutorialAnimationType.arrow_on_top_up_left);
                    break;
                }
            case "worker":
                {
                    var tutorialAnimation = GameObject.Find("TutorialAnimation").GetComponent<TutorialAnimation>();
                    tutorialAnimation.DisplayTutorialAnimation(mWorkerText.transform.position + new Vector3(50, 85, 0).Offset3_2(new Vector3(0, 128, 0)),
                                                          TutorialAnimationType.arrow_on_top_up_left);
                    break;
                }
            case "priest":
                {
                    var tutorialAnimation = GameObject.Find("TutorialAnimation").GetComponent<TutorialAnimation>();
                    tutorialAnimation.DisplayTutorialAnimation(mPriestText.transform.position + new Vector3(50, 85, 0).Offset3_2(new Vector3(0, 128, 0)),
                                                          TutorialAnimationType.arrow_on_top_up_left);
                    break;
                }
            case "joy":
                {
                    var tutorialAnimation = GameObject.Find("TutorialAnimation").GetComponent<TutorialAnimation>();
                    tutorialAnimation.DisplayTutorialAnimation(mJoyText.transform.position + new Vector3(-60, 85, 0).Offset3_2(new Vector3(0, 128, 0)),
                                                          TutorialAnimationType.arrow_on_top_up_right);
                    break;
                }
            case "timebar":
                {
                    var tutorialAnimation = GameObject.Find("TutorialAnimation").GetComponent<TutorialAnimation>();

                    // The timer cases offset from the bar's ScreenPosition instead, and
                    // "timebarbonus" points 205 units away from "timebar" on y (55 versus -150).
                    tutorialAnimation.DisplayTutorialAnimation(mLevelTimeProgressBar.ScreenPosition + new Vector2(38, -150),
                                                          TutorialAnimationType.arrow_on_top_up_left);
                    break;
                }
            case "timebarbonus":
                {
                    var tutorialAnimation = GameObject.Find("TutorialAnimation").GetComponent<TutorialAnimation>();

                    tutorialAnimation.DisplayTutorialAnimation(mLevelTimeProgressBar.ScreenPosition + new Vector2(42, 55),
                                                          TutorialAnimationType.arrow_on_top_up_left);
                    break;
                }
            case "objectives":
                {
                    var tutorialAnimation = GameObject.Find("TutorialAnimation").GetComponent<TutorialAnimation>();
                    // The objectives arrow is offset from the panel's centre position.
                    tutorialAnimation.DisplayTutorialAnimation(mObjectiveBackgroundSprite.GetCenterPosition() + new Vector2(-120, 57),
                                                          TutorialAnimationType.arrow_on_top_up_right);
                    break;
                }
        }
    }

    /// <summary>
    /// Returns early until Init has set mInitialized, because every field used below is created
    /// there.
    /// </summary>
    private void Update()
    {
        if (!mInitialized)
        {
            return;
        }
        
        UpdateResourceCount();
        mBeetleTimerSprite.Transform();
            
        foreach (Objective objective in ObjectiveManager.GetObjectives())
        {
            // The condition is true only when the checkmark is out of sync: completed but still
            // hidden, or not completed but shown. For a newly completed objective, IsCompleted()
            // is true and hidden is true, so the checkmark is shown and the feedback plays once;
            // on later frames hidden is false and the branch is skipped.
            if (objective.IsCompleted() == ((Sprite)mCheckmarks[objective]).hidden)
            {
                ((Sprite)mCheckmarks[objective]).hidden = !objective.IsCompleted();
                if (objective.IsCompleted())
                {
                    PlayObjectiveCompleteFeedback((TextMesh)mObjectivesText[objective], (Sprite)mObjectivesGlowSprite[objective]);
                }
            }

            // Visible glow sprites get Transform() called each frame, as the beetle sprite does
            // above.
            if (!((Sprite)mObjectivesGlowSprite[objective]).hidden)
            {
                ((Sprite)mObjectivesGlowSprite[objective]).Transform();
            }
        }


        // The timer sound is stopped here but not cleared, so mTimerSound stays non-null and the
        // threshold branch below never starts the loop a second time.
        if (ScenarioManager.ScenarioDisplayed && mTimerSound != null)
        {
            mTimerSound.Stop();
        }

        // A progress of 1.0 or more means the level time is used up. TimeOverActions is called on
        // every such frame but acts only once, because of mBeetleTweenStarted.
        if (ResourceManager.Instance().GetProgress() >= 1.0f)
        {
            if (mTimerSound != null)
            {
                mTimerSound.Stop();
            }
            TimeOverActions();
        }
        else if (ResourceManager.Instance().IsSoundThresholdReached() && mTimerSound == null)
        {
            TimeThresholdReached();
        }

        // The bar colour is reassigned each frame in priority order: gray whenever time is not
        // running, otherwise red once the sound threshold is reached, otherwise no tint. While
        // time is paused, this overrides the red that TimeThresholdReached sets.
        if (!ResourceManager.Instance().IsTimeRunning())
        {
            mLevelTimeProgressBar.ChangeColor(ProgressBar.BarColor.gray);
        }
        else if (ResourceManager.Instance().IsSoundThresholdReached())
        {
            mLevelTimeProgressBar.ChangeColor(ProgressBar.BarColor.red);
        }
        else
        {
            mLevelTimeProgressBar.ChangeColor(ProgressBar.BarColor.none);
        }

        if (ObjectiveManager.LevelCompleted && mTimerSound != null)
        {
            mTimerSound.Stop();
        }

        CheckSpruceUpAndUpdateIcon();
    }

    /// <summary>
    /// Starts the looping warning sound and an endless beetle pulse: scale to 1.1 over 0.25
    /// seconds, then back to 1 after a 0.25-second delay, with loopArray set so the pair repeats.
    /// Update calls this only once, because mTimerSound is non-null afterwards.
    /// </summary>
    private void TimeThresholdReached()
    {
        mTimerSound = AudioManager.PlayLoopingSFX("60_temps_ecoule(loop)");
        mLevelTimeProgressBar.ChangeColor(ProgressBar.BarColor.red);

        var tween = mBeetleTimerSprite.GetGameObject().AddComponent<UnityTween>();
        tween.scales = new TweenScaleObject[2];

        var tweenObject = new TweenScaleObject();
        tweenObject.delay = 0f;
        tweenObject.ease = Ease.EaseOutSine;
        tweenObject.totalTime = 0.25f;
        tweenObject.tweenValue = new Vector3(1.1f, 1.1f, 1.1f);

        tween.scales[0] = tweenObject;

        var tweenObject2 = new TweenScaleObject();
        tweenObject2.delay = 0.25f;
        tweenObject2.ease = Ease.EaseInSine;
        tweenObject2.totalTime = 0.25f;
        tweenObject2.tweenValue = new Vector3(1, 1, 1);

        tween.scales[1] = tweenObject2;
        tween.loopArray = true;
    }

    /// <summary>
    /// Swaps the worker counter icon when the current spruce type changes. The old sprite is freed,
    /// and a Worker, Camel or Elephant icon is created at the old sprite's position with the z and
    /// draw layer Init and PositionGUI use. mCurrentSpruceUpIcon starts at the enum's default
    /// value, so the first Update swaps if the current type differs from that default.
    /// </summary>
    private void CheckSpruceUpAndUpdateIcon()
    {
        if (mCurrentSpruceUpIcon != CharacterManager.Instance().GetCurrentSpruceType())
        {
            mCurrentSpruceUpIcon = CharacterManager.Instance().GetCurrentSpruceType();
            var position = mWorkerSprite.GetPosition();
            mWorkerSprite.FreeSprite();
            if (mCurrentSpruceUpIcon == CharacterType.CharacterType_Worker)
            {
                mWorkerSprite = SpriteSet.InstanciateSprite("worker_resource_icon");
            }
            else if (mCurrentSpruceUpIcon == CharacterType.CharacterType_Camel)
            {
                mWorkerSprite = SpriteSet.InstanciateSprite("camel_resource_icon");
            }
            else if (mCurrentSpruceUpIcon == CharacterType.CharacterType_Elephant)
            {
                mWorkerSprite = SpriteSet.InstanciateSprite("elephant_resource_icon");
            }
            mWorkerSprite.SetPosition(position);
            mWorkerSprite.SetZ(-620);
            mWorkerSprite.SetDrawLayer(2);
        }
    }

    /// <summary>
    /// Plays the time-over sound and shrinks the beetle to scale 0 while fading its alpha to 0 over
    /// 0.75 seconds. The mBeetleTweenStarted guard makes it run once and also blocks
    /// StartWonWithGoldAnimation afterwards.
    /// </summary>
    private void TimeOverActions()
    {
        if (!mBeetleTweenStarted)
        {
            AudioManager.PlaySFX("60_temps_ecoule");

            mBeetleTweenStarted = true;
            var tween = mBeetleTimerSprite.GetGameObject().AddComponent<UnityTween>();
            tween.scales = new TweenScaleObject[1];

            var tweenObject = new TweenScaleObject();
            tweenObject.delay = 0f;
            tweenObject.ease = Ease.EaseOutSine;
            tweenObject.totalTime = 0.75f;
            tweenObject.tweenValue.x = 0;
            tweenObject.tweenValue.y = 0;
            tweenObject.tweenValue.z = 0;

            tween.scales[0] = tweenObject;

            tween.spriteAlphas = new TweenSpriteAlphaObject[1];

            var tweenObject2 = new TweenSpriteAlphaObject(mBeetleTimerSprite);
            tweenObject2.delay = 0f;
            tweenObject2.ease = Ease.EaseOutSine;
            tweenObject2.totalTime = 0.75f;
            tweenObject2.tweenValue = 0;

            tween.spriteAlphas[0] = tweenObject2;
        }
    }

    /// <summary>
    /// Plays the win exit for the beetle: it grows to 1.5 in x and y (z stays 1) while fading out
    /// over 0.75 seconds, with no sound. It shares the guard with TimeOverActions, so whichever
    /// runs first decides how the beetle leaves.
    /// </summary>
    public void StartWonWithGoldAnimation()
    {
        if (!mBeetleTweenStarted)
        {
            mBeetleTweenStarted = true;
            var tween = mBeetleTimerSprite.GetGameObject().AddComponent<UnityTween>();
            tween.scales = new TweenScaleObject[1];

            var tweenObject = new TweenScaleObject();
            tweenObject.delay = 0f;
            tweenObject.ease = Ease.EaseOutSine;
            tweenObject.totalTime = 0.75f;
            tweenObject.tweenValue.x = 1.5f;
            tweenObject.tweenValue.y = 1.5f;
            tweenObject.tweenValue.z = 1f;

            tween.scales[0] = tweenObject;

            tween.spriteAlphas = new TweenSpriteAlphaObject[1];

            var tweenObject2 = new TweenSpriteAlphaObject(mBeetleTimerSprite);
            tweenObject2.delay = 0f;
            tweenObject2.ease = Ease.EaseInSine;
            tweenObject2.totalTime = 0.75f;
            tweenObject2.tweenValue = 0;

            tween.spriteAlphas[0] = tweenObject2;
        }
    }

    /// <summary>
    /// Places the glow beside the text's left edge and starts its prepared alpha tween, then gives
    /// the text its own two-step scale and position tween. The targets are built from the text's
    /// current values: with localScale 0.28, the first step goes to 0.308 and y rises by 2 after
    /// 0.5 seconds, and the second, delayed 4 seconds, returns to the captured 0.28 and the
    /// original position.
    /// </summary>
    private static void PlayObjectiveCompleteFeedback(TextMesh text, Sprite sprite)
    {
        var pos = text.renderer.bounds.center;
        // The y of the world-space bounds is negated into sprite coordinates. For example, a
        // bounds centre of (400, -50) and size (120, 20) give x 400 - 60 - 10 = 330 and y 50 - 10
        // - 15 = 25.
        sprite.SetPosition(new Vector2(pos.x - text.renderer.bounds.size.x / 2 - 10, -pos.y - text.renderer.bounds.size.y / 2 - 15));
        sprite.SetZ(-620);
        sprite.hidden = false;

        var tween = sprite.GetGameObject().GetComponent<UnityTween>();
        tween.enabled = true;
        tween.Start();

        // Reuses a tween component already on the text if there is one, otherwise adds one; either
        // way its scale and position arrays are replaced.
        var textTween = text.gameObject.GetComponent<UnityTween>();
        if (textTween == null)
        {
            textTween = text.gameObject.AddComponent<UnityTween>();
        }
        textTween.scales = new TweenScaleObject[2];

        var tweenObject = new TweenScaleObject();
        tweenObject.delay = 0.5f;
        tweenObject.ease = Ease.EaseOutBounce;
        tweenObject.totalTime = 1f;
        tweenObject.tweenValue = new Vector3(text.transform.localScale.x * 1.1f, text.transform.localScale.y * 1.1f, text.transform.localScale.z * 1.1f);

        textTween.scales[0] = tweenObject;

        var tweenObject2 = new TweenScaleObject();
        tweenObject2.delay = 4f;
        tweenObject2.ease = Ease.EaseOutBounce;
        tweenObject2.totalTime = 1f;
        tweenObject2.tweenValue = text.transform.localScale;

        textTween.scales[1] = tweenObject2;

        textTween.positions = new TweenPositionObject[2];

        var tweenObjectPosition = new TweenPositionObject();
        tweenObjectPosition.delay = 0.5f;
        tweenObjectPosition.ease = Ease.EaseOutBounce;
        tweenObjectPosition.totalTime = 1f;
        tweenObjectPosition.tweenValue = new Vector3(text.transform.localPosition.x, text.transform.localPosition.y + 2,
                                                    text.transform.localPosition.z);

        textTween.positions[0] = tweenObjectPosition;

        var tweenObjectPosition2 = new TweenPositionObject();
        tweenObjectPosition2.delay = 4f;
        tweenObjectPosition2.ease = Ease.EaseOutBounce;
        tweenObjectPosition2.totalTime = 1f;
        tweenObjectPosition2.tweenValue = text.transform.localPosition;

        textTween.positions[1] = tweenObjectPosition2;
    }

    /// <summary>
    /// Rewrites every counter each frame; priests and workers show available over total, e.g. "2/5"
    /// for two available out of five.
    /// </summary>
    private void UpdateResourceCount()
    {
        mGoldText.text = ResourceManager.Instance().GetGold().ToString();
        mStoneText.text = ResourceManager.Instance().GetStone().ToString();
        mPriestText.text = (ResourceManager.Instance().GetAvailablePriests()) + "/" +
                          (ResourceManager.Instance().GetPriests());
        mWorkerText.text = (ResourceManager.Instance().GetAvailableBuilders()) + "/" + (ResourceManager.Instance().GetBuilders());
        mJoyText.text = ResourceManager.Instance().GetJoy().ToString();
    }

    /// <summary>
    /// Uses the camera type of the most recent AutoAdjustingCamera instance.
    /// </summary>
    public void PositionGUI()
    {
        PositionGUI(AutoAdjustingCamera.LastInstance.PlatformCamera);
    }

    /// <summary>
    /// Places every top-bar element and resets the z of each sprite to -620. The objective panel's
    /// x is 1024 minus its width, so a 300-wide panel starts at 724 and its label at 757. Objective
    /// rows and checkboxes are not moved here; Init placed them once from the panel's position.
    /// </summary>
    public void PositionGUI(AutoAdjustingCamera.CameraType type)
    {
        mLeftBackgroundSprite.SetPosition(Vector2.zero.Offset3_2(new Vector2(32, 64)));
        mMiddleBackgroundSprite.SetPosition(new Vector2(104, 0).Offset3_2(new Vector2(32, 64)));
        mTimerBackgroundSprite.SetPosition(new Vector2(0, 100).Offset3_2(new Vector2(32, 64)));
        mObjectiveBackgroundSprite.SetPosition(
            new Vector2(1024 - mObjectiveBackgroundSprite.width, 0).Offset3_2(new Vector2(-32, 36)));

        mBorderBackgroundSprite.SetPosition(new Vector2(-16, 0).Offset3_2(new Vector2(32, 64)));
        mBorderObjectiveScrollSprite.SetPosition(new Vector2(1024, 0).Offset3_2(new Vector2(-32, 36)));

        // The bar's transform takes a negative y, unlike the sprite positions, and the menu button
        // is put back at the same spot Init gave it.
        mLevelTimeProgressBarObject.transform.position = new Vector2(6, -333).Offset3_2(new Vector2(32, -66));
        mMenuButton.ScreenPosition = new Vector2(2, 55).Offset3_2(new Vector2(32, 64));

        mGoldSprite.SetPosition(new Vector2(5, 0).Offset3_2(new Vector2(32, 66)));
        // Text meshes are placed through their transforms at z -630, 10 units away from the -620
        // used for the sprites.
        mGoldText.transform.position = new Vector3(50, -10, -630).Offset3_2(new Vector3(32, -64, 0));

        mStoneSprite.SetPosition(new Vector2(136, 0).Offset3_2(new Vector2(35, 64)));
        mStoneText.transform.position = new Vector3(177, -10, -630).Offset3_2(new Vector3(32, -64, 0));

        mWorkerSprite.SetPosition(new Vector2(264, 0).Offset3_2(new Vector2(32, 61)));
        mWorkerText.transform.position = new Vector3(318, -10, -630).Offset3_2(new Vector3(32, -64, 0));

        mPriestSprite.SetPosition(new Vector2(391, 0).Offset3_2(new Vector2(32, 62)));
        mPriestText.transform.position = new Vector3(440, -10, -630).Offset3_2(new Vector3(32, -64, 0));

        mJoySprite.SetPosition(new Vector2(519, 0).Offset3_2(new Vector2(32, 64)));
        mJoyText.transform.position = new Vector3(573, -10, -630).Offset3_2(new Vector3(32, -64, 0));

        if (mObjectivesLabel != null)
        {
            mObjectivesLabel.transform.position =
                new Vector3(1024 - mObjectiveBackgroundSprite.width + 33, 0, -630).Offset3_2(new Vector3(32, 64, 0));
        }

        mBeetleTimerSprite.SetPosition(new Vector2(-17, 329).Offset3_2(new Vector2(32, 64)));

        mLeftBackgroundSprite.SetZ(-620);
        mMiddleBackgroundSprite.SetZ(-620);
        mObjectiveBackgroundSprite.SetZ(-620);
        mTimerBackgroundSprite.SetZ(-620);
        mBorderBackgroundSprite.SetZ(-620);
        mBorderObjectiveScrollSprite.SetZ(-620);
        mGoldSprite.SetZ(-620);
        mStoneSprite.SetZ(-620);
        mWorkerSprite.SetZ(-620);
        mPriestSprite.SetZ(-620);
        mJoySprite.SetZ(-620);
        mBeetleTimerSprite.SetZ(-620);
    }

    /// <summary>
    /// Top-bar sprites created in Init; each stays null until Init runs.
    /// </summary>
    private Sprite mLeftBackgroundSprite = null;
    private Sprite mMiddleBackgroundSprite = null;
    private Sprite mObjectiveBackgroundSprite = null;
    private Sprite mTimerBackgroundSprite = null;
    private Sprite mBorderBackgroundSprite = null;
    private Sprite mBorderObjectiveScrollSprite = null;
    private Button mMenuButton = null;
    private Sprite mGoldSprite = null;
    private Sprite mStoneSprite = null;
    private Sprite mWorkerSprite = null;
    private Sprite mPriestSprite = null;
    private Sprite mJoySprite = null;
    private Sprite mBeetleTimerSprite = null;
    /// <summary>
    /// Looping warning sound; null until the time threshold is first reached, and only stopped,
    /// never cleared, afterwards.
    /// </summary>
    private AudioSource mTimerSound = null;

    private ProgressBar mLevelTimeProgressBar = null;
    private GameObject mLevelTimeProgressBarObject = null;
    private TextMesh mGoldText = null;
    private TextMesh mStoneText = null;
    private TextMesh mPriestText = null;
    private TextMesh mWorkerText = null;
    private TextMesh mJoyText = null;

    private TextMesh mObjectivesLabel = null;
    private bool mInitialized = false;

    /// <summary>
    /// Per-objective checkmark, text mesh and glow sprite, all keyed by the Objective instance;
    /// values are stored as object and cast back in Update.
    /// </summary>
    private Hashtable mCheckmarks = new Hashtable();
    private Hashtable mObjectivesText = new Hashtable();
    private Hashtable mObjectivesGlowSprite = new Hashtable();

    /// <summary>
    /// Set by whichever of TimeOverActions and StartWonWithGoldAnimation runs first.
    /// </summary>
    private bool mBeetleTweenStarted = false;

    /// <summary>
    /// Spruce type whose icon mWorkerSprite currently shows; CheckSpruceUpAndUpdateIcon compares it
    /// every frame.
    /// </summary>
    private CharacterType mCurrentSpruceUpIcon;
}
