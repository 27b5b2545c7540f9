/*
 * Builds an isometric scene from a JSON tile map. LoadMapData deserializes the map, loads each
 * referenced tileset JSON from Resources, and fills spriteDict, which maps global tile ids to
 * sprites. It then raises OnDataChanged. BuildMap must run after LoadMapData, because it reads
 * TilemapData and spriteDict. It clears the view container, then builds each layer in order:
 * visible view layers become one instantiated tile object per non-zero cell, and object layers get
 * only an empty container. Paths are resolved relative to Assets/Resources through the editor
 * asset database.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using AdvancedInspector;
using Vellaro.Extensions;
using Newtonsoft.Json;
using Fentaza.Dreamscapes.Environment;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class EnvironmentBuilder : MonoBehaviour
{
    private const string MapDataGroup = "MapData";
    private const string MapViewGroup = "MapView";

    /// <summary>
    /// Filled by LoadMapData. BuildMap reads it.
    /// </summary>
    [HideInInspector]
    public TilemapData TilemapData;
    
    [Group("MapData")] [SerializeField] private TextAsset tilemapAsset;

    /// <summary>
    /// The map asset's folder relative to Assets/Resources, set by LoadMapData. For example,
    /// "Assets/Resources/Maps/a.json" gives "Maps".
    /// </summary>
    [Group("MapData")]
    [SerializeField]
    [Tooltip("Path in Resources")]
    [AdvancedInspector.ReadOnly]
    private string mapAssetPath;

    [Group("MapView")] [SerializeField] [DontAllowSceneObject]
    private GameObject isoGameObject;

    [Group("MapView")] [SerializeField] private Transform environmentViewContainer;
    [SerializeField] private Transform environmentObjectsContainer;

    /// <summary>
    /// Maps a global tile id to its sprite. It is cleared and rebuilt on every LoadMapData.
    /// </summary>
    [Group("MapData")]
    [SerializeField]
    [AdvancedInspector.ReadOnly]
    private IntSpriteDictionary spriteDict = new IntSpriteDictionary();
    
    /// <summary>
    /// Raised by Refresh at the end of LoadMapData.
    /// </summary>
    public event GenericEventHandler OnDataChanged;

    public void DataChanged()
    {
    }

    [Group("MapData")]
    [Inspect]
    public void LoadMapData()
    {
        var sw = new Stopwatch();
        sw.Start();

        TilemapData = JsonConvert.DeserializeObject<TilemapData>(tilemapAsset.text);
        // Must be set before the tileset loop, because StoreTilesetData combines it with each
        // tileset source.
        mapAssetPath = GetTextAssetPath(tilemapAsset);
        spriteDict.Clear();

        // Store tileset data temporary to find correct path in Resources to load sprites.
        var tilesetDataDict = new Dictionary<TilesetsData, TilesetData>();
        // TilesetsData is a struct used as the key, compared by firstgid and source. Two identical
        // entries make the Add in StoreTilesetData throw.
        foreach (var tilesetsData in TilemapData.TilesetsData)
        {
            StoreTilesetData(tilesetDataDict, tilesetsData);
        }


        foreach (var key in tilesetDataDict.Keys)
        {
            var tilesetData = tilesetDataDict[key];
            var imageDict = tilesetData.TileImageDatas;
            // Tile image paths are relative to the tileset JSON's folder, so this path supplies
            // the directory for them.
            var tilesetDataPath = Path.Combine(mapAssetPath, key.Source);

            foreach (var imageKey in imageDict.Keys)
            {
                var spriteName = tilesetData.TileImageDatas[imageKey].ImagePath;

                // Load resources from json asset path to sprite path.
                spriteName = Path.Combine(Path.GetDirectoryName(tilesetDataPath),
                    spriteName);

                spriteName = GetPathWithoutExtension(spriteName);

                // Load sprite asset.
                var sprite = Resources.Load<Sprite>(spriteName);
                // A sprite that fails to load leaves its gid without an entry in spriteDict.
                if (sprite == null) continue;

                // The global id is the tileset's first gid plus the local tile index, e.g. 1 + 4 =
                // 5. A later tileset that produces the same gid overwrites the earlier sprite.
                var gid = key.FirstGid + imageKey;
                if (spriteDict.ContainsKey(gid))
                {
                    spriteDict[gid] = sprite;
                }
                else
                {
                    spriteDict.Add(gid, sprite);
                }
            }
        }

        sw.Stop();

        // The cast truncates, so a 0.8-second load logs 0.
        Debug.Log("Load time: " + (int) sw.Elapsed.TotalSeconds + " seconds.");
        Refresh();
    }

    [Group("MapView")]
    [Inspect]
    public void BuildMap()
    {
        // Destroy is deferred and cannot be used in edit mode, so the editor path destroys the
        // children immediately.
        if (Application.isPlaying) environmentViewContainer.DestroyChildren();
        else environmentViewContainer.DestroyChildrenImmediate();


        // The layer index doubles as sprite sorting order and decides which layer is last, so
        // layer order matters.
        for (int i = 0, count = TilemapData.TilemapLayers.Length; i < count; i++)
        {
            BuildMapLayer(i);
        }
    }

    private void BuildMapLayer(int layerIndex)
    {
        var layer = TilemapData.TilemapLayers[layerIndex];

        // Layer types other than View and Objects build nothing.
        switch (layer.LayerType)
        {
            case TilemapLayer.TilemapLayerType.View:
                BuildMapView(layer, layerIndex);
                break;
            case TilemapLayer.TilemapLayerType.Objects:
                BuildMapObjects(layer);
                break;
        }
    }

    private void BuildMapView(TilemapLayer layer, int layerIndex)
    {
        // Only view layers are skipped when invisible. Object layers are created regardless of
        // visibility.
        if (!layer.Visible) return;

        var gidArray2D = layer.GidDatas2D;
        var layerGameObject = new GameObject(layer.Name);
        layerGameObject.transform.parent = environmentViewContainer;

        // Instantiate all sprites and add to IsoTransform and UnitySpriteRenderer.
        for (int x = 0; x < gidArray2D.GetLength(0); x++)
        {
            for (int y = 0; y < gidArray2D.GetLength(1); y++)
            {
                var gid = gidArray2D[x, y];

                // Gid 0 marks an empty cell.
                if (gid == 0) continue;

                var sprite = spriteDict[gid];
                var tileGameObject = Instantiate(isoGameObject);
                // For example, sprite "grass" at (2,3) is named "grass(2,3)".
                tileGameObject.name = sprite.name + "(" + x + "," + y + ")";
                tileGameObject.transform.SetParent(layerGameObject.transform);

                var isoTransform = tileGameObject.AddComponent<IsoTransform>();

                // Divide by the expected pixelPerUnit
                // Because the scale should be refer to the pixelperunit = 64
                var scale = TilemapData.TileHeight / 64f * 0.9f; // Magic constant, setting gap between blocks vertically
                // With TileHeight 64, scale is 0.9. Cell (2,3) with no layer offset sits at (-1.8,
                // 0, -2.7).
                isoTransform.Position = new Vector3(-(x + layer.X) * scale, 0, -(y + layer.Y) * (scale));

                // Expects the isoGameObject prefab to have a SpriteRenderer on itself or a child.
                var unitySpriteRenderer = tileGameObject.GetComponentInChildren<SpriteRenderer>();
                unitySpriteRenderer.sprite = sprite;
                unitySpriteRenderer.sortingOrder = layerIndex;

                // Translate each sprite height
                var pixelsPerUnit = sprite.pixelsPerUnit;
                // Half the texture size in world units, converted to iso space. A 128×128 texture
                // at 64 pixels per unit gives (1,1,0) before conversion. Full texture dimensions
                // are used, not the sprite rect.
                var spriteUnitySpace = Isometric.UnityToIsoSpace(new Vector3(
                    sprite.texture.width * 0.5f / pixelsPerUnit,
                    sprite.texture.height * 0.5f / pixelsPerUnit,
                    0));

                isoTransform.Translate(spriteUnitySpace);

                // Only tiles in the final layer get a collider and a picker, which makes that
                // layer the interactive one.
                if (layerIndex == TilemapData.TilemapLayers.Length - 1)
                {
                    tileGameObject.AddComponent<BoxCollider>();
                    tileGameObject.AddComponent<InteractablePicker>();
                }
            }
        }
    }

    /// <summary>
    /// Object layers currently get only an empty GameObject named after the layer.
    /// </summary>
    private void BuildMapObjects(TilemapLayer layer)
    {
        var layerGameObject = new GameObject(layer.Name);
        layerGameObject.transform.parent = environmentObjectsContainer;
    }

    [Inspect]

    public void Test()
    {
    }
    
    /// <summary>
    /// Reads mapAssetPath, so it depends on LoadMapData having set it first. Resources.Load needs
    /// the path without its extension.
    /// </summary>
    private void StoreTilesetData(Dictionary<TilesetsData, TilesetData> tilesetDataDict, TilesetsData tilesetsData)
    {
        var jsonFullPath = Path.Combine(mapAssetPath, tilesetsData.Source);
        jsonFullPath = GetPathWithoutExtension(jsonFullPath);

        var tilesetJson = Resources.Load<TextAsset>(jsonFullPath);
        var tilesetData = JsonConvert.DeserializeObject<TilesetData>(tilesetJson.text);

        tilesetDataDict.Add(tilesetsData, tilesetData);
    }
    
    [Serializable]
    public class IntSpriteDictionary : UDictionary<int, Sprite>
    {
    }

    [Serializable]
    public class TilesetsDataTilesetDataDictionary : UDictionary<TilesetsData, TilesetData>
    {
    }

    private void Refresh()
    {
        if (OnDataChanged != null)
        {
            OnDataChanged();
        }
    }

    /// <summary>
    /// For example, "Assets/Resources/Maps/a.json" gives the directory "Assets/Resources/Maps",
    /// then "Maps". An asset directly in Assets/Resources has a 16-character directory, shorter
    /// than the 17-character prefix, so Substring throws.
    /// </summary>
    private string GetTextAssetPath(TextAsset textAsset)
    {
        string assetPath = UnityEditor.AssetDatabase.GetAssetPath(textAsset);
        assetPath = Path.GetDirectoryName(assetPath);
        if (assetPath == null) return "Error";

        assetPath = assetPath.Substring("Assets/Resources/".Length);
        return assetPath;
    }

    /// <summary>
    /// For example, "Maps/ground.json" becomes "Maps/ground".
    /// </summary>
    private string GetPathWithoutExtension(string path)
    {
        return Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path));
    }

    private JsonSerializerSettings GetSerializerSettings()
    {
        return new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto
        };
    }
}
