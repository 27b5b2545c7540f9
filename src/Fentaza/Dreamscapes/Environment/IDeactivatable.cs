namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// A state or controller of the home that stops acting when deactivated.
    /// </summary>
    public interface IDeactivatable
    {
        void Deactivate();
    }
}
