/*
 * Static helpers that show and hide a UIWindowBehaviour. They turn its canvas, raycaster and child
 * particle objects on and off around the window's own enter and exit animations. Showing turns the
 * canvas on before the animation. Hiding turns it off only in the completion callback, so the exit
 * animation stays visible. The Stream versions wrap each call in a UniRx observable that sends one
 * Unit and completes when the animation callback fires.
 */
using System;
using UniRx;
using UnityEngine;

namespace Fentaza.Dreamscapes.UI
{
    public class UIWindowGroup
    {
        public static void ShowWindow(UIWindowBehaviour window, Action showCompleteCallback)
        {
            var canvas = window.canvas;
            if (canvas != null)
            {
                canvas.enabled = true;
                // Lets this canvas use its own sorting order instead of the one inherited from a
                // parent canvas.
                canvas.overrideSorting = true;
                if (window.graphicRaycaster != null)
                {
                    window.graphicRaycaster.enabled = true;
                }
            }
            ActivateParticles(window, true);
            window.OnWindowShown(() =>
            {
                showCompleteCallback.SafeInvokeCallback();
            });
        }

        public static void HideWindow(UIWindowBehaviour window, Action hideCompleteCallback)
        {
            // A null window still runs the callback, so HideWindowStream completes instead of
            // waiting forever.
            if (window == null)
            {
                hideCompleteCallback.SafeInvokeCallback();
                return;
            }
            ActivateParticles(window, false);
            window.OnWindowHidden(() =>
            {
                if (window.canvas != null)
                {
                    window.canvas.enabled = false;
                    if (window.graphicRaycaster != null)
                    {
                        window.graphicRaycaster.enabled = false;
                    }
                }
                hideCompleteCallback.SafeInvokeCallback();
            });
        }

        private static void ActivateParticles(UIWindowBehaviour window, bool isActivate)
        {
            // includeInactive is true so particle objects turned off by an earlier hide are found
            // and turned back on.
            var particles = window.GetComponentsInChildren<ParticleSystem>(true);
            if(particles.Length == 0) return;
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].gameObject.SetActive(isActivate);
            }
        }

        public static IObservable<Unit> ShowWindowStream(UIWindowBehaviour window)
        {
            // Each subscription runs ShowWindow again, so subscribing twice shows the window
            // twice. Disposable.Empty means unsubscribing does not stop the animation.
            return Observable.Create<Unit>(obs =>
            {
                ShowWindow(window, () =>
                {
                    obs.OnNext(Unit.Default);
                    obs.OnCompleted();
                });
                return Disposable.Empty;
            });
        }

        public static IObservable<Unit> HideWindowStream(UIWindowBehaviour window)
        {
            return Observable.Create<Unit>(obs =>
            {
                HideWindow(window, () =>
                {
                    obs.OnNext(Unit.Default);
                    obs.OnCompleted();
                });
                return Disposable.Empty;
            });
        }
    }
}
