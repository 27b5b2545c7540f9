using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The in-game HUD of the match-three scene: what is left of the level's limit (moves or
    /// seconds), one goal panel per goal of the level, made at Start from BookKeepingMatchThreeData,
    /// the settings panel that the back button opens and closes, the bonus coins collected after a win,
    /// and the in-game boosters with the player's count of each: a booster the player has is picked (or
    /// put back) on the player's turn for the next tap on the board; one the player has none of opens
    /// the advice window, which offers it for coins.
    /// </summary>
    public class CanvasGUIGame : MonoBehaviour
    {
        [Inject] private DiContainer container;
        [Inject] private BookKeepingMatchThreeData bookKeepingMatchThreeData;
        [Inject] private GameRule gameRule;
        [Inject] private GameController gameController;
        [Inject] private InGameBoosterController boosterController;
        [Inject] private PlayerBoosterDataMutator playerBoosterDataMutator;

        public Text textLimitLeft;
        public Text textBonusCoin;
        /// <summary>
        /// The in-game boosters, each with the button and the count at the same index.
        /// </summary>
        public List<BoosterData> boosters = new List<BoosterData>();
        public List<Button> boosterButtons = new List<Button>();
        public List<Text> boosterAmounts = new List<Text>();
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
            for (int i = 0; i < boosterButtons.Count; i++)
            {
                BoosterData booster = boosters[i];
                boosterButtons[i].onClick.AddListener(() => ClickBooster(booster));
            }
        }

        void Update()
        {
            textLimitLeft.text = string.Format("{0:0}", gameRule.currentProgress);
            textBonusCoin.text = bookKeepingMatchThreeData.bonusBombGold > 0 ? "+" + bookKeepingMatchThreeData.bonusBombGold : "";
            for (int i = 0; i < boosterAmounts.Count; i++)
            {
                boosterAmounts[i].text = playerBoosterDataMutator.GetBoosterAmount(boosters[i].boosterType).ToString();
            }
            // The picked booster has been used and has landed.
            if (bookKeepingMatchThreeData.onInGameBooster && boosterController.activeBooster == null)
            {
                bookKeepingMatchThreeData.onInGameBooster = false;
                boosterController.SetActiveBooster(BoosterType.NONE);
            }
        }

        public void ClickBooster(BoosterData booster)
        {
            if (playerBoosterDataMutator.GetBoosterAmount(booster.boosterType) <= 0)
            {
                CanvasGUIAdviceWindow advice = container.Resolve<CanvasGUIAdviceWindow>();
                advice.SetBooster(booster);
                advice.SetCanvasActive(true);
                return;
            }
            if (gameController.currentGameState != GameState.ON_PLAYER_CHOOSE || !boosterController.boosterReady.Value)
            {
                return;
            }
            bool putBack = bookKeepingMatchThreeData.onInGameBooster && boosterController.activeBooster.Type == booster.boosterType;
            boosterController.SetActiveBooster(putBack ? BoosterType.NONE : booster.boosterType);
            bookKeepingMatchThreeData.onInGameBooster = !putBack;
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
