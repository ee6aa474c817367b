/*
 * Initializes OneSignal push notifications at start with an app id, a Google project number and a
 * callback for incoming notifications.
 */
using System.Collections.Generic;
using UnityEngine;

public class PubNotification : MonoBehaviour {
    private string notify_api;
    private string notify_id;
	// Use this for initialization
	void Start () {
        notify_id = "YOUR_GOOGLE_PROJECT_NUMBER";
        notify_api = "YOUR_ONESIGNAL_APP_ID";
        OneSignal.Init(notify_api, notify_id, HandleNotification);
    }

    /// <summary>
    /// The parameters give the message text, any extra data and whether the app was active.
    /// </summary>
    private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {

    }
}
