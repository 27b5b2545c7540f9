using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Loads the level manifest, the ids of the levels in play order, into BookKeepingLoadData: the
    /// downloaded one (LevelPatchDownloader) before the one that comes with the game; without one the
    /// levels are taken by number.
    /// </summary>
    public class LevelDataLoader : IInitializable
    {
        public const string MANIFEST = "Data/Level Manifest";

        [Inject] private BookKeepingLoadData bookKeepingLoadData;

        public void Initialize()
        {
            string downloaded = Path.Combine(LevelPatchDownloader.LevelFolder, "manifest.json");
            string manifest = File.Exists(downloaded) ? File.ReadAllText(downloaded) : Resources.Load<TextAsset>(MANIFEST)?.text;
            if (manifest != null)
            {
                bookKeepingLoadData.levelDataManifestContainer = JsonConvert.DeserializeObject<List<LevelDataManifestModel>>(manifest);
            }
        }
    }
}
