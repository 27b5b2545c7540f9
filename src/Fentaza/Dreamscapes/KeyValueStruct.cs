/*
 * Serializable pair of strings, a key and a value, set together by the constructor.
 */
using System;

namespace Fentaza.Dreamscapes {

    [System.Serializable]
    public struct KeyValueStruct {

        public KeyValueStruct(string key, string value) {
            this.key = key;
            this.value = value;
        }

        public string key;

        public string value;

    }
}
