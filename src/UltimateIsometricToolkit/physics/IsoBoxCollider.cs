/*
 * An isometric box collider backed by a Unity BoxCollider. Size and Center live in serialized
 * fields, and their setters push values to the BoxCollider once one exists. When the collider is
 * created, a zero size falls back to the IsoTransform's size. Draw renders a green wire cube at
 * the IsoTransform position offset by Center.
 */
using Assets.UltimateIsometricToolkit.Scripts.External;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using Fentaza.Dreamscapes.Environment;
using UnityEngine;

namespace UltimateIsometricToolkit.physics
{
    [AddComponentMenu("UIT/Physics/IsoBoxCollider")]
    public class IsoBoxCollider : IsoCollider
    {

        [UnityEngine.HideInInspector] [UnityEngine.SerializeField] private Vector3 _size = Vector3.zero;
        [UnityEngine.HideInInspector] [UnityEngine.SerializeField] private Vector3 _center = Vector3.zero;

        [ExposeProperty]
        public Vector3 Size
        {
            get { return _size; }
            set
            {
                // Each axis is clamped to at least 0, so (-1,2,3) becomes (0,2,3).
                _size = new Vector3(Mathf.Clamp(value.x, 0, float.PositiveInfinity),
                                    Mathf.Clamp(value.y,0,float.PositiveInfinity),
                                    Mathf.Clamp(value.z,0,float.PositiveInfinity));
                if (BoxCollider != null)
                    BoxCollider.size = _size;
            }
        }

        [ExposeProperty]
        public Vector3 Center
        {
            get { return _center; }
            set
            {
                _center = value;
                if (BoxCollider != null)
                    BoxCollider.center = value;
            }
        }

        private BoxCollider BoxCollider
        {
            get
            {
                // Null until the base Collider is a BoxCollider. In that case the setters only
                // store values.
                return Collider as BoxCollider;
            }
        }

        protected override Collider instantiateCollider(GameObject obj)
        {
            var boxCollider = obj.AddComponent<BoxCollider>();
            // Zero means unset, so the IsoTransform's size is used.
            Size = Size == Vector3.zero ? IsoTransform.Size : Size;
            Center = _center;
            // Writing directly to the new component keeps it sized even if Collider does not yet
            // refer to it.
            boxCollider.size = Size;
            boxCollider.center = Center;

            return boxCollider;
        }

        /// <summary>
        /// Draw assigns Size, so drawing can replace a zero stored size with the IsoTransform's
        /// size.
        /// </summary>
        public override void Draw()
        {
            base.Draw();
            Gizmos.color = Color.green;
            // A zero size takes the IsoTransform's size when there is one.
            Size = Size == Vector3.zero && IsoTransform != null ? IsoTransform.Size : Size;
            if(IsoTransform != null)
                GizmosExtension.DrawIsoWireCube(IsoTransform.Position + Center, Size); 
        }
    }
}
