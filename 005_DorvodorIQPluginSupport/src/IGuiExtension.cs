using System;
using System.Windows.Forms;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.IQ.PluginSupport
{
	/// <summary>
	/// Implementers must release their user-interface resources in Dispose, because the interface
	/// inherits IDisposable and callers can dispose the extension through it.
	/// </summary>
	public interface IGuiExtension : IDisposable
	{
		/// <summary>
		/// Use this property to retrieve or set an Dorvodor.IQ.Xvds.Module object for an instance
		/// of a class that implements this interface descriptor.
		/// </summary>
		Module Module { get; set; }
		/// <summary>
		/// Use this property to retrieve or set an instance to the control's parent UI container
		/// to contain its UI components in an .NET instance of a class that implements this 
		/// interface descriptor.  This property serves as a way to provide a custom container
		/// to house and display UI components used when the plugin is being programmed 
		/// into the Dorvodor device.
		/// </summary>
		Control Parent { get; set; }
		/// <summary>
		/// When a plugin loads its GUI component and is programmed into an IqEdge or 
		/// PocketIQ, processing occurs for GUI events and for communications by TestSerialPort.
		/// This method is used to send messages to the GUI extension plugin from 
		/// TestSerialPort via the GuiExtensionDirectoryEntry object.
		/// </summary>
		/// <param name="message">the string containing the hexadecimal byte values of the 
		/// deframed response message from the plugin module.</param>
		void ParseMessage(string message);
	}
}
