namespace Dorvodor.Presenter.Plugin.Base.Views
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Dorvodor.IQ.Xvds;
	using OpenNETCF.IoC.UI;

	/// <summary>
	/// The contract class for generic views in the application.
	/// </summary>
	public interface IGenericView : ISmartPart, IDisposable
	{
		/// <summary>
		/// The view raises these for the presenter; a presenter must subscribe before the view is
		/// shown to see the first clicks.
		/// </summary>
		event EventHandler StartTestButtonClicked;
		event EventHandler QuitTestButtonClicked;
		event EventHandler PrintBegun;
		event EventHandler PrintComplete;
		event EventHandler ShowInfoText;
		event EventHandler ShowAssociatedParameters;
		event EventHandler Disposed;

        bool StartButtonEnabled { get; set; }
        bool QuitButtonEnabled { get; set; }
        bool InfoButtonVisible { get; set; }
        string StartButtonText { get; set; }
        string QuitButtonText { get; set; }
        bool BackButtonEnabled { get; set; }

        /// <summary>
        /// Invokes the specified method on the message loop of the view's user interface thread.
        /// </summary>
        /// <param name="method">The method to invoke.</param>
        /// <returns></returns>
		object Invoke(Delegate method);

		/// <summary>
		/// Determines if the current test is stoppable.
		/// </summary>
		bool IsStart { get; set; }

		/// <summary>
		/// Gets or sets the name of the test.
		/// </summary>
		string TestName { get; set; }

		/// <summary>
		/// Shows a message with the specified text, buttons and icons.
		/// </summary>
		/// <param name="text">The message text.</param>
		/// <param name="buttons">The message box buttons to display.</param>
		/// <param name="icon">The message box icon to display.</param>
		/// <returns>A DialogResult member.</returns>
		int ShowMessage(string text, int buttons, int icon);

		/// <summary>
		/// Shows a message with the specified text, caption, buttons and icon.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="caption">The caption.</param>
		/// <param name="buttons">The buttons.</param>
		/// <param name="icon">The icon.</param>
		/// <returns>A DialogResult member.</returns>
		int ShowMessage(string text, string caption, int buttons, int icon);

		/// <summary>
		/// Shows a message with the specified text.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <returns></returns>
		int ShowMessage(string text);

		/// <summary>
		/// Updates the screen to accept user input.
		/// </summary>
		void PutScreenToAcceptUserInput();

		/// <summary>
		/// Hides a busy message if any are active.
		/// </summary>
		void HideBusyMessage();

		/// <summary>
		/// Shows a busy message with the specified message.
		/// </summary>
		/// <param name="message">The message.</param>
		void ShowBusyMessage(string message);

		/// <summary>
		/// Prints the screen.
		/// </summary>
		void PrintText();

		/// <summary>
		/// Prints the data that is set from the plugin.
		/// </summary>
		void PrintDataPointReport();

		/// <summary>
		/// Gets the print data points.
		/// </summary>
		/// <returns></returns>
		IList<Datapoint> GetPrintDataPoints();

		/// <summary>
		/// Line controls are set up here before they are processed.
		/// </summary>
		void InitializeLineControls();

		void ProcessLineControls();
	}
}
