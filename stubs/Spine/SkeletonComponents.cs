// Stand-in for Spine-Unity: SkeletonDataAsset, SkeletonGraphic (UI) and SkeletonAnimation, holding their data and the animation they play (nothing is drawn).
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject { }

    public class SkeletonGraphic : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        public string startingAnimation;

        AnimationState state;

        /// <summary>Made by Initialize on first use.</summary>
        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return state;
            }
        }

        void Awake() { Initialize(false); }

        /// <summary>Makes a new state playing startingAnimation on track 0; without overwrite an existing state is kept.</summary>
        public void Initialize(bool overwrite)
        {
            if (state != null && !overwrite) return;
            state = new AnimationState();
            if (!string.IsNullOrEmpty(startingAnimation)) state.SetAnimation(0, startingAnimation, false);
        }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public bool loop;

        readonly AnimationState state = new AnimationState();

        /// <summary>The animation on track 0; setting another name plays it there (with loop).</summary>
        public string AnimationName
        {
            get
            {
                TrackEntry current = state.GetCurrent(0);
                return current == null ? null : current.Animation.Name;
            }
            set
            {
                if (value == AnimationName) return;
                if (string.IsNullOrEmpty(value)) return;
                state.SetAnimation(0, value, loop);
            }
        }
    }
}
