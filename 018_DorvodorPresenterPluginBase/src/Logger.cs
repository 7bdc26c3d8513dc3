namespace Dorvodor.Presenter.Plugin.Base
{
	using System.IO;
	using Dorvodor.IQ.Common;

	/// <summary>
	/// The logger class for plugins.
	/// </summary>
	public static class Logger
	{
		/// <summary>
		/// Gets the path for the log file.
		/// </summary>
		/// <returns>The path to the log file.</returns>
		private static string GetPath()
		{
			return Path.Combine(Paths.XvdsDirectory, "Tests\\logSession.txt");
		}

		/// <summary>
		/// Accepts log text but currently writes nothing.
		/// </summary>
		public static void WriteLine(string source, string text)
		{
		}
	}
}
