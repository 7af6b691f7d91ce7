using UnityEngine;

/*
 * This class simply detects changes of the memory notification level and logs them.
 */
public class GarbageCollectManager : MonoBehaviour
{
    /// <summary>
    /// Starts at Normal (0), so nothing is logged until the level first differs from Normal.
    /// </summary>
    private MemoryBinding.OSMemoryNotificationLevel lastLevel;

    private AsyncOperation assetUnload;
    public int frameFreq = 30;
	
	// Update is called once per frame
	void Update () {
        MemoryBinding.OSMemoryNotificationLevel newLevel = MemoryBinding.OSMemoryNotificationCurrentLevel;
        if(lastLevel != newLevel)
        {
            Debug.Log("MEMORY LEVEL: " + newLevel);
        }
        // Updated every frame, so each change is logged once.
        lastLevel = newLevel;	    
	}	
}
