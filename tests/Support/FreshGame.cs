using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The main menu of a new game with the profile "Ann", for the extras and episode tests. Each test
/// is a new start of the game, while the SDK stand-ins are static and keep their listeners (and
/// Game Center its sign-in and reports) for the whole test process: ForgetStandIns drops them.
/// </summary>
internal static class FreshGame
{
    public static GameRun MenuWithProfile()
    {
        ForgetStandIns();
        GameRun run = GameRun.Start();
        run.Frames(60);
        EngineHost.Type("Ann");
        EngineHost.ClickText("OK");
        run.Frames(30);
        return run;
    }

    /// <summary>A new profile's game of the first episode in the level, loaded as the game loads one (its scenario's first dialog faded in).</summary>
    public static GameRun Level(int level)
    {
        GameRun run = MenuWithProfile();
        EpisodesManager.Instance.SelectContent(EpisodesManager.Instance.ContentList[0]);
        ProgressManager.SetCurrentEpisode(EpisodesManager.Instance.SelectedContent.ProductIdentifier);
        LoadLevelHelper.LoadLevel(level);
        run.Frames(40);
        return run;
    }

    public static void ForgetStandIns()
    {
        const BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic;
        foreach (Type type in new[] { typeof(GameCenterManager), typeof(IABAndroidManager), typeof(StoreKitManager), typeof(EtceteraManager) })
        {
            foreach (FieldInfo field in type.GetFields(statics).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
            {
                field.SetValue(null, null);
            }
        }
        typeof(GameCenterBinding).GetField("authenticated", statics).SetValue(null, false);
        ((IDictionary)typeof(GameCenterBinding).GetField("achievements", statics).GetValue(null)).Clear();
        ((IDictionary)typeof(GameCenterBinding).GetField("scores", statics).GetValue(null)).Clear();
    }
}
