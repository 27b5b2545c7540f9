using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// The pre-level loadout window (state Generic_Loadout), from
    /// BookKeepingMatchThreeLoadData.currentLoadoutData: its title, a toggle per booster to take into
    /// the level, Play (the loadout's own action, or the level through the loading screen with the
    /// boosters on) and Close (the loadout's own action, or back to the state below).
    /// </summary>
    [RequireComponent(typeof(UIWindowBehaviour))]
    public class CanvasGUILoadoutBooster : MonoBehaviour
    {
        private static event Action<BoosterType> onSetBoosterOn;

        [Inject] private UIEvent uiEvent;
        [Inject] private ZenjectSceneLoader sceneLoader;
        [Inject] private BookKeepingMatchThreeLoadData bookKeepingMatchThreeLoadData;
        [Inject] private GlobalSignal.PlayerPlayMatchThreeSignal playerPlayMatchThreeSignal;

        public Text textTitle;
        public Button buttonPlay;
        public Button buttonClose;
        /// <summary>
        /// The boosters offered, each with the toggle at the same index.
        /// </summary>
        public List<BoosterData> boosters = new List<BoosterData>();
        public List<Toggle> boosterToggles = new List<Toggle>();

        /// <summary>
        /// Switches the booster on in the loadout window.
        /// </summary>
        public static void OnSetBoosterOn(BoosterType boosterType)
        {
            if (onSetBoosterOn != null)
            {
                onSetBoosterOn(boosterType);
            }
        }

        void OnEnable()
        {
            onSetBoosterOn += SetBoosterOn;
            GetComponent<UIWindowBehaviour>().OnWindowActive_Evt += RefreshTitle;
            buttonPlay.onClick.AddListener(Play);
            buttonClose.onClick.AddListener(Close);
        }

        void OnDisable()
        {
            onSetBoosterOn -= SetBoosterOn;
            GetComponent<UIWindowBehaviour>().OnWindowActive_Evt -= RefreshTitle;
            buttonPlay.onClick.RemoveListener(Play);
            buttonClose.onClick.RemoveListener(Close);
        }

        private void RefreshTitle()
        {
            var loadout = bookKeepingMatchThreeLoadData.currentLoadoutData;
            if (loadout != null && textTitle != null)
            {
                textTitle.text = LocalizationWrapper.GetTranslation(loadout.titleString);
            }
        }

        private void SetBoosterOn(BoosterType boosterType)
        {
            int index = boosters.FindIndex(booster => booster.boosterType == boosterType);
            if (index >= 0)
            {
                boosterToggles[index].isOn = true;
            }
        }

        private void Play()
        {
            var loadout = bookKeepingMatchThreeLoadData.currentLoadoutData;
            if (loadout.onPlayClicked != null)
            {
                loadout.onPlayClicked();
                return;
            }
            var chosen = boosters.Where((booster, index) => boosterToggles[index].isOn).ToList();
            playerPlayMatchThreeSignal.Fire(loadout.levelGoalModel.levelContentData, chosen, "loadout");
            SceneLoaderWrapper.LoadLoadingScreenToScene(loadout.targetScene, sceneLoader);
        }

        public void Close()
        {
            var loadout = bookKeepingMatchThreeLoadData.currentLoadoutData;
            if (loadout != null && loadout.onCloseClicked != null)
            {
                loadout.onCloseClicked();
                return;
            }
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState);
        }
    }
}
