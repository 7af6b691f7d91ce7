// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum CharacterType
{
    CharacterType_Worker, CharacterType_Camel, CharacterType_Elephant, CharacterType_Thief
}
