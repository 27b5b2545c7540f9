/*
 * A ScriptableObject that holds one audio clip and its id, serving as the record type for
 * EnvironmentCinematicAudioDatabase.
 */
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment.Cinematic
{
    public class SerializedCinematicAudioData : ScriptableObject, IResourcesDataModel<AudioClip>
    {
        [SerializeField] AudioClip audio;
        [SerializeField] string id;

        public SerializedCinematicAudioData(AudioClip audio, string id)
        {
            Audio = audio;
            Id = id;
        }

        /// <summary>
        /// The parameter order here is id then audio, the reverse of the constructor's.
        /// </summary>
        public void SetData(string id, AudioClip audio)
        {
            Audio = audio;
            Id = id;
        }

        public AudioClip Audio { get => audio; set => audio = value; }
        public string Id { get => id; set => id = value; }
    }
}
