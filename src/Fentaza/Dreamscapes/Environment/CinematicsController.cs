/*
 * Wraps the ProCamera2D cinematics extension so cinematics can be played and stopped from the
 * inspector. Awake fetches the cinematics, pan-and-zoom and numeric-boundary components from the
 * ProCamera2D singleton, and OnEnable and OnDisable then subscribe and unsubscribe handlers, which
 * relies on Awake having run first. While a cinematic runs, the injected pathfinding agent is
 * deactivated and pan-zoom and boundaries are switched off; all three are turned back on when it
 * finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Com.LuisPedroFonseca.ProCamera2D;
using Zenject;
using AdvancedInspector;

namespace Fentaza.Dreamscapes.Environment
{
    public class CinematicsController : MonoBehaviour
    {
        /// <summary>
        /// Reference size that CreateTarget divides the current orthographic size by to get a
        /// relative zoom.
        /// </summary>
        const float DefaultOrthoCamSize = 5;

        [Inject]
        private ProCamera2D proCamera2D;

        [SerializeField]
        private CinematicsModel cinematicsModel;

        private ProCamera2DCinematics cinematics;
        private ProCamera2DPanAndZoom panAndZoom;
        private ProCamera2DNumericBoundaries boundaries;

        [Inject]
        private PathfindingAgent _ameliaPathAgent;

        public ProCamera2DCinematics Cinematics
        {
            get
            {
                return cinematics;
            }
        }

        public bool IsPlaying
        {
            get
            {
                // Returns false rather than throwing when the cinematics component was not found.
                if (Cinematics == null)
                    return false;
                return Cinematics.IsPlaying;
            }
        }

        [Inspect]
        public void Play()
        {
            Cinematics.Play();
        }

        [Inspect]
        public void Stop()
        {
            Cinematics.Stop();
        }

        /// <summary>
        /// Finishes once the target-reached event reports index targetsCount - 1 or higher: with 3
        /// targets, index 2 ends it, and with 0 or fewer, any first event does. The temporary
        /// listener is removed afterwards so it does not pile up on the event.
        /// </summary>
        IEnumerator WaitTargetsReached(int targetsCount)
        {
            var isFinished = false;

            var del = new UnityAction<int>((x) =>
            {
                Debug.Log(x);

                if (x + 1 >= targetsCount)
                {
                    isFinished = true;
                }
            });

            Cinematics.OnCinematicTargetReached.AddListener(del);

            while (!isFinished)
            {
                yield return null;
            }

            Cinematics.OnCinematicTargetReached.RemoveListener(del);
        }

        CinematicTarget CreateTarget(Transform trans, float duration = 1f, float zoom = 1f, EaseType easeType = EaseType.EaseOut)
        {
            // Zoom scales the requested factor by the current size over the default: at size 10
            // with zoom 1, it is 10 / 5 * 1 = 2.
            return new CinematicTarget
            {
                TargetTransform = trans,
                EaseInDuration = duration,
                Zoom = ProCamera2D.Instance.GameCamera.orthographicSize / DefaultOrthoCamSize * zoom,
                EaseType = easeType
            };
        }

        void Awake()
        {
            cinematics = ProCamera2D.Instance.GetComponent<ProCamera2DCinematics>();
            panAndZoom = ProCamera2D.Instance.GetComponent<ProCamera2DPanAndZoom>();
            boundaries = ProCamera2D.Instance.GetComponent<ProCamera2DNumericBoundaries>();
        }

        void OnEnable()
        {
            Cinematics.OnCinematicStarted.AddListener(OnCinematicsStarted);
            Cinematics.OnCinematicTargetReached.AddListener(OnCinematicTargetReached);
            Cinematics.OnCinematicFinished.AddListener(OnCinematicFinished);
        }

        void OnDisable()
        {
            Cinematics.OnCinematicStarted.RemoveListener(OnCinematicsStarted);
            Cinematics.OnCinematicTargetReached.RemoveListener(OnCinematicTargetReached);
            Cinematics.OnCinematicFinished.RemoveListener(OnCinematicFinished);
        }

        void OnCinematicsStarted()
        {
            _ameliaPathAgent.Deactivate();
            panAndZoom.enabled = false;
            boundaries.enabled = false;
        }

        void OnCinematicTargetReached(int index)
        {
        }

        void OnCinematicFinished()
        {
            _ameliaPathAgent.Activate();
            panAndZoom.enabled = true;
            boundaries.enabled = true;
        }
    }
}
