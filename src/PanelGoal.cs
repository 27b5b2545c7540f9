/*
 * Displays one goal's icon and either a progress count or a check mark. SetGoalProgress stores the
 * goal and sets the icon, keeping the current sprite when the goal has none. Receive redraws from
 * the stored goal, so calling it after progress changes updates the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGoal : MonoBehaviour {
    public GoalProgress goalProgress { get; private set; }
    public Image imageGoal;
    public Text textProgress;
    public Image imageCheck;

    /// <summary>
    /// Runs in the editor and finds children by these exact names. A missing child makes
    /// GetComponent throw.
    /// </summary>
    private void Reset() {
        imageGoal = transform.Find("Goal Icon").GetComponent<Image>();
        textProgress = transform.Find("Text Progress").GetComponent<Text>();
        imageCheck = transform.Find("Check Icon").GetComponent<Image>();
    }

    public void SetGoalProgress(GoalProgress goalProg) {
        goalProgress = goalProg;
        if (goalProgress.GoalIcon != null) {
            imageGoal.sprite = goalProgress.GoalIcon;
        }
        RefreshUI();
    }

    void RefreshUI() {
        // Until SetGoalProgress has run, Receive leaves the panel untouched.
        if (goalProgress != null) {
            if (goalProgress.IsCompleted) {
                textProgress.enabled = false;
                imageCheck.enabled = true;
            } else {
                imageCheck.enabled = false;
                textProgress.enabled = true;
                // The "0" format prints whole numbers, for example 3 of 5 shows "3/5". Fractional
                // values are rounded.
                textProgress.text = string.Format("{0:0}/{1:0}", goalProgress.progress, goalProgress.Target);
            }
        }
    }

    public void Receive() {
        RefreshUI();
    }
}
