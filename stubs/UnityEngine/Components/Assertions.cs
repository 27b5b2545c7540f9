// Stand-in for UnityEngine.Assertions; the game only imports the namespace, which a type must hold to exist.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
