// Stand-in for UnityEngine.Screen: a fixed portrait phone screen.
namespace UnityEngine
{
    /// <summary>
    /// The screen is fixed at 1080 x 1920 pixels (portrait). Screen points have their origin at the
    /// bottom-left corner, x to the right and y up, as in Unity.
    /// </summary>
    public static class Screen
    {
        public static int width => 1080;

        public static int height => 1920;
    }
}
