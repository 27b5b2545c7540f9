// Stand-in for AdvancedInspector: IDataChanged, an object that tells the inspector its data changed, and its handler type.
namespace AdvancedInspector
{
    public delegate void GenericEventHandler();

    public interface IDataChanged
    {
        event GenericEventHandler OnDataChanged;
        void DataChanged();
    }
}
