using System;
using UnityEngine.Events;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// One button of a notification: the key of the window's button, its label (null keeps the
    /// prefab's), the action, and whether it replaces the wired actions or hides the window.
    /// </summary>
    [Serializable]
    public class NotificationButton
    {
        public string Id;
        public string Text;
        public UnityEvent OnClick = new UnityEvent();
        public bool OverrideButtonActions;
        public bool HideOnClick;
    }
}
