// Stand-in for CodeBureau's StringEnum: the [StringValue] text of enum values, and the enum value that has a given text.
using System;
using System.Reflection;

namespace CodeBureau
{
    /// <summary>The text of one enum value.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        public StringValueAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }

    public static class StringEnum
    {
        /// <summary>The StringValue of the value, or null when it has none.</summary>
        public static string GetStringValue(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            StringValueAttribute attribute = field == null ? null : field.GetCustomAttribute<StringValueAttribute>();
            return attribute == null ? null : attribute.Value;
        }

        /// <summary>The value of the enum type whose StringValue is the text, or null when none has it.</summary>
        public static object Parse(Type type, string stringValue)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                StringValueAttribute attribute = field.GetCustomAttribute<StringValueAttribute>();
                if (attribute != null && attribute.Value == stringValue)
                    return field.GetValue(null);
            }
            return null;
        }
    }
}
