using System;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// One named life counter: a count that goes up to a maximum and comes back restoreRate at a
    /// time, one cooldown after it last changed. Spending from demandThreshold or above starts the
    /// cooldown. With save actions, changes go through them (they write the stored value and read
    /// it back); without, the reactive properties are set directly.
    /// </summary>
    public class LifeModel
    {
        public string Id { get; internal set; }
        public ObscuredIntReactiveProperty Count { get; }
        public ObscuredDoubleReactiveProperty LastChanged { get; }
        public int MaxCount { get; private set; }
        public int CooldownSeconds { get; private set; }
        public int RestoreRate { get; private set; }
        public int DemandThreshold { get; private set; }

        private Action<string, int> setCountAction;
        private Action<string, int> addCountAction;
        private Action<string, double> setLastChangedAction;

        public LifeModel(ObscuredIntReactiveProperty count, ObscuredDoubleReactiveProperty lastChanged)
        {
            Count = count;
            LastChanged = lastChanged;
        }

        public LifeModel WithConstant(int maxCount, int cooldownSec, int restoreRate, int demandThreshold)
        {
            MaxCount = maxCount;
            CooldownSeconds = cooldownSec;
            RestoreRate = restoreRate;
            DemandThreshold = demandThreshold;
            return this;
        }

        public LifeModel WithSaveAction(Action<string, int> setCount, Action<string, int> addCount, Action<string, double> setLastChanged)
        {
            setCountAction = setCount;
            addCountAction = addCount;
            setLastChangedAction = setLastChanged;
            return this;
        }

        internal void SetCount(int value)
        {
            if (setCountAction != null) setCountAction(Id, value);
            else Count.Value = value;
        }

        internal void AddCount(int amount)
        {
            if (addCountAction != null) addCountAction(Id, amount);
            else Count.Value += amount;
        }

        internal void SetLastChanged(double unixTime)
        {
            if (setLastChangedAction != null) setLastChangedAction(Id, unixTime);
            else LastChanged.Value = unixTime;
        }
    }
}
