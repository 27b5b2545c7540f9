// Stand-in for UnityEngine.Camera: Camera.main and the screen/viewport/world point mappings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A camera looking along its transform's forward (+z when unrotated), with its transform's up as screen up.
    /// Mapping (viewport v = screen / (Screen.width, Screen.height), origin bottom-left; a point's z is its
    /// distance in front of the camera along forward):
    ///   orthographic: world = position + right * (v.x - 0.5) * 2 * halfWidth + up * (v.y - 0.5) * 2 * halfHeight
    ///                 + forward * z, with halfHeight = orthographicSize and halfWidth = halfHeight * aspect;
    ///   perspective: the same with halfHeight = z * tan(fieldOfView / 2) (the view widens with distance).
    /// aspect = Screen.width / Screen.height. WorldTo... is the inverse. Camera.main is the first enabled camera
    /// (in enabling order) on an active object tagged "MainCamera". A camera also evaluates the CullingGroups that
    /// target it, at LateUpdate.
    /// </summary>
    public class Camera : Behaviour
    {
        private static readonly List<Camera> enabledCameras = new List<Camera>();

        static Camera()
        {
            Engine.Resetting += () => enabledCameras.Clear();
        }

        [SerializeField] private bool m_Orthographic = true;
        [SerializeField] private float m_OrthographicSize = 5f;
        [SerializeField] private float m_FieldOfView = 60f;
        [SerializeField] private float m_NearClipPlane = 0.3f;
        [SerializeField] private float m_FarClipPlane = 1000f;

        /// <summary>The first enabled camera tagged "MainCamera", or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (var camera in enabledCameras)
                {
                    if (camera != null && camera.isActiveAndEnabled && camera.CompareTag("MainCamera"))
                        return camera;
                }
                return null;
            }
        }

        public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
        public float nearClipPlane { get => m_NearClipPlane; set => m_NearClipPlane = value; }
        public float farClipPlane { get => m_FarClipPlane; set => m_FarClipPlane = value; }

        public float aspect => (float)Screen.width / Screen.height;

        private void OnEnable()
        {
            if (!enabledCameras.Contains(this))
                enabledCameras.Add(this);
        }

        private void OnDisable()
        {
            enabledCameras.Remove(this);
        }

        private void LateUpdate()
        {
            CullingGroup.EvaluateFor(this);
        }

        /// <summary>Half the view's height at a distance in front of the camera.</summary>
        internal float HalfHeightAt(float distance) =>
            m_Orthographic ? m_OrthographicSize : MathF.Abs(distance) * MathF.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeightAt(position.z);
            float halfWidth = halfHeight * aspect;
            var t = transform;
            var rotation = t.rotation;
            var local = new Vector3((position.x - 0.5f) * 2f * halfWidth, (position.y - 0.5f) * 2f * halfHeight, position.z);
            return t.position + rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var t = transform;
            var local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfHeight = HalfHeightAt(local.z);
            float halfWidth = halfHeight * aspect;
            if (halfHeight == 0f)
                return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / (2f * halfWidth) + 0.5f, local.y / (2f * halfHeight) + 0.5f, local.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position) =>
            new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);

        public Vector3 ViewportToScreenPoint(Vector3 position) =>
            new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);

        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));

        /// <summary>A ray from the near plane through the screen point, along the view direction.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            var viewport = ScreenToViewportPoint(position);
            var near = ViewportToWorldPoint(new Vector3(viewport.x, viewport.y, m_NearClipPlane));
            var direction = m_Orthographic ? transform.forward : near - transform.position;
            return new Ray(near, direction);
        }
    }
}
