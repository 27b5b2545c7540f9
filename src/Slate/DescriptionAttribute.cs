/*
 * Class-only attribute that holds one read-only description string, which its constructor sets.
 */
using System;
using UnityEngine;

namespace Slate
{
	[AttributeUsage(AttributeTargets.Class)]
	public class DescriptionAttribute : Attribute
	{
		public readonly string description;

		public DescriptionAttribute(string description)
		{
			this.description = description;
		}
	}
}
