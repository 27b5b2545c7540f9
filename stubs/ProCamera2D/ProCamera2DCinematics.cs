// Stand-in for ProCamera2D's cinematics add-on: the camera travels to each cinematic target in turn, holds there, then gives the camera back.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum EaseType { EaseOut }

    public class CinematicTarget
    {
        public Transform TargetTransform;
        public float EaseInDuration;
        public float HoldDuration;
        public float Zoom = 1f;
        public EaseType EaseType;
    }

    /// <summary>
    /// Play moves the camera (x, y) to each target over its EaseInDuration (eased out), reports the target reached, holds
    /// it for its HoldDuration and goes on; after the last it reports finished. Stop ends a playing cinematic at once.
    /// </summary>
    public class ProCamera2DCinematics : MonoBehaviour
    {
        public List<CinematicTarget> CinematicTargets = new List<CinematicTarget>();

        public UnityEvent OnCinematicStarted = new UnityEvent();
        public UnityEvent<int> OnCinematicTargetReached = new UnityEvent<int>();
        public UnityEvent OnCinematicFinished = new UnityEvent();

        public bool IsPlaying { get; private set; }

        public void Play()
        {
            if (IsPlaying) return;
            IsPlaying = true;
            OnCinematicStarted.Invoke();
            StartCoroutine(Run());
        }

        public void Stop()
        {
            if (!IsPlaying) return;
            StopAllCoroutines();
            Finish();
        }

        IEnumerator Run()
        {
            for (int i = 0; i < CinematicTargets.Count; i++)
            {
                CinematicTarget target = CinematicTargets[i];
                Vector3 from = transform.position;
                for (float time = 0f; time < target.EaseInDuration; time += Time.deltaTime)
                {
                    float t = time / target.EaseInDuration;
                    MoveTo(Vector3.Lerp(from, target.TargetTransform.position, 1f - (1f - t) * (1f - t)));
                    yield return null;
                }
                MoveTo(target.TargetTransform.position);
                OnCinematicTargetReached.Invoke(i);
                yield return new WaitForSeconds(target.HoldDuration);
            }
            Finish();
        }

        void MoveTo(Vector3 point)
        {
            transform.position = new Vector3(point.x, point.y, transform.position.z);
        }

        void Finish()
        {
            IsPlaying = false;
            OnCinematicFinished.Invoke();
        }
    }
}
