using System;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Bit flags for how a log file is opened and written. They can be combined, for example Direct
    /// | FlushAfterWrite = 0x22.
    /// </summary>
    [Flags]
    public enum LogFileOptions // flag
    {
        None					= 0x0000,	// None.
        Override				= 0x0001,	// Override the existing log file.
        Direct					= 0x0002,	// Output directly to the file instead of the Rdr.
        CopyConsole				= 0x0004,	// Output to the file and the console	
        StopAtMaxSize			= 0x0008,	// Stop using the log file if it reaches max file size.
        Binary					= 0x0010,	// Log output will be binary.
        FlushAfterWrite			= 0x0020,	// Write the file contents to disk after the log writer has written
        PurgeOldLogsOnStartup	= 0x0040,	// Purge old log files on the start-up of application
        FixedSize				= 0x0080	// Fixed Log File with static name, rolls over when full if online
        ,
        OverwriteExisting		= Override	// Name the callers use for Override.
    }
}
