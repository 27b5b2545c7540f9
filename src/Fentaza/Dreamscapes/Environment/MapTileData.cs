/*
 * Declares an empty class with no fields or methods.
 */
namespace Fentaza.Dreamscapes.Environment
{
    public class MapTileData
    {
    }
}
