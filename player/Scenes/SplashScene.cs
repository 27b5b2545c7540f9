namespace GamePlayer
{
    /// <summary>
    /// The "02-Splash" scene: nothing yet.
    /// </summary>
    public static class SplashScene
    {
        public static void Build()
        {
            SceneKit.Context();
        }
    }
}
