using System;

namespace Dorvodor.IQ.Reporting
{
    /// <summary>
    /// A report could not be printed or saved.
    /// </summary>
    public class PrintException : Exception
    {
        public PrintException(string message) : base(message)
        {
        }

        public PrintException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
