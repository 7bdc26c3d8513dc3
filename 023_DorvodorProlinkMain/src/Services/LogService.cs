using System;
using System.IO;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;

namespace Dorvodor.Prolink.Main.Services
{
    /// <summary>
    /// Service that provides logging for the ProLink application.
    /// </summary>
    public class LogService : ILogService, IDisposable
    {
        /// <summary>
        /// The previous run's log is copied to GuiLog_Last before being truncated, so it survives a
        /// crash and restart.
        /// </summary>
        private const string LogPath = @"\Hard Disk\Dorvodor\xVDS\GuiLog.txt";
        private const string LogPath_Last = @"\Hard Disk\Dorvodor\xVDS\GuiLog_Last.txt";
        private StreamWriter LogFile;

        /// <summary>
        /// Initializes a new instance of the LogService class.
        /// </summary>
        public LogService()
        {
            // Copy log file for debugging program crash
            if (File.Exists(LogPath))
            {
                File.Copy(LogPath, LogPath_Last, true);
            }

            // FileMode.Create truncates the current log on every start.
            LogFile = new StreamWriter(new FileStream(LogPath, FileMode.Create, FileAccess.Write));
            // Debug is the default, so writes at levels up to Debug pass the filter until the
            // level is lowered.
            CurrentLogLevel = LogLevel.Debug;
        }

        /// <summary>
        /// Gets or sets the current log level.
        /// </summary>
        public LogLevel CurrentLogLevel { get; set; }

        /// <summary>
        /// Closes the log output stream.
        /// </summary>
        public void Dispose()
        {
            LogFile.Close();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Writes a line to the log.
        /// </summary>
        /// <param name="logLevel">The log level for which to write.</param>
        /// <param name="message">String message to write to log.</param>
        public void WriteLine(LogLevel logLevel, string message)
        {
            // Lower enum values are treated as more important; a message is written only when its
            // level does not exceed CurrentLogLevel.
            if (logLevel <= CurrentLogLevel)
            {
                LogFile.WriteLine(message);
                // Flushing each line keeps the file complete up to the last message if the process
                // stops abruptly.
                LogFile.Flush();
            }
        }

        /// <summary>
        /// Writes a line to the log.
        /// </summary>
        /// <param name="message">String message to write to log.</param>
        public void WriteLine(string message)
        {
            WriteLine(LogLevel.Info, message);
        }
    }
}
