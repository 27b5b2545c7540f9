using System;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.Events;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// Moves the home camera to a transform or a point through the camera's cinematics: it eases there over the
    /// duration, calls back, holds for the data's hold time, then the camera follows its targets again.
    /// </summary>
    public class NewCinematicsController
    {
        readonly SceneSettings sceneSettings;
        readonly DataSettings dataSettings;

        public NewCinematicsController(SceneSettings sceneSettings, DataSettings dataSettings)
        {
            this.sceneSettings = sceneSettings;
            this.dataSettings = dataSettings;
        }

        public void MoveCameraTo(Transform target, float duration, Action onFinished)
        {
            var cinematics = ProCamera2D.Instance.GetComponent<ProCamera2DCinematics>();
            cinematics.Stop();
            cinematics.CinematicTargets.Clear();
            cinematics.CinematicTargets.Add(new CinematicTarget { TargetTransform = target, EaseInDuration = duration, HoldDuration = dataSettings.HoldDuration });
            UnityAction<int> reached = null;
            reached = index =>
            {
                cinematics.OnCinematicTargetReached.RemoveListener(reached);
                if (onFinished != null) onFinished();
            };
            cinematics.OnCinematicTargetReached.AddListener(reached);
            cinematics.Play();
        }

        public void MoveCameraTo(Vector3 position, float duration)
        {
            sceneSettings.CameraTarget.position = position;
            MoveCameraTo(sceneSettings.CameraTarget, duration, null);
        }

        [Serializable]
        public class SceneSettings
        {
            /// <summary>Put at the point the camera is sent to.</summary>
            public Transform CameraTarget;
        }

        [Serializable]
        public class DataSettings
        {
            public float HoldDuration = 1f;
        }
    }
}
