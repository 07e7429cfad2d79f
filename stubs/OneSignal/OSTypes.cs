// Stand-in for the OneSignal SDK's data types (notifications, in-app actions, state changes): plain fields.
using System.Collections.Generic;

/// <summary>
/// These classes keep only a few of the SDK's fields; others, such as the notification title, are
/// absent.
/// </summary>
public class OSNotificationPayload
{
    public string body;
    public Dictionary<string, object> additionalData;
}

public class OSNotification
{
    public OneSignal.OSInFocusDisplayOption displayType;
    public OSNotificationPayload payload;
}

public class OSNotificationAction
{
    public string actionID;
}

public class OSNotificationOpenedResult
{
    public OSNotificationAction action;
    public OSNotification notification;
}

public class OSInAppMessageAction
{
    public string clickName;
    public string clickUrl;
    public bool firstClick;
    public bool closesMessage;
}

public class OSPermissionState
{
    public int status;
}

public class OSPermissionStateChanges
{
    public OSPermissionState to;
    public OSPermissionState from;
}

public class OSSubscriptionState
{
    public string userId;
    public bool subscribed;
}

public class OSSubscriptionStateChanges
{
    public OSSubscriptionState to;
    public OSSubscriptionState from;
}

public class OSEmailSubscriptionState
{
    public string emailUserId;
    public string emailAddress;
}

public class OSEmailSubscriptionStateChanges
{
    public OSEmailSubscriptionState to;
    public OSEmailSubscriptionState from;
}
