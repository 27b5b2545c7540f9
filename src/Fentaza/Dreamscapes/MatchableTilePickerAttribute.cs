using System;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Marks a TileData field whose inspector picker lists only matchable tile kinds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class MatchableTilePickerAttribute : Attribute
    {
    }
}
