namespace GamePlayer
{
    /// <summary>
    /// The "03-Loading" scene: nothing yet.
    /// </summary>
    public static class LoadingScene
    {
        public static void Build()
        {
            SceneKit.Context();
        }
    }
}
