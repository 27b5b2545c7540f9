using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UniRx;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Reactive ObscuredString, saved as its plain text.
    /// </summary>
    [Serializable]
    public class ObscuredStringReactiveProperty : ReactiveProperty<ObscuredString>
    {
        public ObscuredStringReactiveProperty() {}

        public ObscuredStringReactiveProperty(ObscuredString initialValue) : base(initialValue) {}
    }
}
