using System;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>The decoration models, looked up by file name.</summary>
    public interface IDecorationGateway
    {
        /// <summary>Calls back with the model, or null when there is none of that name.</summary>
        void GetDecorationByFileNameAsync(string fileName, Action<DecorationModel> callback);
    }
}
