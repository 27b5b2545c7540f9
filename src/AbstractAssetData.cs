using UnityEngine;

/// <summary>
/// Base of the board's asset kinds (tiles, decorations); its sprite is also the goal icon, and the
/// kind itself is what goals count.
/// </summary>
public abstract class AbstractAssetData : ScriptableObject, IGoalObject
{
    [SerializeField] protected Sprite sprite;

    /// <summary>
    /// What stands for the kind on the board; a tile kind without one is made from the scene's tile prefab.
    /// </summary>
    public GameObject prefab;

    public virtual Sprite Sprite
    {
        get { return sprite; }
    }
}
