// Stand-in for UnityEngine.Rendering.SortingGroup: the sorting values a group of renderers shares.
namespace UnityEngine.Rendering
{
    /// <summary>Sorts the renderers below it as one; it holds the values only.</summary>
    public class SortingGroup : Behaviour
    {
        [SerializeField] private int m_SortingOrder;

        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
    }
}
