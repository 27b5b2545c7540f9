using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// Marks a collider that takes the taps for a decoration, so a tap on it does not walk the player.
    /// </summary>
    public class InteractablePicker : MonoBehaviour
    {
    }
}
