using UnityEngine;

namespace Fentaza.Dreamscapes.Audio
{
	/// <summary>
	/// Marks a string field that names an audio item of the given AudioController category (the inspector offers that
	/// category's items).
	/// </summary>
	public class AudioCategoryItemListAttribute : PropertyAttribute
	{
		public readonly string category;

		public AudioCategoryItemListAttribute(string category)
		{
			this.category = category;
		}
	}
}
