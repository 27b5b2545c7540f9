using System;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// A particle and its offset, in CinematicQuestData.
    /// </summary>
    [Serializable]
    public class CinematicParticleOffset
    {
    }
}
