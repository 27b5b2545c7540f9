using System;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// The camera targets of the home's cinematics (CinematicsController).
    /// </summary>
    [Serializable]
    public class CinematicsModel
    {
    }
}
