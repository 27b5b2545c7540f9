namespace GamePlayer
{
    /// <summary>
    /// The "04-Environment" scene: nothing yet.
    /// </summary>
    public static class EnvironmentScene
    {
        public static void Build()
        {
            SceneKit.Context();
        }
    }
}
