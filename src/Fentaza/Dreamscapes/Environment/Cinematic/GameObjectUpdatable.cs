/*
 * Drives an animation collection on a target object through a "Pivot" transform placed between the
 * target and its "SpriteContainer" child. If the target has no such child, one is created with a
 * SpriteRenderer. The constructor inserts the pivot, binds the animation to the target and takes a
 * snapshot. Update then evaluates the animation at group-relative time. Finish resets the pivot,
 * moves its first child back under the target and destroys the pivot, so it relies on the
 * constructor having run and the sprite still being child 0.
 */
using Slate;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment.Cinematic
{
    internal class GameObjectUpdatable : IUpdatable
    {
        private AnimationDataCollection animation;
        private float groupStartTime;
        private float startTime;
        private Transform parent;
        private Transform pivot;
        private bool pivotadded;
        private Vector3 initialScale;
        private Quaternion initialRotation;
        private Transform sprite;

        public GameObjectUpdatable(AnimationDataCollection animation, GameObject targetGameObject, float startTime, float groupStartTime)
        {
            this.animation = animation;

            AddPivot(targetGameObject);

            animation.SetAnimatedParameterTargetObject(targetGameObject);
            animation.SetSnapshot();
            this.groupStartTime = groupStartTime;
        }

        private void AddPivot(GameObject gameObject)
        {
            if (pivotadded == false)
            {
                parent = gameObject.transform;
                pivot = new GameObject("Pivot").transform;

                sprite = parent.Find("SpriteContainer");
                if (sprite == null)
                {
                    sprite = new GameObject("SpriteContainer").transform;
                    sprite.SetParent(parent);
                    sprite.gameObject.AddComponent<SpriteRenderer>();
                    sprite.localPosition = Vector3.zero;
                }
                // SetParent keeps world position by default, so the sprite's local offset is saved
                // here and reapplied once it sits under the pivot.
                var temp = sprite.transform.localPosition;
                pivot.SetParent(parent);
                // The pivot sits at the target's origin, so the restored sprite offset means the
                // same relative to the target as before.
                pivot.transform.localPosition = Vector3.zero;
                sprite.transform.SetParent(pivot);
                sprite.localPosition = temp;
            }
        }

        public void Finish()
        {
            // The pivot is reset before the sprite is reparented; otherwise SetParent would keep
            // the animated world transform and leave it baked into the sprite.
            pivot.localPosition = Vector3.zero;
            pivot.localScale = Vector3.one;
            pivot.localRotation = Quaternion.identity;
            pivot.GetChild(0).SetParent(parent);
            // Destroy runs at the end of the frame, but the sprite has already been moved out of
            // the pivot.
            Object.Destroy(pivot.gameObject);
        }

        public void Update(float currentTime, float previousTime)
        {
            currentTime -= groupStartTime;
            previousTime -= groupStartTime;
            this.animation.Evaluate(currentTime, previousTime, 1.0f);
        }
    }
}
