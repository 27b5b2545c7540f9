/*
 * Tracks which UI screens are shown, using a screen stack and a separate modal stack, and collects
 * which states should animate in or out. Init must run first. It copies the states from the
 * settings asset, links each copy to the window behaviours already registered through
 * AddWindowBehaviour, and picks the starting state from the active scene name. GoToState, PopState
 * and ShowModal reshape the stacks and append to the history and action logs. ShowUIWindow and
 * HideUIWindow only queue animations. Callers read the pending queues through the properties, and
 * ClearAnimateList empties them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Fentaza.Dreamscapes.UI
{
    public class UIModel : MonoBehaviour
    {
        [SerializeField]
        private UIState _activeState;

        //need to store, so I can clear when transitioning states
        private List<UIState> stateList;
        /// <summary>
        /// Ordered from bottom to top; the last element is the screen currently on top.
        /// </summary>
        private List<UIState> stateStack;
        /// <summary>
        /// Every GoToState and ShowModal appends here, and nothing in this class ever removes
        /// entries; prevState reads the second-to-last one.
        /// </summary>
        private List<UIState> stateHistory;

        /// <summary>
        /// The pending animation queues: the stack operations fill them without duplicates, and
        /// ClearAnimateList empties them.
        /// </summary>
        private List<UIState> animateEnterTarget;
        private List<UIState> animateRemoveTarget;
        private List<UIState> animateModalRemoveTarget;
        private List<UIState> modalStack;
        /// <summary>
        /// Records the button behavior and target of each transition; it is only ever appended to.
        /// </summary>
        private List<UIActionState> actionHistory;
        /// <summary>
        /// Keyed by window name. It must be filled before Init so InitStatesData can link
        /// behaviours; windows added later go through AddWindowBehaviourOnRuntime instead.
        /// </summary>
        private Dictionary<EnumWindowName, UIWindowBehaviour> windowDict = new Dictionary<EnumWindowName, UIWindowBehaviour>();

        [Space(10)]
        public UIModelSettings uiModelSettings;

        [Space(20)]
        [Header("UIModel references")]
        public CanvasGroup[] canvasGroup;
        
        #region PUBLIC FIELDS
        public EnumState initStateSplash;
        public EnumState initStateEnvironment;
        public EnumState initStateMatchThree;
        public EnumState initStatePeriodicChallenge;

        #endregion

        #region PROPERTIES
        /// <summary>
        /// Returns a placeholder state named None when the stack is empty, so callers can compare
        /// names without checking the count first.
        /// </summary>
        private UIState TopStackState
        {
            get
            {
                if (stateStack.Count > 0)
                    return stateStack[stateStack.Count - 1];
                else
                    return new UIState (EnumState.None, null, EnumWindowBehavior.None);
            }
        }

        private UIState TopModalStackState
        {
            get
            {
                if (modalStack.Count > 0)
                    return modalStack [modalStack.Count - 1];
                else
                    return new UIState (EnumState.None, null, EnumWindowBehavior.None);
            }
        }

        /// <summary>
        /// Example: a history of [Splash, Map, Shop] gives Map. With fewer than two entries it
        /// gives the None placeholder. ShowModal also writes history, so this can name a modal
        /// state.
        /// </summary>
        public UIState prevState
        {
            get
            {
                if (stateHistory.Count >= 2)
                    return stateHistory [stateHistory.Count - 2];
                else
                    return new UIState (EnumState.None, null, EnumWindowBehavior.None);
            }
        }

        /// <summary>
        /// The second state from the top of the screen stack, which is the state PopState returns
        /// to.
        /// </summary>
        public UIState prevStateStack
        {
            get
            {
                if (stateStack.Count >= 2)
                    return stateStack [stateStack.Count - 2];
                else
                    return new UIState (EnumState.None, null, EnumWindowBehavior.None);
            }
        }

        public UIState activeState
        {
            get
            {
                return _activeState;
            }
            private set
            {
                _activeState = value;
            }
        }

        public List<UIState> PendingAnimateEnterState
        {
            get { return animateEnterTarget; }
        }

        public List<UIState> PendingAnimateRemoveStates
        {
            get { return animateRemoveTarget; }
        }
        
        public List<UIState> PendingAnimateModalRemoveStates
        {
            get { return animateModalRemoveTarget; }
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Creates fresh lists, so a second call discards the current stacks, history and pending
        /// animations. The window dictionary is kept.
        /// </summary>
        public void Init()
        {
            
            stateList = new List<UIState> ();
            stateStack = new List<UIState> ();
            modalStack = new List<UIState> ();
            
            animateEnterTarget = new List<UIState> ();
            animateRemoveTarget = new List<UIState> ();
            animateModalRemoveTarget = new List<UIState> ();
            
            stateHistory = new List<UIState> ();
            actionHistory = new List<UIActionState> ();

            InitStatesData ();
            InitStateStack ();
        }
        
        /// <summary>
        /// Copies each configured state with its own new behaviour list, then attaches registered
        /// behaviours by window name; window names with no registered behaviour are skipped. Adding
        /// through the foreach copy works even though UIState is a struct, because the copy shares
        /// the same list reference.
        /// </summary>
        private void InitStatesData()
        {
            foreach (var state in uiModelSettings.states)
            {
                stateList.Add(new UIState(state.Name, state.Windows, state.RenderBehavior));
            }
            foreach (var each in stateList)
            {
                foreach (var windowName in each.Windows)
                {
                    UIWindowBehaviour behaviour;
                    if (windowDict.TryGetValue(windowName, out behaviour))
                    {
                        each.WindowBehaviours.Add(behaviour);
                    }
                }
            }
        }
        
        /// <summary>
        /// Unknown scene names fall back to the environment start state. If the chosen state is not
        /// configured, Find returns the struct's default value, and that default is pushed as the
        /// start.
        /// </summary>
        private void InitStateStack()
        {
            EnumState initState;
            
            switch(SceneManager.GetActiveScene().name)
            {
                case "02-Splash" :  initState = initStateSplash;
                                    break;
                case "04-Environment" :  initState = initStateEnvironment;
                                    break;
                case "06-Periodic-Challenge-Menu" : initState = initStatePeriodicChallenge;
                                    break;
                case "05-Match-Three":
                case "07-Match-Three-Event": initState = initStateMatchThree;
                                    break;
                default: initState = initStateEnvironment;
                                    break;
            }
            
            activeState = stateList.Find(child => child.Name.Equals (initState));
            stateStack.Add (activeState);
            stateHistory.Add (activeState);
        }

        /// <summary>
        /// Keys by the behaviour's name field; Dictionary.Add throws if the same name is registered
        /// twice.
        /// </summary>
        public void AddWindowBehaviour(UIWindowBehaviour windowBehaviour)
        {
            var enumWindowName = windowBehaviour.name;
            windowDict.Add(enumWindowName, windowBehaviour);
        }

        /// <summary>
        /// Attaches a behaviour created after Init to every state that lists its name. Calling this
        /// twice for the same window adds it twice.
        /// </summary>
        public void AddWindowBehaviourOnRuntime(UIWindowBehaviour window)
        {
            foreach (var state in stateList)
            {
                foreach (var name in state.Windows)
                {
                    if (name == window.name)
                        state.WindowBehaviours.Add(window);
                }
            }
        }
        
        /// <summary>
        /// If the target is already in the stack, every state above it is queued for removal and
        /// dropped. Otherwise the target is pushed and queued to animate in, and the old top is
        /// queued for removal when the target replaces it. Open modals are always cleared first,
        /// even when the call later returns early.
        /// </summary>
        public void GoToState(EnumButtonBehavior buttonBehavior, EnumState targetState)
        {
            ClearModal ();

            UIState state = stateList.Find (child => child.Name.Equals (targetState));

            if (state.Name.Equals (EnumState.None))
            {
                Debug.LogErrorFormat ("EnumState \"{0}\" is either EnumState.None, or has not been registered in UIModel", targetState.ToString());
                return;
            }

            // Re-selecting the current top screen changes nothing, not even the history or the
            // action log.
            if (stateStack.Count > 0)
            {
                //If the target state is the same as the latest stack then return
                if (TopStackState.Name == targetState)
                {
                    if(Debug.isDebugBuild)
                        Debug.Log("UI Model Self Top Stack");
                    return;
                }
            }

            //check if the state is already in stack
            int index = stateStack.FindIndex (item => item.Name == targetState);
            bool exist = index >= 0;

            //if exist, then remove the top level backwards
            if (exist)
            {
                //remove all the top level
                int from = index + 1;
                // Example: a stack of [A, B, C, D] with target B gives index 1, from 2 and count
                // 2, so C and D are removed.
                int count = stateStack.Count - from;

                // The explicit type argument selects LINQ's Reverse, which returns a reversed
                // sequence; List.Reverse would reorder the stack in place. Taking from the
                // reversed sequence queues the removed states top first, D then C.
                var removed = stateStack.Reverse<UIState> ().Take (count).ToList ();

                for (int i = 0; i < removed.Count; i++)
                {
                    if (!animateRemoveTarget.Contains (removed [i]))
                        animateRemoveTarget.Add (removed [i]);
                }

                //if the ending of remove item has replace render behavior, then add the new target screen as well
                UIState lastRemoveTarget = animateRemoveTarget.Last ();

                // If that state replaced the target's windows, the target is hidden and must
                // animate back in.
                if (lastRemoveTarget.RenderBehavior.Equals (EnumWindowBehavior.Replace))
                {
                    if (!animateEnterTarget.Contains (state))
                        animateEnterTarget.Add (state);
                }

                // The stack is trimmed only after the removed states have been read and queued.
                stateStack.RemoveRange (from, count);
            }
            else
            {
                //stack the target state
                if (state.RenderBehavior == EnumWindowBehavior.Replace && !animateRemoveTarget.Contains (TopStackState))
                    animateRemoveTarget.Add (TopStackState);

                //stack the state
                stateStack.Add (state);
                // A pushed state whose render behaviour is not Replace leaves the previous top out
                // of the removal queue, so that state stays shown beneath it.
                if (!animateEnterTarget.Contains (state))
                    animateEnterTarget.Add (state);
            }
            
            //path the state value
            activeState = state;

            //stack to history
            stateHistory.Add (state);

            //stack action
            actionHistory.Add (new UIActionState(buttonBehavior, targetState));
        }

        /// <summary>
        /// Returns to the state below the top by calling GoToState, which drops the top because the
        /// target is already in the stack. With only one state left, the target passed on is the
        /// None placeholder, and GoToState has already cleared the modals before it checks that
        /// target.
        /// </summary>
        public void PopState()
        {
            if (stateStack.Count == 0)
            {
                Debug.LogWarning("No more state in stack, Noop");
                return;
            }

            GoToState(EnumButtonBehavior.PopState, prevStateStack.Name);

            if (Debug.isDebugBuild)
            {
                Debug.Log("Pop State");
            }

            DebugStack("Active State:" + activeState, stateStack);
        }

        /// <summary>
        /// Queues a state to animate in without touching either stack, the active state or the
        /// history.
        /// </summary>
        public void ShowUIWindow(EnumState targetState
        )
        {
            UIState state = stateList.Find(child => child.Name.Equals(targetState));

            if (state.Name.Equals(EnumState.None))
            {
                Debug.LogErrorFormat("EnumState \"{0}\" is either EnumState.None, or has not been registered in UIModel", targetState.ToString());
                return;
            }

            if (!animateEnterTarget.Contains(state))
            {
                animateEnterTarget.Add(state);
            }
        }

        /// <summary>
        /// Queues a state to animate out without touching the stacks. A state that is already
        /// queued is reported as an error and left as it is.
        /// </summary>
        public void HideUIWindow(EnumState targetState
        )
        {
            UIState state = stateList.Find(child => child.Name.Equals(targetState));

            if (state.Name.Equals(EnumState.None))
            {
                Debug.LogErrorFormat("EnumState \"{0}\" is either EnumState.None, or has not been registered in UIModel", targetState.ToString());
                return;
            }

            if (animateRemoveTarget.Contains(state))
            {
                Debug.LogErrorFormat("EnumState \"{0}\" is already listed on animate remove target", targetState.ToString());
                return;
            }

            if (animateRemoveTarget == null)
            {
                animateRemoveTarget = new List<UIState>();
            }

            if (!animateRemoveTarget.Contains(state))
            {
                animateRemoveTarget.Add(state);
            }
        }

        /// <summary>
        /// Applies the same stack logic as GoToState to the modal stack, using the modal removal
        /// queue, and also refuses a target equal to the top screen. It leaves activeState
        /// unchanged but still writes history, and it records the action as GoToState.
        /// </summary>
        public void ShowModal(EnumState targetState)
        {
            UIState state = stateList.Find (child => child.Name.Equals (targetState));

            if (state.Name.Equals (EnumState.None))
            {
                Debug.LogErrorFormat ("EnumState \"{0}\" is either EnumState.None, or has not been registered in UIModel", targetState.ToString());
                return;
            }

            if (stateStack.Count > 0)
            {
                //If the target state is the same as the latest stack then return
                if (TopStackState.Name == targetState)
                {
                    Debug.Log ("Modal : UI Model Self Top Stack");
                    return;
                }
            }

            if (modalStack.Count > 0)
            {
                //If the target state is the same as the latest stack then return
                if (TopModalStackState.Name == targetState)
                {
					Debug.Log ("Modal : UI Model Self Top Modal Stack " + TopModalStackState.Name + " == " + targetState);
                    return;
                }
            }

            //check if the state is already in stack
            int index = modalStack.FindIndex (item => item.Name == targetState);
            bool exist = index >= 0;

            //if exist, then remove the top level backwards
            if (exist)
            {
                //remove all the top level
                int from = index + 1;
                // Example: a modal stack of [M1, M2, M3] with target M1 gives from 1 and count 2,
                // so M3 and M2 are queued and removed. Count is at least 1, because a target on
                // top of the modal stack returned earlier.
                int count = modalStack.Count - from;

                var removed = modalStack.Reverse<UIState> ().Take (count).ToList ();

                for (int i = 0; i < removed.Count; i++)
                {
                    if (!animateModalRemoveTarget.Contains (removed [i]))
                        animateModalRemoveTarget.Add (removed [i]);
                }

                //if the ending of remove item has replace render behavior, then add the new target screen as well
                UIState lastRemoveTarget = animateModalRemoveTarget.Last ();
                if (lastRemoveTarget.RenderBehavior.Equals (EnumWindowBehavior.Replace))
                {
                    if (!animateEnterTarget.Contains (state))
                        animateEnterTarget.Add (state);
                }

                modalStack.RemoveRange (from, count);
            }
            else
            {
                //stack the target state
                if (state.RenderBehavior == EnumWindowBehavior.Replace && !animateModalRemoveTarget.Contains (TopModalStackState))
                    animateModalRemoveTarget.Add (TopModalStackState);

                //stack the state
                modalStack.Add (state);
                if (!animateEnterTarget.Contains (state))
                    animateEnterTarget.Add (state);
            }

            //stack to history
            stateHistory.Add (state);
            actionHistory.Add (new UIActionState(EnumButtonBehavior.GoToState, targetState));
        }

        public void ClearModal()
        {
            // Adds to the pending modal-remove list, so anything queued there earlier is still
            // animated out.
            animateModalRemoveTarget.AddRange (modalStack.Except (animateModalRemoveTarget).ToList ());
            // Only the modal stack is emptied; activeState, the screen stack and history stay as
            // they are.
            modalStack.Clear ();
        }

        /// <summary>
        /// Empties only the three pending queues; stacks, active state and history stay as they
        /// are.
        /// </summary>
        public void ClearAnimateList()
        {
            animateEnterTarget.Clear ();
            animateRemoveTarget.Clear ();
            animateModalRemoveTarget.Clear ();
        }

        /// <summary>
        /// An unconfigured state gives the default struct's RenderBehavior instead of an error.
        /// </summary>
        public EnumWindowBehavior GetEnumWindowBehavior(EnumState targetState)
        {
            return stateList.Find (child => child.Name.Equals (targetState)).RenderBehavior;
        }

        [AdvancedInspector.Inspect]
        public void DebugCurrentStack()
        {
            DebugStack("Active State:" + activeState, stateStack);
        }

        [AdvancedInspector.Inspect]
        public void DebugCurrentModalStack()
        {
            // Uses TopModalStackState, so an empty modal stack shows the None placeholder.
            DebugStack("Top Modal State:" + TopModalStackState.Name, modalStack);
        }

        public void DebugStack(string title, List<UIState> uiState)
        {
        }
        #endregion
    }
}
