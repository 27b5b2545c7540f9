// Stand-in for Zenject (DI container): PlaceholderFactory<T>, the base of factories bound with BindFactory<T, TFactory>().
using System;

namespace Zenject
{
    internal interface IFactoryCreator
    {
        Func<object> Creator { set; }
    }

    /// <summary>Derive a nested Factory class from this; Create makes a new value as the BindFactory binding says.</summary>
    public abstract class PlaceholderFactory<TValue> : IFactoryCreator
    {
        Func<object> creator;

        Func<object> IFactoryCreator.Creator { set { creator = value; } }

        public virtual TValue Create()
        {
            if (creator == null) throw new ZenjectException("Factory '" + GetType() + "' was not created through a BindFactory binding");
            return (TValue)creator();
        }
    }
}
