/*
 * Lets explosive tiles switch their animator's "Match Idle" flag, which the base class ignores.
 */
using UnityEngine;

public class ExplosiveTileFrameAnimator : TileFrameAnimator
{
    override public void SetMatchIdleAnimation(bool enabled)
    {
        if (this._animator != null)
        {
            this._animator.SetBool("Match Idle", enabled);
        }
    }
}
