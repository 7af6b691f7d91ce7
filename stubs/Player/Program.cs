/*
 * Reads commands from standard input once the first scene is loaded. Each line is split at its
 * first space into a command and its argument text. Run returns null or a one-line failure, and a
 * thrown exception is turned into such a line, so a failing command does not end the run.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player: starts the first scene, then reads commands from standard input, one a line, until `quit` or the
/// end of the input; each command that fails prints one short line.
/// </summary>
public static class Program
{
    /// <summary>The SDK test scenes that `scene` loads; the game's own scenes are reached by play from Splash.</summary>
    static readonly string[] TestScenes = { "PushSystemTest", "TapjoyTest", "GameCenterTest", "MetricsTest", "WWWTest", "UrbanAirshipTest" };

    /// <summary>The only objects `send` reaches: those a device's native side messages in the test scenes.</summary>
    static readonly string[] NativeReceivers = { "PushSystem", "GCTestObject" };

    public static void Main(string[] args)
    {
        Scenes.Install();
        EngineHost.LoadScene(Scenes.Names[0]);
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            if (command == "quit")
            {
                break;
            }
            string failure;
            try
            {
                failure = Run(command, rest);
            }
            catch (Exception e)
            {
                failure = command + " failed: " + e.GetType().Name + ": " + e.Message;
            }
            if (failure != null)
            {
                Console.WriteLine(failure);
            }
        }
        EngineHost.Quit();
    }

    static string Run(string command, string rest)
    {
        string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (command)
        {
            case "frames":
                if (!int.TryParse(rest, out int n) || n < 0)
                {
                    return "not a number of frames: \"" + rest + "\"";
                }
                EngineHost.RunFrames(n);
                return null;
            case "click":
            case "hold":
                if (words.Length == 2 && float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                    && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                {
                    (command == "click" ? (Action<float, float>)EngineHost.Click : EngineHost.Hold)(x, y);
                    return null;
                }
                return (command == "click" ? EngineHost.ClickText(rest) : EngineHost.HoldText(rest)) ? null : "no visible object \"" + rest + "\"";
            case "release":
                EngineHost.Release();
                return null;
            case "press":
                return EngineHost.Press(rest) ? null : "no button \"" + rest + "\"";
            case "type":
                return EngineHost.Type(rest) ? null : "no text field took \"" + rest + "\"";
            case "key":
                if (!Enum.TryParse(rest, true, out KeyCode key))
                {
                    return "no key \"" + rest + "\"";
                }
                EngineHost.Key(key);
                return null;
            case "spawn":
                return EngineHost.Spawn(rest) != null ? null : "no component or prefab \"" + rest + "\"";
            case "scene":
                if (!TestScenes.Contains(rest))
                {
                    return "scene loads only an SDK test scene, not \"" + rest + "\": the game's scenes are reached by play";
                }
                Application.LoadLevel(rest);
                EngineHost.RunFrame();
                return null;
            case "send":
                if (words.Length < 2)
                {
                    return "send needs an object and a method";
                }
                if (!NativeReceivers.Contains(words[0]))
                {
                    return "send reaches only " + string.Join(" and ", NativeReceivers) + ", not \"" + words[0] + "\"";
                }
                // The message text is everything after the method name, found by searching from
                // the end of the object name so that inner spaces survive: `send PushSystem
                // onMessage a b` gives `a b`.
                string text = rest.Substring(rest.IndexOf(words[1], words[0].Length, StringComparison.Ordinal) + words[1].Length).Trim();
                return EngineHost.Send(words[0], words[1], text.Replace("\\n", "\n")) ? null : "no object \"" + words[0] + "\"";
            case "drag":
                float[] d = words.Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
                if ((d.Length != 4 && d.Length != 5) || d.Any(float.IsNaN))
                {
                    return "drag takes X1 Y1 X2 Y2 [FRAMES]";
                }
                EngineHost.Drag(d[0], d[1], d[2], d[3], d.Length == 5 ? (int)d[4] : 10);
                return null;
            case "screen":
                EngineHost.Screen().ForEach(Console.WriteLine);
                return null;
            default:
                return "unknown command \"" + command + "\"";
        }
    }
}
