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
