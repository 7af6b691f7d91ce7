/*
 * Round-trips save objects through PlayerPrefs. Each test gets its own save folder and cleared
 * prefs. The tests check that a saved value loads back and that a value edited in the stored
 * string marks the save corrupted and resets it. They also check that saving again clears the
 * corrupted mark and that renaming a profile moves its episode save to the new key.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test starts with a random empty save
    /// folder and no prefs.
    /// </summary>
    public SaveTests()
    {
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void SavedFieldsAreLoadedBack()
    {
        SaveGameTest saved = new SaveGameTest();
        saved.TestArray[5] = 7;
        saved.Save();

        SaveGameTest loaded = new SaveGameTest();
        loaded.Load();

        Assert.Equal(7, loaded.TestArray[5]);
        Assert.False(loaded.IsCorrupted);
    }

    [Fact]
    public void SaveAlteredByHandIsCorruptedAndResetUntilSavedAgain()
    {
        SaveGameProfileEpisode saved = new SaveGameProfileEpisode("Bob", "Default");
        saved.HighestLevelCompleted = 12;
        saved.Save();
        // Editing the stored string from 12 to 40 without the game's own save is what must be
        // caught.
        PlayerPrefs.SetString("Bob/Episodes/Default", PlayerPrefs.GetString("Bob/Episodes/Default").Replace("12", "40"));

        SaveGameProfileEpisode altered = new SaveGameProfileEpisode("Bob", "Default");
        Assert.True(altered.IsCorrupted);
        // The corrupted load falls back to 0, not to either 12 or 40.
        Assert.Equal(0, altered.HighestLevelCompleted);

        // Saving the reset data makes the stored save valid again.
        altered.Save();
        Assert.False(new SaveGameProfileEpisode("Bob", "Default").IsCorrupted);
    }

    [Fact]
    public void RenamingTheProfileMovesTheEpisodeSave()
    {
        SaveGameProfileEpisode episode = new SaveGameProfileEpisode("Bob", "Default");
        episode.HighestLevelCompleted = 12;
        episode.Save();

        episode.OnProfileNameChanged("Ann", "Default");

        // The old key is removed, not copied, and the new key holds 12 without a corrupted mark.
        Assert.False(PlayerPrefs.HasKey("Bob/Episodes/Default"));
        SaveGameProfileEpisode moved = new SaveGameProfileEpisode("Ann", "Default");
        Assert.Equal(12, moved.HighestLevelCompleted);
        Assert.False(moved.IsCorrupted);
    }
}
