/// <summary>
/// A side of a board cell; rows grow downward, so TOP is the row above. SELF is the cell itself.
/// </summary>
public enum NeighbourDirection
{
    SELF,
    TOP,
    BOTTOM,
    LEFT,
    RIGHT
}
