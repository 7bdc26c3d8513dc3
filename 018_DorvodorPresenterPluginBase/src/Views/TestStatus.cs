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
		TestFailed,

		// Status codes 1 to 14 of a procedural test's update (success) and failure messages.
		Pass = 1,
		InputResult = 2,
		StartTest = 3,
		WaitForEngine = 4,
		ActionRequired = 5,
		TestCompleted = 6,
		NotStarted = 7,
		Abort = 8,
		Failed = 9,
		IncorrectCondition = 10,
		InvalidTest = 11,
		UnknownResult = 12,
		NoResponseOnCAN = 13,
		ConnectionInterruption = 14
	}
}
