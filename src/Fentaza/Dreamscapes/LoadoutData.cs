/*
 * Settings for a loadout window, built from a level goal model and then adjusted with chained With
 * methods that each change and return the same instance.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Fentaza.Dreamscapes
{
    public class LoadoutData
    {
        public const string NORMAL_LEVEL_KEY = "UI-new/loadout/window/title";
        public const string HARD_LEVEL_KEY = "UI-new/loadout/window/title_hard";

        #region Properties
        public string titleString;
        public LevelGoalModel levelGoalModel;
        /// <summary>
        /// Both callbacks stay null until WithAction sets them.
        /// </summary>
        public UnityAction onPlayClicked;
        public UnityAction onCloseClicked;
        public bool retry;
        public string targetScene;
        public bool useDefaultTitle = true;
        #endregion Properties

        #region Constructor
        /// <summary>
        /// levelGoalModel must not be null, because its isHardLevel flag is read below.
        /// </summary>
        public LoadoutData(LevelGoalModel levelGoalModel, bool retry = false)
        {
            this.levelGoalModel = levelGoalModel;
            onPlayClicked = null;
            onCloseClicked = null;
            this.retry = retry;
            useDefaultTitle = true;

            // Hard levels get the hard title key; a later WithCustomTitle replaces either key.
            if (levelGoalModel.isHardLevel)
            {
                titleString = HARD_LEVEL_KEY;
            }
            else
            {
                titleString = NORMAL_LEVEL_KEY;
            }

            // This scene is the target unless WithCustomTargetScene changes it.
            targetScene = "05-Match-Three";
        }

        public LoadoutData WithCustomTitle(string title)
        {
            titleString = title;
            // useDefaultTitle stays true, as the constructor sets it, unless this method is
            // called.
            useDefaultTitle = false;
            return this;
        }

        public LoadoutData WithCustomTargetScene(string value)
        {
            targetScene = value;
            return this;
        }

        public LoadoutData WithAction(UnityAction onPlayClicked, UnityAction onCloseClicked)
        {
            this.onPlayClicked = onPlayClicked;
            this.onCloseClicked = onCloseClicked;
            return this;
        }
        #endregion Constructor
    }
}
