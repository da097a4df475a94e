/*
 * Wraps the Flurry analytics singleton in a Unity component. Awake reads the Android key and
 * starts a session, then Start logs an init event naming the app. The p-prefixed methods forward
 * events to the same singleton. Unity runs Awake before Start, so appname is set before Start uses
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

using Analytics;

using System;

/// <summary>
/// A class that manages the initialization and use of Flurry Analytics API in Unity applications.
/// </summary>
public class FlurryAnalyticsBootstrap : MonoBehaviour
{
    private static FlurryAnalyticsBootstrap _instance;
    private string appname;

    /// <summary>
    /// Reuses an instance already in the scene if one exists, otherwise creates a new GameObject
    /// carrying this component.
    /// </summary>
    public static FlurryAnalyticsBootstrap Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<FlurryAnalyticsBootstrap>();

                if (_instance == null)
                {
                    GameObject go = new GameObject("FlurryAnalyticsBootstrap");
                    _instance = go.AddComponent<FlurryAnalyticsBootstrap>();
                }
            }

            return _instance;
        }
    }

    public FlurryAnalyticsBootstrap() {}

    private string _androidGooglePlayApiKey = string.Empty;
    private string _iosFreeApiKey = string.Empty;

    void Awake()
    {
        IAnalytics analytics = MonoSingleton<Flurry>.Instance;

        _androidGooglePlayApiKey = SdkConfiguration.SDKInfo.GetKey("MCcemk3840GV7656yJVU1103PDz");

        // If both keys are empty, the session is not started and appname stays null, so Start logs
        // "Init Flurry for " with nothing after it.
        if (string.IsNullOrEmpty(_iosFreeApiKey) && string.IsNullOrEmpty(_androidGooglePlayApiKey))
            return;

        analytics.SetLogLevel(LogLevel.All);
        FlurryAndroid.SetCaptureUncaughtExceptions(false);
        analytics.StartSession(_iosFreeApiKey, _androidGooglePlayApiKey);

        appname = SdkConfiguration.CDQdCPUp2702jR7662w8011u.bundleIdentifier;

        // For an identifier like "com.studio.game" this keeps "game " (the third segment plus a
        // space); fewer than three segments throws.
        string[] name = appname.Split('.');

        appname = name[2] + " ";
    }

    public bool CheckFlurrySession() {
        return FlurryAndroid.IsSessionActive();
    }

    public void pSetEventNameKeyVal(string name, string key, string val) {
        MonoSingleton<Flurry>.Instance.LogEvent(name, new Dictionary<string, string> { { key, val }});
    }

    /// <summary>
    /// The key doubles as the event name.
    /// </summary>
    public void pSetEventKeyVal(string key, string val) {
        MonoSingleton<Flurry>.Instance.LogEvent(key, new Dictionary<string, string> { { key, val }});
    }

    /// <summary>
    /// Logs the string as the event name, the parameter key and the value alike.
    /// </summary>
    public void pSetEventStr(string str) {
        MonoSingleton<Flurry>.Instance.LogEvent(str, new Dictionary<string, string> { { str, str }});
    }

    public void pBeginTimedEvent(string str){MonoSingleton<Flurry>.Instance.BeginLogEvent(str);}
    public void pEndTimedEvent(string str){MonoSingleton<Flurry>.Instance.EndLogEvent(str);}

    void Start(){
        FlurryAndroid.SetLogEnabled(true);
        pSetEventStr("Init Flurry for " + appname);
    }

    /// <summary>
    /// Calls compile away outside editor builds; it logs only when the condition fails.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    private void Assert(bool condition, string message, UnityEngine.Object context)
    {
        if (condition)
            return;

        Debug.LogError(message, context);
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    private void AssertNotNull(object target, string message, UnityEngine.Object context)
    {}
}
