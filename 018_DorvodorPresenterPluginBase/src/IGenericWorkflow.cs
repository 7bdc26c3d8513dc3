namespace Dorvodor.Presenter.Plugin.Base
{
	using System;

	using Dorvodor.IQ.Xvds;
	using OpenNETCF.IoC;
	using OpenNETCF.IoC.UI;
 
	/// <summary>
	/// Contract class for the UI portal.
	/// </summary>
	public interface IGenericWorkflow : IDisposable
	{
		/// <summary>
		/// Receives a raw message string for the workflow to interpret.
		/// </summary>
		void ParseMessage(string message);

		/// <summary>
		/// Gets or sets the active generic test presenter.
		/// </summary>
		/// <value>The active presenter.</value>
		IGenericPresenter ActivePresenter { get; set; }
	}
}
