namespace Dorvodor.IQ.Common
{
    using System;
    using Microsoft.Win32;

    /// <summary>
    /// Root keys of the registry, by their Win32 handle values.
    /// </summary>
    public enum RegistryHandle : uint
    {
        HKEY_LOCAL_MACHINE = 0x80000002,
        LocalMachine = HKEY_LOCAL_MACHINE,
    }

    /// <summary>
    /// Registry calls of the CE library, in the namespace its callers import.
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// Taken by each registry read that several threads reach at once: Mono's registry misses
        /// keys (or throws) when one thread closes a key that another thread has open.
        /// </summary>
        public static readonly object SyncRoot = new object();

        /// <summary>
        /// Writes the changes made under a root key to the store, so they survive a power loss.
        /// </summary>
        public static void Flush(RegistryHandle handle)
        {
            if (handle != RegistryHandle.LocalMachine)
            {
                throw new ArgumentOutOfRangeException("handle");
            }
            Registry.LocalMachine.Flush();
        }
    }
}
