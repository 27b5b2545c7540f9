/*
 * A Resources-backed database that maps ids to SerializedCinematicAudioData assets, loaded on
 * request and cached by ResourcesDatabase.
 */
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment.Cinematic
{
    [CreateAssetMenu(fileName = "EnvironmentCinematicAudioDatabase", menuName = "Dreamscapes/Create Environment Cinematic Audio Database")]
    public class EnvironmentCinematicAudioDatabase : ResourcesDatabase<SerializedCinematicAudioData, AudioClip>
    {

    }
}
