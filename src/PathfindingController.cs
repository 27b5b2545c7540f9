/*
 * Wraps a GridGraph on the same GameObject. It collects walkable isometric tiles, rebuilds the
 * graph on request, and picks a random walkable tile's position as a destination.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Assets.UltimateIsometricToolkit.Scripts.Pathfinding;
using UnityEngine;
using Zenject;


[RequireComponent(typeof(GridGraph))]
public class PathfindingController : MonoBehaviour
{

    [Inject]
    private GridGraph _gridGraph;
    private void Awake()
    {
        // Falls back to the sibling GridGraph when injection supplied none. OnValidate does the
        // same in the editor.
        if (_gridGraph == null)
        {
            _gridGraph = GetComponent<GridGraph>();
        }
    }

    private void OnValidate()
    {
        if (_gridGraph == null)
        {
            _gridGraph = GetComponent<GridGraph>();
        }
    }

    public void Scan()
    {
        _gridGraph.UpdateGraph();
    }

    public void AddWalkables(IEnumerable<IsoTransform> walkables)
    {
        foreach (var walkableTile in walkables)
        {
            AddWalkables(walkableTile);
        }
    }

    public void AddWalkables(IsoTransform walkableTile)
    {
        // Adds each tile at most once, so repeated calls for one tile leave a single entry.
        if (!_gridGraph.Walkables.Contains(walkableTile))
        {
            _gridGraph.Walkables.Add(walkableTile);
        }
    }

    public Vector3 SearchNewPath()
    {
        try
        {
            if (_gridGraph.Walkables.Count>0)
            {
                // Range with int arguments excludes the maximum, so with 5 tiles the index is 0 to
                // 4.
                var randomIndex = (UnityEngine.Random.Range(0, _gridGraph.Walkables.Count));
            
                return _gridGraph.Walkables.ToArray()[randomIndex].Position;
            }

            return Vector3.zero;
        }
        catch (Exception e)
        {
            // An exception or an empty walkable set yields Vector3.zero, which matches a real tile
            // at the origin.
            Console.WriteLine(e);
            return Vector3.zero;
        }
    }
}
