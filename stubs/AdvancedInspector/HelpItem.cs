// Stand-in for AdvancedInspector: HelpItem and HelpType, the message a [Help] method hands the inspector (nothing shows it here).
namespace AdvancedInspector
{
    public enum HelpType { None, Error }

    public class HelpItem
    {
        public HelpItem(HelpType type, string message) { }
    }
}
