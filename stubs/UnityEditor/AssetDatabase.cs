// Stand-in for UnityEditor.AssetDatabase: the project path of an asset the engine stand-in read from src/Resources.
namespace UnityEditor
{
    public static class AssetDatabase
    {
        /// <summary>"Assets/Resources/" and the file's path there (with its extension); "" for an asset not read from a file.</summary>
        public static string GetAssetPath(UnityEngine.Object assetObject)
        {
            return UnityEngine.Resources.FilePath(assetObject);
        }
    }
}
