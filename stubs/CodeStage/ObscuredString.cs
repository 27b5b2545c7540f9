// Stand-in for CodeStage Anti-Cheat Toolkit: ObscuredString, a plain string wrapper (hides nothing here).
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>A reference type like the original: a null string converts to a null ObscuredString and back.</summary>
    [Serializable]
    [JsonConverter(typeof(ObscuredJsonConverter))]
    public sealed class ObscuredString : IEquatable<ObscuredString>, IComparable<ObscuredString>
    {
        [UnityEngine.SerializeField] private string value;

        private ObscuredString() { }
        private ObscuredString(string value) { this.value = value; }

        public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
        public static implicit operator string(ObscuredString value) { return ReferenceEquals(value, null) ? null : value.value; }

        public static bool operator ==(ObscuredString a, ObscuredString b) { return (string)a == (string)b; }
        public static bool operator !=(ObscuredString a, ObscuredString b) { return (string)a != (string)b; }

        public bool Equals(ObscuredString other) { return !ReferenceEquals(other, null) && value == other.value; }
        public override bool Equals(object obj) { return Equals(obj as ObscuredString); }
        public override int GetHashCode() { return value == null ? 0 : value.GetHashCode(); }
        public int CompareTo(ObscuredString other) { return string.CompareOrdinal(value, other); }
        public override string ToString() { return value; }
    }
}
