/*
 * Drives the episode list, the full game's purchase screen, its store button and the rate screen
 * through clicks and engine messages, then checks what shows, what is printed and what is saved.
 * Each test starts from the main menu with a new profile. The helpers read the store button's
 * private state object by reflection, match screen lines by their quoted text, and cut the
 * DLCPurchased array out of the saved globals string. In that array, index 0 is the full game and
 * index 1 the add-on.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Episodes, the purchase screen, the store and the rate screen (issue 6), from the main menu of a
/// new profile "Ann" who has not bought the full game.
/// </summary>
public class EpisodeTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance of this class for each test and disposes it afterwards, so this
    /// runs after every test here, whether it passed or failed.
    /// </summary>
    public void Dispose()
    {
        FreshGame.ForgetStandIns();
    }

    private static EpisodeButtonAndroid StoreButton()
    {
        // Returns the first EpisodeButtonAndroid the engine finds; tests call it again after a
        // scene change rather than keep an old reference.
        return (EpisodeButtonAndroid)UnityEngine.Object.FindObjectOfType(typeof(EpisodeButtonAndroid));
    }

    private static string State(EpisodeButtonAndroid button)
    {
        // Reads the private mCurrentState field and returns the class name of the object held
        // there, so states are compared as names such as "Buy" or "Purchasing". Renaming a state
        // class or the field breaks every check that uses this helper.
        return typeof(EpisodeButtonAndroid).GetField("mCurrentState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(button).GetType().Name;
    }

    private static bool Shown(string text)
    {
        // The opening quote is part of the match, so Shown("Play") matches a line ending in "Play"
        // in quotes but not one ending in "Replay".
        return EngineHost.Screen().Any(line => line.EndsWith("\"" + text + "\""));
    }

    private static string SavedDLCPurchased()
    {
        string globals = PlayerPrefs.GetString("Globals");
        int start = globals.IndexOf("\"DLCPurchased\":");
        // Cuts from the key through the first ']' after it: for globals holding
        // ...,"DLCPurchased":[1,0],... the result is "DLCPurchased":[1,0]. The key must be
        // present, because with it absent start is -1 and IndexOf throws.
        return globals.Substring(start, globals.IndexOf(']', start) - start + 1);
    }

    /// <summary>
    /// The main menu's Buy: the full game's purchase screen, its store button past the billing
    /// answer.
    /// </summary>
    private static GameRun PurchaseScreen()
    {
        GameRun run = FreshGame.MenuWithProfile();
        EngineHost.ClickText("Buy");
        // Right after the click the button is still in InitBillingState; these three frames bring
        // it to Buy, which the callers check before acting.
        run.Frames(3);
        return run;
    }

    [Fact]
    public void TheEpisodeListShowsEachContentWithItsProgressAndOffersTheAddOnForSale()
    {
        GameRun run = FreshGame.MenuWithProfile();
        // The save as a paid purchase of the full game leaves it.
        SaveGameGlobals.Instance.DLCPurchased[0] = 1;
        // Level 6 reached in the default episode is what the list then shows as 15% under "My
        // City".
        SaveGameGlobals.Instance.CurrentProfile.Episodes[ProgressManager.DefaultEpisodeProductIdentifier].HighestLevelCompleted = 6;
        EngineHost.ClickText("Play");
        run.Frames(3);
        // The screen listing writes the label's line break as a backslash and an n, while the
        // click below gives ClickText the label's real line break.
        Assert.True(Shown("My City\\n15%"));
        Assert.True(Shown("Nile Chaos"));

        EngineHost.ClickText("Nile Chaos");
        run.Frames(3);
        // The add-on is not bought, so its store button opens in Buy.
        Assert.Equal("Buy", State(StoreButton()));
        Assert.True(Shown("Buy the new episode"));
        EngineHost.ClickText("Back");
        EngineHost.ClickText("My City\n15%");
        run.Frames(3);
        Assert.True(run.Printed("[Scene] EpisodeInit loaded"));
        // Save index 0 shows that the default content, and not the add-on, was started.
        Assert.Equal(0, EpisodesManager.Instance.SelectedContent.SaveGameIndex);
    }

    [Fact]
    public void TheStoreCancelsABuyAndOnlyAPaidAnswerMarksTheContentBoughtAndSavesIt()
    {
        GameRun run = PurchaseScreen();
        EpisodeButtonAndroid button = StoreButton();
        Assert.Equal("Buy", State(button));
        EngineHost.ClickText("Buy it now");
        run.Frames(1);
        // With no paid answer set up, the store answers cancelled: the button goes back to Buy and
        // the saved array stays unchanged.
        Assert.True(run.Printed("IAB: purchaseProduct full_game (cancelled)"));
        Assert.Equal("Buy", State(button));
        Assert.Equal("\"DLCPurchased\":[0,0]", SavedDLCPurchased());

        // Only the next purchase is answered as paid; two frames let the answer arrive and the
        // button change state.
        IABAndroid.AnswerNextPurchasePaidForTest();
        EngineHost.ClickText("Buy it now");
        run.Frames(2);
        // Index 0 is now 1 in the saved string, not only in memory, and the same screen switches
        // to Play.
        Assert.Equal("\"DLCPurchased\":[1,0]", SavedDLCPurchased());
        Assert.Equal("Play", State(StoreButton()));
        Assert.True(Shown("Play"));
    }

    [Fact]
    public void ThePurchaseScreenRestoresNothingGoesBackAndPlaysTheDemo()
    {
        GameRun run = FreshGame.MenuWithProfile();
        // The free levels are done: Play opens the purchase screen with its demo button.
        SaveGameGlobals.Instance.CurrentProfile.Episodes[ProgressManager.DefaultEpisodeProductIdentifier].HighestLevelCompleted = 12;
        EngineHost.ClickText("Play");
        run.Frames(4);
        EngineHost.ClickText("Already purchased?");
        run.Frames(1);
        // Exactly one dialog is open, titled for the empty restore.
        Assert.Equal("Nothing to restore", Assert.Single(EngineHost.Dialogs).Title);
        EngineHost.Press("OK");
        // The screen is rebuilt, its buttons disabled until the store answers again.
        run.Frames(2);
        EngineHost.ClickText("Back");
        Assert.True(Shown("Main menu"));
        EngineHost.ClickText("Play");
        run.Frames(4);
        EngineHost.ClickText("Play demo");
        run.Frames(3);
        Assert.True(run.Printed("[Scene] EpisodeInit loaded"));
        // Playing the demo loads the episode but writes no purchase.
        Assert.Equal("\"DLCPurchased\":[0,0]", SavedDLCPurchased());
    }

    [Fact]
    public void TheRateScreenOpensTheStorePageAndItsBackButtonReturns()
    {
        GameRun run = FreshGame.MenuWithProfile();
        EngineHost.ClickText("icon_caveman");
        EngineHost.ClickText("Back");
        Assert.True(Shown("Main menu"));
        // Opening the rate screen and backing out opens no store page.
        Assert.False(run.Printed("[OpenURL]"));

        EngineHost.ClickText("icon_caveman");
        EngineHost.ClickText("Rate now");
        Assert.True(run.Printed("[OpenURL] market://details?id=com.example.citybuilder"));
        // Rating is recorded in the globals, and the screen returns to the main menu.
        Assert.Equal(1, SaveGameGlobals.Instance.HasRatedGame);
        Assert.True(Shown("Main menu"));
    }

    [Fact]
    public void TheStoreButtonCannotPayWhileBillingIsUnsupportedAndOffersTheBuyOnceItIs()
    {
        GameRun run = FreshGame.MenuWithProfile();
        EngineHost.ClickText("Buy");
        EpisodeButtonAndroid button = StoreButton();
        // This is checked with no frame run since the click, so the button is still waiting for
        // the billing answer.
        Assert.Equal("InitBillingState", State(button));
        // The billing service answers the screen's init: supported (the stand-in), then unsupported.
        EngineHost.Post(() => button.gameObject.SendMessage("billingSupportedEvent", false));
        run.Frames(1);
        // False moves the button to CantMakePayment, and a later true moves it to Buy, so the
        // state follows the latest answer.
        Assert.Equal("CantMakePayment", State(button));
        EngineHost.Post(() => button.gameObject.SendMessage("billingSupportedEvent", true));
        run.Frames(1);
        Assert.Equal("Buy", State(button));
    }

    [Fact]
    public void WithoutNetworkTheStoreButtonAlertsInsteadOfBuying()
    {
        GameRun run = FreshGame.MenuWithProfile();
        // The variable is process-wide, so the finally block clears it even when an assertion
        // inside fails; this keeps it away from later tests.
        Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
        try
        {
            EngineHost.ClickText("Buy");
            run.Frames(3);
            Assert.Equal("WifiUnavailable", State(StoreButton()));
            EngineHost.ClickText("Buy it now");
            run.Frames(1);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_OFFLINE", null);
        }
        // An offline click raises one "No network" dialog and sends no purchase request.
        Assert.Equal("No network", Assert.Single(EngineHost.Dialogs).Title);
        Assert.False(run.Printed("IAB: purchaseProduct"));
    }

    [Fact]
    public void TheAddOnIsDisabledWhileTheFullGameIsNotBought()
    {
        GameRun run = FreshGame.MenuWithProfile();
        LoadLevelHelper.GetOrCreateParamObject().mMenuToLoad = "NileChaos";
        // The menu scene opens at the add-on's page while DLCPurchased[0] is still 0, so the
        // add-on's button is disabled.
        Application.LoadLevel("Menu");
        run.Frames(3);
        Assert.Equal("DisabledState", State(StoreButton()));
    }

    [Fact]
    public void AFailedPurchaseGoesBackToBuy()
    {
        PurchaseScreen();
        EpisodeButtonAndroid button = StoreButton();
        // As the button does when clicked; the store's answer comes a frame later.
        button.gameObject.SendMessage("OnButtonClicked");
        EngineHost.RunFrame();
        Assert.Equal("Purchasing", State(button));
        // SendMessage calls the handler at once, so the failure is seen without running a frame.
        button.gameObject.SendMessage("purchaseFailedEvent", "full_game");
        Assert.Equal("Buy", State(button));
    }

    [Fact]
    public void PurchaseWatcherMarksContentBoughtOnlyWhenPaidAndUnmarksItOnARefundOrCancel()
    {
        FreshGame.MenuWithProfile();
        GameObject watcher = GameObject.Find("PurchaseWatcher");
        // nile_chaos maps to index 1, and a success writes [0,1] to the save at once.
        watcher.SendMessage("purchaseSucceededEvent", "nile_chaos");
        Assert.Equal("\"DLCPurchased\":[0,1]", SavedDLCPurchased());
        watcher.SendMessage("purchaseRefundedEvent", "nile_chaos");
        Assert.Equal("\"DLCPurchased\":[0,0]", SavedDLCPurchased());
        // A success followed by a cancel of full_game leaves index 0 unset in the save.
        watcher.SendMessage("purchaseSucceededEvent", "full_game");
        watcher.SendMessage("purchaseCancelledEvent", "full_game");
        Assert.Equal("\"DLCPurchased\":[0,0]", SavedDLCPurchased());

        // Index 1 is set only in memory, and the check below reads the save, so it holds only if
        // handling this product id does not save a 1 at index 1.
        SaveGameGlobals.Instance.DLCPurchased[1] = 1;
        watcher.SendMessage("purchaseSucceededEvent", "android.test.purchased");
        Assert.Equal("\"DLCPurchased\":[0,0]", SavedDLCPurchased());
    }
}
