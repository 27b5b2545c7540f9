/*
 * On Awake, keeps this object across scene loads and hands a new child object plus apiKey to
 * Bugsnag.createBugsnagInstance, then reports only errors.
 */
using UnityEngine;

namespace Fentaza.BugTracking
{
    public class TTBugTracking : MonoBehaviour
    {
        public string apiKey = string.Empty;

        void Awake()
        {
            if(Debug.isDebugBuild)
            {
                Debug.Log("TTBugTracking: Instantiating bug tracking");
            }
            GameObject bugsnagGameObject = new GameObject("Bugsnag GO");
            // The child is parented to this object on the next line, so it persists across scene
            // loads along with it.
            DontDestroyOnLoad(gameObject);
            bugsnagGameObject.transform.SetParent(transform);
            Bugsnag.createBugsnagInstance(bugsnagGameObject, apiKey);
            Bugsnag.NotifyLevel = Bugsnag.LogSeverity.Error;
        }
    }
}
