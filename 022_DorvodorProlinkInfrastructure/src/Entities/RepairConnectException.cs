using System;

namespace Dorvodor.Prolink.Infrastructure.Entities
{
    /// <summary>
    /// An exception that is thrown if a problem occurs while trying to communicate with the
    /// RepairConnect API.
    /// </summary>
    public class RepairConnectException : Exception
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the RepairConnectException class.
        /// </summary>
        public RepairConnectException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the RepairConnectException class.
        /// </summary>
        /// <param name="message">The text describing the error that occurred.</param>
        public RepairConnectException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the RepairConnectException class.
        /// </summary>
        /// <param name="message">The text describing the error that occurred.</param>
        /// <param name="innerException">An exception that was trapped and caused this
        /// exception to be thrown.</param>
        public RepairConnectException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion
    }
}
