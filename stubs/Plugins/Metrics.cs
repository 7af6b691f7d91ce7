// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Metrics
{
    public enum Event
    {
        metrics_thief_caught_before, metrics_thief_caught_after, metrics_since_theif_steals_final, SOUND_VOLUME_ADJUSTED, MUSIC_VOLUME_ADJUSTED, TREE_BUILT, STATUE_BUILT, SETTINGS_CLICKED, RA_EYE_BUILT, RATE_FROM_BUY_SCREEN, PROGRESSION, PROFILE_DELETED, PROFILE_CREATED, PROFILE_CHANGED, OBELISK_BUILT, LC_PopupCinematicViewed, INCENSE_OFFERING_BUILT, IAP_BUTTON_CLICKED_NO_NETWORK, IAP_BUTTON_CLICKED, GOLD_SCARAB_OBTAINED, GOLD_SCARAB_DLC, FULL_SCENARIO_WATCHED, FOUNTAIN_BUILT, ENTER_MM, EMBELISH_DESTROYED, EEpisodeSent, CREDITS_CLICKED, CONTINUE_YES_CLICKED, CONTINUE_NO_CLICKED, CAT_CLICKED, BUY_EPISODE_NO_NETWORK, BUY_EPISODE_CLICKED, BUILDING_DESTROYED, AskForReviewWillOpenMarket, AskForReviewRemindMeLater, AskForReviewDontAskAgain, AskForReview, ANIMAL_CLICKED
    }
    public enum Float
    {
        LEVEL_COMPLETE_TIME
    }
    public enum Integer
    {
        DOWNLOAD_NOT_REQUIRED_OR_PREDOWNLOADED
    }
}
