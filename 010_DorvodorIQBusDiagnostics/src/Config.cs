using System;

namespace Dorvodor.IQ.BusDiagnostics
{
    /// <summary>
    /// Parameter and Value are two 32-bit unsigned fields in declaration order, read and written as
    /// one pair.
    /// </summary>
    public struct Config
    {
        public UInt32 Parameter;
        public UInt32 Value;
    }

    /// <summary>
    /// Holds a count of configuration parameters and a pointer to an array of those parameters.
    /// </summary>
    internal struct ConfigList
    {
        /// <summary>
        /// This should equal the number of Config elements that ConfigPointer addresses.
        /// </summary>
        internal UInt32 NumberConfigs;          // Number of configuration parameters in the list.
        internal IntPtr ConfigPointer;          // Pointer to an array of configuration parameters.
    }

    /// <summary>
    /// Selects whether the configuration list is read or written.
    /// </summary>
    public enum IoctlCommand
    {
        GetConfig = 1,
        SetConfig = 2,
    }
}
