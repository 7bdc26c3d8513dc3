using System;

namespace Dorvodor.IQ.Snapshot {
	/// <summary>
	/// Represents a snapshot element consisting of a parameter value logged at
	/// a certain point in time.
	/// </summary>
	public class SnapshotParameter : ISnapshotData {
		/// <summary>
		/// Constructs an instance of the Snapshot Parameter class using the
		/// specified Snapshot Parameter Detail and timestamp.
		/// </summary>
		/// <param name="parameterDetail">The related Snapshot Parameter Detail.</param>
		/// <param name="timestamp">The timestamp associated with this instance.</param>
		public SnapshotParameter(SnapshotParameterDetail parameterDetail, int timestamp) {
			// ParameterDetail is required because Description and ToString read through it, so
			// neither can hit a null detail.
			if (parameterDetail == null) {
				throw new ArgumentNullException("parameterDetail");
			}

			this.ParameterDetail = parameterDetail;
			// The timestamp is in milliseconds from the start of the recording. The player matches
			// it exactly against its position, so readings with equal timestamps are raised in the
			// same tick.
			this.Timestamp = timestamp;
		}

		/// <summary>
		/// Gets or sets the parameter value, using the English units.
		/// </summary>
		public string EnglishValue { get; set; }

		/// <summary>
		/// Gets or sets the parameter value, using the metric units.
		/// </summary>
		public string MetricValue { get; set; }

		/// <summary>
		/// Gets the parameter descriptive text.
		/// </summary>
		public string Description { get { return this.ParameterDetail.Description; } }

		/// <summary>
		/// Gets the snapshot parameter detail associated with this instance.
		/// </summary>
		public SnapshotParameterDetail ParameterDetail { get; private set; }
		
		/// <summary>
		/// Gets the timestamp type for the parameter.
		/// </summary>
		public int Timestamp { get; private set; }
		
		/// <summary>
		/// Returns a string that represents the Snapshot Parameter.
		/// </summary>
		public override string ToString() {
			// Either value may be null. String.Format shows a null as empty text.
			return String.Format("Timestamp={0}, Description={1}, English Value={2}, Metric Value={3}", this.Timestamp, this.ParameterDetail.Description, this.EnglishValue, this.MetricValue);
		}
	}
}
