using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Finds tile kinds by id in Resources/Data/Tile Data. Every kind is loaded as TileData, so one
    /// id always gives the same object and kinds can be compared by reference.
    /// </summary>
    public class TileDataCenter
    {
        public const string FOLDER = "Data/Tile Data/";

        private static TileDataCenter instance;

        public static TileDataCenter Instance
        {
            get { return instance ?? (instance = new TileDataCenter()); }
        }

        /// <summary>
        /// Null when no kind has that id or it is not a T.
        /// </summary>
        public T GetData<T>(string id) where T : AbstractAssetData
        {
            return Resources.Load<TileData>(FOLDER + id) as T;
        }
    }
}
