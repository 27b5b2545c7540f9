/*
 * Property attribute with no fields or arguments, so it only marks a field.
 */
using UnityEngine;

namespace Slate
{
	public class DialogueIDAttribute : PropertyAttribute
	{
		public DialogueIDAttribute() { }
	}

}
