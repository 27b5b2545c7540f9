// Stand-in for UnityEditor: the InitializeOnLoad attribute, which only marks a class here.
using System;

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.All)]
    public class InitializeOnLoadAttribute : Attribute { }
}
