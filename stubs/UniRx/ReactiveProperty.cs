// Stand-in for UniRx: ReactiveProperty<T> (a value that notifies its subscribers on change), its read-only view and BoolReactiveProperty.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UniRx
{
    public interface IReadOnlyReactiveProperty<T> : IObservable<T>
    {
        T Value { get; }
    }

    /// <summary>
    /// Subscribing sends the current value first, then every change (a set to an equal value sends nothing).
    /// Saved as JSON as its plain value; Instantiate copies the value, not the subscribers.
    /// </summary>
    [Serializable]
    [JsonConverter(typeof(ReactivePropertyJsonConverter))]
    public class ReactiveProperty<T> : IReadOnlyReactiveProperty<T>, ReactivePropertyJsonConverter.IBoxedValue
    {
        [UnityEngine.SerializeField] T value;
        [NonSerialized] Subject<T> publisher;

        public ReactiveProperty() { }

        public ReactiveProperty(T initialValue) { value = initialValue; }

        public T Value
        {
            get { return value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                this.value = value;
                publisher?.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (publisher == null) publisher = new Subject<T>();
            IDisposable subscription = publisher.Subscribe(observer);
            observer.OnNext(value);
            return subscription;
        }

        public override string ToString() { return value == null ? "null" : value.ToString(); }

        Type ReactivePropertyJsonConverter.IBoxedValue.ValueType { get { return typeof(T); } }

        object ReactivePropertyJsonConverter.IBoxedValue.Value
        {
            get { return value; }
            set { Value = value == null ? default(T) : (T)value; }
        }
    }

    [Serializable]
    public class BoolReactiveProperty : ReactiveProperty<bool>
    {
        public BoolReactiveProperty() { }
        public BoolReactiveProperty(bool initialValue) : base(initialValue) { }
    }

    /// <summary>Writes a ReactiveProperty (or a subclass) as its value and reads it back into a new instance.</summary>
    public sealed class ReactivePropertyJsonConverter : JsonConverter
    {
        internal interface IBoxedValue
        {
            Type ValueType { get; }
            object Value { get; set; }
        }

        public override bool CanConvert(Type objectType) { return typeof(IBoxedValue).IsAssignableFrom(objectType); }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var property = (IBoxedValue)value;
            serializer.Serialize(writer, property.Value, property.ValueType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var property = (IBoxedValue)(existingValue ?? Activator.CreateInstance(objectType, true));
            property.Value = serializer.Deserialize(reader, property.ValueType);
            return property;
        }
    }
}
