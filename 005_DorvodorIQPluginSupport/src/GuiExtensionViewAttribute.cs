using System;

namespace Dorvodor.IQ.PluginSupport
{
	/// <summary>
	/// This attribute class identifies a class that extends the IGuiExtension interface as
	/// a view and uniquely identifies that view via the viewId attribute property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class GuiExtensionViewAttribute : Attribute
	{
		/// <summary>
		/// Both values are fixed at construction, and the attribute may be applied only once per
		/// class because AllowMultiple is not set.
		/// </summary>
		private int viewId;
		/// <summary>
		/// Stays null when the single-argument constructor is used, so readers of ViewName must
		/// handle a missing display name.
		/// </summary>
		private string viewName;

		/// <summary>
		/// Constructs a new GuiExtensionViewAttribute object.
		/// </summary>
		/// <param name="viewId">the numeric identifier for a view on a Dorvodor.IQ diagnostic 
		/// interface device.</param>
		public GuiExtensionViewAttribute(int viewId)
		{
			this.viewId = viewId;
		}

		/// <summary>
		/// Constructs a new GuiExtensionViewAttribute object.
		/// </summary>
		/// <param name="viewId">the numeric identifier for a view on a Dorvodor.IQ diagnostic 
		/// interface device.</param>
		/// <param name="viewName">the display name for a view.</param>
		public GuiExtensionViewAttribute(int viewId, string viewName) : this(viewId)
		{
			// Runs after the chained constructor has already stored the view ID, so both values
			// are set when this one is used.
			this.viewName = viewName;
		}

		/// <summary>
		/// The numeric identifier for a view on a Dorvodor.IQ diagnostic interface device.
		/// </summary>
		public int ViewId
		{
			get { return viewId; }
		}

		/// <summary>
		/// The display name for a view
		/// </summary>
		public string ViewName
		{
			get { return viewName; }
		}
	}
}
