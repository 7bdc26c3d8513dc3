namespace Dorvodor.Presenter.Plugin.Base
{
	using System;

	using Dorvodor.IQ.Xvds;
	using OpenNETCF.IoC;
	using OpenNETCF.IoC.UI;

	/// <summary>
	/// Contract class for a generic vehicle test.
	/// </summary>
	public interface IGenericPresenter : IDisposable
	{
		/// <summary>
		/// Receives a raw message string for the presenter to interpret.
		/// </summary>
		void ParseMessage(string message);
	}
}
