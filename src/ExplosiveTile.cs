/// <summary>
/// A special bomb tile (area, rainbow, stripe); what each kind blows up lies with its own class.
/// </summary>
public class ExplosiveTile : Tile
{
    public override bool IsExplosive
    {
        get { return true; }
    }
}
