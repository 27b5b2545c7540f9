using System;
using System.Collections.Generic;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// Content of a NotificationWindow: title, texts and images by key, buttons, and the lifetime in
    /// seconds (zero or less stays until closed).
    /// </summary>
    [Serializable]
    public class NotificationData
    {
        public string Title;
        public StringStringDictionary Messages = new StringStringDictionary();
        public StringNotificationSpriteDictionary NotificationSprites = new StringNotificationSpriteDictionary();
        public List<NotificationButton> NotificationButtons = new List<NotificationButton>();
        public float LifeTime = -1f;
    }
}
