// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface EpisodeButton
{
    EpisodesManager.GameContent gamecontent { set; }
    List<Button> buttons { get; }
    Action reloadDelegate { set; }
    void Init();
}
