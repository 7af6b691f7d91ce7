// Stand-in for the publisher's ad banner client: there are no ads; the banner counts as active from ShowAd until HideAd.
using UnityEngine;

public static class AdManagerScript
{
    public static bool IsBannerActive { get; private set; }

    public static void ShowAd()
    {
        Debug.Log("Ads: ShowAd");
        IsBannerActive = true;
    }

    public static void HideAd()
    {
        Debug.Log("Ads: HideAd");
        IsBannerActive = false;
    }
}
