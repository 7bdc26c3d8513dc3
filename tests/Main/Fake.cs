using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Dorvodor.Tests.Main
{
    /// <summary>
    /// A stand-in for an interface the shell implements (a view, a dialog, settings): properties
    /// keep what is set, events can be raised, calls are recorded, everything else returns defaults.
    /// </summary>
    internal sealed class Fake<T> : RealProxy where T : class
    {
        /// <summary>
        /// Property values by name, from With or a setter, returned by the matching getter.
        /// </summary>
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>
        /// Event handlers by event name, combined as add_ calls arrive; removals are not tracked.
        /// </summary>
        private readonly Dictionary<string, Delegate> handlers = new Dictionary<string, Delegate>();

        public Fake() : base(typeof(T))
        {
            Calls = new List<string>();
            Object = (T)GetTransparentProxy();
        }

        public T Object { get; private set; }

        public List<string> Calls { get; private set; }

        public event Action<string, object[]> Called;

        public Fake<T> With(string property, object value)
        {
            values[property] = value;
            return this;
        }

        public void Raise(string eventName, EventArgs e)
        {
            // The event needs a subscriber, or the lookup throws KeyNotFoundException. Handlers
            // are called with Object as sender.
            handlers[eventName].DynamicInvoke(Object, e);
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            string name = method.Name;
            object result = null;
            // Presenters may call the proxy from other threads, so the recorded calls and both
            // dictionaries are only touched under this lock.
            lock (Calls)
            {
                Calls.Add(name);
                if (name.StartsWith("add_"))
                {
                    Delegate existing;
                    // With no handler yet, existing stays null, and Delegate.Combine(null, d)
                    // returns d.
                    handlers.TryGetValue(name.Substring(4), out existing);
                    handlers[name.Substring(4)] = Delegate.Combine(existing, (Delegate)call.Args[0]);
                }
                else if (name.StartsWith("set_"))
                {
                    values[name.Substring(4)] = call.Args[0];
                }
                else if (!(name.StartsWith("get_") && values.TryGetValue(name.Substring(4), out result))
                         && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                {
                    result = Activator.CreateInstance(method.ReturnType);
                }
            }
            // Copied to a local and raised after the lock is released, so a slow handler does not
            // block other callers.
            var called = Called;
            if (called != null)
            {
                called(name, call.Args);
            }
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
