// Stand-in for UnityEngine.LayerMask (a 32-bit layer bit mask) and the project's layer names.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// A bit mask of layers (bit n = layer n); converts to and from int. Serialized (JSON) as a plain number.
    /// Layer names: Unity's built-in layers (0 Default, 1 TransparentFX, 2 Ignore Raycast, 4 Water, 5 UI);
    /// there is no project TagManager here, so a user layer name gets the next free layer from 8 up the first
    /// time NameToLayer/GetMask sees it, and keeps it for the rest of the process.
    /// </summary>
    [Serializable]
    [JsonConverter(typeof(LayerMaskJsonConverter))]
    public struct LayerMask
    {
        [SerializeField] private int m_Mask;

        private static readonly string[] layerNames = new string[32];

        static LayerMask()
        {
            layerNames[0] = "Default";
            layerNames[1] = "TransparentFX";
            layerNames[2] = "Ignore Raycast";
            layerNames[4] = "Water";
            layerNames[5] = "UI";
        }

        public int value
        {
            get => m_Mask;
            set => m_Mask = value;
        }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;

        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        /// <summary>The layer index of a name (built-in, or a user layer assigned on first use); -1 for null/empty.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
                return -1;
            lock (layerNames)
            {
                int index = Array.IndexOf(layerNames, layerName);
                if (index >= 0)
                    return index;
                for (int i = 8; i < 32; i++)
                {
                    if (layerNames[i] == null)
                    {
                        layerNames[i] = layerName;
                        return i;
                    }
                }
                return -1;
            }
        }

        /// <summary>The mask of the named layers.</summary>
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer >= 0)
                    mask |= 1 << layer;
            }
            return mask;
        }
    }

    /// <summary>Reads a LayerMask from a number or from {"value": n} / {"m_Bits": n}; writes it as a number.</summary>
    internal sealed class LayerMaskJsonConverter : JsonConverter<LayerMask>
    {
        public override void WriteJson(JsonWriter writer, LayerMask value, JsonSerializer serializer)
        {
            writer.WriteValue(value.value);
        }

        public override LayerMask ReadJson(JsonReader reader, Type objectType, LayerMask existingValue, bool hasExistingValue,
            JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return default;
            if (reader.TokenType == JsonToken.StartObject)
            {
                var obj = Newtonsoft.Json.Linq.JObject.Load(reader);
                var token = obj["value"] ?? obj["m_Bits"] ?? obj["m_Mask"];
                return token != null ? (int)token : 0;
            }
            return Convert.ToInt32(reader.Value);
        }
    }
}
