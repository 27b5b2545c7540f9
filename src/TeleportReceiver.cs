/*
 * Entry end of a teleporter. It locks its reserved cell and, when asked, shrinks the tile on that
 * cell to nothing over receiveDuration. It then hands the cell to the parent Teleporter, which
 * passes it to the spawner end. isReceiving stops a second send from starting while one is
 * running.
 */
using System.Collections;
using UnityEngine;

public class TeleportReceiver : EntityBehaviour
{
    private bool isReceiving;
    protected Teleporter _teleporter;
    public GridTile reservedGrid;
    private float receiveDuration = 0.1f;

    /// <summary>
    /// This property, ReadyToBePulled and IsNumb all read reservedGrid directly, so SetReservedGrid
    /// must have run before any of them is used.
    /// </summary>
    public bool CanBePulled
    {
        get { return reservedGrid.CanBePulled; }
    }

    public bool ReadyToBePulled
    {
        get { return reservedGrid.HasTile(); }
    }

    public bool IsNumb
    {
        get { return reservedGrid.isNumb; }
    }

    private void Awake()
    {
        _teleporter = GetComponentInParent<Teleporter>();
    }

    public void RequestedForGridTile()
    {
        if (reservedGrid != null && CanBePulled && !isReceiving)
        {
            StartCoroutine(SendToSpawner());
        }
    }

    public void SetReservedGrid(GridTile gridTile)
    {
        reservedGrid = gridTile;
        // The reserved cell is marked with lockPull as soon as it is assigned.
        reservedGrid.lockPull = true;
        transform.position = reservedGrid.transform.position;
    }

    private IEnumerator SendToSpawner()
    {
        if (!isReceiving)
        {
            isReceiving = true;
            Tile tile = reservedGrid.tile;
            Vector3 originScale = tile.transform.localScale;
            Vector3 targetScale = Vector3.zero;
            tile.pullLocked = true;

            float timer = 0f;
            while (timer < 1f)
            {
                // With receiveDuration at 0.1 s and a frame rate of 60 fps, timer grows by about
                // 0.17 per frame, so the shrink takes about six frames. The exact zero scale is
                // set after the loop.
                timer += Time.deltaTime / receiveDuration;
                tile.transform.localScale = Vector3.Lerp(originScale, targetScale, timer);
                yield return null;
            }
            tile.transform.localScale = targetScale;

            // The original scale is passed on, but the spawner replaces it with a scale of one.
            _teleporter.SendToSpawner(reservedGrid, originScale);
        }
        isReceiving = false;
    }
}
