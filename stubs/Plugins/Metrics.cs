// Stand-in for the publisher's analytics service: the event names the game triggers through MetricsManagerScript.
public static class Metrics
{
    public enum Event
    {
        ANIMAL_CLICKED,
        AskForReview,
        AskForReviewDontAskAgain,
        AskForReviewRemindMeLater,
        AskForReviewWillOpenMarket,
        BUILDING_DESTROYED,
        BUY_EPISODE_CLICKED,
        BUY_EPISODE_NO_NETWORK,
        CAT_CLICKED,
        CONTINUE_NO_CLICKED,
        CONTINUE_YES_CLICKED,
        CREDITS_CLICKED,
        EEpisodeSent,
        EMBELISH_DESTROYED,
        ENTER_MM,
        FOUNTAIN_BUILT,
        FULL_SCENARIO_WATCHED,
        GOLD_SCARAB_DLC,
        GOLD_SCARAB_OBTAINED,
        IAP_BUTTON_CLICKED,
        IAP_BUTTON_CLICKED_NO_NETWORK,
        INCENSE_OFFERING_BUILT,
        LC_PopupCinematicViewed,
        metrics_since_theif_steals_final,
        metrics_thief_caught_after,
        metrics_thief_caught_before,
        MUSIC_VOLUME_ADJUSTED,
        OBELISK_BUILT,
        PROFILE_CHANGED,
        PROFILE_CREATED,
        PROFILE_DELETED,
        PROGRESSION,
        RA_EYE_BUILT,
        RATE_FROM_BUY_SCREEN,
        SETTINGS_CLICKED,
        SOUND_VOLUME_ADJUSTED,
        STATUE_BUILT,
        TREE_BUILT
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
