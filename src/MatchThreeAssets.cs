using System.Collections.Generic;
using UnityEngine;
using Fentaza.Dreamscapes;

/// <summary>
/// Prefabs and kinds of the match-three scene: the board's cell, tile and spawner, the bomb kinds,
/// and the selection effect.
/// </summary>
[CreateAssetMenu(menuName = "Match 3/Match Three Assets")]
public class MatchThreeAssets : ScriptableObject
{
    public GameObject gridPrefab;
    public GameObject tilePrefab;
    public GameObject tileSpawnerPrefab;
    public List<ExplosiveData> explosives = new List<ExplosiveData>();
    public GameObject particleSelectionPrefab;
    public GameObject particleGridGlowPrefab;
    public BorderData borderData;
    public int particleSelectionInitPoolSize = 2;

    /// <summary>
    /// Null when the scene has no bomb of that kind.
    /// </summary>
    public ExplosiveData GetExplosiveData(ExplosiveType explosiveType)
    {
        return explosives.Find(e => e.explosiveType == explosiveType);
    }
}
