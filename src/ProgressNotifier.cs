/// <summary>
/// How far a download has come: the share done (0 to 1) and a message to show.
/// </summary>
public class ProgressNotifier
{
    public float CurrentPercent;
    public string CurrentMessage;

    public ProgressNotifier(float currentPercent, string currentMessage)
    {
        CurrentPercent = currentPercent;
        CurrentMessage = currentMessage;
    }
}
