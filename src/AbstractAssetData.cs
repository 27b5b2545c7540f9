using UnityEngine;

/// <summary>
/// Base of the board's asset kinds (tiles, decorations); its sprite is also the goal icon, and the
/// kind itself is what goals count.
/// </summary>
public abstract class AbstractAssetData : ScriptableObject, IGoalObject
{
    [SerializeField] protected Sprite sprite;

    public virtual Sprite Sprite
    {
        get { return sprite; }
    }
}
