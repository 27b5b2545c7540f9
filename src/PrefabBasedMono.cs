using UnityEngine;

/// <summary>
/// Base of the views built from a prefab; Reset puts a reused view back to its initial look.
/// </summary>
public abstract class PrefabBasedMono : MonoBehaviour
{
    public virtual void Reset()
    {
    }
}
