// Stand-in for the OneSignal push SDK: handlers are kept, no push ever arrives; the player id comes from STUB_PUSH_ID (default "stub-player").
using System;
using System.Collections.Generic;

public class OneSignal : UnityEngine.MonoBehaviour
{
    public enum OSInFocusDisplayOption
    {
        None,
        InAppAlert,
        Notification,
    }

    public delegate void NotificationReceived(OSNotification notification);
    public delegate void NotificationOpened(OSNotificationOpenedResult result);
    public delegate void InAppMessageClicked(OSInAppMessageAction action);
    public delegate void IdsAvailableCallback(string playerID, string pushToken);
    public delegate void PermissionObservable(OSPermissionStateChanges stateChanges);
    public delegate void SubscriptionObservable(OSSubscriptionStateChanges stateChanges);
    public delegate void EmailSubscriptionObservable(OSEmailSubscriptionStateChanges stateChanges);
    public delegate void OnPostNotificationSuccess(Dictionary<string, object> response);
    public delegate void OnPostNotificationFailure(Dictionary<string, object> response);

    public class UnityBuilder
    {
        internal NotificationReceived notificationReceivedDelegate;
        internal NotificationOpened notificationOpenedDelegate;
        internal InAppMessageClicked inAppMessageClickDelegate;

        public UnityBuilder HandleNotificationReceived(NotificationReceived inNotificationReceivedDelegate)
        {
            notificationReceivedDelegate = inNotificationReceivedDelegate;
            return this;
        }

        public UnityBuilder HandleNotificationOpened(NotificationOpened inNotificationOpenedDelegate)
        {
            notificationOpenedDelegate = inNotificationOpenedDelegate;
            return this;
        }

        public UnityBuilder HandleInAppMessageClicked(InAppMessageClicked inInAppMessageClickedDelegate)
        {
            inAppMessageClickDelegate = inInAppMessageClickedDelegate;
            return this;
        }

        public void EndInit()
        {
            builder = this;
        }
    }

    static UnityBuilder builder;

    public static OSInFocusDisplayOption inFocusDisplayType { get; set; }

    public static event PermissionObservable permissionObserver;
    public static event SubscriptionObservable subscriptionObserver;
    public static event EmailSubscriptionObservable emailSubscriptionObserver;

    /// <summary>
    /// The app id and project number are ignored, and nothing is registered with the push service.
    /// </summary>
    public static UnityBuilder StartInit(string appID, string googleProjectNumber = null)
    {
        return new UnityBuilder();
    }

    public static void IdsAvailable(IdsAvailableCallback inIdsAvailableDelegate)
    {
        string id = Environment.GetEnvironmentVariable("STUB_PUSH_ID");
        if (inIdsAvailableDelegate != null)
            inIdsAvailableDelegate(string.IsNullOrEmpty(id) ? "stub-player" : id, null);
    }

    public static void PostNotification(Dictionary<string, object> data, OnPostNotificationSuccess inOnPostNotificationSuccess, OnPostNotificationFailure inOnPostNotificationFailure)
    {
        // Accepted and never delivered.
        if (inOnPostNotificationSuccess != null)
            inOnPostNotificationSuccess(new Dictionary<string, object>());
    }

    /// <summary>
    /// Tags are dropped here; the SDK sends them to the OneSignal server for this player.
    /// </summary>
    public static void SendTags(Dictionary<string, string> tags)
    {
    }

    /// <summary>
    /// Nothing changes here; the SDK turns push delivery for this device on or off.
    /// </summary>
    public static void SetSubscription(bool enable)
    {
    }
}
