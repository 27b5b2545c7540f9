// Stand-in for UnityEngine.Animator and AnimatorStateInfo: plays the states of a RuntimeAnimatorController for their clips' lengths.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The state an Animator is in, as GetCurrentAnimatorStateInfo reports it.</summary>
    public struct AnimatorStateInfo
    {
        internal string m_Name;

        /// <summary>True for the state's name or its full path ("Base Layer.Name").</summary>
        public bool IsName(string name) => m_Name != null && (name == m_Name || name == "Base Layer." + m_Name);

        /// <summary>Time in the state divided by its length; passes 1 when the clip has played once (see Animator).</summary>
        public float normalizedTime { get; internal set; }

        /// <summary>The clip's length in seconds (0 without a clip).</summary>
        public float length { get; internal set; }
    }

    /// <summary>
    /// Plays its controller's states (one layer). Each frame while active and enabled it advances by
    /// Time.deltaTime * speed (also by Update(dt) when called): a pending Play is applied first, then the state's
    /// time advances, then the first transition whose conditions hold is taken (see RuntimeAnimatorController).
    /// normalizedTime = time in state / clip length, so it passes 1 when the clip has played once and keeps
    /// growing (a looping clip counts its loops this way); a state of length 0 adds 1 per advance instead.
    /// The clip's events (AnimationClip.AddEvent) are sent to the animator's object as the state's time passes them.
    /// Leaving a state calls OnStateExit, entering one OnStateEnter, on the state's StateMachineBehaviours
    /// (shared by the animators using the controller). Play(name, layer, normalizedTime) is applied at the next
    /// advance, as in Unity; with the default normalizedTime it restarts a state only if it is not the current one.
    /// Setting the controller, Rebind and disabling the animator go back to the default state and clear the
    /// parameters; the default state's OnStateEnter runs at the next advance. Without a controller nothing plays.
    /// </summary>
    public class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;

        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly HashSet<string> triggers = new HashSet<string>();
        private AnimatorControllerState current;
        private float normalized;
        private bool entryPending = true;
        private AnimatorControllerState pendingState;
        private float pendingNormalizedTime;
        private bool playPending;
        private int resets;

        public float speed { get; set; } = 1f;

        /// <summary>Held only: nothing moves by root motion here.</summary>
        public bool applyRootMotion { get; set; }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set
            {
                m_Controller = value;
                ResetToDefault();
            }
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (m_Controller == null)
            {
                Debug.LogWarning("Animator is not playing an AnimatorController");
                return;
            }
            RequestPlay(m_Controller.FindOrMakeState(stateName), normalizedTime);
        }

        private void RequestPlay(AnimatorControllerState state, float normalizedTime)
        {
            pendingState = state;
            pendingNormalizedTime = normalizedTime;
            playPending = true;
        }

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        /// <summary>Sets a trigger; it stays set until a transition uses it.</summary>
        public void SetTrigger(string name) => triggers.Add(name);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var state = current ?? m_Controller?.defaultState;
            if (state == null)
                return default;
            var clip = state.motion;
            return new AnimatorStateInfo
            {
                m_Name = state.name,
                normalizedTime = state == current ? normalized : 0f,
                length = clip != null ? clip.length : 0f,
            };
        }

        public bool IsInTransition(int layerIndex) => false;

        /// <summary>Back to the default state with no parameters set.</summary>
        public void Rebind() => ResetToDefault();

        /// <summary>Advances the animator by deltaTime seconds (times speed) now.</summary>
        public void Update(float deltaTime) => Advance(deltaTime);

        private void Update()
        {
            Advance(Time.deltaTime);
        }

        private void OnDisable()
        {
            ResetToDefault();
        }

        private void ResetToDefault()
        {
            resets++;
            bools.Clear();
            triggers.Clear();
            current = m_Controller?.defaultState;
            normalized = 0f;
            entryPending = current != null;
            playPending = false;
            pendingState = null;
        }

        private void Advance(float deltaTime)
        {
            if (m_Controller == null)
                return;
            if (current == null)
            {
                current = m_Controller.defaultState;
                normalized = 0f;
                entryPending = current != null;
            }
            if (entryPending && current != null)
            {
                entryPending = false;
                Notify(current, enter: true);
            }
            if (playPending)
            {
                playPending = false;
                var target = pendingState;
                pendingState = null;
                if (float.IsNegativeInfinity(pendingNormalizedTime))
                {
                    if (target != current)
                        ChangeState(target, 0f);
                }
                else
                {
                    ChangeState(target, pendingNormalizedTime);
                }
            }
            if (current == null)
                return;

            float step = deltaTime * speed * current.speed;
            var clip = current.motion;
            var playing = current;
            float before = normalized;
            if (clip != null && clip.length > 0f)
                normalized += step / clip.length;
            else if (step > 0f)
                normalized += 1f;
            if (clip != null && clip.length > 0f && SendEvents(clip, before, normalized) && current != playing)
                return;

            var transition = FindTransition();
            if (transition != null)
            {
                foreach (var condition in transition.conditions)
                    triggers.Remove(condition);
                ChangeState(m_Controller.FindOrMakeState(transition.destination), 0f);
            }
        }

        /// <summary>
        /// Sends the clip's events whose time the state passed in this step (on its first play only, unless the clip
        /// loops) to the animator's object; true when one was sent.
        /// </summary>
        private bool SendEvents(AnimationClip clip, float from, float to)
        {
            bool sent = false;
            foreach (var evt in clip.events)
            {
                float at = evt.time / clip.length;
                for (float loop = 0f; clip.isLooping ? loop + at <= to : loop < 1f; loop += 1f)
                {
                    if (loop + at > from && loop + at <= to)
                    {
                        gameObject.SendMessage(evt.functionName, SendMessageOptions.DontRequireReceiver);
                        sent = true;
                    }
                }
            }
            return sent;
        }

        private AnimatorControllerTransition FindTransition()
        {
            foreach (var t in m_Controller.AnyStateTransitions)
            {
                if (Holds(t))
                    return t;
            }
            foreach (var t in current.transitions)
            {
                if (Holds(t))
                    return t;
            }
            return null;
        }

        private bool Holds(AnimatorControllerTransition transition)
        {
            if (transition.hasExitTime && normalized < transition.exitTime)
                return false;
            foreach (var condition in transition.conditions)
            {
                bool ok = condition.StartsWith("!")
                    ? !GetBool(condition.Substring(1))
                    : triggers.Contains(condition) || GetBool(condition);
                if (!ok)
                    return false;
            }
            return true;
        }

        private void ChangeState(AnimatorControllerState next, float normalizedTime)
        {
            var previous = current;
            int resetsBefore = resets;
            if (previous != null)
                Notify(previous, enter: false);
            if (resets != resetsBefore)
                return; // a behaviour disabled the animator or changed its controller: it is back at its default state
            current = next;
            normalized = normalizedTime;
            if (next != null && m_Controller != null)
                Notify(next, enter: true);
        }

        private void Notify(AnimatorControllerState state, bool enter)
        {
            if (state.behaviours.Count == 0)
                return;
            var info = GetCurrentAnimatorStateInfo(0);
            info.m_Name = state.name;
            foreach (var behaviour in state.behaviours.ToArray())
            {
                if (enter)
                    behaviour.OnStateEnter(this, info, 0);
                else
                    behaviour.OnStateExit(this, info, 0);
                if (m_Controller == null || destroyed)
                    return;
            }
        }
    }
}
