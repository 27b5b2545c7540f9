namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The result of one ad show.
    /// </summary>
    public class AdsResult
    {
        public AdsShowResult AdsShowResult { get; set; }

        /// <summary>
        /// True once the show has an outcome (anything but NONE).
        /// </summary>
        public bool IsResultShown
        {
            get { return AdsShowResult != AdsShowResult.NONE; }
        }
    }
}
