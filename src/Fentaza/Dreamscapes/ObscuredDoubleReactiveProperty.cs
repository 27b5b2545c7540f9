using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UniRx;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Reactive ObscuredDouble, used for unix timestamps and durations in seconds.
    /// </summary>
    [Serializable]
    public class ObscuredDoubleReactiveProperty : ReactiveProperty<ObscuredDouble>
    {
        public ObscuredDoubleReactiveProperty() {}

        public ObscuredDoubleReactiveProperty(ObscuredDouble initialValue) : base(initialValue) {}
    }
}
