using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UniRx;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Reactive ObscuredInt, saved as its plain number.
    /// </summary>
    [Serializable]
    public class ObscuredIntReactiveProperty : ReactiveProperty<ObscuredInt>
    {
        public ObscuredIntReactiveProperty() {}

        public ObscuredIntReactiveProperty(ObscuredInt initialValue) : base(initialValue) {}
    }
}
