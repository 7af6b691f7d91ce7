/*
 * Connects a Unity scene to an Android push manager through JNI. Awake turns push on through
 * EtceteraAndroid, caches the manager's current tags and keeps the object alive across scene
 * loads. Assigning a new tag array stores it, sends it to the Java side as a HashSet and raises
 * tagsSentEvent. NotificationReceived parses newline-separated key=value text into a dictionary
 * for notificationReceivedEvent, while NotificationSettings reads extras straight from a Java
 * bundle. The manager handle is fetched lazily once and shared by FetchTags and SendTags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PushSystemScript : MonoBehaviour
{
    [Serializable]
    public class UrbanAirship
    {
        public bool inProduction;
        public string developmentAppKey = string.Empty;
        public string developmentAppSecret = string.Empty;
        public string productionAppKey = string.Empty;
        public string productionAppSecret = string.Empty;
        public UATransport transport;
        public string c2dmSender = string.Empty;
        public bool iapEnabled;
        public bool analyticsEnabled;
        public UnityEngine.Object androidSettings;
    }

    public enum UATransport
    {
        c2dm,
        helium
    }

    public UrbanAirship urbanAirshipSettings;

    private string _notificationIdentifier;
    private string[] _tags;
    private AndroidJavaObject _pushManager;

    public event Action tagsSentEvent;
    public event Action<Dictionary<string, string>> notificationReceivedEvent;

    public string notificationIdentifier
    {
        get
        {
            if (_notificationIdentifier == null)
            {
                // Fetched on first read and cached; a null result is fetched again on the next
                // read.
                _notificationIdentifier = EtceteraAndroid.urbanAirshipGetAPID();
            }
            return _notificationIdentifier;
        }
    }

    public string[] tags
    {
        get
        {
            if (_tags == null)
            {
                // Throws until an array has been stored; Awake stores one through FetchTags.
                throw new NullReferenceException();
            }
            return _tags;
        }
        set
        {
            // Reference comparison: reassigning the same array instance, even after editing its
            // elements, sends nothing, so assign a new array to push changes.
            if (_tags == value)
            {
                return;
            }
            _tags = value;
            // SendTags reads back through the getter, so assigning null stores null and the getter
            // then throws.
            SendTags();
        }
    }

    AndroidJavaObject pushManager
    {
        get
        {
            if (_pushManager == null)
            {
                var pushManagerClass = new AndroidJavaClass("com.urbanairship.push.PushManager");
                // The static "shared" call returns the manager instance, which is cached so later
                // calls reuse one handle.
                _pushManager = pushManagerClass.CallStatic<AndroidJavaObject>("shared");
            }
            return _pushManager;
        }
    }
    
    // Use this for initialization
    public void Awake()
    {
        EtceteraAndroid.urbanAirshipEnablePush();
        FetchTags(null);
        DontDestroyOnLoad(gameObject);
    }
    
    public Dictionary<string, string> NotificationSettings
    {
        get {
            // get the push notifications
            Dictionary<string, string> dict = new Dictionary<string, string>();
            
            AndroidJavaClass t = new AndroidJavaClass("com.fentera.urbanairship.BBIntentReceiver");
            var bundle = t.CallStatic<AndroidJavaObject>( "getPushExtras" );
            var set = bundle.Call<AndroidJavaObject>( "keySet" );
            string[] keys = set.Call<string[]>( "toArray" );
            for( int i = 0; i < keys.Length; i++ )
            {
                string value = bundle.Call<string>( "get", keys[i] );
                dict.Add( keys[i], value );
            }
            
            return dict;
        }
    }

    public void FetchTags(Action<string[]> tagsReceivedEvent)
    {
        // Writes the field rather than the property, so refreshing the cache never triggers
        // SendTags.
        var tagSet = pushManager.Call<AndroidJavaObject>("getTags");
        var strings = tagSet.Call<string[]>("toArray");
        _tags = strings;
        if (tagsReceivedEvent != null)
        {
            tagsReceivedEvent(strings);
        }
    }

    void SendTags()
    {
        var set = new AndroidJavaObject("java.util.HashSet");
        var rawObject = set.GetRawObject();
        var rawClass = set.GetRawClass();
        // Resolves add(Object) returning boolean by its JNI signature once, then calls it per tag
        // and discards the boolean.
        var add = AndroidJNIHelper.GetMethodID(rawClass, "add", "(Ljava/lang/Object;)Z");
        foreach (var tag in tags)
        {
            AndroidJNI.CallVoidMethod(rawObject, add, AndroidJNIHelper.CreateJNIArgArray(new object[] { tag }));
        }
        
        pushManager.Call("setTags", set);
        if (tagsSentEvent != null)
        {
            tagsSentEvent();
        }
    }

    void NotificationReceived(string data)
    {
        var split = data.Split('\n');
        var dict = new Dictionary<string, string>();
        foreach (var item in split)
        {
            // A limit of 2 keeps later '=' in the value: "alert=a=b\nsound=x" gives alert→"a=b"
            // and sound→"x". A line without '=' makes kvp[1] throw, and a repeated key makes Add
            // throw.
            var kvp = item.Split(new[] { '=' }, 2);
            dict.Add(kvp[0], kvp[1]);
        }

        if (notificationReceivedEvent != null)
        {
            notificationReceivedEvent(dict);
        }
    }
}
