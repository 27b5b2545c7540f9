/*
 * JSON models for the tile map, filled by Newtonsoft through JsonProperty names with private
 * setters: the map holds layers, tileset references and tile size. Each layer stores a flat gid
 * array that GidDatas2D reshapes on demand. Its LayerType comes from an optional custom property
 * and defaults to View.
 */
using System;
using System.Collections.Generic;
using Vellaro.Extensions;
using Newtonsoft.Json;
using Object = System.Object;

namespace Fentaza.Dreamscapes.Environment
{
    [Serializable]
    public class TilemapData
    {
        [JsonProperty("layers")] public TilemapLayer[] TilemapLayers { get; private set; }

        [JsonProperty("tilesets")] public TilesetsData[] TilesetsData { get; private set; }
        [JsonProperty("tilewidth")] public int TileWidth { get; private set; }
        [JsonProperty("tileheight")] public int TileHeight { get; private set; }
    }

    [Serializable]
    public class TilemapLayer
    {
        public enum TilemapLayerType
        {
            View = 0,
            Objects = 1,
        }
        
        [JsonProperty("name")]
        public string Name { get; private set; }
        
        [JsonProperty("data")]
        public int[] GidDatas { get; private set; }
        
        [JsonProperty("visible")]
        public bool Visible { get; private set; }
        public int[,] GidDatas2D
        {
            get
            {
                // Returns null when the layer has no data array.
                if (GidDatas == null) return null;

                // Rows first, filled row-major. With Width 3, GidDatas[5] lands at [1,2]. A new
                // array is built on every read, so callers should keep the result rather than read
                // it per cell.
                int[,] tilesetArray = new int[Height, Width];

                for (int i = 0; i < Height; i++)
                for (int j = 0; j < Width; j++)
                    tilesetArray[i, j] = GidDatas[i * Width + j];

                return tilesetArray;
            }
        }
        
        [JsonProperty("properties")]
        public Dictionary<string, Object> Properties { get; private set; }
        
        [JsonProperty("width")]
        public int Width { get; private set; }
        
        [JsonProperty("height")]
        public int Height { get; private set; }
        
        [JsonProperty("x")]
        public int X { get; private set; }
        
        [JsonProperty("y")]
        public int Y { get; private set; }
        public TilemapLayerType LayerType
        {
            get
            {
                // Convert.ToInt32 accepts the boxed number Newtonsoft stores in an object
                // dictionary. "layerType": 1 gives Objects, and a missing key gives View.
                if (Properties != null && Properties.ContainsKey("layerType"))
                    return (TilemapLayerType) Convert.ToInt32(Properties["layerType"]);
                return TilemapLayerType.View;
            }
        }
    }
}
