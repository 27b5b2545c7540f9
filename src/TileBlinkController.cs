/*
 * Every blinkInterval seconds, picks a random number of the board's tiles that use a frame and
 * fires their "Idle 2" trigger, with no tile picked twice.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class TileBlinkController : MonoBehaviour
{
    [Inject]
    MatchThreeBoard grids;

    private float currTime;
    public float blinkInterval = 10;
    public int minBlinkTileCount  = 3;
    public int maxBlinkTileCount = 10;

    // Update is called once per frame
    void Update()
    {
        if (currTime < blinkInterval)
            currTime += Time.deltaTime;
        else
        {
            // The timer goes back to zero rather than subtracting the interval, so any time past
            // the interval is dropped.
            currTime = 0;
            BlinkTime();
        }
    }

    private void BlinkTime()
    {
        int columns = grids.Count;

        List<TileFrameAnimator> idle2Animators = new List<TileFrameAnimator>();

        // Gather
        for (int i = 0; i < columns; i++)
        {
            List<GridTile> col = grids[i];
            int rows = col.Count;
            for (int j = 0; j < rows; j++)
            {
                if(col[j].HasTile() && col[j].tile.IsUseFrame())
                {
                    idle2Animators.Add(col[j].tile.tileFrameAnimator);
                }
            }
        }

        int count = idle2Animators.Count;

        // Random.Range with ints excludes the maximum. Count 0 gives 0, count 2 with a minimum of
        // 3 gives exactly 2, count 5 gives 3 to 5, and count 20 with a maximum of 10 gives 3 to
        // 10.
        int rand = Random.Range(
            (count < minBlinkTileCount ? count : minBlinkTileCount), 
            (count < minBlinkTileCount ? count + 1 : (count < maxBlinkTileCount ? count + 1 : maxBlinkTileCount+1)));

        for (int i =0; i < rand; i++)
        {
            int idx = Random.Range(0, idle2Animators.Count);
            idle2Animators[idx].Idle2();
            // Removing the chosen animator keeps the same tile from being picked twice in one
            // blink.
            idle2Animators.RemoveAt(idx);
        }
    }
}
