/*
 * Drives a tile's Animator and a small bounce motion after a drop. Match stores whether the tile
 * should disappear and whether it came from a despawn, then either sets the Match trigger or calls
 * Disappear at once. Disappear passes those flags to the tile and allows pulling again on the
 * tile's previous cell, which Match had blocked. Bounce distances and durations come from the
 * injected MatchThreeSetting, and sorting order goes to the SortingGroup when there is one, else
 * to the SpriteRenderer.
 */
using Zenject;

using System.Collections;
using UnityEngine;

public class TileFrameAnimator : MonoBehaviour
{
    [Inject]
    private MatchThreeSetting matchThreeSetting;

    [SerializeField] protected Animator _animator;
    [SerializeField] protected SpriteRenderer _spriteRenderer;
    [SerializeField] protected UnityEngine.Rendering.SortingGroup _sortingGroup;

    public Tile tile;

    /// <summary>
    /// Stored by Match and read by Disappear, which may run later than Match.
    /// </summary>
    protected bool _disappear;
    protected bool _fromDespawned;
    protected Coroutine     coroutineBounceDrop;
    /// <summary>
    /// Taken in Start; BounceDrop starts from this point and snaps back to it.
    /// </summary>
    protected Vector3       originLocalPosition;

    void Awake()
    {
        if (this._animator == null)
        {
            this._animator = this.GetComponent<Animator>();
        }

        if (this._spriteRenderer == null)
        {
            this._spriteRenderer = this.GetComponent<SpriteRenderer>();
        }
    }

    void Start()
    {
        originLocalPosition     = this.transform.localPosition;
    }

    public void SetRuntimeAnimator(RuntimeAnimatorController anim)
    {
        _animator.runtimeAnimatorController = anim;
        // Rebind and a manual Update apply the new controller's default state at once instead of
        // on the next frame.
        _animator.Rebind();
        _animator.Update(Time.deltaTime);
    }

    public void Idle2()
    {
        if (this._animator != null)
        {
            this._animator.SetTrigger("Idle 2");
        }
    }

    public void Drop()
    {
        if (this._animator != null )
        {
            this._animator.SetTrigger("Drop");

            // Stopping the running bounce first keeps two coroutines from moving the tile
            // together. The new bounce lerps from the origin, so the tile jumps back there.
            StopBounceDrop();
            coroutineBounceDrop = StartCoroutine(BounceDrop());
        }
    }

    public void StopBounceDrop()
    {
        if (coroutineBounceDrop != null)
        {
            StopCoroutine(coroutineBounceDrop);
        }
    }

    private IEnumerator BounceDrop()
    {
        // ==========================================
        // for going down
        // ==========================================
        float timer = 0;
        Vector3 targetPos = originLocalPosition;
        targetPos.y -= matchThreeSetting.tileBounceDownDistance;

        while (timer < 1)
        {
            // With a duration of 0.2 and a frame time of 0.05, the timer gains 0.25 per frame and
            // the phase takes 4 frames. A duration of 0 gives infinity, which the clamp turns into
            // a single step.
            timer += Time.deltaTime / matchThreeSetting.tileBounceDownDuration;

            if (timer > 1)
                timer = 1;

            transform.localPosition = Vector3.Lerp(originLocalPosition, targetPos, timer);

            yield return null;
        }

        // ==========================================
        // back to outgoing direction
        // ==========================================
        Vector3 currPos = transform.localPosition;
        // The up phase starts where the down phase ended. A down distance of 0.2 and an up
        // distance of 0.1 end 0.1 below the origin, right before the snap below.
        targetPos = transform.localPosition;
        targetPos.y += matchThreeSetting.tileBounceUpDistance;

        timer = 0;

        while (timer < 1)
        {
            timer += Time.deltaTime / matchThreeSetting.tileBounceUpDuration;

            if (timer > 1)
                timer = 1;

            transform.localPosition = Vector3.Lerp(currPos, targetPos, timer);

            yield return null;
        }

        // ==========================================
        // return to original position
        // ==========================================
        transform.localPosition = originLocalPosition;

        coroutineBounceDrop = null;

        yield return null;
    }

    public void Disappear()
    {
        // Read before RealDisappear so the cell that Match blocked is the one unblocked, even if
        // the call changes tile.grid.
        GridTile prevGridTile = tile.grid;
        tile.RealDisappear(_disappear, _fromDespawned);
        prevGridTile.SetEnablePull(true);
    }

    public void Match(bool disappear, bool fromDespawned)
    {
        tile.grid.SetEnablePull(false);

        this._disappear     = disappear;
        this._fromDespawned = fromDespawned;

        // Amounts to disappear or fromDespawned. With both false, Disappear runs at once. Without
        // an animator, neither the trigger nor Disappear runs here.
        if( this._disappear || 
            ( this._fromDespawned && !this._disappear ) )
        {
            if (this._animator != null)
            {
                if(tile.IsDestroyByAdjacent())
                {
                    // Tiles destroyed by an adjacent match clear fromDespawned, so a later
                    // Disappear passes false for it.
                    this._fromDespawned = false;
                }
                this._animator.SetTrigger("Match");
            }
        }
        else
        {
            this.Disappear();
        }
    }

    /// <summary>
    /// Does nothing here; ExplosiveTileFrameAnimator overrides it.
    /// </summary>
    virtual public void SetMatchIdleAnimation(bool enabled)
    {

    }

    public void SetSelected(bool selected)
    {
        if (this._animator != null)
        {
            this._animator.SetBool("Selected", selected);
        }
    }

    public void SetRenderer(bool enabled)
    {
        if(tile is ChocolateTile && enabled == false)
        {
            Debug.Log("WHO SET THIS CHOCO FALSE????");
        }
        if (this._spriteRenderer != null)
        {
            this._spriteRenderer.enabled = enabled;
        }
    }

    public void SetSortingIndex(int index)
    {
        // A SortingGroup takes priority and the SpriteRenderer's own order is then left unchanged;
        // GetSortingIndex reads them in the same order.
        if(_sortingGroup != null)
        {
            _sortingGroup.sortingOrder = index;
        }
        else if (this._spriteRenderer != null)
        {
            this._spriteRenderer.sortingOrder = index;
        }
    }

    public int GetSortingIndex()
    {
        if(_sortingGroup != null)
        {
            return _sortingGroup.sortingOrder;
        }
        else if (this._spriteRenderer != null)
        {
            return this._spriteRenderer.sortingOrder;
        }

        // Returns 0 when neither a SortingGroup nor a SpriteRenderer is present.
        return 0;
    }
}
