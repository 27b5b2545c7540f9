// Stand-in for Ultimate Isometric Toolkit: IsoTransform, an object's place in iso space (x, z on the ground, y up).
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using UnityEngine;

namespace Assets.UltimateIsometricToolkit.Scripts.Core
{
    /// <summary>The iso position is the transform's position seen through Isometric, so either may be moved.</summary>
    public class IsoTransform : MonoBehaviour
    {
        [SerializeField] Vector3 size = Vector3.one;

        public Vector3 Position
        {
            get { return Isometric.UnityToIsoSpace(transform.position); }
            set { transform.position = Isometric.IsoToUnitySpace(value); }
        }

        public Vector3 Size { get { return size; } set { size = value; } }

        public void Translate(Vector3 delta)
        {
            Position += delta;
        }
    }
}
