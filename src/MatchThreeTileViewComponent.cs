/*
 * Switches one assigned component on or off for the tile view. Sprite renderers and trail
 * renderers are enabled or disabled, and particle systems are played or stopped. Other component
 * types are left alone. When no component is assigned, the whole GameObject is activated or
 * deactivated instead.
 */
using UnityEngine;

public class MatchThreeTileViewComponent : MonoBehaviour, IMatchThreeTileView
{
    public Component component;

    public void SetViewEnabled(bool enabled)
    {
        SetComponentEnabled(component, enabled);
    }
    
    private void SetComponentEnabled(Component component, bool enabled)
    {
        if (component != null)
        {
            if (component is SpriteRenderer)
            {
                SpriteRenderer sr = (SpriteRenderer)component;
                sr.enabled = enabled;
            }
            else if (component is TrailRenderer)
            {
                TrailRenderer trail = (TrailRenderer)component;
                if (!enabled)
                {
                    // Clearing before disabling removes the old trail points, so a re-enabled
                    // trail starts with none from before.
                    trail.Clear();
                }
                trail.enabled = enabled;
            }
            else if (component is ParticleSystem)
            {
                ParticleSystem ps = (ParticleSystem)component;
                if (enabled)
                {
                    ps.Play();
                }
                else
                {
                    ps.Stop();
                }
            }
        }
        else
        {
            gameObject.SetActive(enabled);
        }
        
    }
}
