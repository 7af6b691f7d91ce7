// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameCenterManager
{
    public static event Action playerAuthenticated;
    public static event Action<string> playerFailedToAuthenticate;
    public static event Action<string> reportAchievementFinished;
}
