using System;

namespace Dorvodor.IQ.PluginSupport
{
	/// <summary>
	/// This attribute tags the Gui extension plugin assembly.  Developers should
	/// specify a unique module ID in the attribute's parameter list that corresponds to the
	/// Dorvodor plugin (module)'s ID as stored in the Dorvodor Java system.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public class GuiExtensionPluginAttribute : Attribute
	{
		/// <summary>
		/// These fields are assigned only by the constructors and exposed read-only, so an
		/// attribute instance never changes after the assembly metadata is read.
		/// </summary>
		private int moduleId;
		private int minimumRequiredBundleNumber;
		/// <summary>
		/// Left at the default of zero when the two-argument constructor is used, which is how the
		/// zero compatibility level described there comes about.
		/// </summary>
		private int compatibilityLevel;

		/// <summary>
		/// Constructs a new GuiExtensionPluginAttribute object with the specified 
		/// compatibility level setting of zero (0).
		/// </summary>
		/// <param name="moduleId">the Dorvodor.IQ module ID of the Iq-Edge and PocketIq 
		/// device plugin.</param>
		/// <param name="minimumRequiredBundleNumber">the minimum upgrade command bundle 
		/// the Iq-Edge or PocketIQ must receive before sending this plugin to the GUI 
		/// extension process.</param>
		public GuiExtensionPluginAttribute(
			int moduleId,
			int minimumRequiredBundleNumber)
		{
			this.moduleId = moduleId;
			this.minimumRequiredBundleNumber = minimumRequiredBundleNumber;
		}

		/// <summary>
		/// Constructs a new GuiExtensionPluginAttribute object.
		/// </summary>
		/// <param name="moduleId">the Dorvodor.IQ module ID of the Iq-Edge and PocketIq 
		/// device plugin.</param>
		/// <param name="minimumRequiredBundleNumber">the minimum upgrade command bundle 
		/// the Iq-Edge or PocketIQ must receive before sending this plugin to the GUI 
		/// extension process.</param>
		/// <param name="compatibilityLevel">a numeric level indicating the revision of the
		/// PluginSupport library used to build the GUI extension plugin assembly.
		/// This property ensures that the user loads the correct version of the GUI 
		/// extension plugin.</param>
		public GuiExtensionPluginAttribute(
			int moduleId,
			int minimumRequiredBundleNumber,
			int compatibilityLevel)
		{
			// This constructor sets every field directly rather than chaining to the two-argument
			// one, so a field added later must be assigned in both.
			this.moduleId = moduleId;
			this.minimumRequiredBundleNumber = minimumRequiredBundleNumber;
			this.compatibilityLevel = compatibilityLevel;
		}

		/// <summary>
		/// the Dorvodor.IQ module ID of the Iq-Edge and PocketIq device plugin.
		/// </summary>
		public int ModuleId
		{
			get { return moduleId; }
		}

		/// <summary>
		/// the minimum upgrade command bundle the Iq-Edge or PocketIQ must receive before 
		/// sending this plugin to the GUI extension process.
		/// </summary>
		public int MinimumRequiredBundleNumber
		{
			get { return minimumRequiredBundleNumber; }
		}

		/// <summary>
		/// a numeric level indicating the revision of the PluginSupport library 
		/// used to build the GUI extension plugin assembly.  This property ensures that 
		/// the user loads the correct version of the GUI extension plugin.
		/// </summary>
		public int CompatibilityLevel
		{
			get { return compatibilityLevel; }
		}
	}
}
