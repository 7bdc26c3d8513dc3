using System;

namespace Dorvodor.IQ.Xvds
{
	/// <summary>
	/// Debug-only diagnostics plus a parse helper; the OutputXxx calls vanish from callers built
	/// without DEBUG.
	/// </summary>
	internal class Util
	{
		private const string TimeString = @"hh:mm:ss.fff";

		/// <summary>
		/// Log errors and write it to debugger's output.
		/// </summary>
		/// <param name="message">Output message.</param>
		[System.Diagnostics.Conditional("DEBUG")]
		public static void OutputError(string message)
		{
		}

		/// <summary>
		/// Log errors and write it to debugger's output.
		/// </summary>
		/// <param name="message">Output message.</param>
		/// <param name="vdsResult">Result value of function.</param>
		[System.Diagnostics.Conditional("DEBUG")]
		public static void OutputError(string message, int vdsResult)
		{
			// Codes the XvdsResult enum defines are turned into their member name; any other value
			// falls back to its plain number.
			if ( Enum.IsDefined(typeof(XvdsResult), vdsResult) )
			{
				XvdsResult ret = (XvdsResult)vdsResult;
				string retDescription = ret.ToString();
			}
			else
			{
				string code = vdsResult.ToString();
			}
		}

		/// <summary>
		/// Write message to output of debugger.
		/// </summary>
		/// <param name="message">Output message.</param>
		[System.Diagnostics.Conditional("DEBUG")]
		public static void OutputMessage(string message)
		{
		}

		/// <summary>
		/// Converts the string representation of a number to its 32-bit signed 
		/// integer equivalent. A return value indicates whether the conversion succeeded or failed. 
		/// </summary>
		/// <param name="s">A string containing the number to convert. </param>
		/// <param name="result"> When this method returns, contains the 32-bit signed integer value 
		/// equivalent of the number contained in s, if the conversion succeeded, 
		/// or zero if the conversion failed. The conversion fails if the s parameter is null, 
		/// is not in a valid format, or represents a number less than System.Int32.MinValue 
		/// or greater than System.Int32.MaxValue. This parameter is passed uninitialized. </param>
		/// <returns>true if s was converted successfully; otherwise, false.</returns>
		public static bool TryParse(string s, out int result)
		{
			// Culture-sensitive parse; on failure result is 0, so callers must check the return
			// value rather than test for zero.
			return int.TryParse(s, out result);
		}
	}
}
