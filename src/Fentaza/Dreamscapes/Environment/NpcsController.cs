using System;
using System.Collections.Generic;
using AdvancedInspector;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// Spawns NPCs from their prefabs and shows them where their data places them, facing its way. Two are bound: the
    /// game's NPCs ("Game") and the cinematics' own cast ("Cinematics").
    /// </summary>
    public class NpcsController
    {
        readonly DataSettings dataSettings;
        readonly DiContainer container;
        readonly Dictionary<GameConstants.NpcId, NpcInstance> npcs = new Dictionary<GameConstants.NpcId, NpcInstance>();

        public NpcsController(DataSettings dataSettings, DiContainer container)
        {
            this.dataSettings = dataSettings;
            this.container = container;
        }

        /// <summary>True once the NPC has been set up, shown or not.</summary>
        public bool HasNpc(GameConstants.NpcId id)
        {
            return npcs.ContainsKey(id);
        }

        public NpcInstance GetNpcInstance(GameConstants.NpcId id)
        {
            return npcs[id];
        }

        /// <summary>
        /// Places the NPC (made from its prefab the first time) at the data's iso position, facing the data's way, and
        /// shows or hides it.
        /// </summary>
        public void SetupNpc(NpcsQuestManager.NpcData data, bool isActive)
        {
            NpcInstance npc;
            if (!npcs.TryGetValue(data.Id, out npc))
            {
                npc = new NpcInstance(container.InstantiatePrefab(dataSettings.NpcPrefabs[data.Id]));
                npcs.Add(data.Id, npc);
            }
            npc.IsoTransform.Position = data.InitPosition;
            npc.IsoTransform.GetComponentInChildren<CharacterAnimator>(true).SetAnimationDirection(data.Direction);
            npc.IsoTransform.gameObject.SetActive(isActive);
        }

        public void ActivateNpcs(bool isActive)
        {
            foreach (NpcInstance npc in npcs.Values)
            {
                npc.IsoTransform.gameObject.SetActive(isActive);
            }
        }

        /// <summary>A spawned NPC.</summary>
        public class NpcInstance
        {
            public NpcInstance(GameObject gameObject)
            {
                IsoTransform = gameObject.GetComponent<IsoTransform>();
            }

            public IsoTransform IsoTransform { get; private set; }
        }

        [Serializable]
        public class DataSettings
        {
            public NpcIdGameObjectDictionary NpcPrefabs;
        }

        [Serializable]
        public class NpcIdGameObjectDictionary : UDictionary<GameConstants.NpcId, GameObject>
        {
        }
    }
}
