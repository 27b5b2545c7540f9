using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Finds tile kinds by id in Resources/Data/Tile Data, and the other kinds of the board (decorations,
    /// elements) in Resources/Data/Board Data. Every tile kind is loaded as TileData and every other kind as
    /// AbstractAssetData, so one id always gives the same object and kinds can be compared by reference.
    /// </summary>
    public class TileDataCenter
    {
        public const string FOLDER = "Data/Tile Data/";
        public const string BOARD_FOLDER = "Data/Board Data/";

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
            return Resources.Load<TileData>(FOLDER + id) as T ?? Resources.Load<AbstractAssetData>(BOARD_FOLDER + id) as T;
        }
    }
}
