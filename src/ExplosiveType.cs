/// <summary>
/// The kinds of bomb a match can make.
/// </summary>
public enum ExplosiveType
{
    AREA,
    RAINBOW,
    STRIPE
}
