using System.Collections.Generic;

namespace Dorvodor.IQ.Snapshot {
	/// <summary>
	/// A parameter category of a module, with the parameter details filed under it.
	/// </summary>
	public class SnapshotCategory {
		private Dictionary<int, SnapshotParameterDetail> parameterDetails;

		public SnapshotCategory(SnapshotModule module, int id, string description) {
			this.Module = module;
			this.Id = id;
			this.Description = description;
			this.parameterDetails = new Dictionary<int, SnapshotParameterDetail>();
		}

		public int Id { get; private set; }

		public string Description { get; private set; }

		public SnapshotModule Module { get; private set; }

		public IDictionary<int, SnapshotParameterDetail> ParameterDetails { get { return this.parameterDetails; } }
	}
}
