using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The in-game HUD of the match-three scene: what is left of the level's limit (moves or
    /// seconds), one goal panel per goal of the level, made at Start from BookKeepingMatchThreeData,
    /// and the settings panel that the back button opens and closes.
    /// </summary>
    public class CanvasGUIGame : MonoBehaviour
    {
        [Inject] private DiContainer container;
        [Inject] private BookKeepingMatchThreeData bookKeepingMatchThreeData;
        [Inject] private GameRule gameRule;

        public Text textLimitLeft;
        public GUIPanelGoal panelGoalPrefab;
        public Transform panelGoalContainer;
        public GameObject panelSettings;

        private readonly List<GUIPanelGoal> panelGoals = new List<GUIPanelGoal>();

        void Start()
        {
            foreach (var goalProgress in bookKeepingMatchThreeData.goalProgresses)
            {
                var panel = container.InstantiatePrefab(panelGoalPrefab, panelGoalContainer).GetComponent<GUIPanelGoal>();
                panel.SetGoalProgress(goalProgress);
                panelGoals.Add(panel);
            }
        }

        void Update()
        {
            textLimitLeft.text = string.Format("{0:0}", gameRule.currentProgress);
        }

        /// <summary>
        /// The goal panel of the asset; null when no goal of the level counts that asset.
        /// </summary>
        public GUIPanelGoal GetPanelGoal(AbstractAssetData assetData)
        {
            return panelGoals.Find(panel => panel.goalProgress.IsGoalObjectEqual(assetData));
        }

        public void ToggleSettings()
        {
            panelSettings.SetActive(!panelSettings.activeSelf);
        }
    }
}
