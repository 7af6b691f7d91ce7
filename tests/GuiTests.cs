/*
 * Checks three engine-facing parts on their own, outside a played level. The first is a Button's
 * click handling under an orthographic camera, including when it is disabled or hidden. The second
 * is the menu waiting for its intro before showing its first screen. The third is a UnityTween
 * position step's delay, end point and single completion call.
 */
using UnityEngine;
using Xunit;

public class ButtonClickTests
{
    /// <summary>
    /// A button and a camera looking at x 0..1024, y 0..-768, as the game's cameras do.
    /// </summary>
    private static Button MakeButton()
    {
        EngineHost.Reset();
        GameObject cameraObject = new GameObject("Camera");
        Camera camera = cameraObject.AddComponent<Camera>();
        camera.orthographic = true;
        // Size 384 makes the view 768 units tall; centred at y -384, it spans y 0 to -768, with x
        // centred on 512.
        camera.orthographicSize = 384;
        cameraObject.transform.position = new Vector3(512, -384, -1000);
        // Called directly, because no scene is loaded here, and only after the camera exists.
        RayCasterManager.OnLevelWasLoaded(-1);
        Button button = new GameObject("Button").AddComponent<Button>();
        // The button is 100 by 100 units.
        button.Init("large_button_up", "large_button_down", "large_button_over", "large_button_disable", new Vector2(100, 100), "", 0, true, false, false, "", "", null);
        return button;
    }

    private static void ClickAt(Vector2 screenUnits)
    {
        // Turns the button's y into the host's click y as 768 − y: a centre at y 200 is clicked at
        // 568.
        EngineHost.Click(screenUnits.x, 768 - screenUnits.y);
    }

    [Fact]
    public void AClickOnTheButtonRaisesOnButtonClickedOnceAndAClickBesideItNot()
    {
        Button button = MakeButton();
        int clicks = 0;
        button.OnButtonClicked += sender => ++clicks;

        ClickAt(button.GetCenterPosition());
        Assert.Equal(1, clicks);
        // The button is 100 units tall, so a point 200 above its centre lies well outside it.
        ClickAt(button.GetCenterPosition() + new Vector2(0, 200));
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void ADisabledOrInvisibleButtonIgnoresClicks()
    {
        Button button = MakeButton();
        int clicks = 0;
        button.OnButtonClicked += sender => ++clicks;

        button.SetEnabled(false);
        ClickAt(button.GetCenterPosition());
        // The button is enabled again before it is hidden, so the second click tests visibility
        // alone.
        button.SetEnabled(true);
        button.SetVisible(false);
        ClickAt(button.GetCenterPosition());
        Assert.Equal(0, clicks);
    }
}

public class MenuIntroTests
{
    [Fact]
    public void TheMenuEntersItsFirstScreenOnlyOnceTheIntroHasPlayed()
    {
        GameRun run = GameRun.Start();
        Assert.DoesNotContain(EngineHost.Screen(), line => line.StartsWith("ENTER_NAME_QUESTION"));
        // Sixty frames let the intro play; before them, the first screen's question is absent.
        run.Frames(60);
        Assert.Contains(EngineHost.Screen(), line => line.StartsWith("ENTER_NAME_QUESTION"));
    }
}

public class UnityTweenTests
{
    [Fact]
    public void AStepWaitsForItsDelayThenReachesItsTargetAndCompletesOnce()
    {
        EngineHost.Reset();
        UnityTween tween = new GameObject("Tweened").AddComponent<UnityTween>();
        int completed = 0;
        TweenPositionObject move = new TweenPositionObject();
        move.delay = 0.5f;
        // The step ends 1.5 s after Start (0.5 s of delay plus 1 s of motion). At 30 frames a
        // second, as these tests count frames, 30 frames (1 s) fall before the end and 60 frames
        // (2 s) after it.
        move.totalTime = 1.0f;
        move.ease = Ease.EaseOutBounce;
        move.tweenValue = new Vector3(100, -50, -10);
        move.tweenCompleteDelegate = () => ++completed;
        tween.positions = new TweenPositionObject[] { move };
        tween.Start();

        EngineHost.RunFrames(30);
        Assert.False(tween.IsTweenCompleted());
        EngineHost.RunFrames(30);
        Assert.True(tween.IsTweenCompleted());
        Assert.Equal(100, tween.transform.position.x, 3);
        Assert.Equal(-50, tween.transform.position.y, 3);
        Assert.Equal(-10, tween.transform.position.z, 3);
        // The delegate ran exactly once, even though frames kept running past the end.
        Assert.Equal(1, completed);
    }
}
