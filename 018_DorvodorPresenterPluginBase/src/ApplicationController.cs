namespace Dorvodor.Presenter.Plugin.Base
{
	using System;

	/// <summary>
	/// Controls the navigation of the application.
	/// </summary>
	public static class ApplicationController
	{
		/// <summary>
		/// Single process-wide navigation target; Register replaces any earlier one.
		/// </summary>
		private static INavigationWorkflow instance;

		/// <summary>
		/// Registers the specified service.
		/// </summary>
		/// <param name="service">The service.</param>
		public static void Register(INavigationWorkflow service)
		{
			if (service == null)
			{
				throw new ArgumentNullException();
			}

			instance = service;
		}

		/// <summary>
		/// Navigates back to the previous view.  If there is no view, the current
		/// workflow is closed.
		/// </summary>
		public static void NavigateBack()
		{
			// Every navigation call requires Register to have run first.
			if (instance == null)
			{
				throw new InvalidOperationException();
			}

			instance.NavigateBack();
		}

		/// <summary>
		/// Navigates to a view in a single-testing workflow.
		/// </summary>
		/// <param name="view">The view.</param>
		public static void NavigateTo(string view)
		{
			if (instance == null)
			{
				throw new InvalidOperationException("ApplicationController: instance is null.");
			}

			instance.NavigateTo(view);
		}

		/// <summary>
		/// Navigates to a view in a single-testing workflow with the specified argument.
		/// </summary>
		/// <param name="view">The view.</param>
		/// <param name="argument">The argument.</param>
		public static void NavigateTo(string view, object argument)
		{
			if (instance == null)
			{
				throw new InvalidOperationException("ApplicationController: instance is null.");
			}

			instance.NavigateTo(view, argument);
		}

        /// <summary>
        /// Publicly writable shared field with no registration check.
        /// </summary>
        public static IGenericPresenter activePresenter=null;

	}
}
