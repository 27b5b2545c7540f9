using System;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// How a restore of earlier purchases ended.
    /// </summary>
    public class IAPRestoreResult : IAPResult
    {
        public IAPRestoreResult(Exception error, bool? cancelled) : base(error, cancelled, null)
        {
        }
    }
}
