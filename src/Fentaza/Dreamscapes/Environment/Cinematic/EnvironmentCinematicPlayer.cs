/*
 * Plays a cinematic by advancing a clock once per frame and passing each updatable the current and
 * previous times. When the clock passes the length, it calls Finish on every updatable and then
 * invokes the callback. Time accumulates Time.deltaTime, so the length is in seconds.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment.Cinematic
{
    public class EnvironmentCinematicPlayer
    {
        float currentTime = 0;
        float previousTime = 0;
        bool isPlaying = false;

        List<IUpdatable> updatables;

        float length;

        public EnvironmentCinematicPlayer(List<IUpdatable> updatables, float length)
        {
            this.length = length;
            currentTime = 0;
            previousTime = 0;
            isPlaying = false;
            this.updatables = updatables;
        }

        /// <summary>
        /// The updatables receive (0, 0) synchronously before the first frame tick. For example,
        /// with length 2 and a steady 0.5 s frame, they see 0.5, 1.0, 1.5, 2.0 and then 2.5. Only
        /// 2.5 exceeds the length, so the last Update call is past the end before Finish runs.
        /// </summary>
        public void Play(Action onFinished)
        {
            isPlaying = true;
 
            IObservable<long> observable =
                Observable
                .EveryUpdate()
                .TakeWhile(x => isPlaying);

            UpdateCutscene(0, 0);

            observable
            .Subscribe(tick =>
            {
                currentTime += Time.deltaTime;
                UpdateCutscene(currentTime, previousTime);
                previousTime = currentTime;

                // The comparison is strict, so a time exactly equal to length does not finish.
                if (currentTime > length)
                {
                    Finish();
                    isPlaying = false;

                    if (onFinished != null)
                    {
                        onFinished();
                    }
                }
            });
        }

        void Finish()
        {
            for (int x=0; x < updatables.Count; x++)
            {
                updatables[x].Finish();
            }
        }

        void UpdateCutscene(float currentTime, float previousTime)
        {
            for (int x = 0; x < updatables.Count; x++)
            {
                updatables[x].Update(currentTime, previousTime);
            }
        }
    }
}
