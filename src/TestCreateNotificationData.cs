/*
 * Fills a NotificationWindow from serialized NotificationData at Start, with no null checks.
 * SayYes and QuitGame are public so events wired in the inspector can call them.
 */
using UnityEngine;
using Fentaza.Dreamscapes.UI;
using UnityEngine.Events;

public class TestCreateNotificationData : MonoBehaviour
{
    [SerializeField] private NotificationWindow window;
    [SerializeField] private NotificationData notificationData;

    public void SayYes()
    {
        Debug.Log("YES");
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    // Start is called before the first frame update
    void Start()
    {
        this.window.SetupData(this.notificationData);
    }
}
