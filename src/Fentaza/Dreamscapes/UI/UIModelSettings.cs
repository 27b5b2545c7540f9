/*
 * An editor-created asset holding the UI states used to seed the UI model, plus a small value pair
 * that links a button behavior to a target state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using UniRx;

namespace Fentaza.Dreamscapes.UI
{
    [Serializable]
    [CreateAssetMenu(fileName = "UIModelSettings", menuName = "UI/UIModelSettings")]
    public class UIModelSettings : ScriptableObject
    {
        // Data to initialize the UI state (without create new UI state object)
        public List<UIState> states;
    }

    /// <summary>
    /// A value type, so each copy is independent; the constructor only sets the two fields.
    /// </summary>
    public struct UIActionState
    {
        public EnumButtonBehavior buttonBehavior;
        public EnumState enumState;

        public UIActionState(EnumButtonBehavior buttonBehavior, EnumState enumState)
        {
            this.buttonBehavior = buttonBehavior;
            this.enumState = enumState;
        }
    }
}
