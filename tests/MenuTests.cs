/*
 * Drives the Menu scene the way a player does: starts the game, plays the intro, then clicks,
 * types and presses keys. Its checks read the screen as text lines of the form name (x, y) "text".
 * MenuScreen starts runs and parses those lines. Line matches an object by name and text, and
 * Position and Click turn a line into screen coordinates. MenuTests covers the first-name screen,
 * profile management, Play, the quit dialog, the other buttons and save damage. It also restarts
 * the game on the same save folder to check what persisted.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The Menu scene as the player reaches it: started from Splash, the intro played, then driven by clicks and typing.
/// </summary>
public static class MenuScreen
{
    /// <summary>Starts the game (in saveDir, when given, on a machine set to lang) and plays the menu's intro, so that its first screen is up.</summary>
    public static GameRun Start(string saveDir = null, string lang = "en_US.UTF-8")
    {
        // The 60 frames after the start let the menu's intro play, so the first screen is up when
        // Start returns.
        GameRun run = GameRun.Start("Menu", 600, saveDir, lang);
        run.Frames(60);
        return run;
    }

    /// <summary>Starts on a fresh save and creates the profile name on the first screen.</summary>
    public static GameRun StartWithProfile(string name)
    {
        GameRun run = Start();
        EngineHost.Type(name);
        EngineHost.ClickText("OK");
        return run;
    }

    /// <summary>The screen line of the object called name showing text, or null.</summary>
    public static string Line(string name, string text)
    {
        // A line matches only when it begins with the name and ends with exactly ") "text"", so a
        // text that is only part of the shown one does not match.
        return EngineHost.Screen().FirstOrDefault(line => line.StartsWith(name + " (") && line.EndsWith(") \"" + text + "\""));
    }

    public static bool Shows(string name, string text)
    {
        return Line(name, text) != null;
    }

    /// <summary>Clicks where the screen line's object shows.</summary>
    public static void Click(string line)
    {
        float[] position = Position(line);
        EngineHost.Click(position[0], position[1]);
    }

    /// <summary>The screen position (x, y) of a screen line.</summary>
    public static float[] Position(string line)
    {
        // Takes what lies between the first '(' and the first ')', then splits on ", ", so "Label
        // (512, 77) "Hi"" gives 512 and 77.
        string[] xy = line.Substring(line.IndexOf('(') + 1, line.IndexOf(')') - line.IndexOf('(') - 1).Split(", ");
        return new float[] { float.Parse(xy[0]), float.Parse(xy[1]) };
    }
}

public class MenuTests
{
    /// <summary>Clicks the delete button in the row of the profile button labelled label.</summary>
    private static void ClickDeleteOf(string label)
    {
        // Finds the row's height from the label's y coordinate.
        float y = MenuScreen.Position(MenuScreen.Line("Label", label))[1];
        // The delete button is the one with the exact same y as the label.
        MenuScreen.Click(EngineHost.Screen().First(line => line.StartsWith("profile_delete_up (") && MenuScreen.Position(line)[1] == y));
    }

    [Fact]
    public void ANameEnteredOnTheFirstScreenIsSavedAndTheNextStartOpensTheMainMenuWithIt()
    {
        GameRun run = MenuScreen.Start();
        Assert.True(MenuScreen.Shows("ENTER_NAME_QUESTION", "Enter your name"));

        EngineHost.Type("Ann");
        EngineHost.ClickText("OK");
        Assert.True(MenuScreen.Shows("Title", "Main menu"));
        Assert.True(MenuScreen.Shows("ProfileLabel", "Ann - 0%"));

        // A second start on the same save folder proves that the name was saved, not just kept in
        // memory.
        MenuScreen.Start(run.SaveDir);
        Assert.True(MenuScreen.Shows("Title", "Main menu"));
        Assert.True(MenuScreen.Shows("ProfileLabel", "Ann - 0%"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheNameFieldKeepsAsciiLettersAndDigitsAndNoNinthCharacter()
    {
        MenuScreen.Start();

        // The hyphen, the spaces and "é" are dropped, leaving "Abc1".
        EngineHost.Type("Ab-c é1");
        EngineHost.RunFrame();
        Assert.True(MenuScreen.Shows("Name", "Abc1"));

        // The field ends as the first eight of the nine letters, so "I" is dropped.
        EngineHost.Type("ABCDEFGHI");
        EngineHost.RunFrame();
        Assert.True(MenuScreen.Shows("Name", "ABCDEFGH"));
    }

    [Fact]
    public void OkRefusesAnEmptyNameAndANameAlreadyUsedInAnyCase()
    {
        MenuScreen.StartWithProfile("Ann");
        EngineHost.ClickText("Change profile");
        EngineHost.ClickText("----------");

        // "aNN" is refused because it matches the existing "Ann" when case is ignored.
        EngineHost.Type("aNN");
        EngineHost.RunFrame();
        Assert.True(MenuScreen.Shows("Error", "This name is already used."));
        EngineHost.ClickText("OK");
        Assert.True(MenuScreen.Shows("ENTER_NAME_QUESTION", "Enter your name"));

        EngineHost.Type("");
        EngineHost.RunFrame();
        Assert.True(MenuScreen.Shows("Error", "The name cannot be empty."));
        EngineHost.ClickText("OK");
        Assert.True(MenuScreen.Shows("ENTER_NAME_QUESTION", "Enter your name"));
        // Neither refused attempt took the second profile slot.
        Assert.Null(SaveGameGlobals.Instance.ProfileNames[1]);
    }

    [Fact]
    public void TheProfileScreenCreatesSelectsAndDeletesProfilesButNotTheCurrentOne()
    {
        MenuScreen.StartWithProfile("Ann");
        EngineHost.ClickText("Change profile");
        EngineHost.ClickText("----------");
        EngineHost.Type("Bob");
        EngineHost.ClickText("OK");
        EngineHost.ClickText("Change profile");
        Assert.True(MenuScreen.Shows("Label", "Ann - 0%"));
        Assert.True(MenuScreen.Shows("Label", "Bob - 0%"));

        // Bob is current because the OK that created him selected him, so his delete is refused.
        ClickDeleteOf("Bob - 0%");
        Assert.True(MenuScreen.Shows("CANNOT_DELETE_PROFILE", "The current profile\\ncannot be deleted."));
        EngineHost.ClickText("OK");

        // Selecting Ann makes Bob no longer current, so his delete now reaches the question.
        EngineHost.ClickText("Ann - 0%");
        Assert.True(MenuScreen.Shows("ProfileLabel", "Ann - 0%"));
        EngineHost.ClickText("Change profile");
        ClickDeleteOf("Bob - 0%");
        Assert.True(MenuScreen.Shows("DELETE_QUESTION", "Delete the\\nprofile\\nBob?"));
        EngineHost.ClickText("No");
        Assert.True(MenuScreen.Shows("Label", "Bob - 0%"));

        ClickDeleteOf("Bob - 0%");
        EngineHost.ClickText("Yes");
        Assert.False(MenuScreen.Shows("Label", "Bob - 0%"));
        Assert.False(PlayerPrefs.HasKey("Bob/Profile"));
        // A new SaveGameGlobals reads the four profile slots again from storage, so this checks
        // what was saved, not the live instance.
        Assert.Equal(new string[] { "Ann", null, null, null }, new SaveGameGlobals().ProfileNames);
    }

    [Fact]
    public void PlayAsksToContinueAGameInProgressElseEntersTheWorldMapFlow()
    {
        GameRun run = MenuScreen.StartWithProfile("Ann");
        SaveGameProfile profile = SaveGameGlobals.Instance.CurrentProfile;
        profile.GameSaved = "Level";
        profile.IsValidResume = true;
        profile.GameStateLevelToLoad = 5;

        EngineHost.ClickText("Play");
        // The continue question needs two frames before it shows; the 5 set above appears in its
        // text.
        EngineHost.RunFrames(2);
        Assert.True(MenuScreen.Shows("CONTINUE_QUESTION", "Continue level 5 of\\nMy City?"));
        EngineHost.Key(KeyCode.Escape);

        // With the resume marked invalid, Play skips the question and goes straight to
        // EpisodeInit.
        profile.IsValidResume = false;
        EngineHost.ClickText("Play");
        EngineHost.RunFrames(3);
        Assert.True(run.Printed("[Scene] EpisodeInit loaded"));
    }

    [Fact]
    public void TheBackKeyAsksToQuitCancelReturnsAndQuitSendsTheGameToTheBackground()
    {
        GameRun run = MenuScreen.StartWithProfile("Ann");

        // Cancel while the dialog is still opening turns it back.
        EngineHost.Key(KeyCode.Escape);
        EngineHost.RunFrames(3);
        Assert.True(MenuScreen.Shows("ScreenText", "Do you really want to quit?"));
        EngineHost.ClickText("Cancel");
        EngineHost.RunFrames(10);
        Assert.False(MenuScreen.Shows("ScreenText", "Do you really want to quit?"));
        Assert.True(MenuScreen.Shows("Title", "Main menu"));

        // This time the dialog gets 10 frames to open fully before Quit is clicked.
        EngineHost.Key(KeyCode.Escape);
        EngineHost.RunFrames(10);
        EngineHost.ClickText("Quit");
        Assert.True(run.Printed("[Android] the activity moves to the background"));
    }

    [Fact]
    public void TheOtherMainMenuButtonsReachTheirScreensAndStandIns()
    {
        MenuScreen.StartWithProfile("Ann");
        // The ad banner is on at the main menu and is on again after coming back from Extras.
        Assert.True(AdManagerScript.IsBannerActive);

        EngineHost.ClickText("Extras");
        Assert.True(MenuScreen.Shows("Title", "Extras"));
        EngineHost.ClickText("Back");
        Assert.True(AdManagerScript.IsBannerActive);
        EngineHost.ClickText("Settings");
        Assert.True(MenuScreen.Shows("Title", "Settings"));
        EngineHost.ClickText("Back");

        EngineHost.ClickText("icon_caveman");
        Assert.True(MenuScreen.Shows("Label", "Rate now"));
        EngineHost.ClickText("Back");
        EngineHost.ClickText("Facebook_Button(Clone)");
        // The Facebook and newsletter buttons open dialogs, which are closed by pressing their
        // buttons.
        Assert.Contains(EngineHost.Dialogs, dialog => dialog.Title == GlobalConfig.FacebookPage);
        EngineHost.Press("Close");
        EngineHost.ClickText("Newsletter_Button(Clone)");
        Assert.Contains(EngineHost.Dialogs, dialog => dialog.Title == "Newsletter");
        EngineHost.Press("No thanks");

        EngineHost.ClickText("Buy");
        Assert.True(MenuScreen.Shows("Label", "Buy it now"));
    }

    [Fact]
    public void AProfileSaveAlteredByHandIsReportedAtStartAndSavedAgain()
    {
        GameRun run = MenuScreen.StartWithProfile("Ann");
        string prefs = Path.Combine(run.SaveDir, "PlayerPrefs.txt");
        // The file is edited by hand, changing BridgesBuilt from 0 to 9 directly in the stored
        // text.
        File.WriteAllText(prefs, File.ReadAllText(prefs).Replace("\"BridgesBuilt\":0", "\"BridgesBuilt\":9"));

        MenuScreen.Start(run.SaveDir);
        Assert.True(MenuScreen.Shows("Title", "Saved game error"));
        Assert.True(MenuScreen.Shows("SAVE_ERROR_PROFILE", "These profiles were\\ndamaged and have been\\nreset:\\n\\n\"Ann\""));
        // By the time the report shows, the reset profile has been saved again, so it now loads
        // without the corrupted flag.
        Assert.False(new SaveGameProfile("Ann").IsCorrupted);
        EngineHost.ClickText("OK");
        Assert.True(MenuScreen.Shows("Title", "Main menu"));

        // A third start shows no report, and the reset value 0 has replaced the edited 9.
        MenuScreen.Start(run.SaveDir);
        Assert.True(MenuScreen.Shows("Title", "Main menu"));
        Assert.Equal(0, SaveGameGlobals.Instance.CurrentProfile.BridgesBuilt);
    }
}
