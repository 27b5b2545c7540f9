namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A board element that acts once at the end of each turn, in endTurnOrder; the turn goes on when finishSpecial is set.
    /// </summary>
    public interface ISpecialEndTurn
    {
        void OnSpecialEndTurn();

        bool finishSpecial { get; }

        int endTurnOrder { get; }
    }
}
