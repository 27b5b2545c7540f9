/*
 * Inspector toggle that enables or disables sprite renderers under direct children and remembers
 * the choice in a hidden serialized field.
 */
using AdvancedInspector;
using UnityEngine;

public class SpriteRendererGroupEnabler : MonoBehaviour
{
    [SerializeField]
    [HideInInspector]
    private bool enabledRenderers = true;
    [Inspect]
    public bool EnableRenderers
    {
        get
        {
            return enabledRenderers;
        }
        set
        {
            enabledRenderers = value;
            // Per child, GetComponentInChildren finds at most one SpriteRenderer, the child's own
            // or a descendant's; any others stay unchanged.
            foreach(Transform child in transform)
            {
                SpriteRenderer render = child.GetComponentInChildren<SpriteRenderer>();
                if(render != null)
                {
                    render.enabled = value;
                }
            }
        }
    }
}
