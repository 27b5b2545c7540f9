namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Writer of PlayerIAPData; bound with the other mutators, no caller writes through it yet.
    /// </summary>
    public class PlayerIAPDataMutator
    {
    }
}
