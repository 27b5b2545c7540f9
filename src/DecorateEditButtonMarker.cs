using UnityEngine;
using AdvancedInspector;

/// <summary>
/// Used as a interactable tag for the decoration system.
/// </summary>
public class DecorateEditButtonMarker : MonoBehaviour {
    /// <summary>
    /// Only asset references can be assigned here, not objects from a scene.
    /// </summary>
    [DontAllowSceneObject]
    public QuestModel model;
}
