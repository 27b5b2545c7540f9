using UnityEngine;

namespace Fentaza.Dreamscapes.Cinematics.Manager
{
    /// <summary>
    /// Points the talk balloon at an actor: a cutscene names the actor's isometric id, and the
    /// identifier with that id answers with its transform and the balloon's height above it.
    /// </summary>
    public static class TalkballoonEvent
    {
        public delegate void TargetSetDelegate(string targetId);
        public static event TargetSetDelegate OnTargetSet_Event;
        public static void Fire_OnTargetSet(string targetId)
        {
            if (OnTargetSet_Event != null)
                OnTargetSet_Event(targetId);
        }

        public delegate void TargetSetTransformDelegate(Transform target, float offset);
        public static event TargetSetTransformDelegate OnTargetSetTransform_Event;
        public static void Fire_OnTargetSetTransform(Transform target, float offset)
        {
            if (OnTargetSetTransform_Event != null)
                OnTargetSetTransform_Event(target, offset);
        }
    }
}
