// Stand-in for UnityEditor: src's runtime files import the namespace but use none of its types; this attribute only makes the namespace exist.
using System;

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.All)]
    public class InitializeOnLoadAttribute : Attribute { }
}
