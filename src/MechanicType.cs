/// <summary>
/// How the player plays a board: swap two neighbouring tiles, or choose one tile.
/// </summary>
public enum MechanicType
{
    SWAP,
    CHOOSE
}
