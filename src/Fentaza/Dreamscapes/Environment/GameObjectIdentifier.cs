using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// A string id on a scene object, by which FollowTransform finds it.
    /// </summary>
    public class GameObjectIdentifier : MonoBehaviour
    {
        public string Id;
    }
}
