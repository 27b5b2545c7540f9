namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The ad service's contract (AdsService implements it and is bound to it as well as to itself).
    /// </summary>
    public interface IAdsService
    {
    }
}
