// Stand-in for Slate's AnimationDataCollection: a clip's animated parameters (a Vector3 property of a transform below the target, keyed over time).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Slate
{
    /// <summary>One animated parameter: the Vector3 property (localPosition, localScale) of the transform at path below the target, with its keys.</summary>
    [Serializable]
    public class AnimatedParameter
    {
        [Serializable]
        public struct Key
        {
            public float time;
            public Vector3 value;
        }

        public string path;
        public string parameterName;
        public List<Key> keys = new List<Key>();

        [NonSerialized] internal Transform target;
        [NonSerialized] internal Vector3 snapshot;

        internal PropertyInfo Property { get { return typeof(Transform).GetProperty(parameterName); } }

        /// <summary>The value at a time: the keys' values linearly between them, the first before and the last after.</summary>
        internal Vector3 ValueAt(float time)
        {
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Count; i++)
            {
                if (time <= keys[i].time)
                    return Vector3.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            }
            return keys[keys.Count - 1].value;
        }
    }

    /// <summary>The animated parameters of a clip: pointed at a target object, snapshot of their values, then evaluated at times.</summary>
    [Serializable]
    public class AnimationDataCollection
    {
        public List<AnimatedParameter> animatedParameters = new List<AnimatedParameter>();

        public void SetAnimatedParameterTargetObject(GameObject target)
        {
            foreach (AnimatedParameter parameter in animatedParameters)
                parameter.target = string.IsNullOrEmpty(parameter.path) ? target.transform : target.transform.Find(parameter.path);
        }

        public void SetSnapshot()
        {
            foreach (AnimatedParameter parameter in animatedParameters)
                parameter.snapshot = (Vector3)parameter.Property.GetValue(parameter.target);
        }

        /// <summary>Sets each parameter to its value at time, blended from its snapshot by weight (1: the keyed value).</summary>
        public void Evaluate(float time, float previousTime, float weight)
        {
            foreach (AnimatedParameter parameter in animatedParameters)
                parameter.Property.SetValue(parameter.target, Vector3.Lerp(parameter.snapshot, parameter.ValueAt(time), weight));
        }
    }
}
