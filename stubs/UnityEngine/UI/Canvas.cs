// Stand-in for UnityEngine.Canvas and RenderMode: the root of a UI tree, its render mode and sorting.
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2,
    }

    /// <summary>
    /// A UI canvas. UI coordinates: a root canvas in a screen-space mode (Overlay, and Camera too, which the
    /// stand-in lays out the same way) covers the screen: when it is enabled, its RectTransform is set to the
    /// screen's size in pixels, pivot at its centre, positioned at the screen's centre with scale 1 and no
    /// rotation. So a UI element's world x/y are screen pixels (origin bottom-left). A WorldSpace canvas keeps
    /// its transform and is seen through its worldCamera (or Camera.main).
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        [SerializeField] private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        [SerializeField] private Camera m_Camera;
        [SerializeField] private bool m_OverrideSorting;
        [SerializeField] private int m_SortingOrder;

        public RenderMode renderMode
        {
            get => m_RenderMode;
            set
            {
                m_RenderMode = value;
                FitToScreen();
            }
        }

        public Camera worldCamera { get => m_Camera; set => m_Camera = value; }

        /// <summary>For a nested canvas: sort by its own sortingOrder instead of its parent canvas's.</summary>
        public bool overrideSorting { get => m_OverrideSorting; set => m_OverrideSorting = value; }

        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }

        /// <summary>True when no enabled canvas is above this one.</summary>
        public bool isRootCanvas => ParentCanvas() == null;

        /// <summary>The topmost enabled canvas of this one's tree (itself when it is a root).</summary>
        public Canvas rootCanvas
        {
            get
            {
                var canvas = this;
                for (var parent = ParentCanvas(); parent != null; parent = parent.ParentCanvas())
                    canvas = parent;
                return canvas;
            }
        }

        /// <summary>The sorting order the canvas draws with: its own when it is a root or overrides, else its parent's.</summary>
        internal int EffectiveSortingOrder
        {
            get
            {
                var parent = ParentCanvas();
                return parent == null || m_OverrideSorting ? m_SortingOrder : parent.EffectiveSortingOrder;
            }
        }

        private Canvas ParentCanvas()
        {
            var parent = transform.parent;
            if (parent == null)
                return null;
            foreach (var canvas in parent.GetComponentsInParent<Canvas>(true))
            {
                if (canvas.isActiveAndEnabled)
                    return canvas;
            }
            return null;
        }

        private void OnEnable()
        {
            FitToScreen();
        }

        private void FitToScreen()
        {
            if (m_RenderMode == RenderMode.WorldSpace || gameObject == null || !isRootCanvas)
                return;
            if (!(transform is RectTransform rect))
                return;
            rect.pivot = new Vector2(0.5f, 0.5f);
            rect.sizeDelta = new Vector2(Screen.width, Screen.height);
            rect.localScale = Vector3.one;
            rect.rotation = Quaternion.identity;
            rect.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        }
    }
}
