using Zenject;

/// <summary>
/// Dispatched when something a goal may count leaves the board.
/// </summary>
public class GoalObjectSignal : Signal<GoalObjectSignal, IGoalObject> {}
