/*
 * Lets a UI event post the configured notification, with this component as sender and, for
 * toggles, the on/off value as data.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class NotificationSender : MonoBehaviour {
    public string notificationName;

    public void PostNotification()
    {
        NotificationCenter.DefaultCenter().PostNotification(this, notificationName);
    }

    public void PostNotification(bool isOn)
    {
        NotificationCenter.DefaultCenter().PostNotification(this, notificationName, isOn);
    }
}
