using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UniRx;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Reactive ObscuredBool, saved as its plain flag.
    /// </summary>
    [Serializable]
    public class ObscuredBoolReactiveProperty : ReactiveProperty<ObscuredBool>
    {
        public ObscuredBoolReactiveProperty() {}

        public ObscuredBoolReactiveProperty(ObscuredBool initialValue) : base(initialValue) {}
    }
}
