/*
 * Answers talk-balloon target requests: when a requested id equals this object's isometric_id, it
 * sends back its own transform and vertical offset.
 */
using Fentaza.Dreamscapes.Cinematics.Manager;
using UnityEngine;

public class IsometricObjectIdentifier : MonoBehaviour
{
    [SerializeField] public string isometric_id;
    [SerializeField] float offset;

    private void OnEnable()
    {
        TalkballoonEvent.OnTargetSet_Event += SetTarget;
    }

    private void OnDisable()
    {
        TalkballoonEvent.OnTargetSet_Event -= SetTarget;
    }
    
    /// <summary>
    /// Every enabled object whose id matches will reply, so duplicate ids produce several replies.
    /// </summary>
    void SetTarget(string targetId)
    {
        if (isometric_id == targetId)
        {
            TalkballoonEvent.Fire_OnTargetSetTransform(gameObject.transform, offset);
        }
    }

}
