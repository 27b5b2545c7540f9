using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// The window prefabs (single windows or groups of windows) that UIHierarchyGenerator builds in
    /// the scene of this name.
    /// </summary>
    [Serializable]
    public struct SceneWindowGroupStruct
    {
        public string sceneName;
        public List<GameObject> windowGroupPrefabs;
    }
}
