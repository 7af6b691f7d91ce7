using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Extras, credits and achievements (issue 5), from the main menu of a new profile "Ann".
/// </summary>
public class AchievementTests : IDisposable
{
    public void Dispose()
    {
        FreshGame.ForgetStandIns();
    }

    /// <summary>
    /// Reads the reported percent under the achievement name with "_android" appended, the same
    /// form the log lines show, e.g. WatchedCredits_android.
    /// </summary>
    private static float Percent(AchievementID id)
    {
        return GameCenterBinding.getAchievementPercent(id + "_android");
    }

    /// <summary>
    /// A banner shows on screen as a line starting with the Achievement prefab's clone name, so the
    /// list length is the number of banners up at that moment.
    /// </summary>
    private static List<string> Banners()
    {
        return EngineHost.Screen().Where(line => line.StartsWith("Achievement(Clone)")).ToList();
    }

    /// <summary>
    /// First throws when no title line is on screen, which fails the test there.
    /// </summary>
    private static string Title()
    {
        return EngineHost.Screen().First(line => line.StartsWith("Title "));
    }

    [Fact]
    public void CreditsWatchedToTheEndShowTheWatchedCreditsBannerOnceAndBackReturnsToExtra()
    {
        GameRun run = FreshGame.MenuWithProfile();
        EngineHost.ClickText("Extras");
        EngineHost.ClickText("Credits");
        run.Frames(150);
        // Assert.Single fails unless exactly one banner came from reaching the end of the roll.
        Assert.Contains("Credits watched", Assert.Single(Banners()));

        // The roll starts over and reaches its end again: reported again, no second banner.
        run.Frames(300);
        // Two report lines cover both passes through the roll, so the report repeats on each pass
        // even though only the first raised a banner.
        Assert.Equal(2, run.Lines.Count(line => line.Contains("reportAchievement WatchedCredits_android 100")));
        Assert.Empty(Banners());

        EngineHost.ClickText("Back");
        Assert.Contains("\"Extras\"", Title());
        Assert.Equal(100f, Percent(AchievementID.WatchedCredits));
    }

    [Fact]
    public void GameCenterButtonsSignInFirstThenShowTheAchievementsAndTheLeaderboard()
    {
        FreshGame.MenuWithProfile();
        EngineHost.ClickText("Extras");
        EngineHost.ClickText("Achievements");
        // The first press of Achievements only signs the player in, which is why no dialog is open
        // yet.
        Assert.True(GameCenterBinding.isPlayerAuthenticated());
        Assert.Empty(EngineHost.Dialogs);

        // Once one achievement is complete, the next press lists it in a dialog as name and
        // percent.
        AchievementManager.Instance().EventOnWatchedCredits();
        EngineHost.ClickText("Achievements");
        Assert.Equal("WatchedCredits_android 100%", Assert.Single(EngineHost.Dialogs).Message);
        // The achievements dialog is closed first so that Assert.Single sees only the leaderboard
        // dialog.
        EngineHost.Press("Done");
        EngineHost.ClickText("Leaderboards");
        Assert.StartsWith("Leaderboards", Assert.Single(EngineHost.Dialogs).Title);
    }

    [Fact]
    public void TheLeaderboardGetsTheSummedTimesOfEachFullyCompletedChapter()
    {
        GameRun run = FreshGame.MenuWithProfile();
        SaveGameProfileEpisode episode = SaveGameGlobals.Instance.CurrentProfile.Episodes[ProgressManager.DefaultEpisodeProductIdentifier];
        // Chapter 1 (levels 1 to 12) done in 10 s each; chapter 2 (13 to 22) lacks its last level.
        for (int level = 1; level <= 21; level++)
        {
            episode.LevelCompleted[level] = 1;
            episode.levelTime[level] = 10;
        }
        // LeaderboardUpdater is spawned and given one frame to report.
        EngineHost.Spawn("LeaderboardUpdater");
        run.Frames(1);

        // Chapter 1 is complete: 12 levels times 10 s gives 120. Levels 13 to 21 hold times too,
        // but level 22 is missing. The exact one-line match shows that no CHAP_2 score was sent.
        Assert.Equal(new[] { "[Log] GameCenter: reportScore 120 CHAP_1_android" }, run.Lines.Where(line => line.Contains("reportScore")));
    }

    [Fact]
    public void TellAFriendOpensTheMailComposerWhoseSentResultIsLoggedAndOfflineShowsTheNetworkAlert()
    {
        GameRun run = FreshGame.MenuWithProfile();
        EngineHost.ClickText("Extras");
        EngineHost.ClickText("Tell a friend");
        // The mail composer stands as a dialog whose two buttons are its possible results.
        Assert.Equal(new[] { "Sent", "Cancelled" }, Assert.Single(EngineHost.Dialogs).Buttons);
        EngineHost.Press("Sent");
        // One frame passes so the sent result can be logged.
        run.Frames(1);
        Assert.True(run.Printed("Flurry: LogEvent TellFriend_sent"));

        Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
        try
        {
            EngineHost.ClickText("Tell a friend");
        }
        finally
        {
            // Cleared in finally so that a failing click cannot leave later tests offline.
            Environment.SetEnvironmentVariable("GAME_OFFLINE", null);
        }
        Assert.Equal(LocalizationManager.GetLocalizedText("NETWORK_UNAVAILABLE_TITLE").str, Assert.Single(EngineHost.Dialogs).Title);
    }

    [Fact]
    public void ACountAchievementReportsItsPercentClampsAtItsGoalAndIsSavedWithTheProfile()
    {
        FreshGame.MenuWithProfile();
        // BridgesBuilt needs 10 (GlobalConfig).
        AchievementManager.Instance().UpdateCountAchievement(AchievementID.BridgesBuilt, 4);
        // 4 of the goal of 10 gives 4 / 10 = 40%.
        Assert.Equal(40f, Percent(AchievementID.BridgesBuilt));
        AchievementManager.Instance().UpdateCountAchievement(AchievementID.BridgesBuilt, 20);
        // 20 is past the goal, so the percent stops at 100 and the saved count below stays at 10.
        Assert.Equal(100f, Percent(AchievementID.BridgesBuilt));
        AchievementManager.Instance().EventOnDealWithPort();

        AchievementManager.Instance().SaveAchievementsToProfile();
        // A new profile object for the same name, so the asserted values show what
        // SaveAchievementsToProfile kept rather than the live counters.
        SaveGameProfile saved = new SaveGameProfile("Ann");
        Assert.Equal(10, saved.BridgesBuilt);
        // The single EventOnDealWithPort call gives the one deal.
        Assert.Equal(1, saved.TotalDeals);
    }

    [Fact]
    public void ChapterAchievementsStopAtTheFirstGapAndGoldAchievementsCountEveryGold()
    {
        FreshGame.MenuWithProfile();
        SaveGameProfileEpisode episode = SaveGameGlobals.Instance.CurrentProfile.Episodes[ProgressManager.DefaultEpisodeProductIdentifier];
        // Level 4 is left out to make a gap in chapter 1.
        foreach (int level in new[] { 1, 2, 3, 5, 6 })
        {
            episode.LevelCompleted[level] = 1;
            episode.Gold[level] = 1;
        }
        EpisodesManager.Instance.SelectContent(EpisodesManager.Instance.ContentList[0]);

        new AchievementChapter1().ReportProgress();
        AchievementManager.Instance().EventOnScarabObtained();

        // Chapter progress stops at the gap: levels 1 to 3 are 3 of 12, or 25%.
        Assert.Equal(25f, Percent(AchievementID.Chapter1));
        // Gold counts all five golds despite the gap: 5 / 12 × 100 ≈ 41.667, compared to three
        // decimal places.
        Assert.Equal(5f / 12f * 100f, Percent(AchievementID.GoldChapter1), 3);
        Assert.Equal(100f, Percent(AchievementID.FirstScarab));
        Assert.Equal(25f, Percent(AchievementID.HalfGoldScarab));
    }

    [Fact]
    public void AddOnAchievementsReportNothingWithoutTheAddOnEpisode()
    {
        GameRun run = FreshGame.MenuWithProfile();
        // With the add-on episode gone from the profile, none of the three DLC achievements may
        // report.
        SaveGameGlobals.Instance.CurrentProfile.Episodes.Remove(ConfigSwitcher.BuildConfig.NileChaosProductIdentifier);
        EpisodesManager.Instance.SelectContent(EpisodesManager.Instance.ContentList[0]);

        new AchievementDLCCompleted().ReportProgress();
        new AchievementNomadDLC().ReportProgress();
        new AchievementThiefDLC().ReportProgress();
        AchievementManager.Instance().EventOnScarabObtained();

        // GoldChapter1 was reported, so reporting did run, and the lack of any DLC line means
        // those achievements stayed silent.
        Assert.True(run.Printed("reportAchievement GoldChapter1_android"));
        Assert.DoesNotContain(run.Lines, line => line.Contains("DLC"));
    }

    [Fact]
    public void AnimalEmbellishmentTimeAndMarketAchievementsKeepTheirOwnState()
    {
        FreshGame.MenuWithProfile();
        AchievementManager achievements = AchievementManager.Instance();
        achievements.EventOnAnimalClicked("fish");
        achievements.EventOnAnimalClicked("fish_flip");
        achievements.EventOnAnimalClicked("hippo");
        Assert.Equal(50f, Percent(AchievementID.ClickedAllAnimals));
        Assert.Equal(6f, Percent(AchievementID.AnimalsClicked));

        achievements.OnEmbelishBuilt(BuildingTypeID.Fountain);
        // A second Fountain adds nothing: two kinds of the six are built, 2 / 6 × 100 ≈ 33.333%.
        achievements.OnEmbelishBuilt(BuildingTypeID.Fountain);
        achievements.OnEmbelishBuilt(BuildingTypeID.Statue);
        Assert.Equal(2f / 6f * 100f, Percent(AchievementID.BuildEveryEmbelish), 3);

        // Finished 10 s under the gold time is not close; 2 s under is (the margin is 5 s).
        achievements.EventOnGotGold(110, 120);
        Assert.Equal(0f, Percent(AchievementID.ThatWasClose));
        achievements.EventOnGotGold(118, 120);
        Assert.Equal(100f, Percent(AchievementID.ThatWasClose));

        // Each trade is judged by the flag of the deal started before it. A trade after a start
        // with false leaves 0, and one after a start with true completes the achievement.
        achievements.OnEventStartedMarketDeal(false);
        achievements.EventOnMarketTradeDone(null);
        Assert.Equal(0f, Percent(AchievementID.BestMarketDeal));
        achievements.OnEventStartedMarketDeal(true);
        achievements.EventOnMarketTradeDone(null);
        Assert.Equal(100f, Percent(AchievementID.BestMarketDeal));
    }

    [Fact]
    public void TheMainMenusCatPurrsWhenClicked()
    {
        GameRun run = FreshGame.MenuWithProfile();
        // The click's result is asserted so that a cat missing from the menu fails here rather
        // than at the log checks.
        Assert.True(EngineHost.ClickText("menu_cat_mouth"));
        Assert.True(run.Printed("reportAchievement PurrPurrKitty_android 10"));
        Assert.True(run.Printed("Metrics: Trigger CAT_CLICKED"));
    }

    [Fact]
    public void UnlocksShowOneBannerAtATimeAndNoneForPartialProgressOrAnAchievementAlreadyComplete()
    {
        GameRun run = FreshGame.MenuWithProfile();
        AchievementManager.Instance().EventOnWatchedCredits();
        AchievementManager.Instance().EventOnBeatTime();
        // A count of 1 toward the goal of 10 is partial and must raise no banner; the two
        // completed achievements queue theirs.
        AchievementManager.Instance().UpdateCountAchievement(AchievementID.BridgesBuilt, 1);
        // A banner slides in from the right edge in half a second and leaves after five.
        run.Frames(20);
        Assert.Contains("Credits watched", Assert.Single(Banners()));

        run.Frames(160);
        // By 180 frames the first banner has left and the one for EventOnBeatTime is the only one
        // up.
        Assert.Contains("Faster", Assert.Single(Banners()));
        run.Frames(160);
        Assert.Empty(Banners());

        // WatchedCredits is already complete, so reporting it again shows no banner.
        AchievementManager.Instance().EventOnWatchedCredits();
        run.Frames(20);
        Assert.Empty(Banners());
    }
}
