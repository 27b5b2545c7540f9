/// <summary>
/// A part of a tile's look that can be shown or hidden.
/// </summary>
public interface IMatchThreeTileView
{
    void SetViewEnabled(bool enabled);
}
