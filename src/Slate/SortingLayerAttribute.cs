/*
 * Marker attribute for fields; it adds no behaviour of its own.
 */
using System;
using UnityEngine;

namespace Slate
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SortingLayerAttribute : PropertyAttribute
    {
    }
}
