/*
 * Exit end of a teleporter. It moves the sender cell's content onto its own reserved cell and
 * grows the tile back from zero over receiveDuration. isReceiving makes it ignore a new request
 * while one is running.
 */
using System.Collections;
using UnityEngine;

public class TeleportSpawner : EntityBehaviour
{
    private bool isReceiving;
    protected Teleporter _teleporter;
    public GridTile reservedGrid;
    private float receiveDuration = 0.1f;

    private void Awake()
    {
        _teleporter = GetComponentInParent<Teleporter>();
    }

    public void ReceiveTile(GridTile sender, Vector3 originScale)
    {
        if (!isReceiving)
        {
            StartCoroutine(ReceivingTile(sender, originScale));
        }
    }

    public void SetReservedGrid(GridTile gridTile)
    {
        reservedGrid = gridTile;
        transform.position = reservedGrid.transform.position;
    }

    private IEnumerator ReceivingTile(GridTile sender, Vector3 originScale)
    {
        if (!isReceiving)
        {
            isReceiving = true;
            Tile tile = sender.tile;
            if (tile != null)
            {
                // The passed scale is overwritten, so the tile always grows back to a scale of
                // one.
                originScale = Vector3.one;
                Vector3 targetScale = Vector3.zero;
                // The tile was read from the sender before this move, so it can still be animated
                // after its content has been transferred.
                sender.TeleportContentTo(reservedGrid);
                tile.transform.position += Vector3.up;

                float timer = 0f;
                while (timer < 1f)
                {
                    timer += Time.deltaTime / receiveDuration;
                    // The tile is checked every frame because it may be destroyed while it grows;
                    // a destroyed Unity object compares equal to null.
                    if (tile != null)
                        tile.transform.localScale = Vector3.Lerp(targetScale, originScale, timer);
                    yield return null;
                }

                if (tile != null)
                    tile.transform.localScale = originScale;
            }
        }
        isReceiving = false;
    }
}
