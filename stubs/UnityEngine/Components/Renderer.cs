// Stand-in for UnityEngine.Renderer and its kinds (SpriteRenderer, LineRenderer, TrailRenderer, MeshRenderer): drawing values only.
using System;

namespace UnityEngine
{
    /// <summary>Base of the renderers: enabled flag and sorting values. Nothing is drawn.</summary>
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private string m_SortingLayerName = "Default";
        [SerializeField] private int m_SortingOrder;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        public string sortingLayerName { get => m_SortingLayerName; set => m_SortingLayerName = value ?? "Default"; }

        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
    }

    /// <summary>Shows a Sprite tinted by color.</summary>
    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }

        public Color color { get => m_Color; set => m_Color = value; }
    }

    /// <summary>A polyline through positionCount points.</summary>
    public class LineRenderer : Renderer
    {
        [SerializeField] private Vector3[] m_Positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

        /// <summary>The number of points; growing it adds points at the origin, shrinking drops the last ones.</summary>
        public int positionCount
        {
            get => m_Positions.Length;
            set => Array.Resize(ref m_Positions, Math.Max(0, value));
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Length)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            m_Positions[index] = position;
        }
    }

    /// <summary>A trail behind a moving object; Clear forgets the points laid so far (none are kept here).</summary>
    public class TrailRenderer : Renderer
    {
        public void Clear()
        {
        }
    }

    /// <summary>Draws a mesh (values only).</summary>
    public class MeshRenderer : Renderer
    {
    }
}
