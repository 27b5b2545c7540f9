// Stand-in for CodeStage Anti-Cheat Toolkit: ObscuredDouble, a plain double wrapper (hides nothing here).
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    [JsonConverter(typeof(ObscuredJsonConverter))]
    public struct ObscuredDouble : IEquatable<ObscuredDouble>, IComparable<ObscuredDouble>
    {
        [UnityEngine.SerializeField] private double value;

        private ObscuredDouble(double value) { this.value = value; }

        public static implicit operator ObscuredDouble(double value) { return new ObscuredDouble(value); }
        /// <summary>
        /// Reading returns the stored double as it is, while the toolkit's type decrypts here and
        /// can flag tampering.
        /// </summary>
        public static implicit operator double(ObscuredDouble value) { return value.value; }

        public bool Equals(ObscuredDouble other) { return value.Equals(other.value); }
        public override bool Equals(object obj) { return obj is ObscuredDouble other && Equals(other); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public int CompareTo(ObscuredDouble other) { return value.CompareTo(other.value); }
        public override string ToString() { return value.ToString(); }
    }
}
