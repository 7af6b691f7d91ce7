/*
 * Tells whether the graphics device version string starts with "Direct", as Direct3D devices
 * report it.
 */
using System;
using UnityEngine;

public class GraphicUtils
{
	public GraphicUtils(){}
	
	public static bool IsDirect3D
	{
		get { return UnityEngine.SystemInfo.graphicsDeviceVersion.StartsWith("Direct") == true; }
	}
}
