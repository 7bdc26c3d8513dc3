/*
 * Holds the options for the tab-separated output of the internal Log class: a directory path,
 * three per-kind switches and a size cap measured in bytes.
 */
namespace Dorvodor.IQ.Xvds
{
	public class LogSettings
	{
		private bool logCalibrations;
		private bool logDatapoints;
		private bool logFaultCodes;
		private int maxLogFileSize;
		private string logPath;

		public LogSettings()
		{
			// The cap starts at 1,048,576 bytes (1 MiB); Log deletes a file that has grown past it
			// and starts the file again.
			this.maxLogFileSize = 1048576;
		}

		public bool LogCalibrations
		{
			get { return this.logCalibrations; }
			set { this.logCalibrations = value; }
		}

		public bool LogDatapoints
		{
			get { return this.logDatapoints; }
			set { this.logDatapoints = value; }
		}

		public bool LogFaultCodes
		{
			get { return this.logFaultCodes; }
			set { this.logFaultCodes = value; }
		}

		public string LogPath
		{
			get { return this.logPath; }
			set { this.logPath = value; }
		}

		public int MaxLogFileSize
		{
			get { return this.maxLogFileSize; }
			set { this.maxLogFileSize = value; }
		}
	}
}
