// Stand-in for UniRx.Triggers: ObservableEnableTrigger, the component that turns its GameObject's OnDisable into a sequence.
using System;
using UnityEngine;

namespace UniRx.Triggers
{
    public class ObservableEnableTrigger : MonoBehaviour
    {
        Subject<Unit> onDisable;

        void OnDisable() { onDisable?.OnNext(Unit.Default); }

        void OnDestroy() { onDisable?.OnCompleted(); }

        public IObservable<Unit> OnDisableAsObservable()
        {
            return onDisable ?? (onDisable = new Subject<Unit>());
        }
    }
}
