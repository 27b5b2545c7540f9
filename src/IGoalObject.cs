/// <summary>
/// Anything a level goal can count when it leaves the board (tile kinds, decorations, gnomes);
/// the payload of GoalObjectSignal.
/// </summary>
public interface IGoalObject
{
}
