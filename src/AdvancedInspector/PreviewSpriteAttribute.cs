/*
 * Declares a field attribute that adds nothing beyond its FieldAttribute base.
 */
using AdvancedInspector;
using UnityEngine;

namespace AdvancedInspector
{
    public class PreviewSpriteAttribute : FieldAttribute
    {
        public PreviewSpriteAttribute() : base()
        {
        }
    }
}
