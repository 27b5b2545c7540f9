namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// Label key to text, serializable for the inspector.
    /// </summary>
    [System.Serializable]
    public class StringStringDictionary : AdvancedInspector.UDictionary<string, string> { }
}
