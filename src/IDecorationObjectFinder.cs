using UnityEngine;

/// <summary>
/// Finds a scene object by its decoration GUID.
/// </summary>
public interface IDecorationObjectFinder
{
    GameObject GetGameObjectByGUID(string guid);
}
