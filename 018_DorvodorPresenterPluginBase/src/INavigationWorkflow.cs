namespace Dorvodor.Presenter.Plugin.Base
{
	/// <summary>
	/// Contract class for a Navigation Workflow.
	/// </summary>
	public interface INavigationWorkflow
	{
		/// <summary>
		/// Per its caller's documentation, closes the workflow when there is no previous view.
		/// </summary>
		void NavigateBack();
		void NavigateTo(string view);
		void NavigateTo(string view, object argument);
	}
}
