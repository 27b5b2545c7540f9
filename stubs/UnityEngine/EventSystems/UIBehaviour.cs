// Stand-in for UnityEngine.EventSystems.UIBehaviour: the MonoBehaviour base of UI components.
namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components: overridable lifecycle messages and IsActive (active and enabled).</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        public virtual bool IsActive() => isActiveAndEnabled;
    }
}
