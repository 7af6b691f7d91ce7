// Stand-in for the Unity engine: what a coroutine may yield (YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation).
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal string invoke;
        internal bool done;
        internal int frame;
        internal float resumeAt;
        internal bool endOfFrame;
        internal Coroutine waitingOn;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>Work the stand-in does at once, so it is always done.</summary>
    public sealed class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { return true; } }
    }
}
