/*
 * Walks the player when TapPlayerController reports a clicked tile: each tile emitted by
 * PathfindingAgent.MoveTo marks the agent as walking, turns the four-way animation toward it and
 * flips the fairy pivot, and completion returns it to idle. OnWalkBegin and OnWalkEnd bracket the
 * walk for listeners, while Update copies the Unity position into the IsoTransform every frame.
 */
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Assets.UltimateIsometricToolkit.Scripts.Utils;

namespace Fentaza.Dreamscapes.Environment
{
    [RequireComponent(typeof(IsoTransform))]
    public class WaypointAgent : MonoBehaviour, ICharacterWalk
    {
        public UnityEvent OnWalkBegin { get; } = new UnityEvent();

        public UnityEvent OnWalkEnd { get; } = new UnityEvent();

        [SerializeField]
        private TapPlayerController tapPlayerController;
        SimpleAgentDirection simpleAgentDirection;
        [SerializeField]
        CharacterAnimatorFourDirection characterAnimator;
        [SerializeField]
        float speed = 2.5f;
        public float Speed
        {
            get
            {
                return speed;
            }
            set
            {
                speed = value;
            }
        }

        [SerializeField]
        Transform fairyPivot;

        private IsoTransform isoTransform;
        private Tweener moveTweener;

        /// <summary>
        /// Fills references left empty in the Inspector from children; Awake runs before OnEnable,
        /// which subscribes through both and needs them non-null.
        /// </summary>
        void Awake()
        {
            simpleAgentDirection = new SimpleAgentDirection();
            isoTransform = GetComponent<IsoTransform>();

            if (tapPlayerController == null)
            {
                tapPlayerController = GetComponentInChildren<TapPlayerController>();
            }
            if (characterAnimator == null)
            {
                characterAnimator = GetComponentInChildren<CharacterAnimatorFourDirection>();
            }
        }

        void OnEnable()
        {
            tapPlayerController.OnIsoTransformClicked += OnTileClicked;
            // The same method group is removed in OnDisable; equal delegates make the -= match, so
            // teleports stop turning the animator while disabled.
            TeleportCutsceneEvent.OnTeleportPlayerCompleted += characterAnimator.SetAnimationDirection;
        }

        void OnDisable()
        {
            tapPlayerController.OnIsoTransformClicked -= OnTileClicked;
            TeleportCutsceneEvent.OnTeleportPlayerCompleted -= characterAnimator.SetAnimationDirection;
        }

        void Update()
        {
            // Derives the iso position from transform.position each frame, so whatever moves the
            // transform also moves the IsoTransform.
            isoTransform.Position = Isometric.UnityToIsoSpace(this.transform.position);
        }

        void SetFairyPivot(Vector3 targetPosition)
        {
            // A zero-duration scale tween flips instantly: a target at or right of the agent's x
            // gives scale -1, one to the left gives 1.
            if(targetPosition.x >= this.transform.position.x)
            {
                fairyPivot.DOScaleX(-1f, 0.0f).Play();
            }
            else
            {
                fairyPivot.DOScaleX(1f, 0.0f).Play();
            }
        }

        /// <summary>
        /// Walks the agent there; at each tile it heads for, the character and the fairy turn that way.
        /// </summary>
        void OnTileClicked(IsoTransform target)
        {
            GetComponent<PathfindingAgent>().MoveTo(target.Position).Subscribe(tile =>
            {
                var from = isoTransform.Position;
                // OnWalkBegin fires only while the animator still reports not walking, so once per
                // walk; the direction compares iso x and z and ignores height.
                if (!characterAnimator.IsWalking) OnWalkBegin.Invoke();
                characterAnimator.IsWalking = true;
                characterAnimator.SetAnimationDirection(simpleAgentDirection.GetFourWayDirection(new Vector2(from.x, from.z), new Vector2(tile.x, tile.z)));
                SetFairyPivot(Isometric.IsoToUnitySpace(tile));
            }, OnTargetReached);
        }

        void OnTargetReached()
        {
            characterAnimator.IsWalking = false;
            // Reapplies the last stored heading so the idle pose faces where the walk ended.
            characterAnimator.SetAnimationDirection(simpleAgentDirection.Direction);
            OnWalkEnd.Invoke();
            Debug.Log("TARGET REACHED");
        }
    }
}
