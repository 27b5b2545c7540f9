// Stand-in for the PlayFab client SDK (the game server): PlayFabError, what a failed call reports.
namespace PlayFab
{
    public class PlayFabError
    {
        public string ErrorMessage;
    }
}
