using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The combo texts shown at the end of a turn: entry n - 1 for a combo of n.
    /// </summary>
    [CreateAssetMenu(menuName = "Match 3/Match Three Special Asset")]
    public class MatchThreeSpecialAsset : ScriptableObject
    {
        [Serializable]
        public class MatchThreeComboTextEffectData
        {
            public GameObject comboTextEffectPrefab;
        }

        public List<MatchThreeComboTextEffectData> matchThreeComboTextEffectDataList = new List<MatchThreeComboTextEffectData>();

        public MatchThreeComboTextEffectData GetMatchThreeComboTextEffectData(int combo)
        {
            return combo > 0 && combo <= matchThreeComboTextEffectDataList.Count ? matchThreeComboTextEffectDataList[combo - 1] : null;
        }
    }
}
