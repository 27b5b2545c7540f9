/// <summary>
/// A level goal: collect a set number of a tile kind, or clear every tile of a kind, whose target
/// grows with each one that appears.
/// </summary>
public enum GoalType
{
    COLLECT,
    CLEAR_TILE
}
