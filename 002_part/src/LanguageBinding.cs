// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class LanguageBinding
{
    public static Dictionary<string, string> LanguageToCode;
}
