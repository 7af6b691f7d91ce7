/*
 * Runs startup initialization for the app. Awake brings up platform bindings, the time scale and
 * landscape-only keyboard rotation. It then loads save games, carries an older purchase flag into
 * the global save, and initializes audio, progress, sprites, store helper objects, the version tag
 * and coupon handling in that order. Start initializes localization after the Awake calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class AppInit : MonoBehaviour { 
    public static string VersionTag { get; private set; }
    static Dictionary<string,int> el;

    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    public void Awake() {
        BFGRatingBinding.UDIDPosting();
        BFGRatingBinding.Init();
        FlurryLibBinding.Init();
        BFGMoreGamesBinding.Init();

        Time.timeScale = ConfigSwitcher.TimeScale;
        TouchScreenKeyboard.autorotateToPortrait = false;
        TouchScreenKeyboard.autorotateToPortraitUpsideDown = false;
        TouchScreenKeyboard.autorotateToLandscapeLeft = true;
        TouchScreenKeyboard.autorotateToLandscapeRight = true;
        AutoRotateUtils.ConfigureLandscapeAutorotate();

        FacebookWrapper.Init("YOUR_FACEBOOK_APP_ID");

        // Load the save games
        SaveGames.Init();

        //Migrate purchase status
        SharedPreferences _sharedPref2 = new SharedPreferences("_GameSettings");
        // An older settings value of 1 marks DLC slot 0 purchased in the global save, which is
        // saved at once; any other value leaves the save as it is.
        if (_sharedPref2.Get<int>("_Purchased") == 1)
        {
            SaveGameGlobals.Instance.DLCPurchased[0] = 1;
            SaveGameGlobals.Instance.Save();
        }

        StoreKitBinding.getAllSavedTransactions();
        
        // Initialize the AudioManager
        AudioManager.Init();

        ProgressManager.Init();

        // Initialize the sprite set
        SpriteSet.Init();

        // set up addon store billinng thingy
        AssetLoader.Instantiate<GameObject>("IABAndroidManager");
        AssetLoader.Instantiate<GameObject>("PurchaseWatcher");

        SetVersionNumber();

        // Every client config arrival, whether from cache or from the server, re-applies all
        // current coupons.
        MetricsManagerScript.ClientConfigReceivedEvent += Coupons.OnClientConfigReceived;
    }

    private void SetVersionNumber() {
        int revision = 0;
        int major = 0;
        int minor = 0;

        // Only nodes named ASSET_SERVER_REVISION, MAJOR and MINOR are read, each cast to ValueNode
        // and parsed as int; a missing one stays 0, and a non-numeric value makes int.Parse throw.
        List<Node> config = ConfigManager.getConfig((TextAsset) Resources.Load("Platform/Common/Configs/Version"));
        foreach (Node node in config) {
            switch (node.name) {
                case "ASSET_SERVER_REVISION":
                    revision = int.Parse(((ValueNode)node).value);
                    break;
                case "MAJOR":
                    major = int.Parse(((ValueNode)node).value);
                    break;
                case "MINOR":
                    minor = int.Parse(((ValueNode)node).value);
                    break;
            }
        }

        // For example, MAJOR 1 and MINOR 4 give "1.4"; the revision goes only to metrics.
        VersionTag = major + "." + minor;
        MetricsManagerScript.Version = revision;
    }

    void Start() {
        LocalizationManager.Init();
    }
}
