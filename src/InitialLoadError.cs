/// <summary>
/// Why a step of the initial load failed.
/// </summary>
public class InitialLoadError
{
    public string Message;

    public InitialLoadError(string message)
    {
        Message = message;
    }
}
