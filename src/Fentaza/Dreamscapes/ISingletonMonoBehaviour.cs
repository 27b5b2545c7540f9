namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Marks a MonoBehaviour that keeps one instance.
    /// </summary>
    public interface ISingletonMonoBehaviour
    {
        bool isSingletonObject { get; }
    }
}
