/*
 * Holds the editor-side data for an isometric tile map: named layers whose tiles are keyed by Int2
 * grid cells, plus quest, decoration, waypoint and cinematic lists. Grid cell (x, y) sits at iso
 * position (x, 0, y) times GetIsoScale, which is TileSize times IsometricScale divided by Ppu.
 * Because the component runs in edit mode, OnDrawGizmos both draws the grid and keeps the box
 * collider and the "Quad" child sized to Columns by Rows cells. MoveTileObject moves a tile to a
 * new cell, keeping its position and its dictionary key in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AdvancedInspector;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using Vellaro.Extension;
using Pathfinding;
using UltimateIsometricToolkit.physics;
using UnityEngine;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

namespace Fentaza.Dreamscapes.Environment
{
    [Serializable]
    [RequireComponent(typeof(IsoTransform))]
    [ExecuteInEditMode]
    public class EnvironmentMap : MonoBehaviour
    {
        /// <summary>
        /// Non-generic subclass, so Unity's serializer has a concrete type. The other dictionary
        /// subclasses below follow the same pattern.
        /// </summary>
        [Serializable]
        public class StringGameObjectDictionary : UDictionary<string, GameObject> { }

        public const string AssetDatabasePath = "Assets/Editor Default Resources/";
        public const string PrefabsFolderName = "Prefabs/";
        public const string TexturesFolderName = "Textures/";
        /// <summary>
        /// Pixels per world unit: every world-space size here divides a pixel size by it.
        /// </summary>
        public const float Ppu = 100.0f;
        public const float IsometricScale = 0.703125f;
        [HideInInspector]
        public string TexturesPath = string.Empty;
        [HideInInspector]
        public string PrefabsPath = string.Empty;
        [HideInInspector]
        public List<string> TexturesGroup = new List<string>();
        [SerializeField]
        public StringMapLayerDictionary MapLayersDictionary = new StringMapLayerDictionary();

        public Transform LayersContainer;
        public DecorationDatabase decorationDatabase;
        public List<QuestDecorationPair> QuestDecorationPairData;
        public Int2GameObjectDictionary NewWaypointNodesDictionary = new Int2GameObjectDictionary();
        public Int2IsoTransformDictionary NewWalkableTilesDictionary = new Int2IsoTransformDictionary();
        public List<ParticleQuestDecorationPair> DefaultQuestParticle = new List<ParticleQuestDecorationPair>();
        public List<ParticleQuestDecorationPair> CustomQuestParticle = new List<ParticleQuestDecorationPair>();
        public List<DecorationObject> DecorationObjects = new List<DecorationObject>();

        [SerializeField]
        public List<CinematicQuestData> CinematicData;
        public List<AudioClip> CinematicAudio = new List<AudioClip>();

        #region Private fields: Properties
        /// <summary>
        /// Tile width in pixels before isometric scaling. With the default 64, one cell spans
        /// 0.703125 × 64 / 100 = 0.45 world units.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private float tileSize = 64.0f;
        [SerializeField]
        [HideInInspector]
        private bool showGrid = true;
        [SerializeField]
        [HideInInspector]
        private int columns;
        [SerializeField]
        [HideInInspector]
        private int rows;
        [SerializeField]
        [HideInInspector]
        private IsoTransform isoTransform;
        [HideInInspector]
        [SerializeField]
        private IsoBoxCollider isoBoxCollider;
        [HideInInspector]
        [SerializeField]
        private IsoTransform quadIsoTransform;
        [HideInInspector]
        [SerializeField]
        private MeshRenderer quadRenderer;
        [SerializeField]
        [HideInInspector]
        private GameObject isoPrefab;
        [HideInInspector]
        [SerializeField]
        private bool showTransformPreview;
        [SerializeField]
        [HideInInspector]
        private bool isPaintMode;
        #endregion

        /// <summary>
        /// Found on first access with FindObjectOfType and cached. If the scene has no
        /// EnvironmentMap it stays null, and the search runs again on the next access.
        /// </summary>
        private static EnvironmentMap instance;
        public static EnvironmentMap Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<EnvironmentMap>();
                }
                return instance;
            }
        }

        public float TileSize
        {
            get { return tileSize; }
            set { tileSize = value; }
        }

        public int Columns
        {
            get { return columns; }
            set
            {
                columns = value;
            }
        }

        public int Rows
        {
            get { return rows; }
            set
            {
                rows = value;
            }
        }

        public GameObject IsoPrefab
        {
            get { return isoPrefab; }
        }

        /// <summary>
        /// Unlike the neighbouring properties, this fetches the component again on every read
        /// instead of caching it.
        /// </summary>
        public IsoTransform IsoTransform
        {
            get
            {
                isoTransform = GetComponent<IsoTransform>();
                return isoTransform;
            }
        }

        public IsoBoxCollider IsoBoxCollider
        {
            get
            {
                if (isoBoxCollider == null)
                {
                    isoBoxCollider = GetComponent<IsoBoxCollider>();
                }
                return isoBoxCollider;
            }
        }

        /// <summary>
        /// Expects a direct child named "Quad" that carries an IsoTransform.
        /// </summary>
        public IsoTransform QuadIsoTransform
        {
            get
            {
                if (quadIsoTransform == null)
                {
                    quadIsoTransform = transform.Find("Quad").GetComponent<IsoTransform>();
                }
                return quadIsoTransform;
            }
        }

        public MeshRenderer QuadRenderer
        {
            get
            {
                if (quadRenderer == null)
                {
                    quadRenderer = QuadIsoTransform.GetComponent<MeshRenderer>();
                }
                return quadRenderer;
            }
        }

        /// <summary>
        /// Tile size in pixels after isometric scaling; divide by Ppu for world units.
        /// </summary>
        public float IsometricTileSize
        {
            get { return IsometricScale * TileSize; }
        }

        public bool ShowGrid
        {
            get { return showGrid; }
            set { showGrid = value; }
        }

        public bool ShowTransformPreview
        {
            get { return showTransformPreview; }
            set { showTransformPreview = value; }
        }

        public bool IsPaintMode
        {
            get { return isPaintMode; }
            set { isPaintMode = value; }
        }

        public void ApplyChangesToPrefab(GameObject toApplyGo, Texture2D sourceAtlas, bool affectInstances)
        {
        }

        /// <summary>
        /// xMove and yMove are cell offsets, not world units. The tile's layer and current key come
        /// from a linear search of every layer's NewIsoTransforms. The target cell must lie within
        /// 0..Columns-1 and 0..Rows-1 and be free in that same layer; otherwise a warning is logged
        /// and nothing changes. Example: a tile at (2, 3) with xMove 1 and Columns 3 targets (3,
        /// 3), which is out of bounds.
        /// </summary>
        public void MoveTileObject(IsoTransform tileObject, int xMove = 0, int yMove = 0)
        {
            var targetLayer = MapLayersDictionary.Values.First(l => l.NewIsoTransforms.Any(iso => iso.Value == tileObject));
            if (targetLayer != null)
            {
                var targetMap = targetLayer.NewIsoTransforms;
                var targetMapiso = targetMap.First(iso => iso.Value == tileObject);

                Int2 originKey = targetMapiso.Key;
                var newKey = new Int2(originKey.x + xMove, originKey.y + yMove);
                if (newKey.x < 0 ||
                    newKey.x >= Columns ||
                    newKey.y < 0 ||
                    newKey.y >= Rows)
                {
                    Debug.LogWarning("Out of boundaries");
                    return;
                }

                if (targetMap.ContainsKey(newKey))
                {
                    Debug.LogWarning(newKey + " is already occupied by " + targetMap[newKey].name);
                    return;
                }

                float newTileSize = GetIsoScale();
                // Y is set to 0, which puts the tile on the ground plane at the target cell.
                tileObject.Position = new Vector3(newKey.x * newTileSize, 0, newKey.y * newTileSize);

                // The old entry is dropped and the tile is added again under its new key, so the
                // key keeps matching the tile's cell.
                targetMap.Remove(targetMapiso);
                targetMap.Add(newKey, tileObject);
            }
        }

        /// <summary>
        /// One drawing layer: a container transform for its tiles plus the grid-keyed tile
        /// dictionary. Setting SortingOrder or LayerName pushes the value onto the container's
        /// scene objects.
        /// </summary>
        [Serializable]
        public class MapLayer
        {
            public bool Active;
            public Transform Container;
            [SerializeField]
            [FormerlySerializedAs("LayerName")]
            private string layerName;
            [SerializeField]
            private int sortingOrder;
            [Obsolete]
            public StringIsoTransformDictionary IsoTransforms = new StringIsoTransformDictionary();
            [SerializeField]
            public Int2IsoTransformDictionary NewIsoTransforms = new Int2IsoTransformDictionary();

            public int SortingOrder
            {
                get { return sortingOrder; }
                set
                {
                    sortingOrder = value;
                    if (Container != null)
                    {
                        // Every SpriteRenderer returned for the container gets the same order, so
                        // the layer sorts as a single band.
                        SpriteRenderer[] r = Container.GetComponentsInChildrenOnly<SpriteRenderer>(false);
                        for (int j = 0; j < r.Length; j++)
                        {
                            r[j].sortingOrder = value;
                        }
                    }
                }
            }

            public string LayerName
            {
                get { return layerName; }
                set
                {
                    layerName = value;
                    if (Container != null)
                    {
                        Container.gameObject.name = value;
                    }
                }
            }
        }

        [Serializable]
        public class StringMapLayerDictionary : UDictionary<string, MapLayer> { }

        [Serializable]
        public class Int2IsoTransformDictionary : UDictionary<Int2, IsoTransform> { }
        [Serializable]
        public class StringIsoTransformDictionary : UDictionary<string, IsoTransform> { }
        [Serializable]
        public class Int2GameObjectDictionary : UDictionary<Int2, GameObject> { }

        /// <summary>
        /// World-unit size of one cell, used both for tile placement in MoveTileObject and for the
        /// gizmo grid.
        /// </summary>
        public float GetIsoScale()
        {
            return IsometricTileSize / Ppu;
        }

        private void OnDrawGizmos()
        {
            // The collider and quad sizing below also sit behind this check, so they update only
            // while the grid is shown.
            if (!showGrid)
            {
                return;
            }

            // The previous Gizmos colour is restored at the end, so later gizmo drawing keeps its
            // own colour.
            var temp = Gizmos.color;

            Gizmos.color = new Color(1f, .92f, .016f, .25f);

            var mapPosition = IsoTransform.Position;
            float scale = IsometricTileSize / Ppu;

            DrawTileLines(mapPosition, scale);

            // Cell centres sit at multiples of the scale, so n cells span from half a cell before
            // the first centre to half a cell past the last. Their midpoint is therefore (n - 1) ×
            // half a cell. Example: 10 columns at 0.45 give width 4.5 and centre X 2.025.
            float halfTileScaled = IsometricTileSize * 0.5f / Ppu;
            if (IsoBoxCollider != null)
            {
                IsoBoxCollider.Size = new Vector3(Columns * IsometricTileSize / Ppu, 0,
                    Rows * IsometricTileSize / Ppu);
                IsoBoxCollider.Center = new Vector3((Columns - 1) * (halfTileScaled), 0, (Rows - 1) * (halfTileScaled));
            }
            if (QuadIsoTransform != null)
            {
                QuadIsoTransform.transform.localScale = new Vector3(Columns * IsometricTileSize / Ppu,
                    Rows * IsometricTileSize / Ppu, 1);
                // The quad is placed at the map's own iso position plus that centre offset, so it
                // covers the grid.
                QuadIsoTransform.Position = new Vector3(IsoTransform.Position.x + (Columns - 1) * halfTileScaled,
                    IsoTransform.Position.y, IsoTransform.Position.z + (Rows - 1) * halfTileScaled);
            }

            Gizmos.color = temp;
        }

        /// <summary>
        /// Draws Columns + 1 lines running along Z and Rows + 1 lines running along X. Each is
        /// shifted back half a cell so lines fall on cell edges rather than centres, then converted
        /// with Isometric.IsoToUnitySpace. With zero columns or rows, one line is still drawn in
        /// that direction.
        /// </summary>
        private void DrawTileLines(Vector3 isoPos, float scale)
        {
            float halfScale = scale / 2;

            for (int i = 0; i <= Columns; i++)
            {
                Vector3 start = Isometric.IsoToUnitySpace(new Vector3(
                    -halfScale + isoPos.x + i * scale,
                    0,
                    -halfScale + isoPos.z + (Rows) * scale));

                Vector3 end = Isometric.IsoToUnitySpace(new Vector3(
                    -halfScale + isoPos.x + i * scale,
                    0,
                    -halfScale + isoPos.z + (0) * scale));

                Gizmos.DrawLine(start, end);
            }

            for (int j = 0; j <= Rows; j++)
            {
                Vector3 start = Isometric.IsoToUnitySpace(new Vector3(
                    -halfScale + isoPos.x + (Columns) * scale,
                    0,
                    -halfScale + isoPos.z + j * scale));

                Vector3 end = Isometric.IsoToUnitySpace(new Vector3(
                    -halfScale + isoPos.x,
                    0,
                    -halfScale + isoPos.z + j * scale));

                Gizmos.DrawLine(start, end);
            }
        }

    }
}
