// Stand-in for UnityEngine.RuntimeAnimatorController: an animator's clips and a small state machine built by scene setups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An animator controller: its clips (animationClips, as in Unity) and a state machine that a scene setup
    /// builds with the stand-in methods below (Unity builds it in the editor):
    /// - AddState(name[, clip]) adds a state; the first one added is the default state. A state plays for its
    ///   clip's length; a state without a clip gets the controller's clip of the same name, if any (else length 0).
    /// - state.AddExitTransition(destination[, exitTime]) leaves the state once its normalized time reaches exitTime
    ///   (1 = the clip's end) and all its optional conditions hold: "P" holds when trigger P is set or bool P is true,
    ///   "!P" when bool P is false. Triggers used by the transition are consumed.
    /// - AddAnyStateTransition(destination, conditions...) may be taken from any state (checked first).
    /// - state.AddStateMachineBehaviour<T>() gets OnStateEnter/OnStateExit calls for the state.
    /// A name Play asks for that has no state gets one made on the fly (clip by name, no transitions).
    /// Transitions take no time (IsInTransition is always false).
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        private readonly List<AnimationClip> clips = new List<AnimationClip>();
        private readonly List<AnimatorControllerState> states = new List<AnimatorControllerState>();
        private readonly List<AnimatorControllerTransition> anyStateTransitions = new List<AnimatorControllerTransition>();

        protected RuntimeAnimatorController()
        {
        }

        /// <summary>Stand-in constructor: a controller of the given name and clips, without states yet.</summary>
        public RuntimeAnimatorController(string name, params AnimationClip[] clips)
        {
            this.name = name;
            this.clips.AddRange(clips.Where(c => c != null));
        }

        public AnimationClip[] animationClips => clips.ToArray();

        /// <summary>The state entered at start and after Rebind: the first state added.</summary>
        public AnimatorControllerState defaultState => states.Count > 0 ? states[0] : null;

        /// <summary>Adds a state playing clip (or the controller's clip named like the state when clip is null).</summary>
        public AnimatorControllerState AddState(string name, AnimationClip clip = null)
        {
            if (clip != null && !clips.Contains(clip))
                clips.Add(clip);
            var state = new AnimatorControllerState(this, name, clip);
            states.Add(state);
            return state;
        }

        public AnimatorControllerState GetState(string name) => states.Find(s => s.name == name);

        /// <summary>A transition that may be taken from any state when its conditions hold.</summary>
        public AnimatorControllerTransition AddAnyStateTransition(string destination, params string[] conditions)
        {
            var transition = new AnimatorControllerTransition(destination, false, 1f, conditions);
            anyStateTransitions.Add(transition);
            return transition;
        }

        internal IReadOnlyList<AnimatorControllerTransition> AnyStateTransitions => anyStateTransitions;

        /// <summary>The state named so, made on the fly (no transitions) when the controller has none.</summary>
        internal AnimatorControllerState FindOrMakeState(string name)
        {
            var state = GetState(name);
            if (state == null)
            {
                state = new AnimatorControllerState(this, name, null);
                states.Add(state);
            }
            return state;
        }

        internal AnimationClip ClipNamed(string name) => clips.Find(c => c.name == name);
    }

    /// <summary>A state of a RuntimeAnimatorController (stand-in; see there).</summary>
    public class AnimatorControllerState
    {
        private readonly RuntimeAnimatorController controller;
        private readonly AnimationClip clip;
        internal readonly List<AnimatorControllerTransition> transitions = new List<AnimatorControllerTransition>();
        internal readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        internal AnimatorControllerState(RuntimeAnimatorController controller, string name, AnimationClip clip)
        {
            this.controller = controller;
            this.name = name;
            this.clip = clip;
        }

        public string name { get; }

        /// <summary>Multiplies the animator's speed for this state.</summary>
        public float speed { get; set; } = 1f;

        /// <summary>The clip given to AddState, else the controller's clip of the same name (may be null).</summary>
        public AnimationClip motion => clip ?? controller.ClipNamed(name);

        public AnimatorControllerTransition AddExitTransition(string destination, float exitTime = 1f, params string[] conditions)
        {
            var transition = new AnimatorControllerTransition(destination, true, exitTime, conditions);
            transitions.Add(transition);
            return transition;
        }

        public T AddStateMachineBehaviour<T>() where T : StateMachineBehaviour
        {
            var behaviour = ScriptableObject.CreateInstance<T>();
            behaviours.Add(behaviour);
            return behaviour;
        }
    }

    /// <summary>A transition of a RuntimeAnimatorController (stand-in; see there).</summary>
    public class AnimatorControllerTransition
    {
        internal AnimatorControllerTransition(string destination, bool hasExitTime, float exitTime, string[] conditions)
        {
            this.destination = destination ?? throw new ArgumentNullException(nameof(destination));
            this.hasExitTime = hasExitTime;
            this.exitTime = exitTime;
            this.conditions = (conditions ?? new string[0]).ToArray();
        }

        public string destination { get; }
        public bool hasExitTime { get; }
        public float exitTime { get; }
        public IReadOnlyList<string> conditions { get; }
    }
}
