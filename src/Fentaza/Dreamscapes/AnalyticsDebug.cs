/*
 * Formats an analytics event name and its parameters into one multi-line colored string and passes
 * it to the CanvasAnalytics singleton. It does nothing when that instance is absent.
 */
using System.Collections.Generic;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// This script is responsible for logging the analytic event
    /// </summary>
    public class AnalyticsDebug
    {
        public const string prefix = "<color=\"#FFAA00\"><b>EVENT NAME</b></color> : ";

        public void Log( string eventName, Dictionary<string,object> content)
        {
            if (CanvasAnalytics.Instance == null)
            {
                return;
            }
            CanvasAnalytics.Instance.DebugAnalytics(FormatMessage(eventName, content));
        }

        private string FormatMessage(string eventName, Dictionary<string, object> content)
        {
            string message = prefix + eventName;
            message += "\nParameters:";
            // Each entry becomes a "key : value" line, in dictionary enumeration order. A null
            // dictionary throws here.
            foreach (var data in content)
            {
                message += "\n" + data.Key + " : " + data.Value;
            }

            return message;
        }


    }
}
