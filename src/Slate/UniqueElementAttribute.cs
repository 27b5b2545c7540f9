/*
 * Marker attribute for classes that holds no data, as used on DialogueNameTrack.
 */
using System;
using UnityEngine;

namespace Slate
{
	[AttributeUsage(AttributeTargets.Class)]
	public class UniqueElementAttribute : Attribute
	{}
}
