namespace Dorvodor.Presenter.Plugin.Base
{
	using System;
	using System.Collections.Generic;

	using Dorvodor.IQ.Common;
	using Dorvodor.IQ.Xvds;
	using OpenNETCF.IoC;
	using OpenNETCF.IoC.UI;
    using System.Linq;

	/// <summary>
	/// Frequently used plugin functions.
	/// </summary>
	public static class Utility
	{
        /// <summary>
        /// Quits the test completely.
        /// </summary>
        /// <param name="module">The xvds module used for communication.</param>
        /// <param name="datapointsToBeUnsubscribed">The sent datapoints to be unsubscribed.</param>
        public static void QuitTest(Module module, IList<Datapoint> datapointsToBeUnsubscribed)
        {
            // Unsubscribes then clears the caller's list so the same datapoints are not
            // unsubscribed twice.
            if ((datapointsToBeUnsubscribed != null) && (datapointsToBeUnsubscribed.Count > 0))
            {
                module.UnsubscribeDatapoints(datapointsToBeUnsubscribed.ToArray());
                datapointsToBeUnsubscribed.Clear();
            }

            // The quit message is the code followed by the § separator; StopTest uses the same
            // form with another code.
            string payload = string.Format(@"{0}§", (short)204);
            module.SendMessageResponse(0, payload);
        }

		/// <summary>
		/// Stops the test.
		/// </summary>
		/// <param name="module">The module.</param>
		public static void StopTest(Module module)
		{
			string payload = ((short)215) + "§";
			module.SendMessageResponse(0, payload);
		}

		/// <summary>
		/// Closes the view.
		/// </summary>
		/// <param name="view">The view.</param>
		public static void CloseView(ISmartPart view)
		{
			if (view != null)
			{
				if (view.Workspace != null)
				{
					// Only closes views still registered, so closing twice is harmless.
					if (RootWorkItem.SmartParts.ContainsObject(view))
					{
						RootWorkItem.Invoke(new Action(delegate { view.Workspace.Close(view); }));
					}
				}
				else
				{
					// A view without a workspace is only removed from the registry, on the UI
					// thread.
					RootWorkItem.Invoke(new Action(delegate { RootWorkItem.SmartParts.Remove(view); }));
				}

				// Assigns only the local parameter; the caller's reference is unaffected.
				view = null;
			}
		}
	}
}
