/*
 * Points the fairy's FollowTarget2D at a Zenject-injected transform on Start, and shows or hides
 * its child objects whenever a cutscene-begin event fires.
 */
using DG.Tweening;
using System;
using Fentaza.Dreamscapes.Cinematics.Manager;
using UniRx;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    public class FairyMovement : MonoBehaviour
    {
        [Inject(Id = "FairyTarget")]
        private Transform fairyTarget;

        private FollowTarget2D followTarget;

        public void AssignTarget()
        {
            AssignTarget(fairyTarget);
        }

        public void AssignTarget(Transform trans)
        {
            followTarget.Target = trans;
        }

        /// <summary>
        /// Runs before Start, so followTarget is cached before AssignTarget writes to it; it needs
        /// a FollowTarget2D on this same object.
        /// </summary>
        private void Awake()
        {
            followTarget = GetComponent<FollowTarget2D>();
        }

        void Start()
        {
            AssignTarget();
        }

        void OnEnable()
        {
            SlateCutsceneEvent.OnCutsceneBeginEvent += SetActiveObj;
        }
        void OnDisable()
        {
            SlateCutsceneEvent.OnCutsceneBeginEvent -= SetActiveObj;
        }
        /// <summary>
        /// Toggles only direct children; the fairy object itself and deeper descendants keep their
        /// own active flags.
        /// </summary>
        void SetActiveObj(bool _setActive)
        {
            foreach(Transform item in transform)
            {
                item.gameObject.SetActive(_setActive);
            }
        }
    }
}
