using UnityEngine;

/// <summary>
/// Prefabs of the match-three scene: the board's cell, tile and spawner, and the selection effect.
/// </summary>
[CreateAssetMenu(menuName = "Match 3/Match Three Assets")]
public class MatchThreeAssets : ScriptableObject
{
    public GameObject gridPrefab;
    public GameObject tilePrefab;
    public GameObject tileSpawnerPrefab;
    public GameObject particleSelectionPrefab;
    public int particleSelectionInitPoolSize = 2;
}
