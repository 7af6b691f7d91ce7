/*
 * Reports the application orientation as DeviceOrientation.Unknown on every call; the getter has
 * no other path.
 */
using System.Security;
using UnityEngine;

public class OrientationBinding
{
	public static DeviceOrientation applicationOrientation
	{
		[SecurityCritical]
		get
		{
			return DeviceOrientation.Unknown;
		}
	}
}
