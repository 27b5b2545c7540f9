/*
 * Turns the vector between two 2D points into a compass Direction, in four or eight sectors. Both
 * methods write the same currentRotation field, so an eight-way call also moves the reference
 * angle that four-way damping compares against.
 */
using Vellaro.Utilities;
using System;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    public class SimpleAgentDirection
    {
        private float currentRotation;

        /// <summary>
        /// Starting heading, returned until a four-way call leaves the damping band or an eight-way
        /// call runs.
        /// </summary>
        Direction direction = Direction.East;

        public Direction Direction { get { return direction; } set { direction = value; } }

        public Direction GetFourWayDirection(Vector2 from, Vector2 target)
        {
            var angle = MathUtils.AngleBetweenVector2(from, target);
            // Folds the helper's angle into [0, 360): -90 % 360 stays -90, then adding 360 gives
            // 270, which falls in South.
            angle %= 360;
            if (angle < 0) angle += 360;

            // An angle within 30 degrees of the stored one keeps the old direction and leaves
            // currentRotation unchanged. Example: stored 40 (East), new 50 still returns East
            // though 50 lies in North; 75 differs by 35, so it is stored and gives North.
            if (Mathf.Abs(currentRotation - angle) < 30) return Direction;

            currentRotation = angle;

            if (currentRotation < 45 || (currentRotation >= 315 && currentRotation < 360))
            {
                direction = Direction.East;
            }
            if (currentRotation >= 45 && currentRotation < 135)
            {
                direction = Direction.North;
            }
            if (currentRotation >= 135 && currentRotation < 225)
            {
                direction = Direction.West;
            }
            if (currentRotation >= 225 && currentRotation < 315)
            {
                direction = Direction.South;
            }
            return direction;
        }

        public Direction GetEightWayDirection(Vector2 from, Vector2 target)
        {
            var dir = target - from;
            // Atan2 gives -180 to 180 degrees and negatives get 360 added. Example: dir (1, 1) is
            // 45, NorthEast; dir (0, -1) is -90, becomes 270, South. Equal points give Atan2(0, 0)
            // = 0, East.
            float angle = Mathf.Atan2(dir.y, dir.x);
            float degrees = angle * Mathf.Rad2Deg;
            if (degrees < 0.0f)
                degrees += 360.0f;
            currentRotation = degrees;

            if (currentRotation >= 337.5f || currentRotation < 22.5f)
            {
                direction = Direction.East;
            }
            if (currentRotation >= 22.5f && currentRotation < 67.5f)
            {
                direction = Direction.NorthEast;
            }
            if (currentRotation >= 67.5f && currentRotation < 112.5f)
            {
                direction = Direction.North;
            }
            if (currentRotation >= 112.5f && currentRotation < 157.5f)
            {
                direction = Direction.NorthWest;
            }
            if (currentRotation >= 157.5f && currentRotation < 202.5f)
            {
                direction = Direction.West;
            }
            if (currentRotation >= 202.5f && currentRotation < 247.5f)
            {
                direction = Direction.SouthWest;
            }
            if (currentRotation >= 247.5f && currentRotation < 292.5f)
            {
                direction = Direction.South;
            }
            if (currentRotation >= 292.5f && currentRotation < 337.5f)
            {
                direction = Direction.SouthEast;
            }
            return direction;
        }
    }
}
