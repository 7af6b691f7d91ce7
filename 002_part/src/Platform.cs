// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum Platform
{
    None, Mac, PC, WindowsTool, Web, iPhone_HD, iPhone_LD, Android
}
