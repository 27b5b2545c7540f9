// Stand-in for AdvancedInspector: UDictionary, its serializable Dictionary.
using System;
using System.Collections.Generic;

namespace AdvancedInspector
{
    [Serializable]
    public class UDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public bool Remove(KeyValuePair<TKey, TValue> item) { return ((ICollection<KeyValuePair<TKey, TValue>>)this).Remove(item); }
    }
}
