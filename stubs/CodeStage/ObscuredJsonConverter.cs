// Stand-in for CodeStage Anti-Cheat Toolkit (support): writes and reads every Obscured type as its plain JSON value.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public sealed class ObscuredJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(ObscuredInt) || objectType == typeof(ObscuredFloat) || objectType == typeof(ObscuredDouble)
                || objectType == typeof(ObscuredBool) || objectType == typeof(ObscuredString);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            switch (value)
            {
                case null: writer.WriteNull(); break;
                case ObscuredInt i: writer.WriteValue((int)i); break;
                case ObscuredFloat f: writer.WriteValue((float)f); break;
                case ObscuredDouble d: writer.WriteValue((double)d); break;
                case ObscuredBool b: writer.WriteValue((bool)b); break;
                case ObscuredString s: writer.WriteValue((string)s); break;
                default: throw new JsonSerializationException("Not an obscured type: " + value.GetType());
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            Type type = Nullable.GetUnderlyingType(objectType) ?? objectType;
            if (reader.TokenType == JsonToken.Null)
                return type == objectType && type.IsValueType ? Activator.CreateInstance(type) : null;
            object plain = reader.Value;
            if (type == typeof(ObscuredInt)) return (ObscuredInt)Convert.ToInt32(plain);
            if (type == typeof(ObscuredFloat)) return (ObscuredFloat)Convert.ToSingle(plain);
            if (type == typeof(ObscuredDouble)) return (ObscuredDouble)Convert.ToDouble(plain);
            if (type == typeof(ObscuredBool)) return (ObscuredBool)Convert.ToBoolean(plain);
            return (ObscuredString)Convert.ToString(plain, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
