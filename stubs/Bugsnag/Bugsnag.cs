// Stand-in for the Bugsnag crash reporter: the notifier component and its notify level; nothing is sent.
using UnityEngine;

public class Bugsnag : MonoBehaviour
{
    public enum LogSeverity { Log, Warning, Assert, Error, Exception }

    public static LogSeverity NotifyLevel { get; set; } = LogSeverity.Exception;

    /// <summary>Puts the notifier on the object.</summary>
    public static void createBugsnagInstance(GameObject go, string apiKey)
    {
        go.AddComponent<Bugsnag>();
    }
}
