using UnityEngine;

/// <summary>
/// A tile kind, known by its asset name. Kinds are compared by reference, so they are always loaded
/// through TileDataCenter.
/// </summary>
[CreateAssetMenu(menuName = "Match 3/Tile Data")]
public class TileData : AbstractAssetData
{
    public bool matchable = true;
    public GameObject matchExplosionPrefab;

    public string TileId
    {
        get { return name; }
    }
}
