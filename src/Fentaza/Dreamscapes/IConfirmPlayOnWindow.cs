namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A window that asks the player to confirm giving up the play-on.
    /// </summary>
    public interface IConfirmPlayOnWindow
    {
        void ShowConfirmPlayOnWindow();
    }
}
