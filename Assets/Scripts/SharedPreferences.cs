/*
 * Opens a named Android SharedPreferences file of the current Unity activity in private mode.
 * Get<T> reads only ints, with 0 for a missing key, and returns default(T) for other types.
 */
using UnityEngine;

public class SharedPreferences {
	private AndroidJavaObject androidSharedPreferences;
	
	public SharedPreferences(string name) {
		var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		androidSharedPreferences = activity.Call<AndroidJavaObject>("getSharedPreferences", name, (int) Mode.Private);
	}
	
    public T Get<T>(string key) {
        if (typeof(T) == typeof(int)) {
            return (T) (object) GetInt(key);
        }
		
        return default(T);
    }
	
	int GetInt(string key) {
		return androidSharedPreferences.Call<int>("getInt", key, 0);
	}
	
	enum Mode {
		/// <summary>
		/// Bit flags; only Private is passed.
		/// </summary>
		Private = 0 << 0,
		WorldReadable = 1 << 0,
		WorldWriteable = 1 << 1,
		MultiProcess = 1 << 2,
	}
}
