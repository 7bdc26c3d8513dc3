// Part of the OpenNETCF.IoC stand-in: the services of RootWorkItem, one instance per registered type. AddNew
// builds the service now, AddOnDemand builds it once, on the first Get; Get of a type not registered gives null.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace OpenNETCF.IoC
{
    public sealed class ServiceCollection
    {
        private readonly Dictionary<Type, Lazy<object>> services = new Dictionary<Type, Lazy<object>>();

        public void Add<TService>(TService serviceInstance)
        {
            var entry = new Lazy<object>(() => serviceInstance);
            Register(typeof(TService), entry);
            _ = entry.Value;
        }

        public TService AddNew<TService, TRegisterAs>()
            where TService : class, TRegisterAs
        {
            var service = (TService)ObjectBuilder.Create(typeof(TService));
            Add<TRegisterAs>(service);
            return service;
        }

        public void AddOnDemand<TService>()
        {
            AddOnDemand<TService, TService>();
        }

        public void AddOnDemand<TService, TRegisterAs>()
            where TService : TRegisterAs
        {
            Register(typeof(TRegisterAs), new Lazy<object>(() => ObjectBuilder.Create(typeof(TService)), LazyThreadSafetyMode.ExecutionAndPublication));
        }

        public TService Get<TService>()
        {
            object service;
            return TryGet(typeof(TService), out service) ? (TService)service : default(TService);
        }

        public TService GetOrCreate<TService>()
        {
            lock (services)
            {
                if (!services.ContainsKey(typeof(TService)))
                {
                    AddOnDemand<TService>();
                }
            }
            return Get<TService>();
        }

        public bool Contains<TService>()
        {
            lock (services)
            {
                return services.ContainsKey(typeof(TService));
            }
        }

        public void Remove(object serviceInstance)
        {
            lock (services)
            {
                foreach (var type in services.Where(s => s.Value.IsValueCreated && s.Value.Value == serviceInstance).Select(s => s.Key).ToList())
                {
                    services.Remove(type);
                }
            }
        }

        internal bool TryGet(Type serviceType, out object service)
        {
            Lazy<object> entry;
            lock (services)
            {
                services.TryGetValue(serviceType, out entry);
            }
            // Built outside the lock, so a service whose constructor waits on the UI thread does not
            // block other look-ups; the Lazy still builds it only once.
            service = entry == null ? null : entry.Value;
            return entry != null;
        }

        private void Register(Type registerAs, Lazy<object> entry)
        {
            lock (services)
            {
                if (services.ContainsKey(registerAs))
                {
                    throw new ArgumentException("A service is already registered as " + registerAs.FullName);
                }
                services.Add(registerAs, entry);
            }
        }
    }
}
