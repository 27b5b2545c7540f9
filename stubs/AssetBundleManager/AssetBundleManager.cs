// Stand-in for the Unity AssetBundle Manager sample: a bundle is a folder under src/Resources/AssetBundles, loaded when first asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace AssetBundles
{
    public static class AssetBundleManager
    {
        static readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        static AssetBundleManager()
        {
            Engine.Resetting += () => loaded.Clear();
        }

        /// <summary>
        /// The loaded bundle of that name; null, with the error, when no such bundle exists. Its holder, LoadedAssetBundle,
        /// is the game's own copy of the sample's class (src/AssetBundles), so it comes back as dynamic.
        /// </summary>
        public static dynamic GetLoadedAssetBundle(string assetBundleName, out string error)
        {
            error = null;
            if (loaded.TryGetValue(assetBundleName, out object bundle)) return bundle;
            if (!Directory.Exists(Path.Combine(Engine.ResourcesPath, "AssetBundles", assetBundleName)))
            {
                error = "There is no asset bundle " + assetBundleName;
                return null;
            }
            bundle = Activator.CreateInstance(Resources.FindType("AssetBundles.LoadedAssetBundle"), new object[] { new AssetBundle(assetBundleName) });
            loaded[assetBundleName] = bundle;
            return bundle;
        }

        /// <summary>Loads the asset over a frame; null when the bundle does not exist.</summary>
        public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
        {
            dynamic loadedBundle = GetLoadedAssetBundle(assetBundleName, out string error);
            if (loadedBundle == null)
            {
                Debug.LogError(error);
                return null;
            }
            AssetBundle bundle = loadedBundle.m_AssetBundle;
            return new AssetBundleLoadAssetOperation(() => bundle.LoadAsset(assetName, type));
        }
    }

    /// <summary>Yielded by a coroutine, it waits one frame; then GetAsset holds the asset (null when the bundle lacks it).</summary>
    public class AssetBundleLoadAssetOperation : IEnumerator
    {
        readonly Func<Object> load;
        Object asset;
        bool done;

        internal AssetBundleLoadAssetOperation(Func<Object> load)
        {
            this.load = load;
        }

        public object Current { get { return null; } }

        public bool MoveNext()
        {
            if (done) return false;
            done = true;
            asset = load();
            return true;
        }

        public void Reset()
        {
        }

        public T GetAsset<T>() where T : Object { return asset as T; }
    }
}
