using UnityEngine;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// A tab inside a window: when ChangeTabSignal selects it, its content is shown and the other
    /// tabs of its group are hidden.
    /// </summary>
    public class UITabBehaviour : MonoBehaviour
    {
        public GameObject content;
        public UITabBehaviour[] otherTabs;

        public void UpdateGameObject()
        {
            for (int i = 0; i < otherTabs.Length; i++)
            {
                otherTabs[i].content.SetActive(false);
            }
            content.SetActive(true);
        }
    }
}
