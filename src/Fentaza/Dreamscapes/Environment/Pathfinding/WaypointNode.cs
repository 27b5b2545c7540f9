/*
 * Declares an empty MonoBehaviour type that can be attached to scene objects.
 */
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment.Pathfinding
{
    public class WaypointNode : MonoBehaviour
    {
    }
}
