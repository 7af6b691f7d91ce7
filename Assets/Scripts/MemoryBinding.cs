/*
 * Memory queries used by other scripts. AvailableMemory returns 0 on every platform, and
 * OSMemoryNotificationCurrentLevel always reports Normal.
 */
using System.Security;
using UnityEngine;

public class MemoryBinding 
{    
	public static uint AvailableMemory
	{
		get 
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer) 
			{
				return 0;
			}
			
			return 0;
		}
	}
	
	public enum OSMemoryNotificationLevel
	{
		Any = -1,
		Normal = 0,
		Warning = 1,
		Urgent = 2,
		Critical = 3,
	};
	
	public static OSMemoryNotificationLevel OSMemoryNotificationCurrentLevel
	{
		get
		{
			return OSMemoryNotificationLevel.Normal;
        }
	}
}
