// Stand-in for UnityEngine's 3D Collider and BoxCollider: shape values only (no 3D physics queries here).
namespace UnityEngine
{
    /// <summary>Base of the 3D colliders: an enabled flag.</summary>
    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    /// <summary>A box of size around center, in local space.</summary>
    public class BoxCollider : Collider
    {
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private Vector3 m_Size = Vector3.one;

        public Vector3 center { get => m_Center; set => m_Center = value; }

        public Vector3 size { get => m_Size; set => m_Size = value; }
    }
}
