/*
 * A walking-agent component implementing ICharacterWalk. Each frame it copies the Unity
 * transform's position into its IsoTransform. It faces the fairy pivot toward a target and, on
 * arrival, stops the walk animation and raises the walk-end event. Its movement-signal
 * subscription follows the component's enabled state.
 */
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Assets.UltimateIsometricToolkit.Scripts.Pathfinding;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using UnityEngine;
using UnityEngine.Events;
using Zenject;
using DG.Tweening;

namespace Fentaza.Dreamscapes.Environment
{
	[RequireComponent(typeof (IsoTransform))]
	public class WaypointAgentNew : MonoBehaviour, ICharacterWalk
    {
        public bool IsMoving { get; private set; }

        public UnityEvent OnPlayerStartMoving;
        public UnityEvent OnPlayerStopMoving;

        /// <summary>
        /// OnWalkBegin and OnWalkEnd are aliases for the two public UnityEvents, so assigning
        /// either name replaces the same event.
        /// </summary>
        public UnityEvent OnWalkBegin 
        { 
            get 
            { 
                return this.OnPlayerStartMoving; 
            } 
            set 
            { 
                this.OnPlayerStartMoving = value; 
            } 
        }

        public UnityEvent OnWalkEnd 
        { 
            get 
            { 
                return this.OnPlayerStopMoving; 
            } 
            set 
            { 
                this.OnPlayerStopMoving = value; 
            } 
        }

        SimpleAgentDirection simpleAgentDirection;

		public float Speed 
        { 
            get 
            { 
                return this.speed; 
            } 
            set 
            { 
                this.speed = value; 
            } 
        }

        [Inject]
        SignalPlayerMovement signalPlayerMovement;

        [SerializeField]
        float speed = 2.5f;

        [SerializeField]
        CharacterAnimator characterAnimator;

        [SerializeField]
        Transform fairyPivot;

        IsoTransform isoTransform;

        Tweener moveTweener;

		Transform agentTransform;

        public GameObject Sphere;

        void Awake ()
		{
			agentTransform = GetComponent<Transform>();
            simpleAgentDirection = new SimpleAgentDirection();
            isoTransform = GetComponent<IsoTransform>();

            // Falls back to a CharacterAnimator found in the children when none is assigned in the
            // inspector.
            if (characterAnimator == null)
            {
                characterAnimator = GetComponentInChildren<CharacterAnimator>();
            }
		}

        /// <summary>
        /// Listening in OnEnable and unlistening in OnDisable keeps exactly one subscription while
        /// the component is enabled.
        /// </summary>
        void OnEnable()
        {
            signalPlayerMovement.Listen(OnSignalPlayerMovement);
        }

        void OnDisable()
        {
            signalPlayerMovement.Unlisten(OnSignalPlayerMovement);
        }

        /// <summary>
        /// The Unity transform is the source of truth here. Any direct write to
        /// IsoTransform.Position is overwritten on the next frame by the converted world position.
        /// </summary>
        void Update ()
		{
			isoTransform.Position = agentTransform.position.UnityToIsoSpace();
		}

        /// <summary>
        /// A target at or to the right of the agent sets the pivot's X scale to -1, and one to the
        /// left sets it to 1. For example, with the agent at x 3, a target at x 5 gives -1. The
        /// tween has zero duration, so the flip is not animated.
        /// </summary>
        void SetFairyPivot(Vector3 targetPosition)
        {
            if (targetPosition.x >= agentTransform.position.x)
            {
                fairyPivot.DOScaleX(-1f, 0f).Play();
            }
            else
            {
                fairyPivot.DOScaleX(1f, 0f).Play();
            }
        }

        void OnSignalPlayerMovement(Vector3 position)
        {

        }

        /// <summary>
        /// The animator is stopped and facing set before IsMoving is cleared and OnWalkEnd raised,
        /// so listeners see the agent at rest.
        /// </summary>
        void OnTargetReached() 
        {
            characterAnimator.IsWalking = false;
            characterAnimator.SetAnimationDirection(simpleAgentDirection.Direction);

            IsMoving = false;

            OnWalkEnd.Invoke();
        }
    }
}
