using UnityEngine;
using Fentaza.Dreamscapes;

/// <summary>
/// How far one goal of the level is: progress counts what was removed, Target what must be (it
/// grows for a CLEAR_TILE goal as tiles of its kind appear).
/// </summary>
public class GoalProgress
{
    public Goal goal { get; private set; }
    public int progress { get; private set; }
    public int Target { get; private set; }

    public GoalProgress(Goal goal)
    {
        this.goal = goal;
        Target = goal.target;
    }

    public bool IsCompleted
    {
        get { return progress >= Target; }
    }

    public Sprite GoalIcon
    {
        get { return goal.dataTarget != null ? goal.dataTarget.Sprite : null; }
    }

    public bool IsGoalObjectEqual(IGoalObject goalObject)
    {
        return goalObject != null && goal.dataTarget == (object)goalObject;
    }

    public void AddProgress(int amount)
    {
        progress = Mathf.Min(Target, progress + amount);
    }

    public void SetProgress(int value)
    {
        progress = value;
    }

    public void AddTarget(int amount)
    {
        Target += amount;
    }

    /// <summary>
    /// Counts the removed object when it is this goal's kind and the goal is not met yet.
    /// </summary>
    public void CheckGoalObject(IGoalObject goalObject)
    {
        if (!IsCompleted && IsGoalObjectEqual(goalObject))
        {
            AddProgress(1);
        }
    }
}
