/*
 * Pairs a receiver cell at the teleporter's own position with a spawner cell at spawnerColumn and
 * spawnerRow. It registers itself with the board pool as the receiver for the first cell and the
 * spawner for the second. When the board asks the spawner cell for a tile, RespawnTileForGrid
 * triggers the TeleportReceiver. The receiver shrinks the tile and calls SendToSpawner, which
 * hands it to the TeleportSpawner to move it and regrow it.
 */
using Fentaza.Dreamscapes;
using UnityEngine;
using Zenject;

public class Teleporter : EntityBehaviour, ITileSpawner, ITileReceiver
{
    [Inject]
    private MatchThreeBoard _board;
    [Inject]
    private BoardPool _boardPool;

    public TeleportReceiver teleportReceiver;
    public TeleportSpawner teleportSpawner;

    public TeleporterData TeleporterData
    {
        get { return entityBehaviourData != null ? (TeleporterData)entityBehaviourData : null; }
    }

    private void Reset()
    {
        // Runs when the component is reset in the editor, and needs child objects with exactly
        // these names.
        teleportReceiver = transform.Find("Teleport Receiver").GetComponent<TeleportReceiver>();
        teleportSpawner = transform.Find("Teleport Spawner").GetComponent<TeleportSpawner>();
    }

    public override void SetEntityData(EntityBehaviourData en)
    {
        base.SetEntityData(en);
        // Each end gets an empty GridEntityData before its cell is assigned.
        teleportReceiver.SetEntityData(new GridEntityData());
        teleportReceiver.SetReservedGrid(_board[en.col][en.row]);

        teleportSpawner.SetEntityData(new GridEntityData());
        teleportSpawner.SetReservedGrid(_board[TeleporterData.spawnerColumn][TeleporterData.spawnerRow]);
        _boardPool.SetReceiverOnGrid(_board[TeleporterData.col][TeleporterData.row], this);
        _boardPool.SetSpawnerOnGrid(_board[TeleporterData.spawnerColumn][TeleporterData.spawnerRow], this);

    }

    public void RequestForGrid()
    {
        teleportReceiver.RequestedForGridTile();
    }

    public void SendToSpawner(GridTile sentGrid, Vector3 originScale)
    {
        teleportSpawner.ReceiveTile(sentGrid, originScale);
    }

    public GridTile TopGrid
    {
        get
        {
            return TeleporterData != null ? _board[TeleporterData.col][TeleporterData.row] : null;
        }
    }

    public bool RespawnTileForGrid(GridTile grid)
    {
        // A pullable tile on the receiver cell gives true, and a transfer starts only if grid is
        // the spawner cell. A tile that cannot be pulled gives false. An empty receiver cell gives
        // true unless that cell is numb.
        if (teleportReceiver.ReadyToBePulled)
        {
            if (teleportReceiver.CanBePulled)
            {
                if (grid.Equals(teleportSpawner.reservedGrid))
                {
                    RequestForGrid();
                }
                return true;
            }
            return false;
        }

        return !teleportReceiver.IsNumb;
    }

	public GridTile BottomGrid
	{
		get
		{
			return TeleporterData != null ? _board[TeleporterData.spawnerColumn][TeleporterData.spawnerRow] : null;
		}
	}

	public bool ValidPullDiaognal
	{
		// Diagonal pulls are never accepted through the teleporter.
		get { return false; }
	}
}
