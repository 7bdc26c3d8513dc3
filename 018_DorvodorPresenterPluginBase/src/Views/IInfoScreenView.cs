namespace Dorvodor.Presenter.Plugin.Base.Views
{
	/// <summary>
	/// The contract for an Info Screen view.
	/// </summary>
    public interface IInfoScreenView : IGenericView
	{
		/// <summary>
		/// Gets or sets the test id.
		/// </summary>
		/// <value>The test id.</value>
		int TestId { get; set; }

		/// <summary>
		/// Gets or sets the previous test.
		/// </summary>
		string PreviousView { get; set; }

        /// <summary>
        /// Returns whether the info screen should be shown.
        /// </summary>
        bool CheckInfoVisibility();
	}
}
