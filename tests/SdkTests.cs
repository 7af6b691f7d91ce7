using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The SDK test scenes, the Facebook post and the debug tools (issue 14). The SDK stand-ins are static:
/// Dispose drops the listeners each test's scripts added and signs Facebook out.
/// </summary>
public class SdkTests : IDisposable
{
    public void Dispose()
    {
        FreshGame.ForgetStandIns();
        foreach (Type type in new[] { typeof(TapjoyWrapper), typeof(FacebookWrapperManager), typeof(EtceteraWrapper) })
        {
            // Only non-public static fields whose type is a delegate are cleared, which are the
            // stores behind the events; setting one to null drops all of its subscribers at once.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
            {
                field.SetValue(null, null);
            }
        }
        FacebookWrapper.Logout();
    }

    private static GameRun Scene(string name)
    {
        GameRun run = GameRun.Start();
        // The level is loaded after GameRun.Start, so the scene under test replaces the menu that
        // Start waits for.
        Application.LoadLevel(name);
        run.Frames(2);
        return run;
    }

    private static void Press(GameRun run, string button)
    {
        // The message names the missing button, and the two frames let its click handler run and
        // print.
        Assert.True(EngineHost.Press(button), "no button " + button);
        run.Frames(2);
    }

    [Fact]
    public void PushTestScreenLogsTheIdAndTagsAndANotificationReachesItsHandlerAsPairs()
    {
        GameRun run = Scene("PushSystemTest");
        Press(run, "Get Notification ID");
        Assert.True(run.Printed("Notification ID: " + EtceteraAndroid.urbanAirshipGetAPID()));
        Press(run, "Set current tags");
        Press(run, "Get current tags");
        Assert.True(run.Printed("Tags set"));
        Assert.True(run.Printed("Current tags: hello, world"));
        Press(run, "Clear current tags");
        Press(run, "Get current tags");
        // Lines still holds the earlier "hello, world" line, so Printed cannot show that the tags
        // were cleared; the last matching line must be the empty list.
        Assert.Equal("[Log] Current tags: ", run.Lines.Last(l => l.Contains("Current tags")));
        Press(run, "Get push notification flags");
        Assert.True(run.Printed("Notification Settings: "));

        // The payload is one key=value pair per line, split at the first '=' only, so the value of
        // link stays "a=b".
        Assert.True(EngineHost.Send("PushSystem", "NotificationReceived", "alert=Come back\nlink=a=b"));
        Assert.True(run.Printed("Notification Received:  (alert=Come back) (link=a=b)"));
    }

    [Fact]
    public void TagsSetterSendsOnlyANewArrayAndThePushManagerKeepsWhatWasSent()
    {
        GameRun run = Scene("PushSystemTest");
        PushSystemScript push = ((PushSystemScript)UnityEngine.Object.FindObjectOfType(typeof(PushSystemScript)));
        int sent = 0;
        push.tagsSentEvent += () => sent++;

        string[] tags = { "gold" };
        push.tags = tags;
        // Assigning the same array again sends nothing, but an equal new array does, so the setter
        // compares references rather than contents.
        push.tags = tags;
        Assert.Equal(1, sent);
        push.tags = new[] { "gold" };
        Assert.Equal(2, sent);

        string[] fetched = null;
        push.FetchTags(t => fetched = t);
        Assert.Equal(new[] { "gold" }, fetched);
        // FetchTags hands back the very array that was stored, not a copy.
        Assert.Same(fetched, push.tags);
    }

    [Fact]
    public void MalformedNotificationsThrowBeforeTheHandlerRuns()
    {
        GameRun run = Scene("PushSystemTest");
        int received = 0;
        ((PushSystemScript)UnityEngine.Object.FindObjectOfType(typeof(PushSystemScript))).notificationReceivedEvent += d => received++;

        // Exceptions builds up over the run, so Skip(before) looks only at what these two sends
        // raised.
        int before = EngineHost.Exceptions.Count;
        EngineHost.Send("PushSystem", "NotificationReceived", "alert=Hi\nno pair");
        EngineHost.Send("PushSystem", "NotificationReceived", "alert=Hi\nalert=again");
        // A line with no '=' fails when the missing value is indexed, and a repeated key fails
        // when the pairs are collected, so neither reaches the handler.
        Assert.Equal(new[] { "IndexOutOfRangeException", "ArgumentException" }, EngineHost.Exceptions.Skip(before).Select(e => e.GetType().Name));
        Assert.Equal(0, received);
        Assert.False(run.Printed("Notification Received"));
    }

    [Fact]
    public void TapjoyTestButtonsAnswerThroughTheWrapperEvents()
    {
        GameRun run = Scene("TapjoyTest");
        int balance = TapjoyWrapper.Points;
        Assert.True(run.Printed("### You have " + balance + " points"));
        Press(run, "AwardTapPoints( 20 )");
        Press(run, "SpendTapPoints( 2 )");
        Assert.True(run.Printed("### You received 20 new points"));
        Assert.True(run.Printed("### You have " + (balance + 18) + " points"));
        Assert.Contains("label \"Points: " + (balance + 18) + "\"", EngineHost.Screen());

        Press(run, "ShowOffers");
        // ShowOffers opens a dialog, and its Close is pressed directly so that only one frame runs
        // before the closed event is checked.
        Assert.True(EngineHost.Press("Close"));
        run.Frames(1);
        Assert.True(run.Printed("### ViewClosedEvent"));
        Press(run, "CreateBanner");
        Assert.True(run.Printed("### AdReceivedFailedEvent: No ad available"));
        Press(run, "IsFeaturedAppReady");
        Press(run, "ShowFeaturedApp");
        // The readiness check prints False, so the featured app that is shown reports that there
        // is none.
        Assert.True(run.Printed("is featured app ready? False"));
        Assert.True(run.Printed("### FeaturedAppReceivedEvent: (no featured app)"));
    }

    [Fact]
    public void GameCenterTestObjectTakesItsTypeNameAndShowsTheTimeItReceives()
    {
        Scene("GameCenterTest");
        Assert.True(EngineHost.Send("GCTestObject", "receiveTime", "12:00:05"));
        // A screen line is the object name, its position and its text, so this shows the received
        // time drawn at the status label.
        Assert.Contains("Status (512, 691) \"12:00:05\"", EngineHost.Screen());
    }

    [Fact]
    public void PostOnWallLogsInThenPostsTheChapterOnceAndTheListenerLogsBoth()
    {
        GameRun run = FreshGame.MenuWithProfile();
        EngineHost.Spawn("FacebookWrapperEventListener");
        EngineHost.Spawn("Platform/Common/FacebookPost");
        // Twenty frames let the offer appear before its Post text is clicked.
        run.Frames(20);
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("ScreenText") && l.Contains("Chapter 1"));
        EngineHost.ClickText("Post");
        Assert.True(EngineHost.Press("Log In"));
        run.Frames(3);
        Assert.True(run.Printed("FacebookWrapperEventListener::authDidSucceedEvent"));
        Assert.True(run.Printed("FacebookWrapperEventListener::graphRequestDidSucceedEvent"));
        Assert.Equal(1, run.Lines.Count(l => l.Contains("GraphRequest POST feed")));
        Assert.Null(GameObject.Find("FacebookPost"));

        // Sent once: a second offer, answered while signed in, posts nothing.
        EngineHost.Spawn("Platform/Common/FacebookPost");
        run.Frames(20);
        EngineHost.ClickText("Post");
        run.Frames(3);
        Assert.Equal(1, run.Lines.Count(l => l.Contains("GraphRequest POST feed")));
    }

    [Fact]
    public void CancelledLoginPostsNothingAndRemovesTheOffer()
    {
        GameRun run = FreshGame.MenuWithProfile();
        EngineHost.Spawn("Platform/Common/FacebookPost");
        run.Frames(20);
        EngineHost.ClickText("Post");
        // The login dialog is answered with Cancel instead of Log In.
        Assert.True(EngineHost.Press("Cancel"));
        run.Frames(3);
        Assert.True(run.Printed("authDidFail : The user cancelled the login"));
        Assert.False(run.Printed("GraphRequest"));
        Assert.Null(GameObject.Find("FacebookPost"));
        // The modal screen the offer opened must go with it.
        Assert.Null(GameObject.Find("ModalScreen(Clone)"));
    }

    [Fact]
    public void LogConsoleWritesTheLogFileAndDropsItsLabels()
    {
        GameRun run = Scene("PushSystemTest");
        EngineHost.Spawn("Platform/Common/Prefabs/LogConsole");
        EngineHost.Spawn("GarbageCollectManager");
        run.Frames(1);
        Press(run, "Get Notification ID");
        // The warning is logged directly, and the file shows it as "Warning: … at …".
        Debug.LogWarning("low on space");
        // The shipped build registers the file logger only: the console and stats labels go at Start.
        Assert.DoesNotContain(EngineHost.Screen(), l => l.StartsWith("LogConsole(Clone) ") || l.StartsWith("LogStats "));
        Assert.False(run.Printed("MEMORY LEVEL"));

        // The save path is fixed at the first start of the process (a static of PlatformConfig).
        string file = File.ReadAllText(PlatformConfig.GameSavePath + "/output_log.txt");
        Assert.StartsWith("Starts: ", file);
        Assert.Contains("Warning: low on space at ", file);
    }
}
