/*
 * IsMusicPlaying returns false on the iPhone player and on every other platform alike.
 */
using System.Security;
using UnityEngine;

public class MediaPlayerBinding
{
	[System.Security.SecurityCriticalAttribute]
	public  static bool IsMusicPlaying()
	{
		if( Application.platform == RuntimePlatform.IPhonePlayer)
			return false;
	
		return false;
	}
}
