// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic: the base of visible UI elements (colour, raycast target).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A visible UI element: a colour and whether it can be hit by the pointer. Nothing is drawn.
    /// Its canvas is the nearest active and enabled Canvas above it (itself included), as in Unity.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        public virtual Color color { get => m_Color; set => m_Color = value; }

        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }

        public RectTransform rectTransform => transform as RectTransform;

        public Canvas canvas
        {
            get
            {
                foreach (var c in GetComponentsInParent<Canvas>(true))
                {
                    if (c.isActiveAndEnabled)
                        return c;
                }
                return null;
            }
        }

        /// <summary>
        /// Whether a pointer at the screen point may hit this graphic, given the CanvasGroups above it (the point
        /// itself is tested by the raycaster): false when a group on the way up blocks raycasts, stopping at a
        /// group that ignores its parents or at a canvas that overrides sorting.
        /// </summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled)
                return false;
            bool ignoreParentGroups = false;
            for (var t = transform; t != null;)
            {
                bool continueTraversal = true;
                foreach (var component in t.GetComponents<Component>())
                {
                    if (component is Canvas c && c.overrideSorting)
                        continueTraversal = false;
                    if (!(component is CanvasGroup group) || !group.enabled)
                        continue;
                    if (!ignoreParentGroups)
                    {
                        if (group.ignoreParentGroups)
                            ignoreParentGroups = true;
                        if (!group.blocksRaycasts)
                            return false;
                    }
                }
                t = continueTraversal ? t.parent : null;
            }
            return true;
        }
    }

    /// <summary>A Graphic that a Mask could clip (no masking is modelled).</summary>
    public abstract class MaskableGraphic : Graphic
    {
    }
}
