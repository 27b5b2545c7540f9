// Stand-in for Slate's editor attributes on tracks and clips (Attachable, Category, Name): attributes only.
using System;

namespace Slate
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AttachableAttribute : Attribute
    {
        public AttachableAttribute(params Type[] types) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CategoryAttribute : Attribute
    {
        public CategoryAttribute(string category) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class NameAttribute : Attribute
    {
        public NameAttribute(string name) { }
    }
}
