/*
 * Struct that stores a transform's world position, world rotation and local scale, and writes them
 * back onto a Transform.
 */
using UnityEngine;

[System.Serializable]
public struct UnityTransformSurrogate : ISurrogateClass<Transform>
{
    public Vector3 Position;
    public Vector3 Scale;
    public Quaternion Rotation;

    #region ISurrogateClass implementation

    public void GetSerializedData(Transform obj)
    {
        // Position and rotation are restored in world space but scale is local, so under a
        // different parent the object keeps its place while its world size can change.
        obj.SetPositionAndRotation(Position, Rotation);
        obj.localScale = Scale;
    }

    public void SetSerializedData(Transform transform)
    {
        Position = transform.position;
        Scale = transform.localScale;
        Rotation = transform.rotation;
    }

    #endregion
}
