// Stand-in for UnityEngine.EventSystems.BaseRaycaster: the raycasters the EventSystem asks, registered while enabled.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>A source of RaycastResults; an active, enabled raycaster is listed for EventSystem.RaycastAll.</summary>
    public abstract class BaseRaycaster : UIBehaviour
    {
        private static readonly List<BaseRaycaster> raycasters = new List<BaseRaycaster>();

        static BaseRaycaster()
        {
            Engine.Resetting += () => raycasters.Clear();
        }

        internal static IReadOnlyList<BaseRaycaster> All => raycasters;

        public abstract Camera eventCamera { get; }

        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!raycasters.Contains(this))
                raycasters.Add(this);
        }

        protected override void OnDisable()
        {
            raycasters.Remove(this);
            base.OnDisable();
        }
    }
}
