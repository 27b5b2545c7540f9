namespace GamePlayer
{
    /// <summary>
    /// The "05-Match-Three" scene: nothing yet.
    /// </summary>
    public static class MatchThreeScene
    {
        public static void Build()
        {
            SceneKit.Context();
        }
    }
}
