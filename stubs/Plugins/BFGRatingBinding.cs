// Stand-in for the publisher's BFG SDK rating binding: calls are logged; Immediate shows the SDK's rating prompt (a NativeDialog) and keeps its answer as the flags BFGConfig.GetBool reads.
using UnityEngine;

public static class BFGRatingBinding
{
    private const string Rated = "kbfgRatingRatedCurrentVersion";
    private const string Declined = "kbfgRatingDeclinedToRate";

    public static void UDIDPosting()
    {
        Debug.Log("BFG: Rating UDIDPosting");
    }

    public static void Init()
    {
        Debug.Log("BFG: Rating Init");
    }

    /// <summary>
    /// The game's own rate button was used, so this version counts as rated.
    /// </summary>
    public static void RateNowButton()
    {
        Debug.Log("BFG: Rating RateNowButton");
        BFGConfig.SetBool(Rated, true);
    }

    public static void Immediate()
    {
        Debug.Log("BFG: Rating Immediate");
        EngineHost.ShowDialog(new NativeDialog
        {
            Title = "Rate this game",
            Message = "Do you enjoy this game? Please rate it.",
            Buttons = new[] { "Rate now", "Remind me later", "No, thanks" },
            OnButton = (button, text) =>
            {
                Debug.Log("BFG: Rating answered " + button);
                if (button == "Rate now")
                {
                    BFGConfig.SetBool(Rated, true);
                }
                else if (button == "No, thanks")
                {
                    BFGConfig.SetBool(Declined, true);
                }
            }
        });
    }
}
