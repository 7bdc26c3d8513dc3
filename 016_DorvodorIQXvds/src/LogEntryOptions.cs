using System;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Per-entry flags, which can be combined.
    /// </summary>
    [Flags]
    public enum LogEntryOptions // flag
    {
        None			        = 0x0000,	// None.
        Flush			        = 0x0001,	// Write the file contents to disk immediately.
        UseTimestamp	        = 0x0002	// Add a timestamp to the output.
    }
}
