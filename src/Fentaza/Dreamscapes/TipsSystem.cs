using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The tips of the loading screen: picks one of its tip prefabs at random.
    /// </summary>
    public class TipsSystem : MonoBehaviour
    {
        public List<GameObject> tipsPrefabs = new List<GameObject>();

        public GameObject GetRandomTipsGO()
        {
            return tipsPrefabs[Random.Range(0, tipsPrefabs.Count)];
        }
    }
}
