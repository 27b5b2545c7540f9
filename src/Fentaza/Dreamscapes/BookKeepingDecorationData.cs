namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The last decoration change, set before ChangeDecorationSignal fires.
    /// </summary>
    public class BookKeepingDecorationData
    {
        public ChangeDecorationData changeDecorationData;
    }
}
