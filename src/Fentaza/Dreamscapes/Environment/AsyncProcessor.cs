using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// Hosts the coroutines of the home scene's classes that are not MonoBehaviours.
    /// </summary>
    public class AsyncProcessor : MonoBehaviour
    {
    }
}
