using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// Tells the player where to move.
    /// </summary>
    public class SignalPlayerMovement : Signal<SignalPlayerMovement, Vector3>
    {
    }
}
