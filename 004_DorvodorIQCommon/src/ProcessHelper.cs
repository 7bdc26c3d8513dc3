using System.Diagnostics;

namespace Dorvodor.IQ.Common
{
	public class ProcessHelper
	{
		public static int LaunchProcess(string path, string commandLine, bool waitForCompletion)
		{
			Process process = new Process();
			process.StartInfo.FileName = path;
			process.StartInfo.Arguments = commandLine;
			process.Start();
			if (waitForCompletion)
			{
				// Blocks the caller until the process ends; there is no timeout.
				process.WaitForExit();
				return process.ExitCode;
			}
			// A process still running has no exit code yet.
			return 0;
		}
	}
}
