using HedgehogTeam.EasyTouch;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// A component of a home object that answers a simple tap on it (InteractableController hands the tap on).
    /// </summary>
    public interface ISimpleTapHandler
    {
        void OnSimpleTap(Gesture gesture);
    }
}
