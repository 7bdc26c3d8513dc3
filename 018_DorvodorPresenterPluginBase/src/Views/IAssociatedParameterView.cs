namespace Dorvodor.Presenter.Plugin.Base.Views
{
	using System.Collections.Generic;
	using Dorvodor.IQ.Xvds;

	/// <summary>
	/// The contract class for an associated parameter view.
	/// </summary>
    public interface IAssociatedParameterView : IGenericView
	{
		/// <summary>
		/// Gets or sets the previous test.
		/// </summary>
		string PreviousView { get; set; }

		/// <summary>
		/// Gets or sets the set of datapoints.
		/// </summary>
		List<Datapoint> Datapoints { get; set; }
	}
}
