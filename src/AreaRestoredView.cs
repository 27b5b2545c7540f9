/// <summary>
/// Empty prefab-based view with a no-op Reset.
/// </summary>
public class AreaRestoredView : PrefabBasedMono
{
    public void Reset()
    {
        
    }
}
