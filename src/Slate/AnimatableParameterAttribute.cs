using System;
using UnityEngine;

namespace Slate
{

	///Attach this to create custom editable animatable parameters.
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class AnimatableParameterAttribute : PropertyAttribute
	{
		public string link;
		///Minimum value of the slider.
		public readonly float? min;
		///Maximum value of the slider.
		public readonly float? max;
		///Supply a custom name for this parameter.
		public readonly string customName;

		///Declare a default animatable parameter
		public AnimatableParameterAttribute(){}
		///Declare a default animatable parameter with a custom name
		public AnimatableParameterAttribute(string customName){
			this.customName = customName;
		}
		///Declare an animatable parameter with values slider
		public AnimatableParameterAttribute(float min, float max){
			this.min = min;
			this.max = max;
		}
	}
}
