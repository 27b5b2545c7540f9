// Stand-in for ProCamera2D: the game camera that follows its targets, and its transitions, pan-and-zoom and bounds add-ons.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>On the game camera: at each LateUpdate it centres the camera (x, y) on the first of CameraTargets, unless its cinematics play.</summary>
    public class ProCamera2D : MonoBehaviour
    {
        static ProCamera2D instance;

        public static ProCamera2D Instance { get { return instance != null ? instance : (instance = FindObjectOfType<ProCamera2D>()); } }

        public List<Transform> CameraTargets = new List<Transform>();

        public Camera GameCamera { get { return GetComponent<Camera>(); } }

        void LateUpdate()
        {
            var cinematics = GetComponent<ProCamera2DCinematics>();
            if (CameraTargets.Count == 0 || CameraTargets[0] == null || (cinematics != null && cinematics.IsPlaying)) return;
            Vector3 target = CameraTargets[0].position;
            transform.position = new Vector3(target.x, target.y, transform.position.z);
        }
    }

    /// <summary>Touch pan and pinch zoom of the camera: it makes its pan target (PC2DPanTarget); no drag or pinch reaches it here.</summary>
    public class ProCamera2DPanAndZoom : MonoBehaviour
    {
        void Awake()
        {
            new GameObject("PC2DPanTarget");
        }
    }

    /// <summary>Keeps the camera inside numeric bounds: the home camera only follows its targets here, so there is nothing to clamp.</summary>
    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
    }

    /// <summary>The screen transitions: entering or exiting takes half a second, then calls the matching ended action.</summary>
    public class ProCamera2DTransitionsFX : MonoBehaviour
    {
        static ProCamera2DTransitionsFX instance;

        public static ProCamera2DTransitionsFX Instance { get { return instance != null ? instance : (instance = FindObjectOfType<ProCamera2DTransitionsFX>()); } }

        public Action OnTransitionEnterEnded;
        public Action OnTransitionExitEnded;

        public void TransitionEnter() { StartCoroutine(Transition(() => OnTransitionEnterEnded)); }

        public void TransitionExit() { StartCoroutine(Transition(() => OnTransitionExitEnded)); }

        IEnumerator Transition(Func<Action> ended)
        {
            yield return new WaitForSeconds(0.5f);
            ended()?.Invoke();
        }
    }
}
