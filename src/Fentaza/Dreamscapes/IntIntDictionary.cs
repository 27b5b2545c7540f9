/*
 * Gives the generic UDictionary a concrete serializable type with int keys and int values.
 */
namespace Fentaza.Dreamscapes
{
    [System.Serializable]
    public class IntIntDictionary : AdvancedInspector.UDictionary<int, int>
    {}
}
