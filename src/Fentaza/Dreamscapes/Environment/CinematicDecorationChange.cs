using System;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// A cinematic tells the decoration with the given id to change to its new look (EnvironmentStateFix swaps it).
    /// </summary>
    public static class CinematicDecorationChange
    {
        public static event Action<string> ChangeDecorationE;

        public static void ChangeDecoration(string id)
        {
            if (ChangeDecorationE != null)
                ChangeDecorationE(id);
        }
    }
}
