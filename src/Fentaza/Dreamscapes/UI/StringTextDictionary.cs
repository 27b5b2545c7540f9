/*
 * Declares non-generic subclasses of the string-keyed UDictionary for Text, Image and Button,
 * giving Unity concrete types it can serialize for NotificationWindow's keyed fields.
 */
using Fentaza.Dreamscapes.UI;
using UnityEngine;

namespace Fentaza.Dreamscapes.UI
{
    [System.Serializable]
    public class StringTextDictionary : AdvancedInspector.UDictionary<string, UnityEngine.UI.Text> { }

    [System.Serializable]
    public class StringImagesDictionary : AdvancedInspector.UDictionary<string, UnityEngine.UI.Image>{ }

    [System.Serializable]
    public class StringButtonDictionary : AdvancedInspector.UDictionary<string, UnityEngine.UI.Button>{ }

}
