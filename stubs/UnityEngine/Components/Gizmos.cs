// Stand-in for UnityEngine.Gizmos: editor drawing helpers, which draw nothing here.
namespace UnityEngine
{
    /// <summary>Editor gizmo drawing: the colour is kept, the drawing calls do nothing.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
