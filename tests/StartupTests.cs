using UnityEngine;
using Xunit;

/// <summary>
/// Start-up through the real Splash scene. Compiled once tests/Support/GameRun.cs (the engine's
/// test support) is in the tree.
/// </summary>
public class StartupTests
{
    private static void RunUntilMenu()
    {
        GameRun.Start();
        for (int frame = 0; frame < 300 && Application.loadedLevelName != "Menu"; frame++)
        {
            EngineHost.RunFrame();
        }
    }

    [Fact]
    public void StartUpReachesTheMenuWithTheVersionAndTheEnglishTexts()
    {
        RunUntilMenu();

        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Empty(EngineHost.Exceptions);
        Assert.Equal("1.0", AppInit.VersionTag);
        Assert.Equal("Loading...", LocalizationManager.GetLocalizedText("LOADING").str);
    }

    [Fact]
    public void SavedProfileIsLoadedAtTheNextStartAndDeletedWithItsEpisodes()
    {
        RunUntilMenu();
        // As the menu's name entry does: a placeholder profile in slot 0, then named and saved.
        SaveGameProfile profile = new SaveGameProfile("_");
        profile.Index = 0;
        SaveGameGlobals.Instance.Profiles[0] = profile;
        profile.ProfileName = "Bob";
        profile.CurrentEpisode.HighestLevelCompleted = 3;
        profile.CurrentEpisode.Save();
        profile.Save();

        SaveGames.Init();
        Assert.Equal("Bob", SaveGameGlobals.Instance.CurrentProfile.ProfileName);
        Assert.Equal(3, SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.HighestLevelCompleted);

        SaveGames.DeleteProfile(0);
        SaveGames.Init();
        Assert.Null(SaveGameGlobals.Instance.CurrentProfile);
        Assert.False(PlayerPrefs.HasKey("Bob/Episodes/Default"));
    }
}
