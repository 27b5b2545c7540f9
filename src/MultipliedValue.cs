using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A value read through a multiplier.
/// </summary>
public class MultipliedValue
{
    public ObscuredFloat multiplier;

    public MultipliedValue(ObscuredFloat multiplier)
    {
        this.multiplier = multiplier;
    }
}
