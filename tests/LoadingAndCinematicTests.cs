/*
 * Drives a fresh game from the menu into the loading screen and the cinematic scene, one frame at
 * a time, and checks what each shows and what each leaves behind. FramesUntil steps frames until a
 * scene is current and returns how many frames that took. The frame counts bound durations at 30
 * frames a second. Loads counts scene loads in the run's log, and Shown finds an object's line on
 * the screen. Several tests set the save profile or the level helper's parameter object first and
 * then check that the scene change consumed them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The loading screen and the cinematics (issue 7), from the main menu of a new profile "Ann".
/// </summary>
public class LoadingAndCinematicTests : IDisposable
{
    /// <summary>
    /// xUnit disposes each test class instance after its test, so this runs once per test.
    /// </summary>
    public void Dispose()
    {
        FreshGame.ForgetStandIns();
    }

    /// <summary>Runs frames until the scene is loaded; returns how many it took.</summary>
    internal static int FramesUntil(string scene, int maxFrames = 600)
    {
        // Returns 0 when the scene is already loaded; the cap keeps a scene that never loads from
        // spinning forever.
        int frames = 0;
        while (Application.loadedLevelName != scene && frames < maxFrames)
        {
            EngineHost.RunFrame();
            frames++;
        }
        // When the cap is hit first, this fails the test instead of returning maxFrames.
        Assert.Equal(scene, Application.loadedLevelName);
        return frames;
    }

    private static int Loads(GameRun run, string scene)
    {
        // Counts only log lines equal to the whole "[Scene] <name> loaded" text, so each load of
        // that scene counts once.
        return run.Lines.Count(l => l == "[Scene] " + scene + " loaded");
    }

    private static string Shown(string name)
    {
        // The " (" suffix keeps a name from matching a longer one that begins with it, e.g.
        // "Subtitle" does not match a "SubtitleBox (" line.
        return EngineHost.Screen().FirstOrDefault(l => l.StartsWith(name + " ("));
    }

    [Fact]
    public void ContinuingALevelShowsTheLoadingArtAndItsProgressRisingToDoneThenLoadsTheLevelLoader()
    {
        GameRun run = FreshGame.MenuWithProfile();
        // These three settings make the current profile look like a level 3 in progress that can
        // be resumed.
        SaveGameGlobals.Instance.CurrentProfile.GameSaved = "Level";
        SaveGameGlobals.Instance.CurrentProfile.IsValidResume = true;
        SaveGameGlobals.Instance.CurrentProfile.GameStateLevelToLoad = 3;
        EngineHost.ClickText("Play");
        // The continue question needs a few frames before its Yes can be clicked.
        run.Frames(3);
        EngineHost.ClickText("Yes");
        FramesUntil("LoadingScreen");

        Assert.True(GameObject.Find("LoadingScreenParams").GetComponent<LoadingScreenParams>().isLevelLoader);
        // Continuing a level uses the default textures, not the plain color screen that the other
        // tests expect.
        Assert.NotNull(Shown("LoadingDefaultTextures"));
        Assert.Null(Shown("LoadingColorScreen"));
        GUIText progress = GameObject.Find("ProgressTracker").GetComponent<GUIText>();
        List<float> seen = new List<float>();
        while (Application.loadedLevelName == "LoadingScreen")
        {
            EngineHost.RunFrame();
            // The number is the second part after splitting on three spaces, with spaces and the
            // percent sign trimmed, so a text "X   42%" gives 42.
            seen.Add(float.Parse(progress.text.Split(new[] { "   " }, StringSplitOptions.None)[1].TrimEnd(' ', '%')));
            // At 30 frames a second, 120 frames is the 4 s limit the message names.
            Assert.True(seen.Count < 120, "still loading after 4 s");
        }

        // Sorting leaves the list unchanged only if each reading is no lower than the one before
        // it.
        Assert.Equal(seen.OrderBy(p => p), seen);
        Assert.Equal(100f, seen.Last());
        Assert.Equal(Color.green, progress.material.color);
        Assert.Equal("LevelLoader", LoadLevelHelper.LoadedLevelName);
        // The level number set on the profile reaches the level loader through the parameter
        // object.
        Assert.Equal(3, LoadLevelHelper.GetOrCreateParamObject().mLevelToLoad);
        // The loading screen's parameter object does not outlive the loading screen.
        Assert.Null(GameObject.Find("LoadingScreenParams"));
    }

    [Fact]
    public void TheLoadingScreenWaitsForEveryWaitableObjectAndForTheMinimumTime()
    {
        GameRun run = FreshGame.MenuWithProfile();
        // DontDestroyOnLoad lets the object survive the switch to the LoadingScreen scene, where
        // it is waited on.
        GameObject handedOn = new GameObject("Waitable", typeof(LoadingScreenWaitableObject));
        UnityEngine.Object.DontDestroyOnLoad(handedOn);
        LoadingScreenWaitableObject waitable = handedOn.GetComponent<LoadingScreenWaitableObject>();
        LoadLevelHelper.LoadLevel("Menu", new List<LoadingScreenWaitableObject> { waitable }, false);
        FramesUntil("LoadingScreen");
        Assert.NotNull(Shown("LoadingColorScreen"));
        Assert.Null(Shown("LoadingDefaultTextures"));

        // The handed-on object is done at once; the scene's LoadingTimer only after 2.5 s.
        waitable.SetDoneLoaded(true);
        // 70 frames is under the 75 frames that 2.5 s makes, so only the timer holds the screen
        // here.
        run.Frames(70);
        Assert.Equal("LoadingScreen", Application.loadedLevelName);

        // With the timer done, a handed-on object still loading holds the screen.
        waitable.SetDoneLoaded(false);
        // After 130 frames in all the timer is past 75 frames, which the next asserts confirm, so
        // only this object still holds the screen.
        run.Frames(60);
        Assert.Equal("LoadingScreen", Application.loadedLevelName);
        Assert.True(GameObject.Find("LoadingTimer").GetComponent<LoadingScreenWaitableObject>().IsDoneLoading());
        waitable.SetDoneLoaded(true);
        // At most 5 frames pass between the last object finishing and the target scene loading.
        Assert.InRange(FramesUntil("Menu", 5), 1, 5);
        // Going through the loading screen once means it did not reload itself while it waited.
        Assert.Equal(1, Loads(run, "LoadingScreen"));
    }

    [Fact]
    public void PlayFromANewProfilePlaysCinematicOneToItsEndThenRecordsItAndGoesToTheWorldMap()
    {
        GameRun run = FreshGame.MenuWithProfile();
        EngineHost.ClickText("Play");
        FramesUntil("LoadingScreen");
        Assert.NotNull(Shown("LoadingColorScreen"));
        // A cinematic pending keeps the loading screen to one second.
        Assert.InRange(FramesUntil("Cinematique"), 30, 40);
        run.Frames(30);

        Assert.True(CinematicLoader.FirstTime);
        // The cinematic prefab is instantiated under the global camera.
        Assert.Equal(GameObject.Find("Camera_globale").transform, GameObject.Find("Cinematique1(Clone)").transform.parent);
        Assert.NotNull(Shown("Cinematique1(Clone)"));
        // The line gives the subtitle's screen position (512, 77) and its first caption.
        Assert.Equal("Subtitle (512, 77) \"Long ago, a small tribe lived by the great river.\"", Shown("Subtitle"));
        Assert.Equal("PR_cine-1", AudioManager.current_BGM);
        // Being shown is not enough; the cinematic is recorded only when it ends.
        Assert.False(ProgressManager.CurrentProgress.IsCinematicPlayed(1));

        // The last caption ends at 12 s.
        Assert.InRange(FramesUntil("EpisodeInit"), 320, 335);
        // About 35 frames of loading, then 30, then 320 to 335 frames of cinematic, which is about
        // 12 s of cinematic at 30 frames a second.
        Assert.True(ProgressManager.CurrentProgress.IsCinematicPlayed(1));
        // The record is written to PlayerPrefs under the profile's episode key, not only kept in
        // memory.
        Assert.Contains("\"HighestCinematicPlayed\":1", PlayerPrefs.GetString("Ann/Episodes/Default"));
        Assert.Equal(2, Loads(run, "EpisodeInit"));
        // Leaving the cinematic clears the music and removes the cinematic's parameter object.
        Assert.Null(AudioManager.current_BGM);
        Assert.Null(GameObject.Find("CinematicParamObject"));
    }

    [Fact]
    public void AClickOnTheSkipControlEndsTheCinematicEarlyAndAClickElsewhereDoesNot()
    {
        GameRun run = FreshGame.MenuWithProfile();
        EngineHost.ClickText("Play");
        FramesUntil("Cinematique");
        run.Frames(30);

        // A click in the middle of the screen at (512, 384) is not on the skip control.
        EngineHost.Click(512f, 384f);
        run.Frames(3);
        Assert.Equal("Cinematique", Application.loadedLevelName);

        EngineHost.ClickText("CinematicSkip");
        // The skip takes effect within 5 frames, far sooner than the 12 s end.
        Assert.InRange(FramesUntil("EpisodeInit", 5), 0, 5);
        Assert.True(ProgressManager.CurrentProgress.IsCinematicPlayed(1));
    }

    [Fact]
    public void ACinematicWithoutItsPrefabPlaysTheFirstOnesPictureCaptionsAndSoundAndIsRecordedAsItself()
    {
        GameRun run = FreshGame.MenuWithProfile();
        // Cinematic 3's prefab is not shipped.
        LoadLevelHelper.PlayCinematic(3);
        FramesUntil("Cinematique");
        run.Frames(30);

        CinematicParamsObject cinematic = CinematicParamsObject.GetOrCreate();
        // The index stays 3 while the subtitle asset, the prefab and the music are those of
        // cinematic 1.
        Assert.Equal(3, cinematic.cinematicIndex);
        Assert.Equal("Cinematics/Subtitles/1", cinematic.SubtitleAsset);
        Assert.NotNull(Shown("Cinematique1(Clone)"));
        Assert.Contains("Long ago", Shown("Subtitle"));
        Assert.Equal("PR_cine-1", AudioManager.current_BGM);

        FramesUntil("EpisodeInit");
        // Progress records the requested index 3, not the cinematic 1 whose content played.
        Assert.True(ProgressManager.CurrentProgress.IsCinematicPlayed(3));
    }
}
