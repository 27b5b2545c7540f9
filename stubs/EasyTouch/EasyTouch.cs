// Stand-in for HedgehogTeam's EasyTouch: the gesture component that turns the touches of Input into simple, double and long taps on the 2D collider under the finger.
using System;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    /// <summary>A gesture and the object picked under it (a 2D collider on the pickable layers; null elsewhere).</summary>
    public class Gesture
    {
        public Vector2 position;
        public GameObject pickedObject;
    }

    /// <summary>
    /// Each frame reads the first touch: a touch held within StationaryTolerance pixels for longTapTime seconds starts a
    /// long tap (On_LongTapStart) that its release ends (On_LongTapEnd); a shorter touch is a simple tap, or a double tap
    /// when it ends within doubleTapTime of the simple tap before it.
    /// </summary>
    public class EasyTouch : MonoBehaviour
    {
        public enum DoubleTapDetection
        {
            BySystem,
            ByTime
        }

        public delegate void TouchHandler(Gesture gesture);

        public static event TouchHandler On_SimpleTap;
        public static event TouchHandler On_DoubleTap;
        public static event TouchHandler On_LongTapStart;
        public static event TouchHandler On_LongTapEnd;

        static EasyTouch()
        {
            Engine.Resetting += () => On_SimpleTap = On_DoubleTap = On_LongTapStart = On_LongTapEnd = null;
        }

        public bool enable2D;
        public LayerMask pickableLayers2D;
        public DoubleTapDetection doubleTapDetection;
        public float StationaryTolerance = 15;
        public float doubleTapTime = 0.3f;
        public float longTapTime = 1f;

        Gesture current;
        float startTime;
        bool isLongTap;
        float lastTapTime = float.NegativeInfinity;

        void Update()
        {
            if (Input.touchCount == 0) return;
            Touch touch = Input.GetTouch(0);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    current = new Gesture { position = touch.position, pickedObject = Pick(touch.position) };
                    startTime = Time.time;
                    isLongTap = false;
                    break;
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    if (current != null && !isLongTap && Time.time - startTime >= longTapTime
                        && Vector2.Distance(touch.position, current.position) <= StationaryTolerance)
                    {
                        isLongTap = true;
                        On_LongTapStart?.Invoke(current);
                    }
                    break;
                case TouchPhase.Ended:
                    if (current == null) break;
                    Gesture gesture = current;
                    current = null;
                    if (isLongTap)
                        On_LongTapEnd?.Invoke(gesture);
                    else if (doubleTapDetection == DoubleTapDetection.ByTime && Time.time - lastTapTime <= doubleTapTime)
                    {
                        lastTapTime = float.NegativeInfinity;
                        On_DoubleTap?.Invoke(gesture);
                    }
                    else
                    {
                        lastTapTime = Time.time;
                        On_SimpleTap?.Invoke(gesture);
                    }
                    break;
            }
        }

        GameObject Pick(Vector2 screenPoint)
        {
            if (!enable2D || Camera.main == null) return null;
            Collider2D collider = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(screenPoint), pickableLayers2D);
            return collider == null ? null : collider.gameObject;
        }
    }
}
