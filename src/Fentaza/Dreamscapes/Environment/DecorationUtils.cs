/*
 * Moves a single injected cinematic target transform and applies a quest id to groups of
 * decorations. Both CreateCinematicsTarget overloads reposition and return the same shared
 * transform, so each call overrides the previous position.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Dreamscapes;
using Dreamscapes.Quest;
using System;
using UniRx;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    public class DecorationUtils
    {
        [Inject(Id = "CinematicTarget")] Transform cinematicTarget;
        
        public Transform CreateCinematicsTarget(IDecorationObject[] decorationObjects)
        {
            // Throwing on an empty array also keeps the average below from dividing by zero.
            if (decorationObjects.Length == 0)
            {
                throw new Exception("Failed to create cinematics target, decorationObjects is empty");
            }
            // Averages x and y only, and assigning the Vector2 sets z to 0. Example: objects at
            // (0,0) and (4,2) place the target at (2,1,0).
            Vector2 pivot = Vector2.zero;

            for (int i = 0; i < decorationObjects.Length; i++)
            {
                var eachPosition = decorationObjects[i].transform.position;
                pivot += new Vector2(eachPosition.x, eachPosition.y);
            }

            pivot /= decorationObjects.Length;
            cinematicTarget.transform.position = pivot;
            
            return cinematicTarget;
        }

        public Transform CreateCinematicsTarget(Vector3 position)
        {
            cinematicTarget.transform.position = position;
            return cinematicTarget;
        }

        public void SetDecorationObjectsActiveQuest(IDecorationObject[] decorationObjects, string questId)
        {
            for(int i = 0; i < decorationObjects.Length; i++)
            {
                var each = decorationObjects[i];
                each.SetActiveQuestState(questId);

            }
        }
    }
}
