// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { throw new System.NotImplementedException(); } }
    }
}
