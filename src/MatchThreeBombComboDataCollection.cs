using UnityEngine;

/// <summary>
/// What two bombs swapped together do; the combos lie with the bomb kinds.
/// </summary>
[CreateAssetMenu(menuName = "Match 3/Bomb Combo Data Collection")]
public class MatchThreeBombComboDataCollection : ScriptableObject
{
}
