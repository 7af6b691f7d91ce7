// Stand-in for Prime31 Etcetera's event manager: the email composer's result, raised at the start of the next frame as a native callback would be.
using System;
using UnityEngine;

public static class EtceteraManager
{
    public static event Action<string> mailComposerFinished;

    internal static void PostMailComposerFinished(string result)
    {
        EngineHost.Post(() => mailComposerFinished?.Invoke(result));
    }
}
