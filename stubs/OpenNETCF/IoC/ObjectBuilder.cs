// Part of the OpenNETCF.IoC stand-in: builds objects for the container, calling the [InjectionConstructor]
// (else the parameterless, else the only public constructor) with services, then fills [ServiceDependency]
// properties. A dependency that is not registered throws, naming it and the object being built.
using System;
using System.Linq;
using System.Reflection;

namespace OpenNETCF.IoC
{
    internal static class ObjectBuilder
    {
        private const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static object Create(Type type)
        {
            var constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var constructor = constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectionConstructorAttribute), false))
                ?? constructors.FirstOrDefault(c => c.IsPublic && c.GetParameters().Length == 0)
                ?? constructors.Where(c => c.IsPublic).SingleOrDefault()
                ?? constructors.FirstOrDefault(c => c.GetParameters().Length == 0);
            if (constructor == null)
            {
                throw new InvalidOperationException("No constructor the container can call on " + type.FullName);
            }

            var arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType, type)).ToArray();
            object instance;
            try
            {
                instance = constructor.Invoke(arguments);
            }
            catch (TargetInvocationException ex)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
            Inject(instance);
            return instance;
        }

        public static void Inject(object instance)
        {
            for (var type = instance.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var property in type.GetProperties(Instance))
                {
                    if (property.CanWrite && property.IsDefined(typeof(ServiceDependencyAttribute), false))
                    {
                        property.SetValue(instance, Resolve(property.PropertyType, instance.GetType()), null);
                    }
                }
            }
        }

        private static object Resolve(Type serviceType, Type dependent)
        {
            object service;
            if (!RootWorkItem.Services.TryGet(serviceType, out service))
            {
                throw new InvalidOperationException(string.Format("Service {0} needed by {1} is not registered", serviceType.FullName, dependent.FullName));
            }
            return service;
        }
    }
}
