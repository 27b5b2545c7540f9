// Stand-in for AdvancedInspector: UDictionary, its serializable Dictionary.
using System;
using System.Collections.Generic;

namespace AdvancedInspector
{
    [Serializable]
    public class UDictionary<TKey, TValue> : Dictionary<TKey, TValue> { }
}
