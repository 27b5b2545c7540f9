using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// One goal of the level as the level's panels list it: its icon and its count, either the
    /// whole target or, with showLeft, what is still left of it.
    /// </summary>
    public class GUIPanelGoalIntro : MonoBehaviour
    {
        public Image imageGoal;
        public Text textProgress;

        public void SetGoalProgress(GoalProgress goalProgress, bool showLeft)
        {
            imageGoal.sprite = goalProgress.GoalIcon;
            textProgress.text = (showLeft ? goalProgress.Target - goalProgress.progress : goalProgress.Target).ToString();
        }
    }
}
