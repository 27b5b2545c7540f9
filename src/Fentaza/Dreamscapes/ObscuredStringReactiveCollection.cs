/*
 * UniRx reactive collection of ObscuredString, with converters between plain and obscured strings
 * in lists and hash sets. Each converter copies element by element through the implicit
 * conversions between string and ObscuredString. The plain-list and hash-set constructors first
 * build an obscured list or set and then pass it to the base constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;
using UniRx;

namespace Fentaza.Dreamscapes {
    
    [System.Serializable]
    public class ObscuredStringReactiveCollection : ReactiveCollection<ObscuredString> {

        public ObscuredStringReactiveCollection () {}

        public ObscuredStringReactiveCollection( IEnumerable<ObscuredString> collection ) : base( collection ) {}

        public ObscuredStringReactiveCollection (List<ObscuredString> list ) : base( list ) {}

        public ObscuredStringReactiveCollection (List<string> list ) : this( ListToObscured( list ) ) {}

        /// <summary>
        /// Element order follows the set's enumeration order, which HashSet does not define;
        /// duplicates are already gone.
        /// </summary>
        public ObscuredStringReactiveCollection (HashSet<string> hashset ) : this( HashSetToObscured( hashset ) ) {}


        /// <summary>
        /// A null argument throws as soon as its Count or enumerator is reached.
        /// </summary>
        public static List<string> ObscuredToList( List<ObscuredString> list ) {
            List<string> plainArray = new List<string>();
            for (int i = 0; i < list.Count; ++i)
                plainArray.Add( list[ i ] );

            return plainArray;
        }

        public static List<ObscuredString> ListToObscured( List<string> list ) {
            List<ObscuredString> obscuredList = new List<ObscuredString>();
            for (int i = 0; i < list.Count; ++i)
                obscuredList.Add( list[ i ] );

            return obscuredList;
        }

        public static HashSet<string> ObscuredToHashSet( HashSet<ObscuredString> hashset ) {
            HashSet<string> plainHashSet = new HashSet<string>();
            foreach( ObscuredString obsStr in hashset ) {
                plainHashSet.Add( obsStr );
            }

            return plainHashSet;
        }

        public static HashSet<ObscuredString> HashSetToObscured( HashSet<string> hashset ) {
            HashSet<ObscuredString> obsHashSet = new HashSet<ObscuredString>();
            foreach( string str in hashset ) {
                obsHashSet.Add( str );
            }

            return obsHashSet;
        }

        /// <summary>
        /// Each To* method returns a new plain copy, so changing the result neither alters the
        /// collection nor raises its change events.
        /// </summary>
        public List<string> ToStringList() {
            List<string> plainArray = new List<string>();
            for (int i = 0; i < this.Count; ++i)
                plainArray.Add( this[ i ] );

            return plainArray;
        }

        public string[] ToStringArray() {
            string[] plainArray = new string[this.Count];
            for (int i = 0; i < this.Count; ++i)
                plainArray[ i ] = this[ i ];

            return plainArray;
        }

        /// <summary>
        /// Repeated ids collapse, so the set can be smaller than Count; for "a", "b", "a" it holds
        /// two entries.
        /// </summary>
        public HashSet<string> ToStringHashSet() {
            HashSet<string> plainHashSet = new HashSet<string>();
            for (int i = 0; i < this.Count; ++i)
                plainHashSet.Add( this[ i ] );

            return plainHashSet;
        }

    }
}
