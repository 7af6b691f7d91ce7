using UnityEngine;

public static class iOSIconsBinding
{
    /// <summary>
    /// False on every platform but iOS.
    /// </summary>
    public static bool MustShowNewsletterSubscriptionButton()
    {
        return false;
    }
}
