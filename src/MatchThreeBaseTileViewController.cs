/*
 * Collects every IMatchThreeTileView under this object and switches them all on or off together.
 */
using UnityEngine;

public class MatchThreeBaseTileViewController : MonoBehaviour
{
    [SerializeField]
    private IMatchThreeTileView[] viewComponents;


    private void Awake()
    {
        RepopulateViewComponent();
    }

    /// <summary>
    /// Call this again after children change, because only the views found by the latest call are
    /// toggled.
    /// </summary>
    public void RepopulateViewComponent()
    {
        viewComponents = GetComponentsInChildren<IMatchThreeTileView>();        
    }

    public void SetViewEnabled(bool enabled)
    {
        if (viewComponents != null)
        {
            var count = viewComponents.Length;

            for (int i = 0; i < count; ++i)
            {
                viewComponents[i].SetViewEnabled(enabled);
            }
        }
    }
}
