using System.Collections.Generic;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Data carried across scene loads: how the last level ended, and the downloaded level
    /// manifest (empty while none was downloaded, so bundled levels are used).
    /// </summary>
    public class BookKeepingLoadData
    {
        public GameState lastGameState = GameState.ON_START;
        public List<LevelDataManifestModel> levelDataManifestContainer = new List<LevelDataManifestModel>();
    }
}
