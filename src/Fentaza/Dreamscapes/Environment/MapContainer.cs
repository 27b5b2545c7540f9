/*
 * Serializable map snapshot: isometric spawn point, camera focus point, saved object structures
 * and NPC data.
 */
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    [System.Serializable]
    public class MapContainer 
    {
        public Vector3 IsoSpawnPoint;
        public Vector3 CameraFocusPoint;
        
        public GameObjectStructure[] goStructs;

        public NpcsQuestManager.NpcData[] npcData;
    }
}
