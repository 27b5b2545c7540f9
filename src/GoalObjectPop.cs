/*
 * Animates one collected goal item from the board to its goal panel. Respawn places it, sets its
 * sprite and target, triggers the Pop animation and raises eventOnShow. When OnAnimationEnd is
 * called, a coroutine waits startDelay and then moves the item along an arc toward the panel.
 * Along the way it blends its scale toward the panel's scale and freezes while the game is paused.
 * On arrival it fires the goal refresh signal, raises eventOnArrive and deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Fentaza.Dreamscapes;
using static Fentaza.Dreamscapes.MatchThreeSignal;

    public class GoalObjectPop : MonoBehaviour
    {
        [Inject] private GameController _gameController;
        [Inject] private GoalRefreshSignal goalRefreshSignal;
        
        public event System.Action eventOnShow;
        public event System.Action eventOnArrive;

        private Transform _targetPanelTransform;
        private Animator _animator;
        private AudioSource _audioSource;
        public Transform goalObjectTransform;
        public SpriteRenderer spriteRenderer;
        public Animator additionalAnimator;
        public float startDelay;
        public Vector3 scaleToUI;

        public AnimationCurve moveAnimationCurve;
        
        [Header("Scaling Animation")] 
        public Vector2 baseAdditionalScaleAlongMove;
        public AnimationCurve additionalScaleXAlongMove;
        public AnimationCurve additionalScaleYAlongMove;
        
        [Header("Movement Animation")] 
        public float yParabolicOffset = 1;
        public float minTimeToArrive = 0.75f;
        public float maxTimeToArrive = 0.75f;

        private AbstractAssetData goalData;
        
        private void Awake()
        {
            _animator = GetComponent<Animator>();
            _audioSource = GetComponent<AudioSource>();
        }

        public void SetAnimator(RuntimeAnimatorController baseAnim, RuntimeAnimatorController addAnim)
        {
            if (_animator != null)
            {
                _animator.runtimeAnimatorController = baseAnim;
                // Rebind resets the animator's state for the newly assigned controller, and Update
                // applies its first frame at once. This avoids showing the pose left from the
                // previous use.
                _animator.Rebind();
                _animator.Update(Time.deltaTime);
            }

            if (additionalAnimator != null)
            {
                additionalAnimator.runtimeAnimatorController = addAnim;
                additionalAnimator.Rebind();
                additionalAnimator.Update(Time.deltaTime);
            }
            
        }

        public void Respawn(Transform trans, Sprite sprite, Transform targetPanel, AbstractAssetData aad)
        {
            transform.position = trans.position;
            goalObjectTransform.rotation = trans.rotation;
            goalObjectTransform.localScale = trans.localScale;
            goalData = aad;

            spriteRenderer.sprite = sprite;
            _targetPanelTransform = targetPanel;
            // SetAnimator is expected before this, so the Pop trigger plays on the controller
            // chosen for this asset.
            _animator.SetTrigger("Pop");
            eventOnShow.SafeInvokeCallback();
        }

        #region Animate And Move GUI Element
        
        /// <summary>
        /// This begins the flight to the panel. Respawn must have set the target panel first, or
        /// the coroutine fails when it reads its position.
        /// </summary>
        public void OnAnimationEnd()
        {
            StartCoroutine(MovingToTargetPanel());
        }
        
        IEnumerator MovingToTargetPanel()
        {
            float timer = 0;

            // The start delay counts down even while the game is paused.
            while (timer < startDelay)
            {
                timer += Time.deltaTime;
                yield return null;
            }
            
            _animator.applyRootMotion = true;
            timer = 0;
            
            Vector3 originPos = transform.position;
            Vector3 targetPos = _targetPanelTransform.position;

            Vector3 originScale = goalObjectTransform.localScale;
            // The target scale is the panel's world scale plus a scaleToUI offset.
            Vector3 targetScale = _targetPanelTransform.lossyScale + scaleToUI;

            //randomized time to arrive to target
            float timeToArrive = Random.Range(minTimeToArrive, maxTimeToArrive);
            
            while (timer < 1)
            {
                // While paused the timer does not advance, so the item holds its place until play
                // resumes.
                if (_gameController.currentGameState != GameState.ON_PAUSE)
                {
                    // sin(pi * t) is zero at both ends and peaks at t = 0.5. With yParabolicOffset
                    // 1, the item rises one unit above the straight path at the midpoint.
                    float parabolicOffset = Mathf.Sin(Mathf.PI * timer) * yParabolicOffset;
                    float moveAnimationTime = moveAnimationCurve.Evaluate(timer);
                    
                    transform.position = Vector3.Lerp(originPos, targetPos, moveAnimationTime) + Vector3.up * parabolicOffset;

                    // The curve-driven extra scale is added on top of the linear scale blend, so
                    // it can squash or stretch the item mid-flight.
                    Vector3 additionalScale =  (Vector3) baseAdditionalScaleAlongMove;
                    additionalScale.x *= additionalScaleXAlongMove.Evaluate(timer);
                    additionalScale.y *= additionalScaleYAlongMove.Evaluate(timer);
                    goalObjectTransform.localScale =
                        Vector3.Lerp(originScale, targetScale, timer) + additionalScale;
                    
                    // The timer is normalized to 0..1. With timeToArrive 0.75, the flight lasts
                    // about 0.75 seconds, and equal min and max give a fixed time.
                    timer += (Time.deltaTime / timeToArrive);
                }
                
                yield return null;
            }

            // The goal refresh fires only after the flight ends, so the panel updates when the
            // item arrives.
            goalRefreshSignal.Fire(goalData);
            
            eventOnArrive.SafeInvokeCallback();
            
            gameObject.SetActive(false);
            
            yield return null;
        }
        #endregion
    }
