using UnityEngine;

/// <summary>
/// A tile kind, known by its asset name. Kinds are compared by reference, so they are always loaded
/// through TileDataCenter.
/// </summary>
[CreateAssetMenu(menuName = "Match 3/Tile Data")]
public class TileData : AbstractAssetData
{
    public bool matchable = true;
    /// <summary>
    /// Neither matches nor blasts clear it, only the element it is brought to (ForceDespawnImmortal).
    /// </summary>
    public bool immortal;
    public GameObject matchExplosionPrefab;

    public string TileId
    {
        get { return name; }
    }
}
