/*
 * Scene component for one area. It holds the player spawn point, the camera focus point, per-area
 * NPC placement data and the area's decoration objects. AreasManager fills nodesContainer and the
 * addons after building the area. Child containers are found by name when first needed. Reveal and
 * Unreveal tint every active child SpriteRenderer, to white or to half grey, and record the state
 * in IsRevealed.
 */
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Assets.UltimateIsometricToolkit.Scripts.Pathfinding;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using Dreamscapes.Quest;
using SRF;
using System;
using System.Collections;
using System.Collections.Generic;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.Environment;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Dreamscapes.Environment
{
    public class Area : MonoBehaviour
    {
        /// <summary>
        /// Assigned from outside (AreasManager sets it to the first child of the instantiated
        /// pathfinding prefab). GetNodes dereferences it, so it must be set before GetNodes is
        /// called.
        /// </summary>
        [HideInInspector]
        public Transform nodesContainer;

        [SerializeField]
        private Transform addonsContainer = null;

        [SerializeField]
        private Vector3 playerSpawnPoint;

        [SerializeField]
        private Vector3 cameraFocusPoint;

        [SerializeField]
        private List<NpcsQuestManager.NpcData> npcDatas;

        /// <summary>
        /// Read by AreasManager.GetDecorationObjects, which concatenates these lists across all
        /// areas.
        /// </summary>
        [SerializeField, HideInInspector]
        public List<DecorationObjectRuntime> decorationObjectList = new List<DecorationObjectRuntime>();

        Transform layersContainer = null;

        public bool IsRevealed { get; set; }

        /// <summary>
        /// Looks for a child named "AddonsContainer" and creates and parents a new one if none
        /// exists, so this getter never returns null.
        /// </summary>
        public Transform AddonsContainer
        {
            get
            {
                if (addonsContainer == null)
                {
                    addonsContainer = transform.Find("AddonsContainer");
                }

                if (addonsContainer == null)
                {
                    addonsContainer = new GameObject("AddonsContainer").transform;
                    addonsContainer.SetParent(transform);
                }

                return addonsContainer;
            }
        }

        /// <summary>
        /// Unlike AddonsContainer, this getter only searches and returns null if no child named
        /// "LayersContainer" exists. The lookup is retried on each call until it succeeds.
        /// </summary>
        public Transform LayersContainer
        {
            get
            {
                if (layersContainer == null)
                {
                    layersContainer = transform.Find("LayersContainer");
                }

                return layersContainer;
            }
        }

        public Vector3 PlayerSpawnPoint
        {
            get
            {
                return playerSpawnPoint;
            }
            set
            {
                playerSpawnPoint = value;
            }
        }

        public Vector3 CameraFocusPoint
        {
            get
            {
                return cameraFocusPoint;
            }
            set
            {
                cameraFocusPoint = value;
            }
        }

        public List<NpcsQuestManager.NpcData> NpcDatas
        {
            get
            {
                return npcDatas;
            }
            set
            {
                npcDatas = value;
            }
        }

        /// <summary>
        /// Returns null when no entry has the id, and the first match when several do.
        /// NpcsQuestManager relies on the null to skip NPCs that the area does not place.
        /// </summary>
        public NpcsQuestManager.NpcData GetNpcData(GameConstants.NpcId id)
        {
            if (NpcDatas.Exists(x => x.Id == id) == false)
                return null;

            return NpcDatas.Find(x => x.Id == id);
        }

        public void Reveal()
        {
            StartCoroutine(RevealCoroutine());
        }

        /// <summary>
        /// The tint is applied only after two end-of-frame waits, so sprite renderers added in
        /// those frames are included. IsRevealed stays false until then. Because Unreveal acts at
        /// once, calling Reveal and then Unreveal in the same frame still ends revealed.
        /// </summary>
        IEnumerator RevealCoroutine()
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            Debug.Log("Unlock");

            // GetComponentsInChildren without includeInactive skips inactive objects, so renderers
            // on disabled children keep their current colour.
            var spriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>();

            IsRevealed = true;

            for (int x = 0; x < spriteRenderers.Length; x++)
            {
                // Plain white leaves each sprite at its own colours, which undoes the grey applied
                // by Unreveal.
                spriteRenderers[x].color = new Color(1, 1, 1, 1);
            }
        }

        public void Unreveal()
        {
            IsRevealed = false;
            var spriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>();

            for (int x = 0; x < spriteRenderers.Length; x++)
            {
                spriteRenderers[x].color = new Color(0.5f, 0.5f, 0.5f, 1);
            }
        }

        public IEnumerable<Transform> GetNodes()
        {
            return nodesContainer.GetChildren();
        }

        void Awake()
        {

        }
    }
}
