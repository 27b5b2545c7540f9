namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The order in which board elements act at the end of a turn, lowest first.
    /// </summary>
    public static class SpecialEndTurnSortOrder
    {
        public const int END_TURN_ORDER_CLOVER_RECEIVER = 0;
        public const int END_TURN_ORDER_COLOR_SWITCHER = 1;
    }
}
