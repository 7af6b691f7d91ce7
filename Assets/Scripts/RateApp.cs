/*
 * Asks once for an app review when the world map GUI appears. It removes itself if a
 * "FacebookPost" object is present or the game is already rated. Update polls the scene each
 * frame. The review callbacks, subscribed only while the component is enabled, log metrics and set
 * HasRatedGame for both the market and the never-again answers.
 */
using UnityEngine;

public class RateApp : MonoBehaviour
{
    /// <summary>
    /// Limits the prompt to one request per component instance.
    /// </summary>
    bool Shown = false;

    void Update()
    {
        // Checked before the prompt, so the prompt is not shown while a "FacebookPost" object
        // exists or after a rating.
        if (GameObject.Find("FacebookPost") || SaveGameGlobals.Instance.HasRatedGame == 1)
        {
            Destroy(gameObject);
            return;
        }
            
        if (GameObject.Find("WorldMapGui") && !Shown)
        {
            EtceteraWrapper.askForReviewNow(LocalizationManager.GetLocalizedText("RATE_TITLE").str, LocalizationManager.GetLocalizedText("RATE_MESSAGE").str, AndroidUtils.BundleIdentifier, string.Empty);

            // Saves before any answer arrives; the callbacks below save the HasRatedGame flag.
            SaveGameGlobals.Instance.Save();
            
            //for tracking
             MetricsManagerScript.Trigger(Metrics.Event.AskForReview);
            
            Shown = true;
        }
    }

    void OnEnable()
    {
        EtceteraWrapper.askForReviewWillOpenMarketEvent += askForReviewWillOpenMarket;
        EtceteraWrapper.askForReviewRemindMeLaterEvent += askForReviewRemindMeLater;
        EtceteraWrapper.askForReviewDontAskAgainEvent += askForReviewDontAskAgain;
    }

    void OnDisable()
    {
        EtceteraWrapper.askForReviewWillOpenMarketEvent -= askForReviewWillOpenMarket;
        EtceteraWrapper.askForReviewRemindMeLaterEvent -= askForReviewRemindMeLater;
        EtceteraWrapper.askForReviewDontAskAgainEvent -= askForReviewDontAskAgain;
    }

    void askForReviewWillOpenMarket()
    {
        MetricsManagerScript.Trigger(Metrics.Event.AskForReviewWillOpenMarket);
        SaveGameGlobals.Instance.HasRatedGame = 1;
        SaveGameGlobals.Instance.Save();
    }

    /// <summary>
    /// Only tracked here. The prompt is not asked again while this component lives, because Shown
    /// stays true.
    /// </summary>
    void askForReviewRemindMeLater()
    {
         MetricsManagerScript.Trigger(Metrics.Event.AskForReviewRemindMeLater);
    }

    void askForReviewDontAskAgain()
    {
        MetricsManagerScript.Trigger(Metrics.Event.AskForReviewDontAskAgain);
        SaveGameGlobals.Instance.HasRatedGame = 1;
        SaveGameGlobals.Instance.Save();
    }
}
