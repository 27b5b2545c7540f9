/*
 * Creatable database asset whose whole behavior is inherited from AssetDbDatabase over
 * EditorCinematicData entries of CinematicQuestData.
 */
using Fentaza.Dreamscapes.Environment;
using UnityEngine;

[CreateAssetMenu(fileName = "EditorCinematicDatabase", menuName = "Dreamscapes/Create Editor Cinematic Database")]
public class EditorCinematicDatabase : AssetDbDatabase<EditorCinematicData, CinematicQuestData>
{
}
