/*
 * Zenject signals that open a modal for a given state, close it, and report the back button.
 */
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes.UI;

namespace Fentaza.Dreamscapes
{
	public class ShowModalSignal : Signal<ShowModalSignal, EnumState>
	{
	}

	public class CloseModalSignal : Signal<CloseModalSignal>
	{
	}

	public class PlayerBackButtonSignal : Signal<PlayerBackButtonSignal>
	{
	}
}
