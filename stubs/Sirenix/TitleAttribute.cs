// Stand-in for Sirenix Odin Inspector: TitleAttribute, an inspector heading (attribute only, no behaviour).
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TitleAttribute : Attribute
    {
        public TitleAttribute(string title) { }
    }
}
