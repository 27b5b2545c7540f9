/*
 * Animates one pooled coin flying from where it spawned to a collect point along an arc that
 * randomly rises or dips. On arrival the coin reports itself to its BonusCoinCollectSpawner, which
 * raises the coin's value and despawns it. Init must run before StartCollectAnimation because the
 * coroutine reads the collect point and spawner that Init sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BonusCoinCollectParticle : MonoBehaviour
{
    private Transform collectPoint;
    private Coroutine coroutineAnimationCollected;
    private BonusCoinCollectSpawner spawner;

    public int coinValue;
    public float collectDuration = 1f;
    public float yParabolicOffset = 1f;
    
    Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void Init(BonusCoinCollectSpawner spawner, Transform collectPoint, int coinValue)
    {
        this.spawner = spawner;
        this.collectPoint = collectPoint;
        this.coinValue = coinValue;
        // A random speed and start phase keep coins spawned together from idling in step.
        animator.speed = Random.Range(1f, 4f);
        animator.Play("Idle", 0, Random.Range(0f, 1f));
    }

    public void StartCollectAnimation()
    {
        // If the flight is restarted while it is still running, the coin is first reported as
        // collected and the old flight is then stopped.
        if (coroutineAnimationCollected != null)
        {
            spawner.OnCoinCollected(this);
            StopCoroutine(coroutineAnimationCollected);
            coroutineAnimationCollected = null;
        }
        coroutineAnimationCollected = StartCoroutine(Coroutine_CollectedAnimation());
    }

    private IEnumerator Coroutine_CollectedAnimation()
    {
        float timer = 0;
        var origin = transform.position;

        // The offset is drawn between minus and plus yParabolicOffset, so some coins dip below the
        // straight path. With the default of 1, a draw of -0.5 lowers the coin by half a unit at
        // mid-flight.
        float parabolicOffset = Random.Range(-yParabolicOffset, yParabolicOffset);
        
        while (Mathf.Abs(Vector3.Distance(collectPoint.position, transform.position)) >= 0.1f)
        {
            timer += Time.deltaTime / collectDuration;

            if (timer > 1f)
            {
                timer = 1f;
            }

            float height = Mathf.Sin(Mathf.PI * timer) * parabolicOffset;
            transform.position = Vector3.Lerp(origin, collectPoint.position, timer) + Vector3.up * height;
            
            yield return null;
        }

        transform.position = collectPoint.position;
        spawner.OnCoinCollected(this);
        coroutineAnimationCollected = null;
    }
}
