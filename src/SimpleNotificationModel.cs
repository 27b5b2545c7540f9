/*
 * Passes a serialized NotificationData to its NotificationWindow in Awake, and does nothing when
 * either reference is unset.
 */
using Fentaza.Dreamscapes.UI;
using UnityEngine;

public class SimpleNotificationModel : MonoBehaviour
{
    [SerializeField] private NotificationData notificationData;
    [SerializeField] private NotificationWindow notificationWindow;
    
    void Awake()
    {
        if (this.notificationData == null || notificationWindow == null) return;
        this.notificationWindow.SetupData(this.notificationData);
    }
}
