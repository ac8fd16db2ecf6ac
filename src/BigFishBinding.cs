/*
 * Bridges to Android Java code through JNI: it passes the device language to Localization, asks
 * the native entry point to show a rating prompt, and reports named events with string parameters.
 * Event reporting copies the parameters into a java.util.HashMap and hands it to a native
 * reporting object, which is fetched on first use and then cached in a static field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
// Handles the binding of native reporting, language and rating calls.
public class BigFishBinding
{
    /// <summary>
    /// Cached native reporting object; it stays null until bfgReporting is first read.
    /// </summary>
    private static AndroidJavaObject _bfgReporting = null;
    private AndroidJavaClass flurryInstance;

    /// <summary>
    /// Utility method that converts key/value string pairs into a single string.
    /// </summary>
    /// <param name="dict">String pairs.</param>
    /// <returns></returns>
    private static String dictionaryToString(Dictionary<string, string> dict)
    {
        List<string> _paramList = new List<string>();

        foreach (KeyValuePair<string, string> kvp in dict) {
            // Each pair becomes key||value, and the pairs are joined with |||, so {a:1, b:2} gives
            // a||1|||b||2.
            _paramList.Add(String.Format("{0}||{1}", kvp.Key, kvp.Value));
        }
        return String.Join("|||", _paramList.ToArray());
    }

    public static void Language()
    {
        using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.obnozo.kaiasquest.KQEntryPoint"))
        {
            // GetLanguage is called twice: once for the log and once for
            // Localization.CheckLanguge.
            Debug.Log("The system language is: " + pluginClass.CallStatic<string> ("GetLanguage"));
            Localization.instance.CheckLanguge(pluginClass.CallStatic<string> ("GetLanguage"));
        }
    }

    public static void RatingsPopUp()
    {
        using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.obnozo.kaiasquest.KQEntryPoint"))
        {
            // Reads the plugin's static instance field and calls TriggerRating on that object.
            using (AndroidJavaObject instance = pluginClass.GetStatic<AndroidJavaObject>("instance"))
                instance.Call("TriggerRating");
        }
    }

    /// <summary>
    /// This is the exposed method to log events.
    /// - the key/value string pairs are copied into a java HashMap
    /// - the event name and the map are passed to the native logEvent method.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="parameters">String pairs.</param>
    public static void logEventWithParameters(string eventName, Dictionary<string, string> parameters)
    {
        Debug.Log("[REPORTING] Reporting event to flurry...");
        using (AndroidJavaObject _hashMap = new AndroidJavaObject("java.util.HashMap"))
        {
            // Get the method ID for the 'put' method of the HashMap class.
            System.IntPtr putMethod = AndroidJNIHelper.GetMethodID(_hashMap.GetRawClass(), "put",
                                     "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");

            // One argument array is reused for every put, and both slots are overwritten before
            // each call.
            object[] args = new object[2];
            
            foreach (KeyValuePair<string, string> kvp in parameters) {
                // Key and value are wrapped as Java strings, and each wrapper is disposed right
                // after its put call.
                using (AndroidJavaObject k = new AndroidJavaObject("java.lang.String", kvp.Key))
                using (AndroidJavaObject v = new AndroidJavaObject("java.lang.String", kvp.Value)) {
                    args[0] = k;
                    args[1] = v;
                    // The method ID for put is looked up once per event and reused for every pair;
                    // put's return value, the previous mapping, is discarded.
                    AndroidJNI.CallObjectMethod(_hashMap.GetRawObject(), putMethod, AndroidJNIHelper.CreateJNIArgArray(args));
                    
                }
            }
            
            // Reading bfgReporting here fetches and caches the native object on first use; the
            // HashMap wrapper is disposed when the using block ends.
            bfgReporting.Call("logEvent", eventName, _hashMap);
        }
    }

    // represents an object to access native android class methods
    public static AndroidJavaObject bfgReporting
    {
        get {
            // If sharedInstance returns null, nothing is cached, and the next read tries again.
            if (_bfgReporting == null)
            {
                using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.bigfishgames.bfglib.bfgReporting"))
                {
                    Debug.Log("Attempting to retrieve sharedInstance for BigFishBinding::logEventWithParameters");
                    _bfgReporting = pluginClass.CallStatic<AndroidJavaObject>("sharedInstance");
                }
            }
            return _bfgReporting;
        }
    }
}
