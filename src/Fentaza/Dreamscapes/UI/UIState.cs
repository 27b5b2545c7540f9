/*
 * Describes one UI state: its name, the windows it shows and how it renders over the state
 * beneath, plus the window behaviours resolved for it at runtime. Because it is a struct, copies
 * share the two lists but each copy has its own name and render behaviour.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Fentaza.Dreamscapes.UI
{
    [Serializable]
    public struct UIState
    {
        public EnumState Name;
        public List<EnumWindowName> Windows;
        public EnumWindowBehavior RenderBehavior;

        [HideInInspector]
        public List<UIWindowBehaviour> WindowBehaviours;

        public UIState(EnumState _name, List<EnumWindowName> _windows, EnumWindowBehavior _renderBehavior)
        {
            this.Name = _name;
            this.Windows = _windows;
            this.RenderBehavior = _renderBehavior;
            this.WindowBehaviours = new List<UIWindowBehaviour>();
        }

        /// <summary>
        /// Returns only the name, which is what string concatenation such as "Active State:" +
        /// activeState prints.
        /// </summary>
        public override string ToString()
        {
            return this.Name.ToString();
        }
    }
}
