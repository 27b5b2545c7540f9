// Stand-in for AdvancedInspector (inspector attributes): attributes only, with no behaviour.
using System;

namespace AdvancedInspector
{
    /// <summary>Base of the per-field attributes (src/AdvancedInspector/PreviewSpriteAttribute derives from it).</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public abstract class FieldAttribute : Attribute
    {
        protected FieldAttribute() { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class AdvancedInspectorAttribute : Attribute { }

    /// <summary>
    /// Constructor arguments are dropped here, unlike AdvancedInspector, whose attributes keep them
    /// for the inspector to read.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class InspectAttribute : Attribute
    {
        public InspectAttribute() { }
        public InspectAttribute(int priority) { }
        public InspectAttribute(string methodName) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class GroupAttribute : Attribute
    {
        public GroupAttribute(string name) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class ReadOnlyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class DescriptorAttribute : Attribute
    {
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class DontAllowSceneObjectAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class ExpandableAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HelpAttribute : Attribute
    {
        public HelpAttribute(string methodName) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class RangeValueAttribute : Attribute
    {
        public RangeValueAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class RestrictAttribute : Attribute
    {
        public RestrictAttribute(string methodName) { }
    }
}
