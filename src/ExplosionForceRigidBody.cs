/*
 * Pushes this object's local position away from an explosion and then eases it back. While enabled
 * it listens on an optional explosion signal. Each event measures the distance from the parent
 * Tile's column and row to the force position. Tiles within range start a coroutine that waits one
 * delay step per unit of distance, eases out to an offset scaled by closeness, then returns to the
 * origin. A new event stops any running push first, so one animation at most runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

public class ExplosionForceRigidBody : MonoBehaviour
{
    [Inject] private MatchThreeSetting matchThreeSetting;
    [InjectOptional] private ExplosionForceSignal explosionForceSignal;
    private Tile tile;
    private Coroutine coroutineApplyForce;
    private Vector2 originalPosition;   //anchored position
    
    public void Init()
    {
        // Resetting to zero makes originalPosition zero, so every push is an offset relative to
        // the parent.
        transform.localPosition = Vector2.zero;
        originalPosition = transform.localPosition;
    }
    
    private void Awake()
    {
        tile = GetComponentInParent<Tile>();
        Init();
    }
    
    private void OnEnable()
    {
        // The signal is injected as optional, so without a bound signal this component never
        // moves.
        if (explosionForceSignal != null)
            explosionForceSignal.Listen(ApplyForce);
    }
    
    private void OnDisable()
    {
        if (explosionForceSignal != null)
            explosionForceSignal.Unlisten(ApplyForce);
    }
    
    private void ApplyForce(ExplosionForceData explosionForceData)
    {
        if (tile != null)
        {
            Vector2 currPosition = new Vector2(tile.column, tile.row);
            float range = Mathf.Abs(Vector2.Distance(explosionForceData.forcePosition, currPosition));
            if (range <= explosionForceData.range)
            {
                // Closer tiles push harder. With range 3 and distance 1, power = (3-1)/3 + 1 ≈
                // 1.67 times basePower. The power is 2x at the center and 1x at the edge.
                float power = ((explosionForceData.range - range) / explosionForceData.range) + 1f;
                power *= explosionForceData.basePower;
                
                Vector2 scalarDirection = Vector2.zero;
                if (explosionForceData.UseDirection)
                {
                    scalarDirection = explosionForceData.direction;
                }
                else
                {
                    scalarDirection = (currPosition - explosionForceData.forcePosition).normalized;
                    // Y is negated, so the push runs in the opposite vertical sense to the row
                    // axis.
                    scalarDirection.y *= -1;
                }
                
                StartApplyForceCoroutine(range, power, scalarDirection);
            }
        }
    }
    #region ApplyForce Methods

    private void StartApplyForceCoroutine(float range, float power, Vector2 direction)
    {
        // Stopping the earlier coroutine first keeps two coroutines from writing the position at
        // once.
        StopApplyForceCoroutine();
        coroutineApplyForce = StartCoroutine(Coroutine_ApplyForcePosition(range, power, direction));
    }

    private void StopApplyForceCoroutine()
    {
        if (coroutineApplyForce != null)
            StopCoroutine(coroutineApplyForce);
        coroutineApplyForce = null;
    }
    
    private IEnumerator Coroutine_ApplyForcePosition(float range, float power, Vector2 direction)
    {
        var waitForceDelay = new WaitForSeconds(matchThreeSetting.forceExplosionAnimationDelay);
        // The wait grows with distance, so the push ripples outward. A distance of 3.5 waits at i
        // = 1, 2 and 3 (three delays), and a distance of 1 or less starts at once.
        for (var i = 1; i < range; i++)
        {
            yield return waitForceDelay;    //wait based on delay on explosion effect timing
        }
        
        //linear interpolation
        float currTime = 0;
        float animateTime = 0;
        // The push starts from the current position, so a push that interrupts another continues
        // from where the object is.
        Vector2 currPosition = transform.localPosition;
        Vector2 targetPosition = originalPosition + power * direction;
        // Because originalPosition is zero, clamping the target bounds the push offset to
        // maxExplosionForceMagnitude.
        targetPosition = Vector2.ClampMagnitude(targetPosition, matchThreeSetting.maxExplosionForceMagnitude);

        //go to target position
        while (currTime < 1)
        {
            currTime += (Time.deltaTime / matchThreeSetting.forceExplosionAnimationDuration);
            // Sine of a quarter turn gives an ease-out, which is fast at first and slows near the
            // target.
            animateTime = Mathf.Sin(Mathf.Clamp01(currTime) * Mathf.PI * 0.5f);
            if (currTime > 1f)
                currTime = 1f;
            
            transform.localPosition = Vector2.Lerp(currPosition, targetPosition, animateTime);
            yield return null;
        }
        
        //back to default position
        currTime = 0;
        
        while (currTime < 1)
        {
            currTime += (Time.deltaTime / matchThreeSetting.forceExplosionAnimationDuration);
            // Squaring the time gives an ease-in, which is slow at first and speeds up toward the
            // origin.
            animateTime = currTime * currTime;
            if (currTime > 1f)
                currTime = 1f;
            
            transform.localPosition = Vector2.Lerp(targetPosition, originalPosition, animateTime);
            yield return null;
        }
        coroutineApplyForce = null;
    }
    #endregion
}
