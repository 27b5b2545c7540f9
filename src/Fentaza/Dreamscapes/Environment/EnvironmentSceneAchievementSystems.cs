namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// The achievement hooks of the home scene.
    /// </summary>
    public class EnvironmentSceneAchievementSystems
    {
    }
}
