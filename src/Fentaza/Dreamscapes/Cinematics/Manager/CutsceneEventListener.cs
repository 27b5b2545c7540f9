/*
 * Subscribes to Slate's static cutscene start and stop events while the component is enabled and
 * forwards each to a parameterless hook for subclasses.
 */
using Slate;
using UnityEngine;

namespace Fentaza.Dreamscapes.Cinematics.Manager
{
    /// <summary>
    /// Hears every Slate cutscene start and stop while enabled; subclasses react in
    /// OnCutsceneStarted and OnCutsceneStopped.
    /// </summary>
    public abstract class CutsceneEventListener : MonoBehaviour
    {
        public virtual void OnEnable()
        {
            Cutscene.OnCutsceneStarted += CutsceneOnOnCutsceneStarted;
            Cutscene.OnCutsceneStopped += CutsceneOnOnCutsceneStopped;
        }

        /// <summary>
        /// Unsubscribing here stops the static events from calling a disabled listener; a subclass
        /// that overrides OnEnable or OnDisable must call base.
        /// </summary>
        public virtual void OnDisable()
        {
            Cutscene.OnCutsceneStarted -= CutsceneOnOnCutsceneStarted;
            Cutscene.OnCutsceneStopped -= CutsceneOnOnCutsceneStopped;
        }

        /// <summary>
        /// The cutscene argument is dropped, so the hook fires for every cutscene.
        /// </summary>
        public virtual void CutsceneOnOnCutsceneStarted(Cutscene obj)
        {
            OnCutsceneStarted();
        }

        public virtual void CutsceneOnOnCutsceneStopped(Cutscene obj)
        {
            OnCutsceneStopped();
        }

        protected virtual void OnCutsceneStarted()
        {
        }

        protected virtual void OnCutsceneStopped()
        {
        }
    }
}
