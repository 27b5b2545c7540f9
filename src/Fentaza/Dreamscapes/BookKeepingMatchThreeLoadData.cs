namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// What the next match-three scene plays: the loadout chosen at home.
    /// </summary>
    public class BookKeepingMatchThreeLoadData
    {
        public LoadoutData currentLoadoutData;
    }
}
