using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The play-or-buy button of a content on the purchase screen, one kind per store
/// (EpisodeButtonAndroid, EpisodeButtoniOS). The screen hands it the content, the other buttons to
/// disable while the store is busy and the delegate that rebuilds the screen once the content is
/// bought, then calls Init.
/// </summary>
public interface EpisodeButton
{
    EpisodesManager.GameContent gamecontent { set; }
    List<Button> buttons { get; }
    Action reloadDelegate { set; }
    void Init();
}
