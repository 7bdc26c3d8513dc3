using System.Drawing; // docgen-force-dependency
using System.Collections.Generic; // docgen-force-dependency

namespace Dorvodor.Prolink.Controls {
	/// <summary>
	/// Represents a collection of icons that can be used by controls
	/// </summary>
	public class ProlinkIconList : System.ComponentModel.Component {
		/// <summary>
		/// Icons hands out this live list, so callers add and remove icons on it directly.
		/// </summary>
		private List<Icon> icons = new List<Icon>();
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Create a new instance of ProlinkIconList
		/// </summary>
		public ProlinkIconList() {
			InitializeComponent();
		}
		/// <summary>
		/// Create a new instance of ProlinkIconList and add it to a Container
		/// </summary>
		/// <param name="container">The Container this object will be added to</param>
        public ProlinkIconList(System.ComponentModel.IContainer container) {
            // The container must not be null. Once added, it disposes this component along with
            // itself.
            container.Add(this);
            InitializeComponent();
        }

		/// <summary>
		/// Get a list of icons
		/// </summary>
		public List<Icon> Icons {
			get { return icons; }
		}

		/// <summary>
		/// Set the size of the icons
		/// </summary>
		public Size IconSize {
			get; set;
		}

		/// <summary>
		/// Free any resources used by this control
		/// </summary>
		/// <param name="disposing">Indicates whether the control is being disposed</param>
		protected override void Dispose(bool disposing) {
			// Only the designer container is disposed here; icons in the list are not.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
		#endregion
	}
}
