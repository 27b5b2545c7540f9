using System;

namespace Fentaza.IAP
{
    /// <summary>
    /// How a store call ended: an error, or cancelled by the player, or neither when it went through.
    /// </summary>
    public class TTIAPResult
    {
        public Exception Error;
        public bool IsCancelled;

        public TTIAPResult(Exception error, bool isCancelled)
        {
            Error = error;
            IsCancelled = isCancelled;
        }
    }
}
