/*
 * Shows or hides a character's eight-direction animator object when a cutscene-begin event fires,
 * by toggling that object's GameObject. The animator is looked up once in Awake, which Unity runs
 * before OnEnable, so the cached field is set before the handler is subscribed. The handler is
 * removed again in OnDisable. The Slate start and stop callbacks call the base class hooks
 * directly, while the parameterless hooks are overridden here to do nothing.
 */
using Fentaza.Dreamscapes.Environment;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Dreamscapes.Cinematics.Manager
{
    public class IsometricCutsceneListener : CutsceneEventListener
    {
        private CharacterAnimatorEightDirection _characterAnimatorEightDirection;
        
        private void Awake()
        {
            // Searches this object and its children and keeps the first match; a
            // CharacterAnimatorEightDirection must exist there, or the event handler below has
            // nothing to toggle.
            _characterAnimatorEightDirection = gameObject.GetComponentInChildren<CharacterAnimatorEightDirection>();
        }

        public override void OnEnable()
        {
            SlateCutsceneEvent.OnCutsceneBeginEvent += SetActiveIsometricObject;
            base.OnEnable();
        }

        public override void CutsceneOnOnCutsceneStarted(Slate.Cutscene obj)
        {
            base.OnCutsceneStarted();
        }

        public override void OnDisable()
        {
            SlateCutsceneEvent.OnCutsceneBeginEvent -= SetActiveIsometricObject;
            base.OnDisable();
        }

        public override void CutsceneOnOnCutsceneStopped(Slate.Cutscene obj)
        {
            base.OnCutsceneStopped();
        }

        protected override void OnCutsceneStopped()
        {
        }

        protected override void OnCutsceneStarted()
        {
        }

        /// <summary>
        /// Receives the flag carried by the cutscene-begin event: true activates the animator's
        /// GameObject, and false deactivates it along with its children.
        /// </summary>
        void SetActiveIsometricObject(bool active)
        {
            _characterAnimatorEightDirection.gameObject.SetActive(active);
        }
    }
}
