/*
 * Holds the list of purchasable episode contents and the one the player picked, in a single
 * instance created on first use. Each GameContent pairs a store product identifier with a
 * SaveGameIndex slot in SaveGameGlobals.Instance.DLCPurchased, where 1 means bought.
 */
using UnityEngine;
using System.Collections.Generic;

public class EpisodesManager
{
    private static EpisodesManager mInstance = null;

    /// <summary>
    /// Slots 0 and 1 are used; the iOS button states choose their purchase label from these same
    /// two indices.
    /// </summary>
    public List<GameContent> ContentList = new List<GameContent>
                                                {
                                                    new GameContent(ConfigSwitcher.BuildConfig.FreemiumProductIdentifier, 0, "WORLD_MAP_MY_CITY"),
															new GameContent( ConfigSwitcher.BuildConfig.NileChaosProductIdentifier, 1, "WORLD_MAP_MY_PALACE" )
                                                };

    private GameContent mSelectedContent;

    public GameContent SelectedContent
    {
		get
		{
			return mSelectedContent;
		}
		private set
		{
			mSelectedContent = value;
		}
    }

    /// <summary>
    /// Created on first access and kept for the rest of the run.
    /// </summary>
    public static EpisodesManager Instance
    {
        get
        {
            if(mInstance == null)
            {
                mInstance = new EpisodesManager();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Writes the backing field directly, because the property setter is private; null is stored as
    /// given.
    /// </summary>
    public void SelectContent(GameContent content)
    {
        mSelectedContent = content;
    }

    public class GameContent
    {
        public GameContent(string productidentifier, int index, string metagoal)
        {
            ProductIdentifier = productidentifier;
            SaveGameIndex = index;
            MetaGoalName = metagoal;
        }

        public string ProductIdentifier { get; private set; }
        public int SaveGameIndex { get; private set; }
        /// <summary>
        /// Read from the save data on each access rather than cached.
        /// </summary>
        public bool Purchased { get { return SaveGameGlobals.Instance.DLCPurchased[SaveGameIndex] == 1; } }
        public string MetaGoalName { get; private set; }

        public override string ToString()
        {
            // Returning the product identifier makes a GameContent print as that identifier in
            // logs.
            return ProductIdentifier;
        }
    }
}
