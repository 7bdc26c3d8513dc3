namespace Dorvodor.Presenter.Plugin.Base.Views
{
	/// <summary>
	/// Defines possible statuses for a test.
	/// </summary>
	public enum TestStatus
	{
		/// <summary>
		/// Default state before a test begins.
		/// </summary>
		None,
		TestStarted,
		TestInProgress,
		TestStopped,
		TestFailed
	}
}
