using System.Collections.Generic;

namespace Dorvodor.IQ.Snapshot {
	/// <summary>
	/// Represents a snapshot element consisting of a fault or event log in a
	/// module at a certain point in time.
	/// </summary>
	public class SnapshotFault : ISnapshotData {
		/// <summary>
		/// Constructs an instance of the Snapshot Fault class using the
		/// specified timestamp and description.
		/// </summary>
		/// <param name="timestamp">The timestamp associated with the instance.</param>
		/// <param name="description">The fault description.</param>
		public SnapshotFault(int timestamp, string description) {
			// Unlike bookmarks and parameters, Timestamp has a public setter. The player needs
			// each list in ascending order, so a change to a listed fault must keep that order.
			this.Timestamp = timestamp;
			this.Description = description;
			// The list is created here and has a private setter, so it is never null. Callers add
			// to it in place.
			this.AssociatedParameters = new List<SnapshotParameterDetail>();
		}

		/// <summary>
		/// Gets the associated parameters with the fault.
		/// </summary>
		public IList<SnapshotParameterDetail> AssociatedParameters { get; private set; }

		/// <summary>
		/// Gets or sets the flash code.
		/// </summary>
		public string FlashCode { get; set; }

		/// <summary>
		/// Gets or sets the flash code type.
		/// </summary>
		public string FlashCodeType { get; set; }

		/// <summary>
		/// Gets or sets the fault mode indicator.
		/// </summary>
		public string Fmi { get; set; }

		/// <summary>
		/// Gets or sets the fault mode indicator description.
		/// </summary>
		public string FmiDescription { get; set; }

		/// <summary>
		/// Gets or sets the fault ID.
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// Gets or sets the fault ID type description.
		/// </summary>
		public string IdType { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the fault is active.
		/// </summary>
		public bool IsActive { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the fault is an event.
		/// </summary>
		public bool IsEvent { get; set; }

		/// <summary>
		/// Gets or sets the snapshot module associated with this instance.
		/// </summary>
		public SnapshotModule Module { get; set; }

		/// <summary>
		/// Gets or sets the number of occurrences of the fault.
		/// </summary>
		public string Occurrences { get; set; }

		/// <summary>
		/// Gets or sets the fault status.
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// Returns a string that represents the Snapshot Fault.
		/// </summary>
		public override string ToString() {
			// Only the timestamp and description are shown. The codes, status and module are left
			// out.
			return string.Format("Timestamp={0}, Description={1}", this.Timestamp, this.Description);
		}

		/// <summary>
		/// Gets or sets the fault description.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the timestamp type.
		/// </summary>
		public int Timestamp { get; set; }
	}
}
