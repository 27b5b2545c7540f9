/*
 * Builds an EnvironmentCinematicPlayer from the database entry for a quest id and the given
 * decoration objects, then plays it. Both methods return cold observables, so nothing happens
 * until they are subscribed. The work is done again on each subscription. PlayCachedCinematic uses
 * the player stored by CacheCinematic, so a CacheCinematic subscription must have emitted before
 * playback is subscribed.
 */
using System;
using System.Collections.Generic;
using Fentaza.Dreamscapes.Environment;
using Fentaza.Dreamscapes.Environment.Cinematic;
using UniRx;
using UnityEngine;
using Zenject;

public class EnvironmentCinematicController 
{
    [Inject]
    public EnvironmentCinematicDatabase database;

    EnvironmentCinematicPlayer player;

    public IObservable<Unit> CacheCinematic(string questId, IDecorationObject[] decorationObjects)
    {
        return Observable.Create<Unit>(observer => 
        {
            var data = database.GetItemById(questId);
            List<IUpdatable> cinematicUpdateables = 
                CinematicDeserializer.DeserializeToUpdatables(data, decorationObjects);

            // Each call replaces the stored player, so only the most recently cached cinematic can
            // be played.
            player = new EnvironmentCinematicPlayer(cinematicUpdateables, data.Cinematic.Length);

            observer.OnNext(Unit.Default);
            observer.OnCompleted();

            return Disposable.Empty;
        });
    }

    public IObservable<Unit> PlayCachedCinematic()
    {
        return Observable.Create<Unit>(observer =>
        {
            // The observer is completed only from the player's finish callback, so subscribers
            // receive their single value when the cinematic ends, not when it starts.
            player.Play(() => 
            {
                observer.OnNext(Unit.Default);
                observer.OnCompleted();
            });
            return Disposable.Empty;
        });
    }

    class ObjectFinder : IDecorationObjectFinder
    {
        IDecorationObject[] Objects;

        public ObjectFinder(IDecorationObject[] objects)
        {
            Objects = objects;
        }

        /// <summary>
        /// Linear scan over the objects that returns the first one whose ID equals the guid, or
        /// null when none does.
        /// </summary>
        public GameObject GetGameObjectByGUID(string guid)
        {
            GameObject retObject = null;

            for (int x=0; x < Objects.Length; x++)
            {
                if(Objects[x].ID == guid)
                {
                    retObject = Objects[x].gameObject;
                    break;
                }
            }

            return retObject;
        }
    }
}
