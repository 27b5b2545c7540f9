// Stand-in for DOTween: the DontDestroyOnLoad MonoBehaviour that updates every live tween with Time.deltaTime.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Made on first use and made again after it was destroyed (an engine reset), dropping the old tweens.</summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;

        readonly List<Tween> tweens = new List<Tween>();

        internal static DOTweenComponent Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("[DOTween]");
                    instance = go.AddComponent<DOTweenComponent>();
                    DontDestroyOnLoad(go);
                }
                return instance;
            }
        }

        internal void Add(Tween tween) { tweens.Add(tween); }

        void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween tween in tweens.ToArray())
            {
                bool alive;
                try { alive = tween.Step(dt); }
                catch (System.Exception ex)
                {
                    Debug.LogException(ex);
                    tween.killed = true;
                    alive = false;
                }
                if (!alive) tweens.Remove(tween);
            }
        }
    }
}
