namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Writer of PlayerSaveMetaData; bound with the other mutators, no caller writes through it yet.
    /// </summary>
    public class PlayerSaveMetaDataMutator
    {
    }
}
