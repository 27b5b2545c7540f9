/*
 * Turns EasyTouch gestures on scene objects into requests to enter the environment's Decorate
 * state. Initialize must run first: it replaces any existing EasyTouch object with a new one
 * configured from GestureSettings. Activate and Deactivate add and remove the four gesture
 * handlers, so calls should be paired to avoid double subscriptions. Simple taps are always passed
 * to the picked object's ISimpleTapHandler components. The configured DecorateTrigger then picks
 * which gesture leads to Decorate. A long tap goes through a timed fill bar first, and
 * OnLongTapEnd hides that bar again.
 */
using System;
using AdvancedInspector;
using Dreamscapes.Quest;
using HedgehogTeam.EasyTouch;
using Vellaro.Extension;
using Fentaza.Dreamscapes.Environment.UI;
using UnityEngine;
using Zenject;
using EasyTouch = HedgehogTeam.EasyTouch.EasyTouch;

namespace Fentaza.Dreamscapes.Environment
{
    public class InteractableController : IInitializable, IActivatable, IDeactivatable
    {
        /// <summary>
        /// Serialized configuration handed in through the constructor and only read afterwards.
        /// </summary>
        [Serializable]
        public class DataSettings
        {
            /// <summary>
            /// Each gesture handler compares against one specific value, so None turns off every
            /// decoration path while simple-tap forwarding keeps working.
            /// </summary>
            [SerializeField] private Trigger decorateTrigger;
            [SerializeField] private GestureSettings gestureSettings;
            [SerializeField] private LongTapCircleSettings longTapCircleSettings;
            public Trigger DecorateTrigger => decorateTrigger;
            public GestureSettings GestureSettings => gestureSettings;
            public LongTapCircleSettings LongTapCircleSettings => longTapCircleSettings;
        }
        
        public enum Trigger
        {
            None,
            SimpleTap,
            LongTap,
            DoubleTap
        }
        /// <summary>
        /// The first four values are copied into the EasyTouch component once in
        /// InitializeEasyTouch. LongTapHoldTime is read again on every long tap.
        /// </summary>
        [Serializable]
        public class GestureSettings
        {
            public LayerMask ValidLayers;
            public float StationaryTolerance = 15;
            public float DoubleTapDetectionTime = 0.3f;
            public float LongTapDetectionTime = 0.25f;
            /// <summary>
            /// Seconds the fill bar takes to fill before Decorate is attempted.
            /// </summary>
            public float LongTapHoldTime = 1;
        }
        [Serializable]
        public class LongTapCircleSettings
        {
            /// <summary>
            /// Fraction of the screen size used to offset the fill bar from the touch. For example,
            /// 0.1 on a 1920-pixel-wide screen gives 192 pixels passed to ByX.
            /// </summary>
            [Group("Distance")][Descriptor(Name = "X")]
            [RangeValue(-0.5f, 0.5f), Tooltip("Based on Screen Width")]
            public float XDistance;
            
            [Group("Distance")][Descriptor(Name = "Y")]
            [RangeValue(-0.5f, 0.5f), Tooltip("Based on Screen Height")]
            public float YDistance;
        }
        
        private readonly DataSettings dataSettings;
        [Inject] private EnvironmentStateHandler stateHandler;
        [Inject] private BookKeepingDecorationData decorationData;
        [Inject] private DecorationsManager decorationsManager;
        [Inject] private NewDecorateFillBar decorateFillBar;
        [Inject] private IQuestDataProvider questDatabase;

        public InteractableController(DataSettings dataSettings)
        {
            this.dataSettings = dataSettings;
        }
        
        public void Initialize()
        {
            InitializeEasyTouch();
        }

        public void Activate()
        {
            EasyTouch.On_SimpleTap += OnSimpleTap;

            EasyTouch.On_LongTapStart += OnLongTapStart;
            EasyTouch.On_LongTapEnd += OnLongTapEnd;
            
            EasyTouch.On_DoubleTap += OnDoubleTap;
        }

        public void Deactivate()
        {
            EasyTouch.On_SimpleTap -= OnSimpleTap;
            
            EasyTouch.On_LongTapStart -= OnLongTapStart;
            EasyTouch.On_LongTapEnd -= OnLongTapEnd;
            
            EasyTouch.On_DoubleTap -= OnDoubleTap;
        }

        /// <summary>
        /// Guards are checked in order: a decoration object, an active quest state, redecoration
        /// allowed, and a quest goal of Decorate. Only when all pass does the state change,
        /// carrying the quest id.
        /// </summary>
        private void Decorate(DecorationObject decorationObject)
        {
            if (decorationObject == null)
                return;
            if (decorationObject.ActiveQuestState == null)
                return;
            
            // This logs a warning, unlike the silent returns around it.
            if (!decorationsManager.CanRedecorate(decorationObject.ActiveQuestState))
            {
                Debug.LogWarning("Can't redecorate, quest not yet finished");
                return;
            }
            
            if (questDatabase.GetItemById(decorationObject.ActiveQuestState.QuestId).Goal != Quest.GoalType.Decorate)
                return;
            
            stateHandler.ChangeState(EnvironmentStates.Decorate, decorationObject.ActiveQuestState.QuestId, false);
        }

        /// <summary>
        /// Applies the same first three guards as Decorate but not the goal check. That check
        /// happens later, when Decorate runs from the tween callback.
        /// </summary>
        private void ShowCircularUI(DecorationObject decorationObject)
        {
            if (decorationObject == null)
            {
                Debug.Log("ShowCircularUI fail, decorationObject == null");
                return;
            }
            
            if (decorationObject.ActiveQuestState == null)
                return;
            
            if (!decorationsManager.CanRedecorate(decorationObject.ActiveQuestState))
            {
                Debug.LogWarning("Can't redecorate, quest not yet finished");
                return;
            }
            
            decorateFillBar.Activate(true);
            // The position comes from Input.mousePosition in screen pixels, not from the gesture.
            var inputPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            inputPosition = inputPosition
                .ByX(dataSettings.LongTapCircleSettings.XDistance * Screen.width)
                .ByY(dataSettings.LongTapCircleSettings.YDistance *Screen.height);

            decorateFillBar.SetPosition(inputPosition);
            // Decorate runs in the completion callback and checks its guards again at that moment,
            // not at the moment the tap started.
            decorateFillBar.TweenSlider(dataSettings.GestureSettings.LongTapHoldTime, () =>
            {
                decorateFillBar.Activate(false);
                Decorate(decorationObject);
            });
            
        }
        
        private void InitializeEasyTouch()
        {
            // Unity's Destroy is deferred to the end of the frame, so the old EasyTouch object
            // still exists while the new one is created.
            var easyTouchInstance = UnityEngine.Object.FindObjectOfType<EasyTouch>();
            if (easyTouchInstance != null)
            {
                GameObject.Destroy(easyTouchInstance.gameObject);
            }

            var newObject = new GameObject("EasyTouch");
            // This fresh component receives all the settings below, so an earlier object's
            // configuration never carries over.
            easyTouchInstance = newObject.AddComponent<EasyTouch>();

            easyTouchInstance.enable2D = true;
            easyTouchInstance.pickableLayers2D = dataSettings.GestureSettings.ValidLayers;
            // Uses the time-based mode, so doubleTapTime sets how soon a second tap must follow.
            easyTouchInstance.doubleTapDetection = EasyTouch.DoubleTapDetection.ByTime;

            easyTouchInstance.StationaryTolerance = dataSettings.GestureSettings.StationaryTolerance;
            easyTouchInstance.doubleTapTime = dataSettings.GestureSettings.DoubleTapDetectionTime;
            easyTouchInstance.longTapTime = dataSettings.GestureSettings.LongTapDetectionTime;
        }

        private void OnSimpleTap(Gesture gesture)
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("On Simple Tap");
            }
            if (gesture.pickedObject == null)
                return;
            
            // Every tap handler on the picked object runs before the decoration check, whatever
            // the trigger is.
            foreach (var tap in gesture.pickedObject.GetComponents<ISimpleTapHandler>())
            {
                tap.OnSimpleTap(gesture);
            }
            
            if (dataSettings.DecorateTrigger == Trigger.SimpleTap)
            {
                // GetComponentInParent also searches ancestors, so a tap on a child collider finds
                // its DecorationObject.
                var decorationObject = gesture.pickedObject.GetComponentInParent<DecorationObject>();
                Decorate(decorationObject);
            }
        }

        private void OnLongTapStart(Gesture gesture)
        {
            // Long-tap events are ignored entirely unless LongTap is the configured trigger.
            if (dataSettings.DecorateTrigger != Trigger.LongTap)
                return;
            
            if (gesture.pickedObject == null)
            {
                Debug.Log("OnLongTapStart Fail, gesture.pickedObject == null");
                return;
            }
            
            Debug.Log("OnLongTapStart Success");
            var decorationObject = gesture.pickedObject.GetComponentInParent<DecorationObject>();
            ShowCircularUI(decorationObject);
        }

        private void OnLongTapEnd(Gesture gesture)
        {
            if (dataSettings.DecorateTrigger != Trigger.LongTap)
                return;

            if (gesture.pickedObject == null)
                return;
            
            // Hides the fill bar when the finger lifts. The bar is only hidden when an object is
            // still picked.
            decorateFillBar.Activate(false);
        }
        
        private void OnDoubleTap(Gesture gesture)
        {
            if (dataSettings.DecorateTrigger != Trigger.DoubleTap)
                return;

            if (gesture.pickedObject == null)
                return;

            // Unlike the simple-tap path, double taps skip the ISimpleTapHandler forwarding and go
            // straight to Decorate.
            var decorationObject = gesture.pickedObject.GetComponentInParent<DecorationObject>();
            Decorate(decorationObject);
        }
    }
}
