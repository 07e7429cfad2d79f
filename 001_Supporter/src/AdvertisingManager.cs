using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class AdvertisingManager : Singleton<AdvertisingManager>
{
    public string iOSAppID = "YOUR_IOS_APP_ID";
    public string androidAppID = "YOUR_ANDROID_APP_ID";
    private List<string> placementIdList;
    private Dictionary<string, bool> placements = new Dictionary<string, bool>()
    {
        {"YOUR_PLACEMENT_ID", false}
    };

    // Start is called before the first frame update
    void Start()
    {
        initVungle();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void initVungle()
    {
        Debug.Log("Initializing the Vungle SDK");

        // Retrieves the array of placementIDs from the placements dictionary.
        placementIdList = new List<string> (placements.Keys); 

        // fetch the platform specific SDK keys:

        #if !UNITY_ANDROID
        string appID = iOSAppID;
        #else
        string appID = androidAppID;
        #endif
        Debug.Log("appID : " + appID);

        string gdpr_info = "GDPR_message-version-pre-init";
        Vungle.updateConsentStatus(Vungle.Consent.Accepted, gdpr_info); // [optional] Allows you to update the GDPR status. Can be used pre-init to assign the consent status before the ad experience begins.
        Vungle.updateCCPAStatus(Vungle.Consent.Accepted); // [optional] Allows you to update the CCPA status. Can be used pre-init to assign the consent status before the ad experience begins.

        Debug.Log("onAdFinishedEvent - GDPR " + Vungle.getCCPAStatus());    
        Debug.Log("onAdFinishedEvent - CCPA " + Vungle.getConsentStatus());    

        // setup listeners for Vungle events (optional)
        initializeEventHandlers();

        // initialize the Vungle SDK with your appID (required)
        Vungle.init(appID);
    }

    /// <summary>
    /// Setups the events that are sent from the Vungle plugin.
    /// </summary>
    private void initializeEventHandlers()
    {
        // Called before an add begins playing.
        Vungle.onAdStartedEvent += (placementID) => {
            Debug.Log("onAdStartedEvent " + placementID + " is starting!  Pause your game " 
                + " animation or sound here.");

            // Record the fact that the vungle ad for this placementID is not ready.
            placements[placementID] = false;
        };

        // Called just after an ad finishes
        Vungle.onAdFinishedEvent += (placementID, args) => {
            if (args.IsCompletedView)
            {
                if(null != PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.ADVERTISING_POPUP))
                {
                    PopupManager.Instance.GetSafePopupByType<AdvertisingPopup>(PopupManager.Popup_Type.ADVERTISING_POPUP).rewardAd();
                }   
            }

            // Log the finished ad data as passed by the  onAdFinishedEvent arguments
            Debug.Log("onAdFinishedEvent - placementID " + placementID + ", was call to action clicked:" + args.WasCallToActionClicked + ", is completed view:" + args.IsCompletedView);
            
        };
        
        // Called once the placement changes the playable state, signaling an ad is ready to play
        Vungle.adPlayableEvent += (placementID, adPlayable) => {
            Debug.Log("adPlayableEvent - Ad's playable state has been changed! placementID " + placementID + ". Now: " + adPlayable);

            // Record the fact that the vungle ad for placementID is now ready.
            placements[placementID] = adPlayable;
        };

        // Called when the SDK is initialized
        Vungle.onInitializeEvent += () => {
            Debug.Log("onInitializeEvent - SDK initialized");

            string gdpr_info = "GDPR_message-version";
            Vungle.updateConsentStatus(Vungle.Consent.Accepted, gdpr_info); // [optional] Allows you to update the GDPR status. Can be used pre-init to assign the consent status before the ad experience begins.
            Vungle.updateCCPAStatus(Vungle.Consent.Accepted); // [optional] Allows you to update the CCPA status. Can be used pre-init to assign the consent status before the ad experience begins.
        };
        
        // Called when we receive a log output from the SDK (useful for debugging)
        Vungle.onLogEvent += (log) => {
            Debug.Log("onLogEvent - Log: " + log);
        };

    }

    public void playVungle(int _index)
    {
        Vungle.playAd(placementIdList[_index]);
    }

    public void playVungle(Dictionary<string, object> options, int _index)
    {
        if (null == options)
            options = new Dictionary<string, object>();

        options["orientation"] = true;

        Vungle.playAd(options, placementIdList[_index]);
    }

    public void loadVungle(int _index)
    {
        Vungle.loadAd(placementIdList[_index]);   
    }

    public bool isAbleVungle(int _index)
    {
        return Vungle.isAdvertAvailable(placementIdList[_index]);    
    }    

    public void onPauseVungle()
    {
        Vungle.onPause();
    }

    public void onResumeVungle()
    {
        Vungle.onResume();
    }
}
