/*
 * A Resources-backed database that maps ids to SerializedCinematicData assets, loaded on request
 * and cached by ResourcesDatabase.
 */
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment.Cinematic
{
    [CreateAssetMenu(fileName = "EnvironmentCinematicDatabase", menuName = "Dreamscapes/Create Environment Cinematic Database")]
    public class EnvironmentCinematicDatabase : ResourcesDatabase<SerializedCinematicData, SlateDirectorCutscene>
    {

    }
}
