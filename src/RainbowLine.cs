/*
 * Draws an animated jagged line that grows from a start point to a target. Summon ignores calls
 * while an animation is running. Otherwise it pins both ends to the start and starts a coroutine
 * that moves the end toward the target over animationTime seconds, redrawing every inner point
 * with a random angular jitter each frame. isAnimating and finishAnimating let callers poll
 * progress, and AnimateLine() can be called afterward to jitter the finished line again.
 */
using System.Collections;

using UnityEngine;

[ExecuteInEditMode]
public class RainbowLine : MonoBehaviour
{
    #region vars
    
    private LineRenderer _lineRenderer;

    #endregion

    #region animation properties
    
    private float currentTimer;
    
    private Vector3 startPos;
    private Vector3 targetPos;

    public float angleNoise = 15.0f;
    public float animationTime = 0.3f;
    
    #endregion

    #region public properties

    public bool isAnimating { get; private set; }
    public bool finishAnimating { get; private set; }

    #endregion

    #region MonoBehavior

    private void Awake()
    {
        _lineRenderer = GetComponent<LineRenderer>();
        isAnimating = false;
    }

    private void Start()
    {
        _lineRenderer.sortingLayerName = "Explosion";
        _lineRenderer.sortingOrder = 2;
    }

    #endregion

    #region public methods

    public void Summon(Vector3 startPos, Vector3 targetPos)
    {
        // This hides the line; only the Animating coroutine turns it back on.
        _lineRenderer.enabled = false;
        if (!isAnimating)
        {
            finishAnimating = false;
            isAnimating = true;

            _lineRenderer.SetPosition(0, startPos);
            // Pinning the last point to the start means the line begins with zero length, which
            // needs positionCount of at least 2.
            _lineRenderer.SetPosition(_lineRenderer.positionCount - 1, startPos);
            
            StartCoroutine(Animating(startPos, targetPos));
        };
    }

    #endregion

    #region animation methods

    public void AnimateLine()
    {
        // This jitters the full line again between the stored start and target.
        AnimateLine(targetPos);
    }
    
    public void AnimateLine(Vector3 currPos)
    {
        // Only the inner points get jitter; the first and last points stay on the ends.
        for (int i = 1; i < _lineRenderer.positionCount - 1; i++)
        {
            // The angle is in ±angleNoise degrees. At 15 degrees that is up to about ±0.26
            // radians.
            float angle = UnityEngine.Random.Range(-angleNoise, angleNoise) * Mathf.Deg2Rad;
                    
            float cos = Mathf.Cos(angle);
            float sin = Mathf.Sin(angle);

            // Points are spread along the whole line; the noise offset uses a normalized direction,
            // so it spans about one unit however far apart the ends are.
            Vector3 nonNoiseDir = (startPos + ((currPos - startPos) * (((float) i - 1) / _lineRenderer.positionCount)));
            Vector3 addNoiseDir = ((currPos - startPos).normalized * (((float) i) / _lineRenderer.positionCount));
            Vector3 newNoise = Vector3.zero;

            // This is a 2D rotation of the offset in the xy plane, and z stays zero.
            newNoise.x = addNoiseDir.x * cos - addNoiseDir.y * sin;
            newNoise.y = addNoiseDir.x * sin + addNoiseDir.y * cos;

            _lineRenderer.SetPosition(i, nonNoiseDir + newNoise);
        }
    }
    
    private IEnumerator Animating(Vector3 startPos, Vector3 targetPos)
    {
        this.startPos = startPos;
        this.targetPos = targetPos;
        _lineRenderer.enabled = true;
        currentTimer = 0;
        
        Vector3 currPos = Vector3.zero;
        
        // The <= lets one last frame run with the timer just over 1. Lerp clamps its t, so the end
        // lands exactly on the target.
        while (currentTimer <= 1)
        {
            currentTimer += (Time.deltaTime / animationTime);

            currPos = Vector3.Lerp(startPos, targetPos, currentTimer);

            AnimateLine(currPos);
            _lineRenderer.SetPosition(_lineRenderer.positionCount - 1, currPos);

            yield return null;
        };

        // Both flags change together once the end reaches the target, which lets Summon be used
        // again.
        isAnimating = false;
        finishAnimating = true;
    }

    #endregion
}
