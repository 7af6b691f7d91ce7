/*
 * On Awake, replaces the shared material of each MeshRenderer on this object with one loaded
 * through AssetLoader from "Materials/". The name comes from ResourceMaterial or, when that is
 * empty, from the renderer's current material.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlatformMaterial : MonoBehaviour
{
	public String ResourceMaterial = string.Empty;
	
	private static readonly IDictionary<string, string> ReplacementMap = new Dictionary<string, string>{
		{" (Instance)", string.Empty}
	};
	
	public void Awake()
	{
		MeshRenderer[] meshes = gameObject.GetComponents<MeshRenderer>();
		foreach(MeshRenderer mesh in meshes)
		{
			string correctMatPath = "Materials/" + ResourceMaterial;
			if(String.IsNullOrEmpty (ResourceMaterial))
			{
				correctMatPath = "Materials/" + mesh.sharedMaterial.name;
				// Strips " (Instance)", so a material named "Stone (Instance)" loads
				// "Materials/Stone".
				foreach(KeyValuePair<string, string> entry in ReplacementMap)
				{
					correctMatPath = correctMatPath.Replace(entry.Key,entry.Value);
				}
			}
			mesh.sharedMaterial = AssetLoader.Load<Material>(correctMatPath);
		}
	}
}
