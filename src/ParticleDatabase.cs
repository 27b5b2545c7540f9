/*
 * An asset, creatable from the Unity Create menu, whose behaviour comes entirely from
 * ResourcesDatabase.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ParticleDatabase", menuName = "Dreamscapes/Create Particle Database")]
public class ParticleDatabase : ResourcesDatabase<ParticleData,GameObject>
{

}
