// Stand-in for UnityEngine.AssetBundle: a bundle's assets are the resources in its folder under src/Resources/AssetBundles.
using System;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        internal AssetBundle(string bundleName)
        {
            name = bundleName;
        }

        /// <summary>The asset of that name in the bundle, or null.</summary>
        public T LoadAsset<T>(string assetName) where T : Object { return LoadAsset(assetName, typeof(T)) as T; }

        public Object LoadAsset(string assetName, Type type) { return Resources.Load("AssetBundles/" + name + "/" + assetName, type); }
    }
}
