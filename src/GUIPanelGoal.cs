/*
 * Shows one level goal: its icon, the amount still needed, and a success icon once the goal is
 * done. SetGoalProgress must run before any refresh signal arrives, because Receive reads the
 * stored goal progress. Each GoalRefreshSignal for this goal's target redraws the panel and fires
 * the Nudge trigger.
 */
using static Fentaza.Dreamscapes.MatchThreeSignal;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class GUIPanelGoal : PrefabBasedMono
{
    [Inject] private GoalSpriteMapData goalSpriteMapData;
    [Inject] private GoalRefreshSignal goalRefreshSignal;
    
    public Image imageGoal;
    public Text textProgress;
    public Image iconSuccess;
    public Image iconFailed;
    public Animator goalAnimator;
    public GoalProgress goalProgress { get; private set; }

    public override void Reset()
    {
    }

    private void OnEnable()
    {
        goalRefreshSignal.Listen(Receive);
    }

    private void OnDisable()
    {
        goalRefreshSignal.Unlisten(Receive);
    }

    public void SetGoalProgress(GoalProgress goalProg)
    {
        goalProgress = goalProg;
        var goalObjectMapData = goalSpriteMapData.GetGoalObjectData(goalProg.goal.dataTarget);
        // The sprite map's override icon takes priority, and the goal's own icon is used only when
        // there is no override. If neither exists, the current sprite is kept.
        var icon = goalObjectMapData.overideGoalIcon;
        if (icon == null && goalProgress.GoalIcon != null)
        {
            icon = goalProgress.GoalIcon;
        }

        if (icon != null)
        {
            imageGoal.sprite = icon;
        }
        
        RefreshUI();
    }

    private void RefreshUI()
    {
        if (goalProgress != null)
        {
            if (goalProgress.IsCompleted)
            {
                textProgress.enabled = false;
                iconSuccess.enabled = true;
            }
            else
            {
                iconSuccess.enabled = false;
                textProgress.enabled = true;
                // Shows the remaining amount without decimals; for example, a target of 20 with
                // progress 7 displays 13.
                textProgress.text = $"{goalProgress.Target - goalProgress.progress:0}";
            }
        }
    }
    
    private void Receive(AbstractAssetData goalTarget)
    {
        if (goalProgress.goal.dataTarget.Equals(goalTarget))
        {
            RefreshUI();
            
            if (goalAnimator != null)
            {
                goalAnimator.SetTrigger("Nudge");
            }
        }
    }
}
