/*
 * Builds a canvas once, kept across scene loads, and puts each logged message at the top of its
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Debug overlay that lists the analytics events logged, newest first.
    /// </summary>
    public class CanvasAnalytics : MonoBehaviour
    {
        private const int MaxLength = 2000;

        public static CanvasAnalytics Instance { get; private set; }

        private Text text;

        public static void Create()
        {
            // A second Create keeps the first canvas, so all messages land on one text.
            if (Instance != null)
            {
                return;
            }
            var canvas = new GameObject("CanvasAnalytics", typeof(RectTransform), typeof(Canvas));
            DontDestroyOnLoad(canvas);
            Instance = canvas.AddComponent<CanvasAnalytics>();
            var log = new GameObject("Log", typeof(RectTransform));
            log.transform.SetParent(canvas.transform, false);
            Instance.text = log.AddComponent<Text>();
        }

        public void DebugAnalytics(string message)
        {
            // Past MaxLength characters the oldest end is cut: 2,010 characters keep the first
            // 2,000.
            string all = message + "\n" + text.text;
            text.text = all.Length > MaxLength ? all.Substring(0, MaxLength) : all;
        }
    }
}
