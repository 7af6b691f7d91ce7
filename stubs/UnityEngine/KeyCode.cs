// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Return, Escape, KeypadEnter, UpArrow, DownArrow, E, Q, W
    }
}
