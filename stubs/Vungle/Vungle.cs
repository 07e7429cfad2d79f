// Stand-in for the Vungle ads SDK: init reports ready; a loaded placement becomes playable; playing one reports a completed view at once.
using System;
using System.Collections.Generic;

public class AdFinishedEventArgs : EventArgs
{
    public bool WasCallToActionClicked { get; set; }
    public bool IsCompletedView { get; set; }
}

public static class Vungle
{
    public enum Consent
    {
        Undefined = 0,
        Accepted = 1,
        Denied = 2,
    }

    static readonly HashSet<string> _loaded = new HashSet<string>();
    static Consent _consent;
    static Consent _ccpa;

    public static event Action<string> onAdStartedEvent;
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<string, bool> adPlayableEvent;
    public static event Action onInitializeEvent;
    public static event Action<string> onLogEvent;

    public static void updateConsentStatus(Consent consent, string version = "1.0")
    {
        _consent = consent;
    }

    public static void updateCCPAStatus(Consent consent)
    {
        _ccpa = consent;
    }

    public static Consent getConsentStatus()
    {
        return _consent;
    }

    public static Consent getCCPAStatus()
    {
        return _ccpa;
    }

    public static void init(string appId)
    {
        if (onInitializeEvent != null)
            onInitializeEvent();
    }

    public static void loadAd(string placementId)
    {
        _loaded.Add(placementId);
        if (adPlayableEvent != null)
            adPlayableEvent(placementId, true);
    }

    public static bool isAdvertAvailable(string placementId)
    {
        return _loaded.Contains(placementId);
    }

    public static void playAd(string placementId)
    {
        playAd(null, placementId);
    }

    /// <summary>
    /// Options are ignored, and a placement that was never loaded still fires a start and a
    /// completed finish, whereas the SDK plays only an available ad.
    /// </summary>
    public static void playAd(Dictionary<string, object> options, string placementId)
    {
        _loaded.Remove(placementId);
        if (onAdStartedEvent != null)
            onAdStartedEvent(placementId);
        if (onAdFinishedEvent != null)
            onAdFinishedEvent(placementId, new AdFinishedEventArgs { IsCompletedView = true });
    }

    public static void onPause()
    {
    }

    public static void onResume()
    {
    }
}
