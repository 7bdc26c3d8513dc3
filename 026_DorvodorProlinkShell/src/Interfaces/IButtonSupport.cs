namespace Dorvodor.Prolink.Shell.Interfaces
{
	using System;
	using Dorvodor.Prolink.Shell.Entities;

	/// <summary>
	/// Windows 7 TPMS window button support
	/// 
	/// If the user selects a button to show this interface must be implemented
	/// by the window, otherwise no buttons will show!
	/// </summary>
	public interface IButtonSupport
	{
		/// <summary>
		/// The action to call when button 1 is clicked
		/// </summary>
		Action Button1Action { get; }

		/// <summary>
		/// Whether button 1 is enabled
		/// </summary>
		bool Button1Enabled { get; }

		/// <summary>
		/// The text to display on button 1
		/// </summary>
		string Button1Text { get; }

		/// <summary>
		/// The action to call when button 2 is clicked
		/// </summary>
		Action Button2Action { get; }

		/// <summary>
		/// Whether button 2 is enabled
		/// </summary>
		bool Button2Enabled { get; }

		/// <summary>
		/// The text to display on button 2
		/// </summary>
		string Button2Text { get; }

		/// <summary>
		/// Whether the back button is visible
		/// </summary>
		bool BackButtonVisible { get; }
	}

	/// <summary>
	/// Windows 7 external button support implementation
	/// </summary>
	public interface IButtonSupporter
	{
		/// <summary>
		/// Updates the buttons based on information supplied in the interface
		/// </summary>
		void UpdateButtons();
	}
}
