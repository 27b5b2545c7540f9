// Stand-in for UniRx: OnClickAsObservable, a Button's clicks as a sequence.
using System;
using UnityEngine.Events;
using UnityEngine.UI;
using RxObservable = System.Reactive.Linq.Observable;
using RxDisposable = System.Reactive.Disposables.Disposable;

namespace UniRx
{
    public static class UnityUIComponentExtensions
    {
        /// <summary>Sends a Unit for each onClick of the button while subscribed.</summary>
        public static IObservable<Unit> OnClickAsObservable(this Button button)
        {
            return RxObservable.Create<Unit>(observer =>
            {
                UnityAction handler = () => observer.OnNext(Unit.Default);
                button.onClick.AddListener(handler);
                return RxDisposable.Create(() => button.onClick.RemoveListener(handler));
            });
        }
    }
}
