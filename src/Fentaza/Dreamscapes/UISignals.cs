/*
 * Zenject signals for UI requests: a state change with a button behavior and target state, a
 * window change and canvas visibility with a bool, and a tab change with a tab behaviour.
 */
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes
{
	public class ChangeStateSignal : Signal<ChangeStateSignal, Fentaza.Dreamscapes.UI.EnumButtonBehavior, Fentaza.Dreamscapes.UI.EnumState>
	{
	}

	public class ChangeWindowSignal : Signal<ChangeWindowSignal, bool>
	{
	}

	public class ChangeTabSignal : Signal<ChangeTabSignal, Fentaza.Dreamscapes.UI.UITabBehaviour>
	{
	}

    public class SetMainCanvasVisibilitySignal : Signal<SetMainCanvasVisibilitySignal, bool>
    {
    }
}
