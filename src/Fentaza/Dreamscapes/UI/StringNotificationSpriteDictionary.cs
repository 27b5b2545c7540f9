using UnityEngine;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// Image key to the sprite and colour it takes, serializable for the inspector.
    /// </summary>
    [System.Serializable]
    public class StringNotificationSpriteDictionary : AdvancedInspector.UDictionary<string, StringNotificationSpriteDictionary.NotificationSprite>
    {
        [System.Serializable]
        public class NotificationSprite
        {
            public Sprite Sprite;
            public Color Color = Color.white;
        }
    }
}
