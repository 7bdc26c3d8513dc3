namespace Dorvodor.IQ.Snapshot
{
    using System;

    /// <summary>
    /// Contains information about an exception found during a snapshot operation.
    /// </summary>
    [Serializable]
    public class SnapshotException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SnapshotException"/> class.
        /// </summary>
        public SnapshotException() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SnapshotException"/> class.
        /// </summary>
        /// <param name="message">The message describing the error.</param>
        public SnapshotException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SnapshotException"/> class.
        /// </summary>
        /// <param name="message">The message describing the error.</param>
        /// <param name="innerException">The reason this instance was raised.</param>
        public SnapshotException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
