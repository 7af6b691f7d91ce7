using UnityEngine;
using System.Collections.Generic;


/*
 *	Class ConfigSwitcher
 *	Class containing main build switches
 *	Some switches are read from the Build Config file
 * 
 */

public static class ConfigSwitcher {
	
	public const string GameSavePathSuffix = ""; //Change this variable to create a new Game Save Path

    public class LevelDesign
    {
        public const bool IsLoadRemote = false;
		public const bool Levels56_60 = false;
        public static readonly bool IsLevelEditor = false;		
		
		public static readonly bool IsLevelBalancingLog = false;
    }
	
	public static readonly bool IsPellaRaReviewBuild = false;

	public const bool OverlayCheckerPattern = false;
	public const bool OverlayDebug = false;
	public const bool RecordAssetPreload = false;
	public const bool DisableAssetPreload = true;
	public const bool ForceResourceUnload = false;
	public const int MaxLevel = 40;

    public class WIP
    {
        public static readonly bool IsFacebookDisabled = true;
		public static readonly bool IsAppPurchaseDisabled = false;
		public static readonly bool IsNewWorkFlowDisabled = false;
		public static readonly int LastFreemiumLevel = 12;
        public static readonly int FreemiumRateLevel = 9;
        public static readonly bool IsDisableUnstableBFGCode = false;
    }


    public static class BuildConfig
    {
        private static string _FreemiumProductIdentifier = string.Empty;
        private static string _NileChaosProductIdentifier = string.Empty;
        private static string _ProductName = string.Empty;
        private static string _BundleIdentifier = string.Empty;
        private static string _AchievementSuffix = string.Empty;

        private static Dictionary<string, string> mIdentifierToEpisodeName = new Dictionary<string, string>();

        private static bool mIsInit = false;
        private static bool _isFreemium = false;
        private static bool _isiPad = false;
        private static bool _isCheatEnabled = false;

        private static void InitCustomConfig()
        {
            TextAsset asset = AssetLoader.Load<TextAsset>("BuildConfig/BuildConfig");
            List<Node> config = null;
            if (asset != null)
            {
                config = ConfigManager.getConfig(asset);

                foreach (Node node in config)
                {
                    ValueNode valueNode = node as ValueNode;
                    if (valueNode == null)
                    {
                        continue;
                    }

                    switch (node.name)
                    {
                        case "ISFREEMIUM":
                            _isFreemium = (valueNode as BoolNode).boolValue;
                            break;
                        case "ISIPAD":
                            _isiPad = (valueNode as BoolNode).boolValue;
                            break;
                        case "FREEMIUMPRODUCTIDENTIFIER":
                            _FreemiumProductIdentifier = valueNode.value;
                            break;
                        case "NILECHAOSPRODUCTIDENTIFIER":
                            _NileChaosProductIdentifier = valueNode.value;
                            break;
                        case "PRODUCTNAME":
                            _ProductName = valueNode.value;
                            break;
                        case "BUNDLEIDENTIFIER":
                            _BundleIdentifier = valueNode.value;
                            break;
                        case "ACHIEVEMENTSUFFIX":
                            _AchievementSuffix = valueNode.value;
                            break;
                        case "ISCHEATENABLED":
                            _isCheatEnabled = (valueNode as BoolNode).boolValue;
                            break;
                    }
                }

                // Init done
                mIsInit = true;
                FillDictionary();
            }
            else
            {
                Debug.LogError("Unable to find the Build Config");
            }
        }

        private static void FillDictionary()
        {
            mIdentifierToEpisodeName = new Dictionary<string, string>();
            mIdentifierToEpisodeName[FreemiumProductIdentifier] = "Default";
            mIdentifierToEpisodeName[NileChaosProductIdentifier] = "NileChaos";
        }

        public static string GetEpisodeName(string identifier)
        {
            if (!mIsInit)
            {
                InitCustomConfig();
            }

            if (mIdentifierToEpisodeName.ContainsKey(identifier))
            {
                return mIdentifierToEpisodeName[identifier];
            }

            Debug.LogError("NO EPISODE WITH THIS ID HAS BEEN FOUND");
            return "ERROR";
        }

        public static bool isFreemium
        {
            get
            {
                if (!mIsInit)
                {
                    InitCustomConfig();
                }

                return _isFreemium;
            }
        }

        public static bool isiPad
        {
            get
            {
                if (!mIsInit)
                {
                    InitCustomConfig();
                }

                return _isiPad;
            }
        }

        public static string FreemiumProductIdentifier
        {
            get
            {
                if (!mIsInit)
                {
                    InitCustomConfig();
                }

                return _FreemiumProductIdentifier;
            }
        }

        public static string NileChaosProductIdentifier
        {
            get
            {
                if (!mIsInit)
                {
                    InitCustomConfig();
                }

                return _NileChaosProductIdentifier;
            }
        }

        public static string ProductName
        {
            get
            {
                if (!mIsInit)
                {
                    InitCustomConfig();
                }

                return _ProductName;
            }
        }

        public static string BundleIdentifier
        {
            get
            {
                if (!mIsInit)
                {
                    InitCustomConfig();
                }

                return _BundleIdentifier;
            }
        }

        public static string AchievementSuffix
        {
            get
            {
                if (!mIsInit)
                {
                    InitCustomConfig();
                }

                return _AchievementSuffix;
            }
        }

        public static bool isCheatEnabled
        {
            get
            {
                if (!mIsInit)
                {
                    InitCustomConfig();
                }

                return _isCheatEnabled;
            }
        }

        public static void Reset()
        {
            mIsInit = false;
        }
    }

	public static bool IsUnityEditor
	{
        get
		{
            return (Application.platform == RuntimePlatform.OSXEditor ||
					Application.platform == RuntimePlatform.WindowsEditor);
        }
    }

	public static bool IsCheatEnabled
	{
		get
		{
			return BuildConfig.isCheatEnabled;			
		}
	}

	private static bool _IsScenarioDisabled = false;
	
	public static bool IsScenarioDisabled
	{
        get
		{
			return (LevelDesign.IsLevelEditor || _IsScenarioDisabled);
		}
		set
		{
			_IsScenarioDisabled = value;
		}
	}

    public class Locale
    {
        private const bool canChangeLanguage =
#if UNITY_EDITOR
		    false;
#else
		    false;
#endif

        [System.FlagsAttribute]
        public enum Language
        {
            English = 1 << 0,
            French = 1 << 1,
            Italian = 1 << 2,
            German = 1 << 3,
			Spanish = 1 << 4,
            Dutch = 1 << 5,
            Portuguese = 1 << 6,
            Swedish = 1 << 7,
            Danish = 1 << 8,
            Japanese = 1 << 9,
        }

        public const Language SupportedLanguage =
               Language.English
             | Language.French
             | Language.German;


        public enum SelectionType
        {
			DefaultOSLanguage,
			DefaultEnglish,
			DefaultFrench,
			DefaultItalian,
			DefaultGerman,
            DefaultSpanish,
            DefaultDutch,
            DefaultPortuguese,
            DefautlSwedish,
            DefaultDanish,
            DefaultJapanese,
        }

        private const SelectionType defaultLanguage = SelectionType.DefaultOSLanguage;

        public static bool CanChangeLanguage { get { return canChangeLanguage; } }

        public static SelectionType DefaultLanguage
        {
            get
            {
                return SelectionType.DefaultOSLanguage;
            }
        }

        public static bool IsLanguageSupported(Language language)
        {
            return (int)(SupportedLanguage & language) == (int)language;        
        }
    };
	
	public static readonly bool IsCinematicDisabled = false;
	
	public static bool _isDisplayBuildingColliderBox = false;
	
	public static bool isDisplayBuildingColliderBox
	{
		get
		{
			return _isDisplayBuildingColliderBox;
		}
		set
		{
			_isDisplayBuildingColliderBox = value;
		}
	}
	
	public static bool UseIOSCamera
	{
		get
		{
			return false;
		}
	}
	
    public static readonly bool IsSerializationDisabled = false;

    /*********************************/
    /********       AUDIO      *******/
    /*********************************/
    public static readonly float TimeScale = 1.0f;
    public static readonly bool IsSplashScreenDisabled = ConfigSwitcher.LevelDesign.IsLevelEditor || IsUnityEditor;
    public static readonly bool IsSoundsDisabled = false;
	
	#region simulate_iPhoneScreenSpace
	public static bool _simulate_iPhoneScreenSpace = false;
	
	public static bool simulate_iPhoneScreenSpace
	{
		get
		{
			return _simulate_iPhoneScreenSpace;
		}
		set
		{
			_simulate_iPhoneScreenSpace = value;
		}
	}
	#endregion
	
	/* Show the Error and Warning Messages of the GameCenterClientSide from the BFGManager*/	
	public static readonly bool IsShowingGameCenterDebug = false;
}
