/*
 * Builds every area in AreaModel order, initializes the lock controller, and then places the
 * player and camera at the last unlocked area. The areas list indexes match AreaModel entries.
 * Each method that indexes it by LastUnlockedAreaIndex therefore needs Initialize to have run and
 * the index to be in range. An out-of-range index throws from the List indexer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AdvancedInspector;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    public class AreasManager
    {
        [Inject] private AreaLockController areaLockController;
        [Inject] private PlayerMovementController playerMovementController;
        [Inject] private NewCinematicsController cinematicsController;
        [Inject] private DiContainer diContainer;
        [Inject] private AreaDeserializer areaDeserializer;

        private readonly DataSettings dataSettings;
        private readonly SceneSettings sceneSettings;

        private readonly List<Area> areas = new List<Area>();

        public AreasManager(AreasManager.DataSettings dataSettings, SceneSettings sceneSettings)
        {
            this.dataSettings = dataSettings;
            this.sceneSettings = sceneSettings;
        }

        public AreaLockController AreaLockController => areaLockController;
        public List<Area> Areas => areas;

        /// <summary>
        /// The order matters. The areas must exist before the lock controller initializes and
        /// before LastUnlockedAreaIndex is used to pick the spawn and focus points. Clearing first
        /// keeps a repeated call from appending a second set of entries to the list.
        /// </summary>
        public void Initialize()
        {
            areas.Clear();

            SetupHierarchy();
            SetupAreaLock();
            MovePlayerToSpawnPoint();
            MoveCameraToFocusPoint();
        }

        /// <summary>
        /// The first pass sums the list sizes so the result is allocated once at full capacity. The
        /// second pass appends each area's objects in area order. For example, areas with 3 and 5
        /// objects give a list of 8, with the first area's objects at indexes 0 to 2.
        /// </summary>
        public List<IDecorationObject> GetDecorationObjects()
        {
            int allObjectCount = 0;

            for (int x = 0; x < areas.Count; x++)
            {
                allObjectCount += areas[x].decorationObjectList.Count();
            }

            List<IDecorationObject> data = new List<IDecorationObject>(allObjectCount);

            for (int x = 0; x < areas.Count; x++)
            {
                data.AddRange(areas[x].decorationObjectList.Cast<IDecorationObject>());
            }

            return data;
        }

        public void MovePlayerToSpawnPoint()
        {
            Area area = areas[areaLockController.LastUnlockedAreaIndex];

            playerMovementController.TeleportTo(area.PlayerSpawnPoint);
        }

        public void MoveCameraToFocusPoint()
        {
            Area area = areas[areaLockController.LastUnlockedAreaIndex];

            // The second argument is passed as zero, as the only call shown.
            cinematicsController.MoveCameraTo(area.CameraFocusPoint, 0f);
        }

        public Area GetLastUnlockedArea()
        {
            return Areas[areaLockController.LastUnlockedAreaIndex];
        }

        void SetupHierarchy()
        {
            List<AreaModel.AreaData> areaDatas = dataSettings.AreaModel.AreaDatas;

            // Loading priority is raised only for this loop and set back to Normal afterwards.
            Application.backgroundLoadingPriority = ThreadPriority.High;

            for (int x = 0; x < areaDatas.Count; x++)
            {
                var areaData = areaDatas[x];

                Area area = areaDeserializer
                    .MakeArea(areaData.AreaScriptable.map)
                    .GetComponent<Area>();

                // The names are 1-based, so the first entry is named "Area 1".
                area.gameObject.name = "Area " + (x + 1);

                var pathfindingNode = GameObject.Instantiate(areaData.PathfindingNode);

                // The node container is the prefab instance's first child, which throws if the
                // prefab has no children.
                area.nodesContainer = pathfindingNode.transform.GetChild(0);

                var particleSystemContainer = GameObject.Instantiate(areaData.ParticleSystemContainer);

                areas.Add(area);

                for (int y = 0; y < areaData.Addons.Count; y++)
                {
                    // Addons are parented under AddonsContainer, which creates that child on first
                    // use.
                    GameObject.Instantiate(areaData.Addons[y], area.AddonsContainer);
                }
            }

            Application.backgroundLoadingPriority = ThreadPriority.Normal;
        }

        void SetupAreaLock()
        {
            areaLockController.Initialize();
        }

        /// <summary>
        /// Scene references serialized into the installer's settings and exposed read-only.
        /// </summary>
        [Serializable]
        public class SceneSettings 
        {
            [SerializeField] Transform areasContainer;
            [SerializeField] Transform nodesContainer;

            public Transform AreasContainer => areasContainer;
            public Transform NodesContainer => nodesContainer;
        }

        [Serializable]
        public class DataSettings
        {
            [SerializeField, Expandable]
            AreaModel areaModel;

            public AreaModel AreaModel => areaModel;
        }
    }
}
