/*
 * Builds a file URL to the platform's external data folder and loads files from it through WWW,
 * either returning the request for the caller to poll or waiting for it to finish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ExternalData
{
	public ExternalData ()
	{
	}
	
	public static string GetDataPathFromPlatform (RuntimePlatform platform)
	{
		switch (platform) {
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.WindowsEditor:
			return "file://" + Application.dataPath + "/ExternalData";
			
		case RuntimePlatform.OSXPlayer:
			return "file://" + Application.dataPath + "/Data";
			
		case RuntimePlatform.WindowsPlayer:
		case RuntimePlatform.IPhonePlayer:
			return "file://" + Application.dataPath;
			
		case RuntimePlatform.Android:
			return "jar:file://" + Application.dataPath + "!/assets";
			
		// Unknown platforms get an empty base, so the URL becomes just '/' plus the file name.
		default:
			return string.Empty;
		}
	}
	
	public static string ExternalDataPath {
		get { return GetDataPathFromPlatform (Application.platform);}
	}
	
	public static string ExternalWWWDataPath {
		get { return ExternalDataPath;}
	}
	
	private static WWW LoadWWW (string fileName)
	{
		WWW www = LoadAsyncWWW (fileName);
		
		// Spins until the request completes, blocking the calling thread.
		while (!www.isDone) {
		};
		
		return www;
	}
	
	public static WWW LoadAsyncWWW (string fileName)
	{
		return new WWW (ExternalWWWDataPath + '/' + fileName);
	}
	
	public static Texture LoadTextureFromExternalData (string fileName)
	{
		WWW www = LoadWWW (fileName);
		
		if (www.error != null)
			return null;
			
		// Only .jpg, .png and .jpeg names yield a texture, compared in lower case so 'A.PNG'
		// qualifies; other files return null even when loaded.
		HashSet<string> imageExtensions = new HashSet<string>() { ".jpg", ".png", ".jpeg" };
		if (imageExtensions.Contains(Path.GetExtension(fileName.ToLower())))
			return www.texture;
		
		return null;
	}
	
	public static string LoadTextFromExternalData (string fileName)
	{
		WWW www = LoadWWW (fileName);
		
		if (www.error != null)
			return null;
			
		return www.text;
	}
}
