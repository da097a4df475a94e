/*
 * Reads an app key on Awake and, only when one is found, subscribes StartPlugin to the
 * "StartAgeDependentPlugins" event, which then initializes the SDK with that key. The static
 * Instance property finds an OneAudienceUnity in the scene or creates one, and the opt-out and
 * email calls go through it. Each SDK call swallows any exception.
 */
using UnityEngine;

public class OneAudienceStart : MonoBehaviour
{
    // OneAudience app key
    private string appKey = string.Empty;

    // OneAudience SDK Plugin
    private static OneAudienceUnity oa_Instance;

    private static OneAudienceUnity Instance
    {
        get
        {
            // Resolved lazily: a scene search first, then a new "OneAudience" GameObject, so
            // callers never receive null.
            if (oa_Instance == null)
            {
                oa_Instance = FindObjectOfType<OneAudienceUnity>();
                if (oa_Instance == null)
                {
                    GameObject container = new GameObject("OneAudience");
                    oa_Instance = container.AddComponent<OneAudienceUnity>();
                }
            }
            return oa_Instance;
        }
    }   

    void Awake()
    {
        // read app key
        appKey = SdkConfiguration.SDKInfo.GetKey("EKKXihD11237667L4672");
        if (string.IsNullOrEmpty(appKey))
            return;

        // init when the age-dependent plugins are started
        EventBus.RemoveEventListener("StartAgeDependentPlugins", StartPlugin);
        EventBus.AddEventListener("StartAgeDependentPlugins", StartPlugin);
        // If this GameObject has no such component this stays null, and Instance falls back to the
        // search.
        oa_Instance = GetComponent<OneAudienceUnity>();
    }

    //Opts the user out of the OneAudience SDK
    public static void OptOut()
    {
        try
        {            
            Instance.optout();
        }
        catch
        {
        }
    }

    //Sets the emailAddress that is passed across requests.
    public static void SetEmailAddress(string userEmail)
    {
        try
        {            
            Instance.setEmailAddress(userEmail);
        }
        catch
        {
        }
    }    
    private void StartPlugin()
    {
        if (string.IsNullOrEmpty(appKey))
            return;

        try
        {
            // Runs only when the event fires, never directly from Awake.
            Instance.init(appKey);
        }
        catch
        {
        }

    }
}
