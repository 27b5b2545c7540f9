/*
 * Changes a decoration once, the first time the group-relative time reaches playTime. Update
 * subtracts groupStartTime from both times and tests only currentTime, so an update that lands
 * late still fires the change.
 */
using System;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment.Cinematic
{
    internal class DecorationSignalUpdatable : IUpdatable
    {
        private string id;
        private float playTime;
        private float groupStartTime;
        private bool isPlayed;

        public DecorationSignalUpdatable(string id, float playTime, float groupStartTime)
        {
            this.id = id;
            this.playTime = playTime;
            this.groupStartTime = groupStartTime;
            isPlayed = false;
        }

        public void Finish()
        {
        }

        public void Update(float currentTime, float previousTime)
        {
            if (isPlayed == false)
            {
                currentTime -= groupStartTime;
                previousTime -= groupStartTime;

                // With groupStartTime 10 and playTime 2, a global currentTime of 12.5 becomes 2.5,
                // which passes. previousTime is shifted but never tested.
                if (playTime <= currentTime)
                {
                    CinematicDecorationChange.ChangeDecoration(id);
                    // Nothing resets isPlayed, so moving time back does not fire the change again.
                    isPlayed = true;
                }
            }
        }
    }
}
