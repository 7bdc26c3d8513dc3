using System.Collections.Generic;

namespace Dorvodor.IQ.Snapshot {
	/// <summary>
	/// Provides metadata information for parameters.
	/// </summary>
	public class SnapshotParameterDetail {
		/// <summary>
		/// All three lists are created in the constructor and handed out directly by the
		/// properties, so they are never null and callers fill them.
		/// </summary>
		private List<SnapshotCategory> categories;
		private List<SnapshotParameterEnumeration> enumerations;
		private List<SnapshotParameter> parameters;

		/// <summary>
		/// Constructs an instance of the Snapshot Parameter Detail class using the
		/// specified Snapshot Module and ID.
		/// </summary>
		/// <param name="module">The Snapshot Module element.</param>
		/// <param name="id">The parameter detail ID.</param>
		public SnapshotParameterDetail(SnapshotModule module, int id) {
			if (module == null) {
				// A detail always has a module. Module has a private setter, so it is fixed here.
				throw new System.ArgumentNullException("module");
			}

			this.Module = module;
			this.Id = id;
			this.categories = new List<SnapshotCategory>();
			// Empty at construction, so IsEnum is false until entries are added.
			this.enumerations = new List<SnapshotParameterEnumeration>();
			// The readings of this detail are not added here. The list starts empty.
			this.parameters = new List<SnapshotParameter>();
		}

		/// <summary>
		/// Gets the parameter detail ID.
		/// </summary>
		public int Id { get; private set; }

		/// <summary>
		/// Gets or sets the descriptive text.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the English engineering units.
		/// </summary>
		public string EnglishUnits { get; set; }

		/// <summary>
		/// Gets or sets the metric engineering units.
		/// </summary>
		public string MetricUnits { get; set; }

		/// <summary>
		/// Gets the snapshot module associated with the parameter detail.
		/// </summary>
		public SnapshotModule Module { get; private set; }

		/// <summary>
		/// Gets the categories associated with the parameter detail.
		/// </summary>
		public List<SnapshotCategory> Categories { get { return this.categories; } }
		
		/// <summary>
		/// Gets the enumerations associated with the parameter detail.
		/// </summary>
		public List<SnapshotParameterEnumeration> Enumerations { get { return this.enumerations; } }
		
		/// <summary>
		/// Gets a value indicating whether or not the parameter is an enumeration.
		/// </summary>
		public bool IsEnum { get { return this.enumerations.Count > 0; } }
		
		/// <summary>
		/// Gets the list of parameters for the associated parameter detail.
		/// </summary>
		public List<SnapshotParameter> Parameters { get { return parameters; } }

		/// <summary>
		/// Returns a string that represents the Snapshot Parameter Detail.
		/// </summary>
		public override string ToString() {
			// Description may be null, which shows as empty text.
			return string.Format("Id={0}, Description={1}", this.Id, this.Description);
		}
	}
}
