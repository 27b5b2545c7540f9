/*
 * Marker property attribute with no members, applied to fields or properties.
 */
using UnityEngine;

namespace Slate
{
    public class SpineAnimationAttribute : PropertyAttribute
    {
    }
}
