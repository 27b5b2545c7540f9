// Stand-in for UnityEngine.Material: a named rendering material (values only).
namespace UnityEngine
{
    /// <summary>A material asset; it only carries its name here.</summary>
    public class Material : Object
    {
    }
}
