using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game for a test: resets the engine, points GAME_SAVE_DIR at a new temp folder (or at
/// the folder of an earlier run), sets the machine's language (LANG, English unless given), installs the
/// player's scene table, loads Splash and runs frames until the wanted scene is loaded. Every printed line is
/// kept in Lines.
/// </summary>
public sealed class GameRun
{
    public readonly List<string> Lines = new List<string>();
    public readonly string SaveDir;

    /// <summary>Starts the game and returns once untilScene is loaded; throws with the output if it is not within maxFrames.</summary>
    public static GameRun Start(string untilScene = "Menu", int maxFrames = 600, string saveDir = null, string lang = "en_US.UTF-8")
    {
        return new GameRun(untilScene, maxFrames, saveDir, lang);
    }

    GameRun(string untilScene, int maxFrames, string saveDir, string lang)
    {
        SaveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SaveDir);
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
        Environment.SetEnvironmentVariable("LANG", lang);
        EngineHost.Reset();
        EngineHost.Output = Lines.Add;
        Scenes.Install();
        EngineHost.LoadScene("Splash");
        for (int i = 0; i < maxFrames && Application.loadedLevelName != untilScene; i++)
        {
            EngineHost.RunFrame();
        }
        if (Application.loadedLevelName != untilScene)
        {
            throw new InvalidOperationException("Scene " + untilScene + " not loaded after " + maxFrames + " frames:\n" + string.Join("\n", Lines));
        }
    }

    public void Frames(int n)
    {
        EngineHost.RunFrames(n);
    }

    public bool Printed(string text)
    {
        return Lines.Any(l => l.Contains(text));
    }
}
