using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Loads the level manifest, the ids of the levels in play order, into BookKeepingLoadData;
    /// without one the levels are taken by number.
    /// </summary>
    public class LevelDataLoader : IInitializable
    {
        public const string MANIFEST = "Data/Level Manifest";

        [Inject] private BookKeepingLoadData bookKeepingLoadData;

        public void Initialize()
        {
            TextAsset manifest = Resources.Load<TextAsset>(MANIFEST);
            if (manifest != null)
            {
                bookKeepingLoadData.levelDataManifestContainer = JsonConvert.DeserializeObject<List<LevelDataManifestModel>>(manifest.text);
            }
        }
    }
}
