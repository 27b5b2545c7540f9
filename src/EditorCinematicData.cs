/*
 * Asset wrapper holding one CinematicQuestData for the editor cinematic database; SetData replaces
 * the held record with the given one.
 */
using UnityEngine;

public class EditorCinematicData : ScriptableObject, IResourcesDataModel<Fentaza.Dreamscapes.Environment.CinematicQuestData>
{
    public Fentaza.Dreamscapes.Environment.CinematicQuestData data;

    public void SetData(string id, Fentaza.Dreamscapes.Environment.CinematicQuestData data)
    {
        this.data = data;
    }
}
