/*
 * A data asset that lists, per area, the scriptable holding its map and the prefabs for its
 * pathfinding node, particle system container and addons. AreasManager builds areas in list order,
 * so an entry's index becomes that area's index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    [CreateAssetMenu(fileName = "AreaModel", menuName = "Dreamscapes/Environment/Data/Area Model")]
    public class AreaModel : ScriptableObject
    {
        public List<AreaData> AreaDatas;

        [Serializable]
        public struct AreaData
        {
            public AreaScriptable AreaScriptable;
            public GameObject PathfindingNode;
            public GameObject ParticleSystemContainer;
            public List<GameObject> Addons;
        }
    }
}
