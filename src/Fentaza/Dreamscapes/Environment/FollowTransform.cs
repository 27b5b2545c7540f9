/*
 * Keeps this object at a target's position plus a 2D offset, updating in LateUpdate. The target is
 * looked up by scanning every GameObjectIdentifier in the scene for one whose Id equals targetId.
 */
using System.Linq;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    public class FollowTransform : MonoBehaviour
    {
        [SerializeField] 
        private string targetId;
        [SerializeField] 
        private Vector2 offset;

        private Transform target;

        public Transform Target
        {
            get
            {
                // Unity's null check is also true for a destroyed target, so the lookup runs
                // again; while no match exists, the full scene scan repeats every frame.
                if (target == null)
                {
                    var targets = FindObjectsOfType<GameObjectIdentifier>().ToList();
                    // When several identifiers share the Id, Find returns the first one in the
                    // array.
                    if (targets.Exists(o => o.Id == targetId))
                    {
                        target = targets.Find(o => o.Id == targetId).transform;
                    }
                }
                
                return target;
            }
        }

        private void LateUpdate()
        {
            // Stays where it is while no target is found or after it is destroyed.
            if (Target == null)
            {
                return;
            }

            // The offset has no z part, so z follows the target: a target at (1, 2, 5) with offset
            // (0.5, -1) puts this object at (1.5, 1, 5).
            transform.position = Target.position + new Vector3(offset.x, offset.y);
        }
    }
}
