// Stands in for OpenNETCF.IoC's injection attributes: ServiceDependency marks a constructor parameter or a
// property to be filled from RootWorkItem.Services; InjectionConstructor picks the constructor the container calls.
using System;

namespace OpenNETCF.IoC
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class ServiceDependencyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class InjectionConstructorAttribute : Attribute
    {
    }
}
