/*
 * Shows a map of decorations for the selected content, picking each spot's sprite tier from the
 * current episode's gold count, and plays a reveal animation when a new tier or the final spot has
 * just been earned. Start reads and clears the save flags, picks the spot table by SaveGameIndex
 * and caps mUnlockCount. InitSpriteArray then turns the unlock order into per-spot counts and
 * spawns settled, newly unlocked, previous-tier and locked-preview sprites. A small state machine,
 * stepped from Update, either runs a wait, then a fade-in reveal, then waits for a click before
 * loading the next scene, or idles until the player exits. The sprite sets are shared by
 * InitSpriteArray, the alpha and tween helpers, and the rebuild paths.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MetaGoalGUI : MonoBehaviour
{
    /// <summary>
    /// Seconds compared with Timer.getTime(). StateWait hands over to the reveal after this delay.
    /// </summary>
    private const float WAIT_TIME_BEFORE_UNLOCK_PROCESS = 0.5f;
    /// <summary>
    /// Total length of the reveal. After it ends, the click-to-continue state takes over.
    /// </summary>
    private const float WAIT_TIME_DURING_UNLOCK_PROCESS = 5.0f;
    private const float WAIT_TIME_AFTER_UNLOCK_PROCESS = 2.5f;
    /// <summary>
    /// The last UNLOCK_FADE_TIME of the reveal is the cross-fade window, so with 5.0 and 1.0 the
    /// fade runs from t=4.0 to t=5.0.
    /// </summary>
    private const float UNLOCK_FADE_TIME = 1.0f;

    private Button continueButton;

    /// <summary>
    /// Outer index is SaveGameIndex and inner index is a spot enum value. Each array holds one
    /// spot's tiers in order. Tier k-1 is shown once the spot has been reached k times, and the
    /// last element doubles as the locked preview. Constructor arguments are sprite name, position,
    /// z, then optional draw layer and offset.
    /// </summary>
    private readonly List<List<MetaGoalUnlock[]>> SpotsList = new List<List<MetaGoalUnlock[]>>()
    {
        new List<MetaGoalUnlock[]>()
        {
            // Array positions match SpotEnum values 0 to 20 in order, so reordering these arrays
            // changes which entry each enum value draws.
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Simple_Hut1", new Vector2(262, 367), 5),
                new MetaGoalUnlock("Embellished_Villa1", new Vector2(262, 369), 5),
                new MetaGoalUnlock("Luxurious_Palace1", new Vector2(262, 369), 5),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Simple_Hut2", new Vector2(410, 321), 6),
                new MetaGoalUnlock("Embellished_Villa2", new Vector2(410, 321), 6),
                new MetaGoalUnlock("Luxurious_Palace2", new Vector2(410, 321), 6),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Simple_Hut3", new Vector2(594, 317), 8),
                new MetaGoalUnlock("Embellished_Villa3", new Vector2(594, 317), 8),
                new MetaGoalUnlock("Luxurious_Palace3", new Vector2(594, 317), 8),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Simple_Hut4", new Vector2(726, 466), 5),
                new MetaGoalUnlock("Embellished_Villa4", new Vector2(726, 466), 5),
                new MetaGoalUnlock("Luxurious_Palace4", new Vector2(726, 466), 5),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Simple_Hut5", new Vector2(569, 481), 9),
                new MetaGoalUnlock("Embellished_Villa5", new Vector2(569, 480), 9),
                new MetaGoalUnlock("Luxurious_Palace5", new Vector2(569, 480), 9),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Simple_Hut6", new Vector2(246, 519), 9, 1),
                new MetaGoalUnlock("Embellished_Villa6", new Vector2(246, 519), 9, 1),
                new MetaGoalUnlock("Luxurious_Palace6", new Vector2(246, 519), 9, 1),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Simple_Hut7", new Vector2(132, 459), 8),
                new MetaGoalUnlock("Embellished_Villa7", new Vector2(132, 459), 8),
                new MetaGoalUnlock("Luxurious_Palace7", new Vector2(132, 459), 8),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Simple_Sanctuary", new Vector2(668, 329), 9, 1),
                new MetaGoalUnlock("Embellished_Sanctuary", new Vector2(668, 329), 9, 1),
                new MetaGoalUnlock("Luxurious_Sanctuary", new Vector2(668, 329), 9, 1)
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Primitive_Road", new Vector2(16, 390), 0),
                new MetaGoalUnlock("Stone_Road", new Vector2(16, 390), 0)
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Primitive_Fountain", new Vector2(519, 433), 7),
                new MetaGoalUnlock("Magnificient_Fountain", new Vector2(519, 420), 7)
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Simple_Market", new Vector2(389, 445), 8, 1),
                new MetaGoalUnlock("Super_Market", new Vector2(346, 441), 8, 1),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Simple_Port", new Vector2(98, 344), 4),
                new MetaGoalUnlock("Super_Port", new Vector2(98, 344), 4)
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Palm_Trees1", new Vector2(-10, 305), 2),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Obelix_Palm_Trees", new Vector2(863, 297), 7),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Oasis", new Vector2(167, 592), 11, 1),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Palm_Trees2", new Vector2(0, 418), 12, 1),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Palm_Trees3", new Vector2(752, 0), 13, 1),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Statue1", new Vector2(593, 363), 10),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Statue2", new Vector2(480, 547), 6),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Amon_Ra", new Vector2(0, -25), 0, new Vector2 (0, 28)),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("Pyramid", new Vector2(371, 95), 1, 1, new Vector2 (0, -16)),
            }
        },
        new List<MetaGoalUnlock[]>()
        {
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("constructionsteps_state1", new Vector2(0, 0), 10, new Vector2(0, -56)),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("constructionsteps_state2", new Vector2(0, 0), 11, new Vector2(0, -56)),
            },
            new MetaGoalUnlock[]
            {

                new MetaGoalUnlock("constructionsteps_state3", new Vector2(0, 0), 9, new Vector2(0, -56)),
            },
            new MetaGoalUnlock[]
            {

                new MetaGoalUnlock("constructionsteps_state4", new Vector2(0, 0), 7, new Vector2(0, -56)),
            },
            new MetaGoalUnlock[]
            {

                new MetaGoalUnlock("constructionsteps_state5", new Vector2(0, 0), 8, new Vector2(0, -56)),
            },
            new MetaGoalUnlock[]
            {
                new MetaGoalUnlock("constructionsteps_state6", new Vector2(0, 0), 12, new Vector2(0, -56)),
            },
            new MetaGoalUnlock[]
            {

                new MetaGoalUnlock("constructionsteps_state7", new Vector2(0, 0), 13, new Vector2(0, -56)),
            },
            new MetaGoalUnlock[]
            {

                new MetaGoalUnlock("constructionsteps_state8", new Vector2(0, 0), 14, new Vector2(0, -56)),
            },
            new MetaGoalUnlock[]
            {

                new MetaGoalUnlock("constructionsteps_state9", new Vector2(0, 0), 15, new Vector2(0, -56)),
            },
            new MetaGoalUnlock[]
            {

                new MetaGoalUnlock("constructionsteps_state10", new Vector2(0, 0), 16, new Vector2(0, -56)),
            },
            new MetaGoalUnlock[]
            {

                new MetaGoalUnlock("constructionsteps_state11", new Vector2(0, 0), 17, new Vector2(0, -56)),
            },
            new MetaGoalUnlock[]
            {
                          new MetaGoalUnlock("constructionsteps_state12", new Vector2(0, 0), 18, new Vector2(0, -56)),
            },
                        new MetaGoalUnlock[]
            {
                          new MetaGoalUnlock("constructionsteps_state13", new Vector2(0, 0), 19, new Vector2(0, -56)),
            },
                        new MetaGoalUnlock[]
            {
                          new MetaGoalUnlock("constructionsteps_state14", new Vector2(0, 0), 20, new Vector2(0, -56)),
            },
                        new MetaGoalUnlock[]
            {
                          new MetaGoalUnlock("constructionsteps_state15", new Vector2(0, 0), 21, new Vector2(0, -56)),
            },
                        new MetaGoalUnlock[]
            {
                          new MetaGoalUnlock("constructionsteps_state16", new Vector2(0, 0), 22, new Vector2(0, -56)),
            },
        }
    };

    /// <summary>
    /// Used only when SaveGameIndex is not 0, indexed by lastUnlocked; its 16 entries line up with
    /// Step0 to Step15. StateProcessUnlock adds (50, 0) to the chosen point.
    /// </summary>
    private readonly Vector2[] ScarabAnimGoldPos = new Vector2[]
    {
        new Vector2(556, 544),
        new Vector2(489, 512),
        new Vector2(629, 521),
        new Vector2(564, 479),
        new Vector2(550, 400),
        new Vector2(580, 593),
        new Vector2(572, 488),
        new Vector2(542, 384),
        new Vector2(470, 342),
        new Vector2(366, 305),
        new Vector2(622, 316),
        new Vector2(544, 330),
        new Vector2(584, 603),
        new Vector2(402, 519),
        new Vector2(564, 363),
        new Vector2(120, 134),
    };

    /// <summary>
    /// Points at one SpotsList entry chosen in Start. ApplyOffset mutates these shared
    /// MetaGoalUnlock objects in place.
    /// </summary>
    private List<MetaGoalUnlock[]> Spots = new List<MetaGoalUnlock[]>();

    /// <summary>
    /// Values are indexes into Spots for SaveGameIndex 0; None is never used as an index by
    /// InitSpriteArray.
    /// </summary>
    private enum SpotEnum
    { 
        None = -1,
        House1 = 0,
        House2 = 1,
        House3 = 2,
        House4 = 3,
        House5 = 4,
        House6 = 5,
        House7 = 6,
        Sanctuary = 7,
        Road = 8,
        Fountain = 9,
        Market = 10,
        Port = 11,
        Trees = 12,
        PalmTrees1 = 13,
        Oasis = 14,
        PalmTrees2 = 15,
        PalmTrees3 = 16,
        Statue1 = 17,
        Statue2 = 18,
        AmonRa = 19,
        Pyramid = 20,
        Maximum = 20,
    };

    /// <summary>
    /// The n-th gold (counting from 1) advances the spot at position n-1, so a spot listed k times
    /// ends at tier k. House2 appears at positions 0, 11 and 34. With mUnlockCount 12 it is counted
    /// twice and shows Embellished_Villa2. The list has 41 entries, which also caps mUnlockCount in
    /// Start.
    /// </summary>
    private readonly SpotEnum[] UnlockOrder = new SpotEnum[]
    {
        SpotEnum.House2,
        SpotEnum.House1,
        SpotEnum.House7,
        SpotEnum.House3,
        SpotEnum.House6,
        SpotEnum.House5,
        SpotEnum.House4,
        SpotEnum.Sanctuary,
        SpotEnum.Road,
        SpotEnum.Fountain,
        SpotEnum.Oasis,
        SpotEnum.House2,
        SpotEnum.House7,
        SpotEnum.PalmTrees1,
        SpotEnum.House1,
        SpotEnum.Market,
        SpotEnum.House4,
        SpotEnum.PalmTrees2,
        SpotEnum.House3,
        SpotEnum.House5,
        SpotEnum.House6,
        SpotEnum.Port,
        SpotEnum.Trees,
        SpotEnum.Sanctuary,
        SpotEnum.Road,
        SpotEnum.Market,
        SpotEnum.House3,
        SpotEnum.House4,
        SpotEnum.House6,
        SpotEnum.House5,
        SpotEnum.Sanctuary,
        SpotEnum.Port,
        SpotEnum.House1,
        SpotEnum.House7,
        SpotEnum.House2,
        SpotEnum.Statue2,
        SpotEnum.Statue1,
        SpotEnum.Fountain,
        SpotEnum.PalmTrees3,
        SpotEnum.AmonRa,
        SpotEnum.Pyramid,
    };

    /// <summary>
    /// Values index the second SpotsList entry, which holds 16 single-tier steps.
    /// </summary>
    private enum SpotEnumDLC1
    {
        None = -1,
        Step0 = 0,
        Step1 = 1,
        Step2 = 2,
        Step3 = 3,
        Step4 = 4,
        Step5 = 5,
        Step6 = 6,
        Step7 = 7,
        Step8 = 8,
        Step9 = 9,
        Step10 = 10,
        Step11 = 11,
        Step12 = 12,
        Step13 = 13,
        Step14 = 14,
        Step15 = 15,
        Maxiumum = Step15,
    }

    /// <summary>
    /// Each step appears once, so a gold count g gives steps 0 to g-1 a count of 1 and shows each
    /// one's only sprite.
    /// </summary>
    private readonly SpotEnumDLC1[] UnlockOrderDLC1 = new SpotEnumDLC1[]
    {
        SpotEnumDLC1.Step0,
        SpotEnumDLC1.Step1,
        SpotEnumDLC1.Step2,
        SpotEnumDLC1.Step3,
        SpotEnumDLC1.Step4,
        SpotEnumDLC1.Step5,
        SpotEnumDLC1.Step6,
        SpotEnumDLC1.Step7,
        SpotEnumDLC1.Step8,
        SpotEnumDLC1.Step9,
        SpotEnumDLC1.Step10,
        SpotEnumDLC1.Step11,
        SpotEnumDLC1.Step12,
        SpotEnumDLC1.Step13,
        SpotEnumDLC1.Step14,
        SpotEnumDLC1.Step15,
    };

    /// <summary>
    /// One tier of a spot: the sprite to spawn and where, at which z, on which table draw layer,
    /// and with an offset applied once.
    /// </summary>
    private class MetaGoalUnlock
    {
        public string mSpriteName;
        public Vector2 mPosition;
        public int mZIndex;
        public int mDrawLayer;
        public Vector2 mOffset;

        /// <summary>
        /// Defaults to draw layer 0, and through the next constructor to offset (0, -64).
        /// </summary>
        public MetaGoalUnlock(string spriteName, Vector2 position, int zIndex) : this(spriteName, position, zIndex, 0)
        {
        }

        public MetaGoalUnlock(string spriteName, Vector2 position, int zIndex, int drawLayer) : this(spriteName, position, zIndex, drawLayer, new Vector2(0, -64))
        {
        }

        /// <summary>
        /// Keeps draw layer 0 while taking a custom offset, as the Amon_Ra and step entries do.
        /// </summary>
        public MetaGoalUnlock(string spriteName, Vector2 position, int zIndex, Vector2 offset) : this(spriteName, position, zIndex, 0, offset)
        {
        }

        public MetaGoalUnlock(string spriteName, Vector2 position, int zIndex, int drawLayer, Vector2 offset)
        {
            mSpriteName = spriteName;
            mPosition = position;
            // Table z values are mapped below -620, so zIndex 5 becomes -625. The table's values 0
            // to 22 land between -620 and -642, all above the -650 that CreateGUI gives the stone
            // panel.
            mZIndex = -620 - zIndex;
            mDrawLayer = drawLayer;
            // The offset is passed through Vector2.zero.Offset3_2 and kept until ApplyOffset folds
            // it into the position.
            mOffset = Vector2.zero.Offset3_2(offset);
        }

        /// <summary>
        /// Adds the offset and then zeroes it. When InitSpriteArray runs again, or one tier serves
        /// as both preview and previous sprite, the position is not shifted a second time.
        /// </summary>
        public void ApplyOffset()
        {
            mPosition += mOffset;
            mOffset = Vector2.zero;
        }
    }

    /// <summary>
    /// ChangeState calls LeaveState on the old state and then EnterState on the new one. The
    /// MonoBehaviour Update forwards to Update every frame.
    /// </summary>
    private interface State
    {
        void EnterState(MetaGoalGUI eh);
        void Update(MetaGoalGUI eh);
        void LeaveState(MetaGoalGUI eh);
    }

    /// <summary>
    /// Initial value of mCurrentState, so the first ChangeState and any Update have a state to
    /// call.
    /// </summary>
    private class StateNull : State
    {
        public void EnterState(MetaGoalGUI eh)
        {
        }

        public void Update(MetaGoalGUI eh)
        {
        }

        public void LeaveState(MetaGoalGUI eh)
        {
        }
    }

    /// <summary>
    /// A short pause before the reveal, measured by its own timer that is reset on entry.
    /// </summary>
    private class StateWait : State
    {
        private Timer stateTimer = new Timer();

        public void EnterState(MetaGoalGUI eh)
        {
            stateTimer.resetTime();
            stateTimer.startTime();
        }

        public void Update(MetaGoalGUI eh)
        {
            // The timer only advances when Update is called, so it has to tick before getTime is
            // read.
            stateTimer.Update();

            if (stateTimer.getTime() > WAIT_TIME_BEFORE_UNLOCK_PROCESS)
            {
                eh.ChangeState(new StateProcessUnlock());
            }
        }

        public void LeaveState(MetaGoalGUI eh)
        {
        }
    }

    /// <summary>
    /// Runs the reveal animation for spot lastUnlocked and, near its end, cross-fades the beetle
    /// against the newly unlocked sprite.
    /// </summary>
    private class StateProcessUnlock : State
    {
        private MetaGoalAnimation metaGoalAnimation;
        private Timer stateTimer = new Timer();

        public void EnterState(MetaGoalGUI eh)
        {
            stateTimer.resetTime();
            stateTimer.startTime();

            // The scene must contain an object with this exact name and a MetaGoalAnimation
            // component.
            metaGoalAnimation = GameObject.Find("MetaGoalUnlockAnimation").GetComponent<MetaGoalAnimation>();
            // Content 0 centres on the newly unlocked sprite, which must have been set by
            // InitSpriteArray. Other content uses the fixed table point for lastUnlocked.
            if (EpisodesManager.Instance.SelectedContent.SaveGameIndex == 0) {
                metaGoalAnimation.SetCenterPosition(eh.GetUnlockedSpriteCenterPosition());
            }
            else {
                metaGoalAnimation.SetCenterPosition(eh.ScarabAnimGoldPos[eh.lastUnlocked] + new Vector2(50, 0));
            }
            // The glow size always comes from mUnlockedSprite, whichever content is selected.
            metaGoalAnimation.SetGlowSize(eh.GetUnlockedSpriteSize());
            metaGoalAnimation.StartAnimation();

            // The final spot of the selected content hides the animation sprite.
            if (eh.lastUnlocked == (EpisodesManager.Instance.SelectedContent.SaveGameIndex == 0 ? (int)SpotEnum.Pyramid : (int)SpotEnumDLC1.Maxiumum))
            {
                metaGoalAnimation.HideSprite();
            }
        }

        public void Update(MetaGoalGUI eh)
        {

            stateTimer.Update();

            // Timeline with the current constants: 0 to 4 seconds nothing changes here, 4 to 5
            // seconds the cross-fade runs, and from 5 seconds on the click state takes over.
            if (stateTimer.getTime() >= WAIT_TIME_DURING_UNLOCK_PROCESS)
            {
                eh.ChangeState(new StateWaitForClickToContinueAfterUnlock());
            }
            else if (stateTimer.getTime() >= (WAIT_TIME_DURING_UNLOCK_PROCESS - UNLOCK_FADE_TIME))
            {
                // Goes from 1 down to 0 across the fade window. At t=4.5 it is (5-4.5)/1 = 0.5, so
                // beetle and unlocked sprite are both at half.
                float alpha = (WAIT_TIME_DURING_UNLOCK_PROCESS - stateTimer.getTime()) / UNLOCK_FADE_TIME;
                metaGoalAnimation.SetBeetleAlpha(alpha);
                eh.UpdateUnlockedSpriteAlpha(1.0f - alpha);
                // Called on every frame of the fade window, not only once.
                metaGoalAnimation.StopFairyDustEmission();
            }
        }

        public void LeaveState(MetaGoalGUI eh)
        {
        }
    }

    /// <summary>
    /// Shared tail for the post-reveal waits. Subclasses override Condition, and once it holds,
    /// Update picks the next scene. It keeps acting on each frame the condition is true. When
    /// neither the gold flag nor the finish flag is set, it does nothing.
    /// </summary>
    private abstract class  StateWaitForConditionAfterUnlock : State
    {
        public virtual void EnterState(MetaGoalGUI eh)
        {
        }

        protected virtual bool Condition(MetaGoalGUI eh)
        { return true; }

        public virtual void Update(MetaGoalGUI eh)
        {
            if (Condition(eh))
            {
                if (eh.LastLevelGoldJustUnlocked)
                {
                    // Shows the rating prompt every N golds. With a frequency of 5, gold counts 5,
                    // 10 and 15 show it. The config value is the divisor, so it must be non-zero.
                    if (SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.GetGoldCount() % GlobalConfig.GetOrCreate().GetIntValue("RATE_APP_FREQUENCY") == 0)
                    {
                        Instantiate(AssetLoader.Load<UnityEngine.Object>("RateApp"));
                    }

                    // Returns to the level loader only if the param object asked for that scene;
                    // otherwise goes back to the world map.
                    ParamsObject paramObj = LoadLevelHelper.GetOrCreateParamObject();
                    if (paramObj.mSceneToLoad == "LevelLoader")
                    {
                        LoadLevelHelper.LoadLevel("LevelLoader", new List<LoadingScreenWaitableObject>(), true);
                    }
                    else
                    {
                        LoadLevelHelper.LoadWorldMap();
                    }
                }
                else if (eh.mGameFinishedUnlock)
                {
                    ParamsObject paramObj = LoadLevelHelper.GetOrCreateParamObject();
                    // Cleared on the shared param object because Start reads mGameFinished from it
                    // to trigger the finish reveal.
                    paramObj.mGameFinished = false;
                    // Content 1 goes back to the main menu; other content loads the "NileChaos"
                    // menu.
                    if (EpisodesManager.Instance.SelectedContent.SaveGameIndex == 1)
                    {
                        paramObj.mMenuToLoad = "MainMenu";
                    }
                    else if (EpisodesManager.Instance.ContentList[1].Purchased)
                    {
                        paramObj.mMenuToLoad = "NileChaos";
                    }
                    else
                    {
                        paramObj.mMenuToLoad = "NileChaos";
                    }
                    LoadLevelHelper.LoadLevel("Menu");
                }
            }
        }

        public virtual void LeaveState(MetaGoalGUI eh)
        {
        }
    }

    /// <summary>
    /// Ends the reveal when the continue button is clicked.
    /// </summary>
    private class StateWaitForClickToContinueAfterUnlock : StateWaitForConditionAfterUnlock
    {
        private bool clicked;

        public override void EnterState(MetaGoalGUI eh)
        {
            // LeaveState removes this handler, so a click after the state changes no longer sets
            // this instance's flag.
            eh.continueButton.SetEnabled(true);
            // The click leaves through this state, so the button's way back to the menu goes.
            Destroy(eh.continueButton.GetComponent<MetaGoalBackButton>());
            eh.continueButton.OnButtonClicked += OnClicked;
            base.EnterState(eh);
        }

        protected override bool Condition(MetaGoalGUI eh)
        { return clicked; }

        public override void LeaveState(MetaGoalGUI eh)
        {
            eh.continueButton.OnButtonClicked -= OnClicked;
        }

        private void OnClicked(Button button)
        {
            // Only sets a flag; the next Update reads it through Condition.
            clicked = true;
        }
    }

    /// <summary>
    /// Timer-driven variant: the condition holds once WAIT_TIME_AFTER_UNLOCK_PROCESS has passed
    /// since entry.
    /// </summary>
    private class StateWaitForExitAfterUnlock : StateWaitForConditionAfterUnlock
    {
        private Timer stateTimer = new Timer();

        public override void EnterState(MetaGoalGUI eh)
        {
            stateTimer.resetTime();
            stateTimer.startTime();
            base.EnterState(eh);
        }

        protected override bool Condition(MetaGoalGUI eh)
        { return stateTimer.getTime() > WAIT_TIME_AFTER_UNLOCK_PROCESS; }

        public override void Update(MetaGoalGUI eh)
        {
            // Advanced before base.Update, so Condition sees this frame's time.
            stateTimer.Update();
            base.Update(eh);
        }
    }

    /// <summary>
    /// Idle state when nothing new is revealed. The button leads back through MetaGoalBackButton,
    /// and Escape does the same.
    /// </summary>
    private class StateWaitForExit : State
    {
        public void EnterState(MetaGoalGUI eh)
        {
            eh.continueButton.SetEnabled(true);

            // Added only when absent, so re-entering never stacks a second MetaGoalBackButton on
            // the button.
            if (eh.continueButton.gameObject.GetComponent<MetaGoalBackButton>() == null)
            {
                eh.continueButton.gameObject.AddComponent<MetaGoalBackButton>();
            }
        }

        public void Update(MetaGoalGUI eh)
        {
            // With cheats on, the arrow keys move mUnlockCount by one. ClearSprite frees only the
            // settled set before InitSpriteArray spawns sprites from the new count.
            if (ConfigSwitcher.IsCheatEnabled)
            {
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    eh.ChangeUnlockCount(1);
                    eh.ClearSprite();
                    eh.InitSpriteArray();
                }
                else if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    eh.ChangeUnlockCount(-1);
                    eh.ClearSprite();
                    eh.InitSpriteArray();
                }
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Relies on the component that EnterState made sure exists, so Escape behaves like
                // a button click.
                eh.continueButton.gameObject.GetComponent<MetaGoalBackButton>().OnButtonClicked();
            }
        }

        public void LeaveState(MetaGoalGUI eh)
        {
        }
    }

    /// <summary>
    /// Never null after construction; ChangeState swaps it.
    /// </summary>
    private State mCurrentState = new StateNull();
    /// <summary>
    /// Number of unlock-order entries applied, capped in Start at the length of the active order.
    /// </summary>
    private int mUnlockCount;
    private Sprite mStoneGUI;
    private TextLabel mCityNameLabel;
    private TextLabel mUnlockCountLabel;
    /// <summary>
    /// Settled unlocked sprites that stay static; ClearSprite frees exactly this set.
    /// </summary>
    private HashSet<Sprite> mSprites = new HashSet<Sprite>();
    /// <summary>
    /// Earlier tier of the spot being revealed. UpdateUnlockedSpriteAlpha fades it out while the
    /// new tier fades in.
    /// </summary>
    private Sprite mPreviousSprite;
    private Sprite mUnlockedSprite;
    /// <summary>
    /// Previews of each spot's top tier not yet reached; StartLockedTween pulses their alpha.
    /// </summary>
    private HashSet<Sprite> mLockedSprites = new HashSet<Sprite>();
    /// <summary>
    /// Copy of the save flag taken in Start before the save is cleared.
    /// </summary>
    private bool LastLevelGoldJustUnlocked;
    private bool mGameFinishedUnlock;
    /// <summary>
    /// Spot index of the last applied order entry, or -1 when nothing has been applied.
    /// InitSpriteArray forces it to the final spot for the finish reveal.
    /// </summary>
    private int lastUnlocked;

    /// <summary>
    /// Both null checks let null be passed to leave the machine without an active state.
    /// </summary>
    private void ChangeState(State newState)
    {
        if (mCurrentState != null)
        {
            mCurrentState.LeaveState(this);
        }
        mCurrentState = newState;

        if (mCurrentState != null)
        {
            mCurrentState.EnterState(this);
        }
    }

    private void Start()
    {
        // Moves the background by an offset built from (0, 56) through Offset3_2 before any spot
        // sprites are placed.
        GameObject.Find("BackgroundWorldMap").transform.position += Vector3.zero.Offset3_2(new Vector3(0, 56));

        LastLevelGoldJustUnlocked = SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.LastLevelGoldJustUnlocked;

        //remet a jour une foisque l'unlock est fait
        SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.LastLevelGoldJustUnlocked = false;
        // The flag is cleared and saved right away, so the reveal plays once even if the scene is
        // left during the animation.
        SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.Save();

        ParamsObject param = LoadLevelHelper.GetOrCreateParamObject();
        mGameFinishedUnlock = param.mGameFinished;

        // For content 1, having completed level 15 or higher without the final spot recorded
        // counts as finishing, which triggers the final-step reveal.
        if (EpisodesManager.Instance.SelectedContent.SaveGameIndex == 1 
            && ProgressManager.HighestLevelCompleted >= 15 
            && !SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.PyramidAlreadyUnlocked)
        {
            mGameFinishedUnlock = true;
        }

        Spots = SpotsList[EpisodesManager.Instance.SelectedContent.SaveGameIndex];

        if(EpisodesManager.Instance.SelectedContent.SaveGameIndex == 0)
        {
            // Caps the count at the order length: a gold count of 50 becomes 41 here, and the
            // progress label shows 41.
            mUnlockCount = Mathf.Min(SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.GetGoldCount(), UnlockOrder.Length);
        }
        else
        {
            mUnlockCount = Mathf.Min(SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.GetGoldCount(), UnlockOrderDLC1.Length);
        }

        

        // InitSpriteArray has to run before the reveal code below reads mUnlockedSprite. CreateGUI
        // has to run before ChangeState, because state EnterState methods use continueButton.
        InitSpriteArray();
        CreateGUI();

        // Takes the reveal path for a new gold, or for a finish that has not been recorded yet.
        if (LastLevelGoldJustUnlocked || (mGameFinishedUnlock && !SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.PyramidAlreadyUnlocked))
        {
            if (mGameFinishedUnlock)
            {
                // Recorded before the reveal, so the finish reveal does not repeat on the next
                // visit.
                SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.PyramidAlreadyUnlocked = true;
                SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.Save();
            }

            // Starts the new sprite fully transparent; StateProcessUnlock fades it in.
            mUnlockedSprite.SetColor(new Color(0, 0, 0, 0));
            ChangeState(new StateWait());
        }
        else
        {
            ChangeState(new StateWaitForExit());
        }

        // Locked previews start fully transparent, and the tweens then pulse them.
        UpdatePulse(0.0f);
        StartLockedTween();
    }

    /// <summary>
    /// Counts how many of the first mUnlockCount order entries hit each spot and records the last
    /// spot hit. For each spot it then spawns a locked preview of the top tier (if not yet reached)
    /// and the current tier. During a reveal, the current tier of lastUnlocked is kept apart as
    /// mUnlockedSprite.
    /// </summary>
    public void InitSpriteArray() {
        // Every spot listed in the order gets a key, even with count 0, so untouched spots still
        // get a locked preview in the loop below.
        Dictionary<int, int> spots = new Dictionary<int, int>();
        lastUnlocked = -1;

        if (EpisodesManager.Instance.SelectedContent.SaveGameIndex == 0)
        {
            int cpt = 0;
            foreach (SpotEnum e in UnlockOrder)
            {
                int val = (int)e;
                if (!spots.ContainsKey(val))
                {
                    spots[val] = 0;
                }

                // With mUnlockCount 3, only House2, House1 and House7 are counted (once each), and
                // lastUnlocked ends as House7.
                if (cpt < mUnlockCount)
                {
                    lastUnlocked = val;
                    spots[val]++;
                }

                cpt++;
            }

            // The Pyramid count comes from the finish flags, not its place in the order, so
            // reaching the 41st entry alone does not show it.
            spots[(int)SpotEnum.Pyramid] = (mGameFinishedUnlock || SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.PyramidAlreadyUnlocked) ? 1 : 0;

            // During the finish reveal the animation targets the Pyramid, whatever the order loop
            // last hit.
            if (mGameFinishedUnlock && !SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.PyramidAlreadyUnlocked) {
                lastUnlocked = (int)SpotEnum.Pyramid;
            }
        }
        else
        {
            int cpt = 0;
            foreach (SpotEnumDLC1 e in UnlockOrderDLC1)
            {
                int val = (int)e;
                if (!spots.ContainsKey(val))
                {
                    spots[val] = 0;
                }

                if (cpt < mUnlockCount)
                {
                    lastUnlocked = val;
                    spots[val]++;
                }

                cpt++;
            }

            // Step15 is likewise set to 1 or 0 from the flags alone. With 16 golds but neither
            // flag set, it stays at 0 and shows only as a locked preview.
            spots[(int)SpotEnumDLC1.Maxiumum] = (mGameFinishedUnlock || SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.PyramidAlreadyUnlocked) ? 1 : 0;

            if (mGameFinishedUnlock && !SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.PyramidAlreadyUnlocked) {
                lastUnlocked = (int)SpotEnumDLC1.Maxiumum;
            }
        }
        
        foreach (KeyValuePair<int, int> p in spots)
        {
            // A spot below its top tier gets its last tier as a preview. Road at count 1 of 2
            // previews Stone_Road.
            if (p.Value < Spots[p.Key].Length)
            {
                MetaGoalUnlock spotUnlock = (Spots[p.Key])[Spots[p.Key].Length - 1];
                spotUnlock.ApplyOffset();
                Sprite lockedSprite = SpriteSet.InstanciateSprite(spotUnlock.mSpriteName); 
                lockedSprite.hidden = false;
                lockedSprite.SetPosition(spotUnlock.mPosition);
                lockedSprite.SetZ(spotUnlock.mZIndex);
                // Locked previews and the revealed sprite use odd layer numbers, one above the
                // even layer of settled sprites from the same table layer.
                lockedSprite.SetDrawLayer(spotUnlock.mDrawLayer * 2 + 1);
                mLockedSprites.Add(lockedSprite);
            }

            if (p.Value <= 0)
            {
                continue;
            }

            // Count k selects tier k-1: Market at count 2 shows Super_Market.
            MetaGoalUnlock unlocked = (Spots[p.Key])[p.Value - 1];
            unlocked.ApplyOffset();
            Sprite unlockSprite = SpriteSet.InstanciateSprite(unlocked.mSpriteName);
            unlockSprite.hidden = false;
            unlockSprite.SetPosition(unlocked.mPosition);
            unlockSprite.SetZ(unlocked.mZIndex);
            unlockSprite.SetDrawLayer(unlocked.mDrawLayer * 2);

            // The revealed spot becomes mUnlockedSprite instead of a settled sprite. If it had an
            // earlier tier, that tier is spawned as mPreviousSprite so the two can cross-fade. For
            // House2 at count 2, Embellished_Villa2 fades in over Simple_Hut2.
            if (lastUnlocked == p.Key && (LastLevelGoldJustUnlocked || mGameFinishedUnlock))
            {
                mUnlockedSprite = unlockSprite;
                unlockSprite.SetDrawLayer(unlocked.mDrawLayer * 2 + 1);
                if (p.Value > 1)
                {
                    MetaGoalUnlock previous = (Spots[p.Key])[p.Value - 2];
                    previous.ApplyOffset();
                    mPreviousSprite = SpriteSet.InstanciateSprite(previous.mSpriteName);
                    mPreviousSprite.hidden = false;
                    mPreviousSprite.SetPosition(previous.mPosition);
                    mPreviousSprite.SetZ(previous.mZIndex);
                    mPreviousSprite.SetDrawLayer(previous.mDrawLayer * 2);
                }
                // Skipping mSprites keeps ClearSprite from freeing the sprite being revealed.
                continue;
            }

            mSprites.Add(unlockSprite);
        }
    }

    private void CreateGUI()
    {
        // One offset shared by the stone panel, both labels and the button, so they stay aligned
        // with each other.
        Vector2 offset = Vector2.zero.Offset3_2(new Vector2(-30, -64));

        mStoneGUI = SpriteSet.InstanciateSprite("city_bottom_gui");
        mStoneGUI.hidden = false;
        mStoneGUI.SetPosition(new Vector2(352, 597) + offset);
        mStoneGUI.SetZ(-650);
        mStoneGUI.SetDrawLayer(10);

        CreateCityNameLabel(offset);
        CreateUnlockProgressLabel(offset);
        CreateButton(offset);
    }

    /// <summary>
    /// Builds the continue button's text style from an already localized string, which is why
    /// textFromLocal is false.
    /// </summary>
    private static Button.TextLabel CreateTextLabelForButton(StringSizePair locale)
    {
        Button.TextLabel label = new Button.TextLabel();
        label.characterSize = locale.fontSize;
        label.text = locale.str;
        label.color = GUIConstant.RED_GOLD_TIME;
        label.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
        label.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlackPauseMenu");
        label.position = new Vector2(0, 0);
        label.pressedPositionScale = 0.9f;
        label.pressedScale = 0.9f;
        label.textFromLocal = false;
        return label;
    }

    private void CreateButton(Vector2 offset)
    {
        // The button starts disabled and carries MetaGoalBackButton. The click state removes that
        // component; StateWaitForExit adds it back if missing.
        GameObject button = (GameObject)Instantiate(AssetLoader.Load<GameObject>("GUI/Button"));
        button.name = "BackButton";
        continueButton = button.GetComponent<Button>();
        continueButton.Init
        (
            "worldmap_button_up",
            "worldmap_button_down",
            "worldmap_button_over",
            "worldmap_button_disable",
            new Vector2(396, 700) + offset,
            String.Empty,
            0,
            true,
            false,
            false,
            String.Empty,
            String.Empty,
            CreateTextLabelForButton(LocalizationManager.GetLocalizedText("CLICK_TO_CONTINUE_SHORT"))
        );
        button.AddComponent<MetaGoalBackButton>();

        continueButton.SetEnabled(false);
    }

    private void CreateCityNameLabel(Vector2 offset)
    {
        GameObject cityNameTextObj = new GameObject("CityNameLabel");
        // x adds the offset, while y is negated as -(752 - 67) - offset.y, which gives -685 -
        // offset.y.
        cityNameTextObj.transform.position = new Vector3(765 + offset.x, -(752 - 67) - offset.y, 0);

        mCityNameLabel = cityNameTextObj.AddComponent<TextLabel>();

        string profileText = String.Empty;
        // Content 0 uses the city text key and other content the palace key. In the text, "@@"
        // becomes a line break and "%%" the profile name.
        if (EpisodesManager.Instance.SelectedContent.SaveGameIndex == 0) {
            profileText = LocalizationManager.GetLocalizedText("META_GOAL_CITY_NAME").str;
        }
        else {
            profileText = LocalizationManager.GetLocalizedText("META_GOAL_PALACE_NAME").str;
        }
        profileText = profileText.Replace("@@", "\n");
        profileText = profileText.Replace("%%", SaveGameGlobals.Instance.CurrentProfile.ProfileName);
        mCityNameLabel.text = profileText;

        mCityNameLabel.characterSize = 30;
        mCityNameLabel.textFromLocal = false;
        mCityNameLabel.textMeshPrefab = "Prefabs/MultiLineParagraphCenter";
        mCityNameLabel.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
        mCityNameLabel.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
        mCityNameLabel.color = GUIConstant.MY_CITY_ROCK_TEXT;
        mCityNameLabel.WrapText = false;
        mCityNameLabel.MaxWidth = 0f;
        mCityNameLabel.Recreate();
    }

    private void CreateUnlockProgressLabel(Vector2 offset)
    {
        GameObject goldTextObj = new GameObject("UnlockTotalLabel");
        goldTextObj.transform.position = new Vector3(958 + offset.x, -(752 - 33) - offset.y, 0);
        mUnlockCountLabel = goldTextObj.AddComponent<TextLabel>();

        // Shows the capped count over the episode's MaxLevel, such as "12 / " followed by that
        // maximum.
        mUnlockCountLabel.text = mUnlockCount + " / " + ProgressManager.CurrentProgress.episode.MaxLevel;
        mUnlockCountLabel.characterSize = 30;
        mUnlockCountLabel.textFromLocal = false;
        mUnlockCountLabel.textMeshPrefab = "Prefabs/ButtonText";
        mUnlockCountLabel.material = AssetLoader.Load<Material>("GUI/RedLithosFontBlack");
        mUnlockCountLabel.font = AssetLoader.Load<Font>("GUI/LithosPro-Black");
        mUnlockCountLabel.color = GUIConstant.MY_CITY_ROCK_TEXT;
        mUnlockCountLabel.WrapText = false;
        mUnlockCountLabel.MaxWidth = 0f;
        mUnlockCountLabel.Recreate();
    }

    /// <summary>
    /// Steps the state machine first, then handles the cheat keys: Q resets the count to 0, and W
    /// and E add or subtract one.
    /// </summary>
    private void Update()
    {
        mCurrentState.Update(this);

        if (ConfigSwitcher.IsCheatEnabled)
        {
            int prev = mUnlockCount;

            if (Input.GetKeyDown(KeyCode.Q))
            {
                mUnlockCount = 0;
            }
            if (Input.GetKeyDown(KeyCode.W))
            {
                ++mUnlockCount;
            }
            if (Input.GetKeyDown(KeyCode.E))
            {
                --mUnlockCount;
            }

            // A full rebuild: all four sprite groups are freed and cleared before InitSpriteArray,
            // so no sprite from the old count remains, and the new locked sprites get fresh
            // tweens.
            if (prev != mUnlockCount)
            {
                ClearSprite();

                foreach (Sprite sprite in mLockedSprites)
                {
                    sprite.FreeSprite();
                }
                mLockedSprites.Clear();

                if (mUnlockedSprite != null)
                {
                    mUnlockedSprite.FreeSprite();
                }
                mUnlockedSprite = null;

                if (mPreviousSprite != null)
                {
                    mPreviousSprite.FreeSprite();
                }
                mPreviousSprite = null;
                InitSpriteArray();

                UpdatePulse(0.0f);
                StartLockedTween();

                // The old progress label is destroyed by name before a new one is created with the
                // new count.
                Destroy(GameObject.Find("UnlockTotalLabel"));
                CreateUnlockProgressLabel(Vector2.zero);
            }
        }
    }

    public void ChangeUnlockCount(int variation)
    {
        // Adds the variation as is; callers rebuild the sprites afterwards.
        mUnlockCount += variation;
    }

    /// <summary>
    /// Frees only the settled sprites. mUnlockedSprite, mPreviousSprite and the locked previews are
    /// left alone.
    /// </summary>
    public void ClearSprite()
    {
        foreach(Sprite sprite in mSprites)
        {
            sprite.FreeSprite();
        }
        mSprites.Clear();
    }

    public Vector2 GetUnlockedSpriteCenterPosition()
    {
        // The same (50, 0) shift as the table path in StateProcessUnlock, so both contents offset
        // the animation centre alike.
        return mUnlockedSprite.GetCenterPosition() + new Vector2(50, 0);
    }

    private Vector2 GetUnlockedSpriteSize()
    {
        return new Vector2(mUnlockedSprite.width, mUnlockedSprite.height);
    }


    /// <summary>
    /// Cross-fade: the previous tier gets 1-percent and the new tier gets percent, with RGB fixed
    /// at 0. At percent 0.25 they are 0.75 and 0.25. Requires mUnlockedSprite to be set.
    /// </summary>
    public void UpdateUnlockedSpriteAlpha(float percent)
    {
        if (mPreviousSprite != null)
        {
            mPreviousSprite.SetColor(new Color(0, 0, 0, 1.0f - percent));
        }
        mUnlockedSprite.SetColor(new Color(0, 0, 0, percent));
    }

    /// <summary>
    /// Sets every locked preview to colour (0, 0, 0, 0).
    /// </summary>
    public void UpdatePulse(float percent)
    {
        Color c = new Color(0, 0, 0, 0.0f);
        foreach (Sprite sprite in mLockedSprites)
        {
            sprite.SetColor(c);
        }
    }

    /// <summary>
    /// Adds a two-step looping alpha tween to each locked preview: after delay 2 it eases to 0.1
    /// over 2 seconds, then after delay 4 back to 0 over 2.5 seconds. loopArray repeats the pair.
    /// </summary>
    public void StartLockedTween()
    {
        foreach (Sprite sprite in mLockedSprites)
        {
            UnityTween tween = sprite.GetGameObject().AddComponent<UnityTween>();
            tween.spriteAlphas = new TweenSpriteAlphaObject[2];
            TweenSpriteAlphaObject alpha = new TweenSpriteAlphaObject(sprite);
            alpha.delay = 2;
            alpha.ease = Ease.EaseInOutSine;
            alpha.totalTime = 2;
            alpha.tweenValue = 0.1f;
            tween.spriteAlphas[0] = alpha;

            alpha = new TweenSpriteAlphaObject(sprite);
            alpha.delay = 4;
            alpha.ease = Ease.EaseInOutSine;
            alpha.totalTime = 2.5f;
            alpha.tweenValue = 0.0f;
            tween.spriteAlphas[1] = alpha;
            tween.loopArray = true;
            tween.Start();
        }
    }
}
