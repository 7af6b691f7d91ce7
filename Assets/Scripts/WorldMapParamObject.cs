/*
 * Provides one named GameObject, kept across scene loads, that carries a productIdentifier string.
 */
using UnityEngine;

public class WorldMapParamObject : MonoBehaviour
{
	public string productIdentifier = string.Empty;
	
	private void Awake()
	{
		GameObject.DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// Finds the object by type name; a newly created object takes that name so later lookups find
	/// it.
	/// </summary>
	public static WorldMapParamObject GetOrCreate()
	{
		GameObject go = GameObject.Find(typeof(WorldMapParamObject).ToString());
		if (go == null)
		{
			go = new GameObject(typeof(WorldMapParamObject).ToString());
			return go.AddComponent<WorldMapParamObject>();
		}
		return go.GetComponent<WorldMapParamObject>();
	}
}
