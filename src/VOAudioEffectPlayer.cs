/// <summary>
/// Which recorded variant of the voice-over effects plays.
/// </summary>
public static class VOAudioEffectPlayer
{
    public static int Variant { get; private set; }

    public static void ChangeVariant(int variant)
    {
        Variant = variant;
    }
}
