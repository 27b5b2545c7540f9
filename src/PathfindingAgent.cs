using System;
using System.Collections;
using System.Collections.Generic;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Assets.UltimateIsometricToolkit.Scripts.Pathfinding;
using UniRx;
using UnityEngine;
using Zenject;

/// <summary>
/// Walks its actor on the iso ground: MoveTo finds a way over the walkable tiles of the scene's GridGraph and goes
/// along it at Speed tiles a second, sending each tile as it heads for it and completing on arrival. While
/// deactivated (a cinematic holds the camera) it takes no walk.
/// </summary>
[RequireComponent(typeof(IsoTransform))]
public class PathfindingAgent : MonoBehaviour
{
    [SerializeField] float speed = 2.5f;

    [Inject] GridGraph gridGraph;

    bool isActive = true;
    IDisposable walk;

    public float Speed { get { return speed; } set { speed = value; } }

    public void Activate()
    {
        isActive = true;
    }

    public void Deactivate()
    {
        isActive = false;
        StopProccess();
    }

    /// <summary>Puts the actor at the iso position at once, ending any walk.</summary>
    public void TeleportTo(Vector3 isoPosition)
    {
        StopProccess();
        GetComponent<IsoTransform>().Position = isoPosition;
    }

    /// <summary>
    /// The walk starts on subscription and ends any walk under way. With no way to the target's tile, or while
    /// deactivated, it logs why and neither moves nor completes.
    /// </summary>
    public IObservable<Vector3> MoveTo(Vector3 isoTarget)
    {
        return Observable.Create<Vector3>(observer =>
        {
            StopProccess();
            IsoTransform isoTransform = GetComponent<IsoTransform>();
            List<Vector3> path = isActive ? gridGraph.FindPath(isoTransform.Position, isoTarget) : null;
            if (path == null)
            {
                Debug.Log(name + " can't walk to " + isoTarget + (isActive ? ": no way there" : ": deactivated"));
                return Disposable.Empty;
            }
            walk = Observable.FromCoroutine<Vector3>(walker => Walk(isoTransform, path, walker)).Subscribe(observer);
            return walk;
        });
    }

    public void StopProccess()
    {
        if (walk != null) walk.Dispose();
        walk = null;
    }

    IEnumerator Walk(IsoTransform isoTransform, List<Vector3> path, IObserver<Vector3> observer)
    {
        foreach (Vector3 tile in path)
        {
            observer.OnNext(tile);
            while (isoTransform.Position != tile)
            {
                isoTransform.Position = Vector3.MoveTowards(isoTransform.Position, tile, speed * Time.deltaTime);
                yield return null;
            }
        }
        walk = null;
        observer.OnCompleted();
    }
}
