// Stand-in for Zenject (DI container): the [Inject] and [InjectOptional] attributes that mark injection points.
using System;

namespace Zenject
{
    /// <summary>Marks a field, property, method or constructor to be filled by the container; Id picks an id binding.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Parameter)]
    public class InjectAttribute : Attribute
    {
        public object Id { get; set; }
    }

    /// <summary>Like [Inject], but the member is left as it is when nothing is bound for it.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter)]
    public class InjectOptionalAttribute : Attribute
    {
        public object Id { get; set; }
    }
}
