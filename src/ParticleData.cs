using UnityEngine;

/// <summary>
/// Class for Scriptable Object that's going to be used to get Data of particle object
/// </summary>
public class ParticleData : ScriptableObject, IResourcesDataModel<GameObject>
{
    public string Id;
    public GameObject particle;

    /// <summary>
    /// ScriptableObjects are normally created without this constructor, and SetData fills the same
    /// fields on those instances.
    /// </summary>
    public ParticleData(string id, GameObject particle)
    {
        Id = id;
        this.particle = particle;
    }
    
    public void SetData(string id, GameObject data)
    {
        Id = id;
        particle = data;
    }
}
