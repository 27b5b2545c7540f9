/*
 * Two JSON shapes for tilesets. One is the map's reference to a tileset file, made of its first
 * global id and source path. The other is the tileset file itself, mapping local tile indices to
 * image paths.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Fentaza.Dreamscapes.Environment;

namespace Fentaza.Dreamscapes.Environment
{
    [Serializable, DataContract]
    public struct TilesetsData
    {
        [JsonProperty("firstgid")] private int firstGid;
        /// <summary>
        /// Picked up through DataMember under the DataContract, using the name "source".
        /// </summary>
        [DataMember] private string source;

        public int FirstGid => firstGid;

        public string Source => source;
    }

    [Serializable, DataContract]
    public class TilesetData
    {
        /// <summary>
        /// JSON object keys such as "4" are read as int local tile indices.
        /// </summary>
        [DataMember, JsonProperty("tiles")] private Dictionary<int, TileImageData> tileImageDatas;
        
        [Serializable]
        public class TileImageData
        {
            [JsonProperty("image")] private string imagePath;
            public string ImagePath => imagePath;
        }

        public Dictionary<int, TileImageData> TileImageDatas => tileImageDatas;
    }
}
