using Fentaza.Dreamscapes;

/// <summary>
/// A bomb about to be made: its kind, the tile whose cell it takes, and the line of the match that made it.
/// </summary>
public class SmartBomb
{
    public ExplosiveData explosiveData;
    public Tile chosenTile;
    public MatchDirection matchDirection;

    public void SetChosenTile(Tile tile)
    {
        chosenTile = tile;
    }
}
