namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// A state or controller of the home that starts acting when activated.
    /// </summary>
    public interface IActivatable
    {
        void Activate();
    }
}
