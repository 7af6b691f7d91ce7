/*
 * Checks the settings screen and the audio behind it: volume steps and their limits, the language
 * picked at the first start, coupon entry and redemption, the version label, the music track
 * picked for each level, and AudioSourceFader. Most tests start through GameRun or MenuScreen, and
 * some restart with the same save folder to show what was saved. AudioManager keeps its tracks in
 * statics that outlive each start. So ForgetTracks runs before every test that reads the menu
 * track's AudioSource, so that the object is the live one.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    /// <summary>
    /// AudioManager keeps its tracks in statics, which a real start gets new with the process but
    /// EngineHost.Reset does not reach: drop them, so the menu's track is a live object again.
    /// </summary>
    private static void ForgetTracks()
    {
        ((Dictionary<string, GameObject>)typeof(AudioManager).GetField("jukebox", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        // current_BGM is a static property, so the target is null.
        typeof(AudioManager).GetProperty("current_BGM").SetValue(null, null);
    }

    [Fact]
    public void VolumeStepsMoveTheBoxesThePlayingAudioAndComeBackAfterARestart()
    {
        // Cleared before the start, so the menu creates its track anew.
        ForgetTracks();
        GameRun run = MenuScreen.StartWithProfile("Ann");
        EngineHost.ClickText("Settings");

        // The first "-" is the music's, the second the sounds'.
        EngineHost.ClickText("-");
        // Both clicks hit the first "-", the music's, taking it from 10 to 8 and the track to 0.8,
        // while sounds stay at 1 until the last "-" lowers them to 9.
        EngineHost.ClickText("-");
        Assert.True(MenuScreen.Shows("Label", "8"));
        Assert.Contains("audio chap4_instru chap4_instru volume 0.8 loop", EngineHost.Screen());
        Assert.Contains("audio Pausable Sound Owner 01_menu_click volume 1 one-shot", EngineHost.Screen());
        MenuScreen.Click(EngineHost.Screen().FindLast(line => line.EndsWith("\"-\"")));
        Assert.True(MenuScreen.Shows("Label", "9"));
        // Compared to 4 decimal places, since 0.9f is not exact.
        Assert.Equal(0.9f, AudioListener.volume, 4);
        EngineHost.ClickText("Back");

        ForgetTracks();
        // The restart reuses the save folder, so both levels come back from the save, and music
        // level 8 sets the new track to 0.8.
        MenuScreen.Start(run.SaveDir);
        EngineHost.ClickText("Settings");
        Assert.True(MenuScreen.Shows("Label", "8"));
        Assert.True(MenuScreen.Shows("Label", "9"));
        Assert.Equal(0.8f, GameObject.Find("chap4_instru").audio.volume, 4);
    }

    [Fact]
    public void VolumeStepsStayWithinZeroToTen()
    {
        GameRun.Start();
        // Eleven steps pass either limit from any level in 0–10, so the extra step shows the
        // clamp.
        for (int i = 0; i < 11; i++)
        {
            AudioManager.DecreaseMusicVolume();
            AudioManager.DecreaseSoundVolume();
        }
        Assert.Equal(0, AudioManager.GetMusicVolume());
        Assert.Equal(0, AudioManager.GetSoundVolume());
        for (int i = 0; i < 11; i++)
        {
            AudioManager.IncreaseMusicVolume();
            AudioManager.IncreaseSoundVolume();
        }
        Assert.Equal(10, AudioManager.GetMusicVolume());
        Assert.Equal(10, AudioManager.GetSoundVolume());
    }

    [Fact]
    public void AFirstStartTakesTheDevicesLanguageWhenSupportedElseEnglishAndTheSaveKeepsIt()
    {
        // A null save folder gives a new one, so this is a first start, and French is taken from
        // LANG.
        GameRun run = MenuScreen.Start(null, "fr_FR.UTF-8");
        Assert.True(MenuScreen.Shows("ENTER_NAME_QUESTION", "Entrez votre nom"));
        EngineHost.Type("Ann");
        EngineHost.ClickText("OK");
        run.Frames(40);
        EngineHost.ClickText("Jouer");
        run.Frames(60);
        EngineHost.ClickText("CinematicSkip");
        run.Frames(80);
        Assert.True(MenuScreen.Shows("ScenarioDisplay(Clone)", "Voici la carte de votre voyage."));
        Assert.True(MenuScreen.Shows("Label", "Touchez pour continuer"));

        // Same save, German device: the French title shows that the saved language wins over LANG.
        MenuScreen.Start(run.SaveDir, "de_DE.UTF-8");
        Assert.True(MenuScreen.Shows("Title", "Menu principal"));
        EngineHost.ClickText("Options");
        Assert.True(MenuScreen.Shows("MUSIC", "Musique"));

        // A new save with an unsupported language falls back to English and stores it.
        MenuScreen.Start(null, "ja_JP.UTF-8");
        Assert.True(MenuScreen.Shows("ENTER_NAME_QUESTION", "Enter your name"));
        Assert.Equal("English", SaveGameGlobals.Instance.Language);
    }

    [Fact]
    public void ACouponIsAskedForAndRefusedAndWithoutNetworkNotAskedFor()
    {
        GameRun run = MenuScreen.StartWithProfile("Ann");
        EngineHost.ClickText("Settings");

        EngineHost.ClickText("Coupon");
        Assert.Contains(EngineHost.Dialogs, dialog => dialog.Title == "Enter your coupon code" && dialog.HasTextField);
        EngineHost.Type("abc");
        EngineHost.Press("Redeem");
        EngineHost.RunFrames(2);
        // The typed "abc" is redeemed as "ABC".
        Assert.True(run.Printed("RedeemCoupon ABC (refused)"));
        Assert.Contains(EngineHost.Dialogs, dialog => dialog.Message == "This coupon is not valid.");
        Assert.Equal(new int[] { 0, 0 }, SaveGameGlobals.Instance.DLCPurchased);
        EngineHost.Press("OK");

        // The variable is set only around the click, and finally clears it even if the click
        // throws, so later tests are not offline.
        Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
        try
        {
            EngineHost.ClickText("Coupon");
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_OFFLINE", null);
        }
        Assert.Contains(EngineHost.Dialogs, dialog => dialog.Title == "No network" && dialog.Message == "A network connection is needed to redeem a coupon.");
    }

    [Fact]
    public void AKnownCouponMarksItsEpisodeBoughtAndAnUnknownOneNothing()
    {
        GameRun.Start();
        // An unknown code changes nothing; PR1_CAOS marks index 1 and PR1_FULLGAME index 0.
        Coupons.ApplyCoupon("PR1_UNKNOWN", 1);
        Assert.Equal(new int[] { 0, 0 }, new SaveGameGlobals().DLCPurchased);

        Coupons.ApplyCoupon("PR1_CAOS", 1);
        Assert.Equal(new int[] { 0, 1 }, new SaveGameGlobals().DLCPurchased);
        Coupons.ApplyCoupon("PR1_FULLGAME", 1);
        Assert.Equal(new int[] { 1, 1 }, new SaveGameGlobals().DLCPurchased);
    }

    [Fact]
    public void TheSettingsShowTheVersionOfTheConfig()
    {
        MenuScreen.StartWithProfile("Ann");
        EngineHost.ClickText("Settings");
        Assert.Contains("label \"v1.0.1\"", EngineHost.Screen());
    }

    [Fact]
    public void TheTrackPlayedIsChosenByTheLevelBeingLoaded()
    {
        GameRun.Start();
        // Levels 39 and 56 share chap4_instru, so the track depends on the level itself, not on a
        // range.
        foreach (KeyValuePair<int, string> levelTrack in new Dictionary<int, string> { { 12, "chap1" }, { 13, "chap2" }, { 39, "chap4_instru" }, { 40, "chap4" }, { 55, "PRchap1_Voice" }, { 56, "chap4_instru" } })
        {
            // The level is set on the param object before BGMPlayer is spawned, and one frame
            // later current_BGM shows its pick.
            LoadLevelHelper.GetOrCreateParamObject().mLevelToLoad = levelTrack.Key;
            EngineHost.Spawn("BGMPlayer");
            EngineHost.RunFrame();
            Assert.Equal(levelTrack.Value, AudioManager.current_BGM);
        }
    }

    [Fact]
    public void ALevelLoadFadesTheMenuMusicToSilenceInItsQuarterSecond()
    {
        ForgetTracks();
        MenuScreen.StartWithProfile("Ann");
        AudioSource music = GameObject.Find("chap4_instru").audio;
        Assert.Equal(1.0f, music.volume, 4);

        // A quarter second at 30 frames a second is 7.5 frames, so volume is left after 7 frames
        // and is 0 after the 8th.
        LoadLevelHelper.LoadLevel("LevelLoader", new List<LoadingScreenWaitableObject>(), true);
        EngineHost.RunFrames(7);
        Assert.True(music.volume > 0.0f);
        EngineHost.RunFrame();
        Assert.Equal(0.0f, music.volume);
        // Once the fade ends, the fader removes itself and no track stays current.
        Assert.Null(music.GetComponent<AudioSourceFader>());
        Assert.Null(AudioManager.current_BGM);
    }

    [Fact]
    public void AFaderEndsAtItsTargetThenGoesOrTakesItsObjectWithIt()
    {
        EngineHost.Reset();
        AudioSource kept = new GameObject("Kept").AddComponent<AudioSource>();
        // Sixteen frames run past the 0.5 seconds (15 frames at 30 a second); the last argument
        // decides whether the object goes at the end.
        kept.gameObject.AddComponent<AudioSourceFader>().InitFade(1.0f, 0.0f, 0.5f, false);
        AudioSource dropped = new GameObject("Dropped").AddComponent<AudioSource>();
        dropped.gameObject.AddComponent<AudioSourceFader>().InitFade(0.0f, 0.6f, 0.5f, true);

        EngineHost.RunFrames(16);
        Assert.Equal(0.0f, kept.volume);
        Assert.Null(kept.GetComponent<AudioSourceFader>());
        Assert.NotNull(GameObject.Find("Kept"));
        Assert.Equal(0.6f, dropped.volume);
        Assert.Null(GameObject.Find("Dropped"));
    }
}
