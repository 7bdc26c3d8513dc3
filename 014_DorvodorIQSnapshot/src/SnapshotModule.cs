using System;
using System.Collections.Generic;

namespace Dorvodor.IQ.Snapshot {
	/// <summary>
	/// A recorded module with its faults, categories and parameter details. The collections are
	/// created once and exposed as interfaces but stay mutable. Categories and details are keyed by
	/// int.
	/// </summary>
	public class SnapshotModule {
		private List<SnapshotFault> faults;
		private Dictionary<int, SnapshotCategory> categories;
		private Dictionary<int, SnapshotParameterDetail> parameterDetails;

		/// <summary>
		/// Passes -1 for the ECU ID, and null for the short name and protocol.
		/// </summary>
		public SnapshotModule(int id, int moduleId, string name, string applicationName) : this(id, moduleId, -1, name, null, applicationName, null) {
		}

		/// <summary>
		/// Protocol is null when it is not given.
		/// </summary>
		public SnapshotModule(int id, int moduleId, int ecuId, string name, string shortName, string applicationName) : this(id, moduleId, ecuId, name, shortName, applicationName, null) {
		}

		public SnapshotModule(int id, int moduleId, int ecuId, string name, string shortName, string applicationName, string protocol) {
			this.Id = id;
			this.ModuleId = moduleId;
			this.EcuId = ecuId;
			this.Name = name;
			this.ShortName = shortName;
			this.ApplicationName = applicationName;
			this.Protocol = protocol;
			this.faults = new List<SnapshotFault>();
			this.categories = new Dictionary<int, SnapshotCategory>();
			// Adding a key that already exists through Add throws ArgumentException. Assigning
			// through the indexer replaces the entry.
			this.parameterDetails = new Dictionary<int, SnapshotParameterDetail>();
		}

		/// <summary>
		/// Gets the snapshot module ID.
		/// </summary>
		public int Id { get; private set; }

		/// <summary>
		/// Gets the snapshot module ECU ID.
		/// </summary>
		public int EcuId { get; private set; }

		/// <summary>
		/// Gets the snapshot module type ID.
		/// </summary>
		public int ModuleId { get; private set; }

		/// <summary>
		/// Gets the snapshot module name.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Gets the snapshot module communications protocol.
		/// </summary>
		public string Protocol { get; private set; }

		/// <summary>
		/// Gets the snapshot module short name.
		/// </summary>
		public string ShortName { get; private set; }

		/// <summary>
		/// Gets the application name.
		/// </summary>
		public string ApplicationName { get; private set; }

		/// <summary>
		/// Gets the list of categories associated with the module.
		/// </summary>
		public IDictionary<int, SnapshotCategory> Categories { get { return categories; } }

		/// <summary>
		/// Gets the list of faults associated with the module.
		/// </summary>
		public IList<SnapshotFault> Faults { get { return faults; } }

		/// <summary>
		/// Gets the detailed descriptions of the actual parameters.
		/// </summary>
		public IDictionary<int, SnapshotParameterDetail> ParameterDetails { get { return parameterDetails; } }
		
		/// <summary>
		/// Returns a string that represents the Snapshot Module.
		/// </summary>
		public override string ToString() {
			// EcuId, ShortName and Protocol are left out of this text.
			return String.Format("Id={0}, ModuleId={1}, Name={2}, Application Name={3}", this.Id, this.ModuleId, this.Name, this.ApplicationName);
		}
	}
}
