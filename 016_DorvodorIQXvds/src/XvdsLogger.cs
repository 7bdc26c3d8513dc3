/*
 * Wraps the native single-file logger of XvdsApi as process-wide static state. Start opens the log
 * and registers the authors to record, Stop closes it and resets the cached values, and Write
 * sends one entry tagged with the calling managed thread. Each native call returns a short status,
 * and any nonzero status is thrown as an XvdsException.
 */
namespace Dorvodor.IQ.Xvds {
	using System.Threading;

	public static class XvdsLogger
	{
		private static string _filename;
		private static int _maxFileSize;
		private static LogAuthor[] _authors;
		private static bool _loggingStarted;

		public static LogAuthor[] Authors
		{
			get { return _authors; }
		}

		public static string Filename
		{
			get { return _filename; }
		}

		public static bool LoggingStarted
		{
			get { return _loggingStarted; }
		}

		public static int MaxFileSize
		{
			get { return _maxFileSize; }
		}

		/// <summary>
		/// The cached file name, size and authors are set only after the native start returns zero.
		/// authors must not be null, because its Length is passed as the count to
		/// WI_SetLoggedAuthors.
		/// </summary>
		public static void Start(string filename, int maxFileSize, LogAuthor[] authors, LogFileOptions options)
		{
			short result = Dorvodor.IQ.Xvds.XvdsApi.WI_StartSingleFileLogging(filename, maxFileSize, options);
			if (result != 0)
			{
				throw new XvdsException(result);
			}
			else
			{
				_filename = filename;
				_maxFileSize = maxFileSize;
				_authors = authors;
				_loggingStarted = true;
				result = Dorvodor.IQ.Xvds.XvdsApi.WI_SetLoggedAuthors(authors, authors.Length);
				if (result != 0)
				{
					throw new XvdsException(result);
				}
			}
		}

		public static void Stop()
		{
			short result = Dorvodor.IQ.Xvds.XvdsApi.WI_StopSingleFileLogging();
			if (result != 0)
			{
				throw new XvdsException(result);
			}
			else
			{
				_loggingStarted = false;
				_filename = null;
				_maxFileSize = 0;
				_authors = null;
			}
		}

		public static void Write(string message, LogAuthor author)
		{
			Write(message, author, LogSeverity.InfoStatus, LogEntryOptions.None);
		}

		public static void Write(string message, LogAuthor author, LogSeverity severity)
		{
			Write(message, author, severity, LogEntryOptions.None);
		}

		public static void Write(string message, LogAuthor author, LogSeverity severity, LogEntryOptions options)
		{
			// The ID passed is the caller's managed thread ID, not an operating-system thread ID.
			short result = Dorvodor.IQ.Xvds.XvdsApi.WI_WriteMsgToLog(Thread.CurrentThread.ManagedThreadId, severity, options, author, message);
			if (result != 0)
			{
				throw new XvdsException(result);
			}
		}
	}
}
