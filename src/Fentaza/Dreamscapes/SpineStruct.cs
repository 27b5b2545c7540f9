/*
 * Serializable Spine setup: an initial skin name and a skeleton asset that is loaded by path on
 * demand.
 */
using UnityEngine;
using Spine.Unity;

namespace Fentaza.Dreamscapes {
    [System.Serializable]
    public struct SpineStruct {

        [SerializeField]
        string skeletonDataAssetPath;
        public string initialSkinName;
        public SkeletonDataAsset skeletonDataAsset;
        /// <summary>
        /// Loads from Resources on first use and caches the result in the field; being a struct,
        /// the cache lands in whichever copy the getter ran on, and a failed load returns null and
        /// retries on the next call.
        /// </summary>
        public SkeletonDataAsset SkeletonDataAsset {
            get {
                if( skeletonDataAsset == null ) {
                    skeletonDataAsset = Resources.Load<SkeletonDataAsset>( skeletonDataAssetPath );
                }

                return skeletonDataAsset;
            }
        }
    }
}
