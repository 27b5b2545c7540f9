/*
 * Starts the enter and exit transitions of the ProCamera2DTransitionsFX singleton. An optional
 * callback is installed as a one-shot end handler that clears itself after it runs.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using System;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    public class NewTransitionsController
    {
        public void Enter(Action onFinishedCallback = null)
        {
            if (Debug.isDebugBuild == true)
            {
                Debug.Log("Enter Transition");
            }

            // Assignment replaces any end handler already on the instance. Without a callback, the
            // existing handler is left in place.
            if (onFinishedCallback != null)
            {
                ProCamera2DTransitionsFX.Instance.OnTransitionEnterEnded = () =>
                {
                    onFinishedCallback();
                    // The handler is cleared only after the callback returns. If the callback
                    // throws, the handler stays assigned.
                    ProCamera2DTransitionsFX.Instance.OnTransitionEnterEnded = null;
                };
            }

            ProCamera2DTransitionsFX.Instance.TransitionEnter();
        }

        public void Exit(Action onFinishedCallback = null)
        {
            if (Debug.isDebugBuild == true)
            {
                Debug.Log("Exit Transition");
            }

            if (onFinishedCallback != null)
            {
                ProCamera2DTransitionsFX.Instance.OnTransitionExitEnded = () =>
                {
                    onFinishedCallback();
                    ProCamera2DTransitionsFX.Instance.OnTransitionExitEnded = null;
                };
            }

            ProCamera2DTransitionsFX.Instance.TransitionExit();
        }
    }
}
