/*
 * Loads assets by relative path, trying each platform prefix in turn against the registered
 * bundles and then Resources, with an optional path-keyed cache. Preload lists are text assets
 * with one path per line, loaded through Load so later calls hit the cache. The cache is written
 * only while CacheEnabled is true but is read either way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AssetLoader
{	
	public static void AddBundle(AssetBundle bundle)
	{
		// Bundles are deduplicated by name, so a second bundle with an already registered name is
		// ignored.
		foreach (AssetBundle existing in assetBundles)
			if (existing.name == bundle.name) 
				return;
		assetBundles.Add(bundle);
	}
	
	public static IEnumerable<string> CachedList
	{
		get { return mResourceCache.Keys; }
	}
	
	public static bool CacheEnabled { get; set; }

	public static void PreLoadCommon()
	{
		TextAsset data = LoadUncached<TextAsset>("Configs/PreLoad/Common");
		if (data == null) 
			return;
		PreLoad(data.text.Split(new char[] { '\n', '\r' }));
	}

	public static void PreLoad(int level)
	{
		TextAsset data = LoadUncached<TextAsset>("Configs/PreLoad/" + level);
		if (data == null) 
			return;
		PreLoad(data.text.Split(new char[] { '\n', '\r' }));
	}
	
	public static void PreLoad(IEnumerable<string> assets)
	{
		if (!CacheEnabled)
			Debug.LogWarning("Trying to preload assets but caching is disabled!");
		foreach (string asset in assets)
		{
			// Splitting on both '\n' and '\r' leaves empty entries for CRLF text; trimming and the
			// length check skip them.
			string curasset = asset.Trim();
			if (curasset.Length > 0)
				ForceRead(Load<UnityEngine.Object>(curasset), curasset);
		}
	}

	public static void ClearCache()
	{
		mResourceCache.Clear();
	}
	
	public static T Instantiate<T> (string assetpath) where T : UnityEngine.Object
	{
		return MonoBehaviour.Instantiate(Load<T>(assetpath)) as T;
	}
	
	public static T Load<T> (string assetpath) where T : UnityEngine.Object
	{		
		// A cached object of a different type casts to null here instead of being reloaded.
		if (mResourceCache.ContainsKey(assetpath))
			return mResourceCache[assetpath] as T;
		
		T result = LoadUncached<T>(assetpath);
		// Null results are never cached, so a missing asset is looked up again on every call.
		if (result == null)
			return null;
		
		if (CacheEnabled)
			mResourceCache[assetpath] = result;
		
		return result;
	}
	
	private static T LoadUncached<T> (string assetpath) where T : UnityEngine.Object
	{
		T res = null;
		
		foreach (string platformPrefix in PlatformConfig.AssetPrefix)
		{
			string path = platformPrefix + '/' + assetpath;
			// Every bundle is checked, so when several contain the path the last one wins;
			// Resources is consulted only if none yields a T.
			foreach (AssetBundle bundle in assetBundles)			
				if (bundle.Contains(path))
					res = bundle.Load(path) as T;
			if (res == null)
				res = Resources.Load(path, typeof(T)) as T;
			if (res != null)
				return res;
		}
		if (res == null)
			Debug.LogWarning("Failed to load " + assetpath);
		
		return res;
	}
	
	private static void ForceRead(UnityEngine.Object asset, string assetpath)
	{
		ForceReadDelegate forceRead;
		// Asset types missing from the table are loaded and not read further.
		if (asset != null && mObjectTypesToConsider.TryGetValue(asset.GetType(), out forceRead))
			forceRead(asset, assetpath);
	}
	
	private static void ForceReadNone(UnityEngine.Object asset, string assetpath)
	{	
	}

	private static List<AssetBundle> assetBundles = new List<AssetBundle>();
	
	private delegate void ForceReadDelegate(UnityEngine.Object asset, string assetpath);
	
	/// <summary>
	/// Lookup uses the exact runtime type, and every entry maps to ForceReadNone, so a forced read
	/// does nothing for any type.
	/// </summary>
	private static readonly Dictionary<Type, ForceReadDelegate> mObjectTypesToConsider
		= new Dictionary<Type, ForceReadDelegate>()
	{
		{ typeof(GameObject), ForceReadNone },
		{ typeof(Texture2D), ForceReadNone },
		{ typeof(Texture), ForceReadNone },
		{ typeof(Material), ForceReadNone },
		{ typeof(AudioClip), ForceReadNone },
		{ typeof(TextAsset), ForceReadNone },
		{ typeof(Font), ForceReadNone },
		{ typeof(RenderTexture), ForceReadNone }
	};
	
	private static Dictionary<string, UnityEngine.Object> mResourceCache = new Dictionary<string, UnityEngine.Object>();
}
