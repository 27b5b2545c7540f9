using UnityEngine;

namespace Fentaza.Dreamscapes.Cinematics.Manager
{
    /// <summary>
    /// The talk balloon of a cutscene: hidden until TalkballoonEvent points it at an actor, then shown over that actor
    /// at the height the actor's identifier gives.
    /// </summary>
    [RequireComponent(typeof(SpriteRenderer))]
    public class TalkballoonView : MonoBehaviour
    {
        void OnEnable()
        {
            TalkballoonEvent.OnTargetSetTransform_Event += SetTarget;
        }

        void OnDisable()
        {
            TalkballoonEvent.OnTargetSetTransform_Event -= SetTarget;
        }

        void SetTarget(Transform target, float offset)
        {
            transform.position = target.position + new Vector3(0f, offset);
            GetComponent<SpriteRenderer>().enabled = true;
        }
    }
}
